/*
 * Builds the tray icon's right-click menu and turns its item clicks into events or direct calls.
 * Clicking Show or Cancel raises ShowFormRequested or CancelRequested for whichever form
 * subscribed, while About calls a native routine directly. Each time the menu opens, Cancel is
 * enabled only while a navigation action is running, so it cannot be clicked when there is nothing
 * to cancel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using QUALERIO.NavigationAction;

namespace QUALERIO.Controls
{
    public class TrayIconContextMenuStrip : ContextMenuStrip
    {
        #region Fields

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStripMenuItem ShowGUIToolstripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CancelToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem AboutToolStripMenuItem;

        #endregion Fields






        #region Constructors

        public TrayIconContextMenuStrip()
        {
            InitializeComponent();
            InitEvents();
        }

        public TrayIconContextMenuStrip(System.ComponentModel.IContainer container)
        {
            // Adding itself to the container first lets that container dispose this menu together
            // with its other components.
            container.Add(this);
            InitializeComponent();
            InitEvents();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Wires the click handlers. It must run after InitializeComponent, because the menu item
        /// fields are null until then.
        /// </summary>
        void InitEvents()
        {
            this.ShowGUIToolstripMenuItem.Click += new System.EventHandler(this.ShowGUIToolstripMenuItem_Click);
            this.AboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItem_Click);
            this.CancelToolStripMenuItem.Click += CancelToolStripMenuItem_Click;
        }

        void CancelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InvokeCancelRequested(new System.EventArgs());
        }

        void AboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Function.NativeMethods.ShowAbout();
        }

        void ShowGUIToolstripMenuItem_Click(object sender, EventArgs e)
        {
            InvokeShowFormRequested(new System.EventArgs());
        }

        #region Custom Events

        internal event EventHandler<System.EventArgs> CancelRequested;

        internal event EventHandler<System.EventArgs> ShowFormRequested;

        private void InvokeShowFormRequested(EventArgs e)
        {
            // Copying the delegate to a local before the null test means a subscriber removed
            // between the test and the call cannot cause a null invocation.
            EventHandler<System.EventArgs> handler = this.ShowFormRequested;
            if (handler != null)
                handler(this, e);
        }

        private void InvokeCancelRequested(EventArgs e)
        {
            EventHandler<System.EventArgs> handler = this.CancelRequested;
            if (handler != null)
                handler(this, e);
        }

        #endregion Custom Events

        /// <summary>
        /// The Cancel state is read fresh on every opening instead of being kept in sync, so this
        /// menu needs no subscription to navigation events.
        /// </summary>
        private void TrayIconContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            this.CancelToolStripMenuItem.Enabled = NavigationBase.NavigationActionInProgress;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Items are added in display order: Show, Cancel, a separator, then About. Their texts
        /// come from the resources, and the Opening handler is attached here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrayIconContextMenuStrip));
            this.ShowGUIToolstripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CancelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.AboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendLayout();
            resources.ApplyResources(this.ShowGUIToolstripMenuItem, "ShowGUIToolstripMenuItem");
            this.ShowGUIToolstripMenuItem.Name = "ShowGUIToolstripMenuItem";
            resources.ApplyResources(this.CancelToolStripMenuItem, "CancelToolStripMenuItem");
            this.CancelToolStripMenuItem.Name = "CancelToolStripMenuItem";
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            resources.ApplyResources(this.AboutToolStripMenuItem, "AboutToolStripMenuItem");
            this.AboutToolStripMenuItem.Name = "AboutToolStripMenuItem";
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ShowGUIToolstripMenuItem,
            this.CancelToolStripMenuItem,
            this.toolStripSeparator2,
            this.AboutToolStripMenuItem});
            resources.ApplyResources(this, "$this");
            this.Opening += new System.ComponentModel.CancelEventHandler(this.TrayIconContextMenuStrip_Opening);
            this.ResumeLayout(false);

        }

        #endregion Methods
    }
}
