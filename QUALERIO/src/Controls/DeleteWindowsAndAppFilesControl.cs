/*
 * Shows eight check boxes, one for each child task of the Windows and application files delete
 * task, and turns the user's choices into entries of the shared TasksToExecute list. The
 * constructor labels each box with a task name and stores that task's Guid in the box's Tag, which
 * is how ApplyChanges and RefreshControl match boxes to tasks. RefreshControl copies the list into
 * the boxes. Each change to a box marks the control dirty and updates the execute buttons, and
 * ApplyChanges writes the boxes back to the list. The execute, add and abort handlers then pass
 * navigation to the Controller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace QUALERIO.Controls {
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;

    using QUALERIO;
    using QUALERIO.NavigationAction;
    using QUALERIO.Function;
    using Strings = QUALERIO.Strings;
    using QUALERIO.Function.Task;

    /// <summary>
    /// User control for secure delete windows and application files
    /// </summary>
    public class DeleteWindowsAndAppFilesControl : SEUserControl
    {
        /// <summary>
        /// Set while RefreshControl changes check states, so the CheckedChanged events it fires do
        /// not mark the control dirty.
        /// </summary>
        private bool _isLoading;

        private SELabelWithDivider lblWindowsOptions;
        private CheckBox chkLastOpenedFiles;
        private CheckBox chkTemporaryWindowsFiles;
        private CheckBox chkPicturepreviewCache;
        private CheckBox chkDeleteRecyclerAction;
        private SEHeaderAndDescription seHeaderAndDescriptionUserControl1;
        private CheckBox chkDeleteFlashCookies;
        private ContextMenuStrip SplitButtonDropDown;
        private ToolStripMenuItem addToolStripMenuItem;
        private SESplitButton splitBtnExecute;
        private Button btnAbort;
        private CheckBox chkDeleteDumpsTask;
        private CheckBox chkDeleteCheckDiskFilesTask;
        private CheckBox chkDeleteFTPAccountsTask;
        private Button btnExecute;
        private IContainer components = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteWindowsAndAppFilesControl"/> class.
        /// </summary>
        public DeleteWindowsAndAppFilesControl()
        {
            InitializeComponent();
            seHeaderAndDescriptionUserControl1.NameText = DeleteWindowsAndAppFiles.Instance.Name;
            seHeaderAndDescriptionUserControl1.DescriptionText = DeleteWindowsAndAppFiles.Instance.Description;

            chkLastOpenedFiles.Text = DeleteLastOpenedFilesTask.Instance.Name;
            // The Tag must hold a task Guid, because ApplyChanges and RefreshControl unbox every
            // check box Tag as a Guid.
            chkLastOpenedFiles.Tag = DeleteLastOpenedFilesTask.Instance.Id;

            chkPicturepreviewCache.Text = DeletePicturePreviewCacheTask.Instance.Name;
            chkPicturepreviewCache.Tag = DeletePicturePreviewCacheTask.Instance.Id;

            chkTemporaryWindowsFiles.Text = DeleteTempWindowsFilesTask.Instance.Name;
            chkTemporaryWindowsFiles.Tag = DeleteTempWindowsFilesTask.Instance.Id;

            chkDeleteRecyclerAction.Text = DeleteRecyclerTask.Instance.Name;
            chkDeleteRecyclerAction.Tag = DeleteRecyclerTask.Instance.Id;

            chkDeleteFlashCookies.Text = DeleteAdobeFlashTask.Instance.Name;
            chkDeleteFlashCookies.Tag = DeleteAdobeFlashTask.Instance.Id;

            chkDeleteDumpsTask.Text = DeleteDumpsTask.Instance.Name;
            chkDeleteDumpsTask.Tag = DeleteDumpsTask.Instance.Id;

            chkDeleteCheckDiskFilesTask.Text = DeleteCheckDiskFilesTask.Instance.Name;
            chkDeleteCheckDiskFilesTask.Tag = DeleteCheckDiskFilesTask.Instance.Id;
            
            chkDeleteFTPAccountsTask.Text = DeleteFTPAccountsTask.Instance.Name;
            chkDeleteFTPAccountsTask.Tag = DeleteFTPAccountsTask.Instance.Id;

            // Only one execute button stays visible and both call btnExecute_Click, but only the
            // split button offers the menu item that adds tasks to the list.
            if (SettingsClass.EnableDeleteLists)
                btnExecute.Hide();
            else
               splitBtnExecute.Hide();
        }

        /// <summary>
        /// Gets the status string.
        /// </summary>
        /// <value>The status string.</value>
        public override string StatusString {
            get {
                // When the task is unavailable, the status shows the engine task's reason in bold
                // instead of a count.
                if (!DeleteWindowsAndAppFilesTask.Instance.Enabled) {
                    _statusStringIsBold = true;
                    return DeleteWindowsAndAppFiles.Instance.EngineTask.ReasonForNotAvailible;
                }

                int selectedObjectsCount = 0;
                // Counts tasks already marked in the shared list, not the current check boxes, so
                // unapplied ticks do not change the count until ApplyChanges runs.
                foreach (BaseTask baseTask in TasksToExecute.MarkedForExecution) {
                    if (DeleteWindowsAndAppFiles.Instance.EngineTask.ChildTasks.Contains(baseTask))
                        selectedObjectsCount++;
                }

                if (selectedObjectsCount == 0) {
                    _statusStringIsBold = false;
                    return string.Empty;
                } else {
                    _statusStringIsBold = true;
                    // For example, two marked child tasks give "2 " followed by
                    // Strings.ObjectsSelected, and exactly one gives "1 " followed by
                    // Strings.ObjectSelected.
                    return selectedObjectsCount == 1
                               ? string.Format(CultureInfo.CurrentCulture,"{0} {1}", selectedObjectsCount, Strings.ObjectSelected)
                               : string.Format(CultureInfo.CurrentCulture, "{0} {1}", selectedObjectsCount,
                                               Strings.ObjectsSelected);
                }
            }
        }

        /// <summary>
        /// Gets the count of checked items.
        /// </summary>
        /// <value>The count of checked items.</value>
        private int CountOfCheckedItems
        {
            get
            {
                int count = 0;

                // Only direct children of this control are examined, so a check box placed inside
                // a nested container would not be counted.
                foreach (Control ctrl in Controls)
                {
                    CheckBox chk = ctrl as CheckBox;
                    if (chk == null)
                    {
                        continue;
                    }
                    if (chk.Checked)
                    {
                        count++;
                    }
                }

                return count;
            }
        }

        /// <summary>
        /// Applies the changes.
        /// </summary>
        /// <returns></returns>
        public override bool ApplyChanges() {
            Cursor.Current = Cursors.WaitCursor;
            bool alertIsShown = false;
            
            // Check boxes are visited in Controls order, which InitializeComponent sets with FTP
            // accounts first and last opened files last.
            foreach (Control ctrl in Controls)
            {
                CheckBox chk = ctrl as CheckBox;
                if (chk == null)
                {
                    continue;
                }

                string message = string.Empty;
                
                foreach (BaseTask subtask in DeleteWindowsAndAppFiles.Instance.EngineTask.ChildTasks)
                {
                    if ((Guid)chk.Tag != subtask.Id)
                    {
                        continue;
                    }

                    // A ticked task is added only if its CanBeSecurelyDeleted check passes;
                    // otherwise it stays out of the list and its message is kept for the alert,
                    // while an unticked task is removed.
                    if (chk.Checked)
                    {
                        if (subtask.CanBeSecurelyDeleted.CheckResult)
                            TasksToExecute.Add(subtask);
                        else
                            message = subtask.CanBeSecurelyDeleted.Message;
                    }
                    else
                    {
                        TasksToExecute.Remove(subtask);
                    }
                }

                // show alert only once
                if (!string.IsNullOrEmpty(message) && !alertIsShown)
                {
                    // When several ticked tasks are rejected, only the first message in Controls
                    // order appears; for example, if both FTP accounts and dumps fail, only the
                    // FTP accounts message is shown.
                    alertIsShown = true;
                    MessageBox.Show(message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

            }

            // Returns true and clears the dirty flag even when some ticked tasks were rejected.
            IsDirty = false;
            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Refreshes the control.
        /// </summary>
        public override void RefreshControl()
        {
            _isLoading = true;


            foreach (Control ctrl in Controls)
            {
                CheckBox chk = ctrl as CheckBox;
                if (chk == null)
                {
                    continue;
                }

                // Each box is cleared first and ticked only if its task is marked, so a box whose
                // task was removed from the list elsewhere ends up unticked.
                chk.Checked = false;

                // BaseTask.AllTasks is looked up by the Tag Guid, so each check box's task must be
                // registered there.
                if (TasksToExecute.MarkedForExecution.Contains(BaseTask.AllTasks[(Guid)chk.Tag]))
                {
                    chk.Checked = true;
                }
            }
            // Called explicitly because CheckedChanged does not fire for a box whose state did not
            // change, which would leave the buttons stale.
            EnableExecuteNowButton();

            _isLoading = false;
        }

        /// <summary>
        /// Enables the execute now button.
        /// </summary>
        private void EnableExecuteNowButton()
        {
            // Both buttons are set, including the hidden one, so whichever is shown is enabled
            // only while at least one box is ticked.
            splitBtnExecute.Enabled = (CountOfCheckedItems > 0);
            btnExecute.Enabled = (CountOfCheckedItems > 0);
        }

        /// <summary>
        /// Sets the dirty.
        /// </summary>
        private void SetDirty()
        {
            if (_isLoading == false)
            {
                IsDirty = true;
            }
        }

        #region Events

        private void btnExecute_Click(object sender, System.EventArgs e)
        {
            // Changes are applied first so that TasksToExecute holds the ticked tasks before the
            // ExecuteTasks action is raised.
            ApplyChanges();
            Controller.ActionOnChanged(NavigationAction.ExecuteTasks.Instance);
        }
        private void addToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Adds the ticked tasks to the list and returns to the start menu without executing
            // them.
            ApplyChanges();
            Controller.ActionOnChanged(NavigationAction.ShowStartMenu.Instance);
        }

        private void btnAbort_Click(object sender, System.EventArgs e)
        {
            // Navigates away without calling ApplyChanges, so ticks not yet applied never reach
            // TasksToExecute.
            Controller.ActionOnChanged(NavigationAction.ShowStartMenu.Instance);
        }

        private void chk_CheckedChanged(object sender, System.EventArgs e)
        {
            // Shared by all eight check boxes.
            SetDirty();
            EnableExecuteNowButton();
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The drop-down menu is created with the components container, so Dispose releases it
        /// together with that container.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DeleteWindowsAndAppFilesControl));
            this.lblWindowsOptions = new SELabelWithDivider();
            this.chkLastOpenedFiles = new CheckBox();
            this.chkTemporaryWindowsFiles = new CheckBox();
            this.chkPicturepreviewCache = new CheckBox();
            this.chkDeleteRecyclerAction = new CheckBox();
            this.seHeaderAndDescriptionUserControl1 = new SEHeaderAndDescription();
            this.chkDeleteFlashCookies = new CheckBox();
            this.SplitButtonDropDown = new ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new ToolStripMenuItem();
            this.splitBtnExecute = new SESplitButton();
            this.btnAbort = new Button();
            this.chkDeleteDumpsTask = new CheckBox();
            this.chkDeleteCheckDiskFilesTask = new CheckBox();
            this.chkDeleteFTPAccountsTask = new CheckBox();
            this.btnExecute = new Button();
            this.SplitButtonDropDown.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblWindowsOptions
            // 
            resources.ApplyResources(this.lblWindowsOptions, "lblWindowsOptions");
            this.lblWindowsOptions.ForeColor = SystemColors.ControlDarkDark;
            this.lblWindowsOptions.LineColor = SystemColors.ControlDark;
            this.lblWindowsOptions.LineShadowColor = SystemColors.ControlLightLight;
            this.lblWindowsOptions.Name = "lblWindowsOptions";
            this.lblWindowsOptions.ShowLinkButton = false;
            this.lblWindowsOptions.ShowRightImageButton = false;
            // 
            // chkLastOpenedFiles
            // 
            resources.ApplyResources(this.chkLastOpenedFiles, "chkLastOpenedFiles");
            this.chkLastOpenedFiles.Name = "chkLastOpenedFiles";
            this.chkLastOpenedFiles.UseVisualStyleBackColor = true;
            this.chkLastOpenedFiles.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkTemporaryWindowsFiles
            // 
            resources.ApplyResources(this.chkTemporaryWindowsFiles, "chkTemporaryWindowsFiles");
            this.chkTemporaryWindowsFiles.Name = "chkTemporaryWindowsFiles";
            this.chkTemporaryWindowsFiles.UseVisualStyleBackColor = true;
            this.chkTemporaryWindowsFiles.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkPicturepreviewCache
            // 
            resources.ApplyResources(this.chkPicturepreviewCache, "chkPicturepreviewCache");
            this.chkPicturepreviewCache.Name = "chkPicturepreviewCache";
            this.chkPicturepreviewCache.UseVisualStyleBackColor = true;
            this.chkPicturepreviewCache.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkDeleteRecyclerAction
            // 
            resources.ApplyResources(this.chkDeleteRecyclerAction, "chkDeleteRecyclerAction");
            this.chkDeleteRecyclerAction.Name = "chkDeleteRecyclerAction";
            this.chkDeleteRecyclerAction.UseVisualStyleBackColor = true;
            this.chkDeleteRecyclerAction.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // seHeaderAndDescriptionUserControl1
            // 
            resources.ApplyResources(this.seHeaderAndDescriptionUserControl1, "seHeaderAndDescriptionUserControl1");
            this.seHeaderAndDescriptionUserControl1.IsDirty = false;
            this.seHeaderAndDescriptionUserControl1.Name = "seHeaderAndDescriptionUserControl1";
            // 
            // chkDeleteFlashCookies
            // 
            resources.ApplyResources(this.chkDeleteFlashCookies, "chkDeleteFlashCookies");
            this.chkDeleteFlashCookies.Name = "chkDeleteFlashCookies";
            this.chkDeleteFlashCookies.UseVisualStyleBackColor = true;
            this.chkDeleteFlashCookies.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // SplitButtonDropDown
            // 
            resources.ApplyResources(this.SplitButtonDropDown, "SplitButtonDropDown");
            this.SplitButtonDropDown.Items.AddRange(new ToolStripItem[] {
            this.addToolStripMenuItem});
            this.SplitButtonDropDown.Name = "SplitButtonDropDown";
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            resources.ApplyResources(this.addToolStripMenuItem, "addToolStripMenuItem");
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // splitBtnExecute
            // 
            resources.ApplyResources(this.splitBtnExecute, "splitBtnExecute");
            this.splitBtnExecute.ContextMenuStrip = this.SplitButtonDropDown;
            this.splitBtnExecute.Name = "splitBtnExecute";
            this.splitBtnExecute.SplitMenuStrip = this.SplitButtonDropDown;
            this.splitBtnExecute.UseVisualStyleBackColor = true;
            this.splitBtnExecute.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // btnAbort
            // 
            resources.ApplyResources(this.btnAbort, "btnAbort");
            this.btnAbort.BackColor = SystemColors.ButtonFace;
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.UseVisualStyleBackColor = false;
            this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
            // 
            // chkDeleteDumpsTask
            // 
            resources.ApplyResources(this.chkDeleteDumpsTask, "chkDeleteDumpsTask");
            this.chkDeleteDumpsTask.Name = "chkDeleteDumpsTask";
            this.chkDeleteDumpsTask.UseVisualStyleBackColor = true;
            this.chkDeleteDumpsTask.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkDeleteCheckDiskFilesTask
            // 
            resources.ApplyResources(this.chkDeleteCheckDiskFilesTask, "chkDeleteCheckDiskFilesTask");
            this.chkDeleteCheckDiskFilesTask.Name = "chkDeleteCheckDiskFilesTask";
            this.chkDeleteCheckDiskFilesTask.UseVisualStyleBackColor = true;
            this.chkDeleteCheckDiskFilesTask.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkDeleteFTPAccountsTask
            // 
            resources.ApplyResources(this.chkDeleteFTPAccountsTask, "chkDeleteFTPAccountsTask");
            this.chkDeleteFTPAccountsTask.Name = "chkDeleteFTPAccountsTask";
            this.chkDeleteFTPAccountsTask.UseVisualStyleBackColor = true;
            this.chkDeleteFTPAccountsTask.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // btnExecute
            // 
            resources.ApplyResources(this.btnExecute, "btnExecute");
            this.btnExecute.BackColor = SystemColors.ButtonFace;
            this.btnExecute.Name = "btnExecute";
            this.btnExecute.UseVisualStyleBackColor = false;
            this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // DeleteWindowsAndAppFilesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.btnExecute);
            this.Controls.Add(this.chkDeleteFTPAccountsTask);
            this.Controls.Add(this.chkDeleteCheckDiskFilesTask);
            this.Controls.Add(this.chkDeleteDumpsTask);
            this.Controls.Add(this.btnAbort);
            this.Controls.Add(this.splitBtnExecute);
            this.Controls.Add(this.seHeaderAndDescriptionUserControl1);
            this.Controls.Add(this.chkDeleteFlashCookies);
            this.Controls.Add(this.chkDeleteRecyclerAction);
            this.Controls.Add(this.chkPicturepreviewCache);
            this.Controls.Add(this.chkTemporaryWindowsFiles);
            this.Controls.Add(this.chkLastOpenedFiles);
            this.Controls.Add(this.lblWindowsOptions);
            this.HelpTopicId = 5;
            this.Name = "DeleteWindowsAndAppFilesControl";
            this.SplitButtonDropDown.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
