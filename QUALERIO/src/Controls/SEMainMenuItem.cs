/*
 * Base control for main-menu entries: it holds the navigation action the entry triggers and raises
 * the menu events on behalf of subclasses. A subclass calls OnButtonSelected to raise
 * MenuItemSelected and OnClicked to raise Clicked, which carries the action to the listeners.
 */
using System;
using System.Windows.Forms;

using QUALERIO.NavigationAction;

namespace QUALERIO.Controls
{
    public partial class SEMainMenuItem : UserControl
    {
        #region Events
        /// <summary>
        /// Carries the action passed to OnClicked to Clicked listeners.
        /// </summary>
        internal class MainMenuItemClickedEventArgs : EventArgs
        {
            NavigationBase _selectedAction = null;
            internal NavigationBase SelectedAction
            {
                get { return _selectedAction; }
            }


            internal MainMenuItemClickedEventArgs(QUALERIO.NavigationAction.NavigationBase selectedAction)
            {
                _selectedAction = selectedAction;
            }
        }

        internal event EventHandler<MainMenuItemClickedEventArgs> Clicked;
        internal event EventHandler<EventArgs> MenuItemSelected;
        #endregion
        #region constructor/destructor
        public SEMainMenuItem()
        {
            InitializeComponent();
        }
        #endregion

        #region methods
        #region public

        private NavigationBase _action;

        /// <summary>
        /// Holds the action that the link item passes to OnClicked.
        /// </summary>
        internal NavigationBase ActionToDo
        
        {
            get { return _action; }
            set { _action = value; }
        }

        /// <summary>
        /// Empty here; subclasses may override it to clear a selected look.
        /// </summary>
        public virtual void UnSelect()
        {
        }
        
        #endregion
        #region protected
        protected void OnButtonSelected()
        {
            if (MenuItemSelected != null)
            {
                MenuItemSelected(this, new EventArgs());
            }
        }

        /// <summary>
        /// Does nothing when no handler is attached; the action may be null.
        /// </summary>
        internal void OnClicked(NavigationBase action)
        {
            if (Clicked != null)
            {
                Clicked(this, new MainMenuItemClickedEventArgs(action));
            }
        }
        #endregion
        #endregion
    }
}
