namespace QUALERIO.Controls
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Windows.Forms;
    using QUALERIO.Function;
    using QUALERIO.Function.Xml;
    using QUALERIO.NavigationAction;
    using FreeSpaceWipingTask = QUALERIO.Function.Task.FreeSpaceWipingTask;

    /// <summary>
    /// The Free-space wiping page: the Disk erase page's layout (it reads DiskEraseControl's
    /// resources), with the drive grid in its FreeSpaceWiping mode, where only partitions are
    /// selected.
    /// </summary>
    public class FreeSpaceWipingControl : SEUserControl
    {
        private bool _isLoading;
        private System.ComponentModel.IContainer components;
        private DrivesUserControl drivesUserControl1;
        private SEHeaderAndDescription seHeaderAndDescriptionUserControl1;
        private Button cmdRefresh;
        private ContextMenuStrip SplitButtonDropDown;
        private ToolStripMenuItem addToolStripMenuItem;
        private SESplitButton splitBtnExecute;
        private Button btnAbort;
        private Button btnExecute;

        public FreeSpaceWipingControl()
        {
            InitializeComponent();
            seHeaderAndDescriptionUserControl1.NameText = FreeSpaceWiping.Instance.Name;
            seHeaderAndDescriptionUserControl1.DescriptionText = FreeSpaceWiping.Instance.Description;
            drivesUserControl1.SelectionChanged += DrivesUserControl1SelectionChanged;
            // Only one execute button is shown. When delete lists are enabled, the split button
            // with its "add" menu is used. Both buttons share btnExecute_Click.
            if (SettingsClass.EnableDeleteLists) btnExecute.Hide();
            else splitBtnExecute.Hide();
        }

        public override string StatusString
        {
            get
            {
                // A disabled engine overrides everything else: its reason is shown in bold, even
                // if the task is queued.
                if (!FreeSpaceWiping.Instance.EngineTask.Enabled)
                {
                    _statusStringIsBold = true;
                    return FreeSpaceWiping.Instance.EngineTask.ReasonForNotAvailible;
                }
                if (!TasksToExecute.MarkedForExecution.Contains(FreeSpaceWipingTask.Instance))
                {
                    _statusStringIsBold = false;
                    return string.Empty;
                }
                _statusStringIsBold = true;
                int count = FreeSpaceWiping.Instance.UserSelectedItemCount;
                // The count is followed by the singular text for exactly 1 and the plural text
                // otherwise, including 0.
                return string.Format(CultureInfo.CurrentCulture, "{0} {1}", count, count == 1 ? QUALERIO.Strings.ObjectSelected : QUALERIO.Strings.ObjectsSelected);
            }
        }

        /// <summary>
        /// Copies the grid selection into FreeSpaceWiping and queues the task, or unqueues it when
        /// nothing is selected. Returns false if the task could not be queued, and the page then
        /// stays dirty.
        /// </summary>
        public override bool ApplyChanges()
        {
            // Cleared first so that items from an earlier apply do not accumulate.
            FreeSpaceWiping.Instance.ClearUserSelectedItems();
            foreach (XmlFileSystemObject fileSystemObject in drivesUserControl1.UserSelectedFileSystemObjects)
                FreeSpaceWiping.Instance.AddUserSelectedFileSystemObject(fileSystemObject);

            if (FreeSpaceWiping.Instance.UserSelectedItemCount > 0)
            {
                if (!TasksToExecute.Add(FreeSpaceWipingTask.Instance))
                {
                    // No selection is kept for a task that did not get queued.
                    FreeSpaceWiping.Instance.ClearUserSelectedItems();
                    return false;
                }
            }
            else
            {
                TasksToExecute.Remove(FreeSpaceWipingTask.Instance);
            }
            IsDirty = false;
            return true;
        }

        public override void RefreshControl()
        {
            // Stops the programmatic reselection below from marking the page dirty through
            // SelectionChanged.
            _isLoading = true;
            drivesUserControl1.RefreshMe(false, false, false);
            // A stored selection is restored only while the task is queued.
            if (TasksToExecute.MarkedForExecution.Contains(FreeSpaceWipingTask.Instance))
                drivesUserControl1.SelectDrivesAndPartitions(FreeSpaceWiping.Instance.UserSelectedFileSystemObjects);
            EnableExecuteNowButton();
            _isLoading = false;
        }

        private void DrivesUserControl1SelectionChanged(object sender, EventArgs e)
        {
            if (!_isLoading) IsDirty = true;
            EnableExecuteNowButton();
        }

        private void EnableExecuteNowButton()
        {
            bool selected = drivesUserControl1.UserSelectedFileSystemObjects.Count > 0;
            splitBtnExecute.Enabled = selected;
            btnExecute.Enabled = selected;
        }

        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ApplyChanges()) Controller.ActionOnChanged(ShowStartMenu.Instance);
        }

        private void btnExecute_Click(object sender, EventArgs e)
        {
            // The method chooser reloads even when ApplyChanges fails.
            if (ApplyChanges()) Controller.ActionOnChanged(ExecuteTasks.Instance);
            SEMethodChooser.SEMethodChooser_Reload();
        }

        private void cmdRefresh_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            // Copied before the reload so the same objects can be selected again in the rebuilt
            // grid. _isLoading is not set here, so that reselection marks the page dirty.
            var selection = new Collection<XmlFileSystemObject>();
            foreach (XmlFileSystemObject fileSystemObject in drivesUserControl1.UserSelectedFileSystemObjects)
                selection.Add(fileSystemObject);
            drivesUserControl1.RefreshMe(true, false, false);
            drivesUserControl1.SelectDrivesAndPartitions(selection);
            EnableExecuteNowButton();
            Cursor = Cursors.Default;
        }

        private void btnAbort_Click(object sender, EventArgs e)
        {
            Controller.ActionOnChanged(ShowStartMenu.Instance);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(DiskEraseControl));
            drivesUserControl1 = new DrivesUserControl();
            seHeaderAndDescriptionUserControl1 = new SEHeaderAndDescription();
            cmdRefresh = new Button();
            SplitButtonDropDown = new ContextMenuStrip(components);
            addToolStripMenuItem = new ToolStripMenuItem();
            splitBtnExecute = new SESplitButton();
            btnAbort = new Button();
            btnExecute = new Button();
            SplitButtonDropDown.SuspendLayout();
            SuspendLayout();

            resources.ApplyResources(drivesUserControl1, "drivesUserControl1");
            drivesUserControl1.UsageMode = DrivesUserControl.ControlUsageMode.FreeSpaceWiping;
            resources.ApplyResources(seHeaderAndDescriptionUserControl1, "seHeaderAndDescriptionUserControl1");
            resources.ApplyResources(cmdRefresh, "cmdRefresh");
            cmdRefresh.Click += cmdRefresh_Click;
            resources.ApplyResources(SplitButtonDropDown, "SplitButtonDropDown");
            SplitButtonDropDown.Items.Add(addToolStripMenuItem);
            resources.ApplyResources(addToolStripMenuItem, "addToolStripMenuItem");
            addToolStripMenuItem.Click += addToolStripMenuItem_Click;
            resources.ApplyResources(splitBtnExecute, "splitBtnExecute");
            splitBtnExecute.ContextMenuStrip = SplitButtonDropDown;
            splitBtnExecute.SplitMenuStrip = SplitButtonDropDown;
            splitBtnExecute.UseVisualStyleBackColor = true;
            splitBtnExecute.Click += btnExecute_Click;
            resources.ApplyResources(btnAbort, "btnAbort");
            btnAbort.Click += btnAbort_Click;
            resources.ApplyResources(btnExecute, "btnExecute");
            btnExecute.Click += btnExecute_Click;

            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Window;
            Controls.Add(btnExecute);
            Controls.Add(btnAbort);
            Controls.Add(splitBtnExecute);
            Controls.Add(cmdRefresh);
            Controls.Add(seHeaderAndDescriptionUserControl1);
            Controls.Add(drivesUserControl1);
            HelpTopicId = 11;
            Name = "FreeSpaceWipingControl";
            SplitButtonDropDown.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
