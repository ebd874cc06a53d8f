/*
 * Abstract base for navigation entries. Each entry holds display data, an engine task whose user
 * selection it exposes and edits, and a view control created on first use. Every constructed
 * instance registers itself in a static dictionary keyed by its hash code. OnStarted and OnStopped
 * raise static events and switch a shared in-progress flag that covers all entries.
 */
namespace QUALERIO.NavigationAction
{
    #region Using Directive

    using QUALERIO.Controls;
    using System;
    using System.Collections.Generic;
    using QUALERIO.Function.Task;
    using QUALERIO.Function.Xml;

    #endregion
    public abstract class NavigationBase
    {
        /// <summary>
        /// Keyed by GetHashCode; if two instances have the same hash code, Add throws
        /// ArgumentException during construction.
        /// </summary>
        internal static IDictionary<int, NavigationBase> AllNavigationActions = new Dictionary<int, NavigationBase>();

        internal static event EventHandler<EventArgs> NavigationActionStarted;
        internal static event EventHandler<EventArgs> NavigationActionStopped;
        /// <summary>
        /// Shared by all entries; whichever OnStarted or OnStopped ran last decides its value.
        /// </summary>
        internal static bool NavigationActionInProgress { get; set; }

        internal string Description;
        internal BaseTask EngineTask;
        internal System.Drawing.Image Image;
        internal string Name;
        internal Type NavigationControlType;
        private SEUserControl _uc;

        #region Constructors

        protected NavigationBase()
        {
            AllNavigationActions.Add(this.GetHashCode(), this);
        }
        #endregion

        #region Properties

        /// <summary>
        /// These members and the selection methods below require EngineTask to be set; entries
        /// without a task throw NullReferenceException here.
        /// </summary>
        internal System.Collections.ObjectModel.Collection<XmlFileSystemObject> UserSelectedFileSystemObjects
        {
            get
            {
                return EngineTask.UserSelectedFileSystemObjects;
            }
        }

        internal int UserSelectedItemCount
        {
            get
            {
                return EngineTask.UserSelectedFileSystemObjects.Count;
            }
        }

        #endregion

        #region Properties

        internal SEUserControl NavigationControl
        {
            get
            {
                // Created on first read from NavigationControlType's parameterless constructor.
                // Setting null makes the next read create a fresh view.
                if (_uc == null)
                    _uc = (SEUserControl)Activator.CreateInstance(NavigationControlType);
                return _uc;
            }
            set { _uc = value; }
        }

        #endregion

        #region Methods

        internal virtual void OnStarted()
        {
            // The event is raised before the flag is set, so its handlers still see the previous
            // in-progress value.
            if (NavigationActionStarted != null) NavigationActionStarted(this, new EventArgs());
            NavigationActionInProgress = true;
        }

        internal virtual void OnStopped()
        {
            // As in OnStarted, handlers run before the flag is cleared.
            if (NavigationActionStopped != null) NavigationActionStopped(this, new EventArgs());
            NavigationActionInProgress = false;
        }

        internal void ClearUserSelectedItems()
        {
            EngineTask.UserSelectedFileSystemObjects.Clear();
        }

        internal void AddUserSelectedFileSystemObject(Function.Xml.XmlFileSystemObject myObject)
        {
            EngineTask.UserSelectedFileSystemObjects.Add(myObject);
        }

        internal bool StopTaskProcessing(bool closeAfterStopping)
        {
            // Reading NavigationControl creates the view if none exists yet. The view's StopAction
            // then decides the result, with closeAfterStopping passed through.
            return NavigationControl == null || NavigationControl.StopAction(closeAfterStopping);
        }

        #endregion

        /// <summary>
        /// Empty hook called without raising events; ExecuteTasks overrides it to reset its Finish
        /// flag.
        /// </summary>
        internal virtual void OnChange()
        {

        }
    }
}
