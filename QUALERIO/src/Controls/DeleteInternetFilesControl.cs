/*
 * Shows the child tasks of the internet-files engine task as one collapsible panel per browser
 * name and version. It turns the user's checks into additions to and removals from the shared
 * TasksToExecute list. On load it walks the child tasks in their stored order, opens a new group
 * whenever name or version changes, and stacks one panel per group from the top. Check changes
 * mark the control dirty and re-enable the execute buttons, and collapse changes restack the
 * panels. The execute button and the add menu item both apply the checks before the controller
 * switches views; abort switches without applying.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using QUALERIO.Controls;
using QUALERIO.Function;
using NavigationActions = QUALERIO.NavigationAction;
using Task = QUALERIO.Function.Task.BaseTask;
using QUALERIO.Function.Task;
using System.Drawing;
using System.ComponentModel;

namespace QUALERIO.Controls
{
    public class DeleteInternetFilesControl : SEUserControl
    {
        /// <summary>
        /// Set only while RefreshControl runs, so CheckedChanged events raised by refreshing panels
        /// do not mark the control dirty.
        /// </summary>
        private bool _isLoading;
        private Panel panel1;
        private Panel panelContent;
        private SEHeaderAndDescription seHeaderAndDescriptionUserControl1;
        private ContextMenuStrip SplitButtonDropDown;
        private ToolStripMenuItem addToolStripMenuItem;
        private SESplitButton splitBtnExecute;
        private Panel panelContentEraser;
        private Button btnAbort;
        private Button btnExecute;
        private IContainer components = null;

        public DeleteInternetFilesControl()
        {
            this.InitializeComponent();
            this.seHeaderAndDescriptionUserControl1.NameText = NavigationActions.DeleteInternetFiles.Instance.Name;
            this.seHeaderAndDescriptionUserControl1.DescriptionText = NavigationActions.DeleteInternetFiles.Instance.Description;
            this.Load += new System.EventHandler(this.DeleteTempInternetFilesAction_Load);
            // Only one execute button is visible: the split button with its add menu when delete
            // lists are enabled, otherwise the plain button. Both are wired to btnExecute_Click.
            if (Function.SettingsClass.EnableDeleteLists)
                this.btnExecute.Hide();
            else
                this.splitBtnExecute.Hide();
        }

        public override string StatusString
        {
            get
            {
                // A disabled engine task shows its unavailability reason in bold instead of a
                // count.
                if (!DeleteInternetFilesTask.Instance.Enabled)
                {
                    this._statusStringIsBold = true;
                    return NavigationActions.DeleteInternetFiles.Instance.EngineTask.ReasonForNotAvailible;
                }

                // Counts tasks in the global marked list that belong to this engine task, not the
                // panels' current checks. For example, three marked child tasks give "3 " plus
                // ObjectsSelected in bold, and none gives an empty, non-bold status.
                int selectedCount = 0;
                foreach (Task task in TasksToExecute.MarkedForExecution)
                {
                    if (NavigationActions.DeleteInternetFiles.Instance.EngineTask.ChildTasks.Contains(task))
                        selectedCount++;
                }

                if (selectedCount == 0)
                {
                    this._statusStringIsBold = false;
                    return string.Empty;
                }

                this._statusStringIsBold = true;
                return selectedCount == 1 
                    ? string.Format(CultureInfo.CurrentCulture, "{0} {1}", selectedCount, Strings.ObjectSelected) 
                    : string.Format(CultureInfo.CurrentCulture, "{0} {1}", selectedCount, Strings.ObjectsSelected);
            }
        }

        /// <summary>
        /// Sums SelectedActions over the program panels only, skipping panelContentEraser and any
        /// other non-panel child.
        /// </summary>
        private int CountOfSelectedControls
        {
            get
            {
                int output = 0;
                foreach (Control control in this.panelContent.Controls)
                {
                    SECollapseableProgramPanel collapseableProgramPanel = control as SECollapseableProgramPanel;
                    if (collapseableProgramPanel == null) continue;
                    output += collapseableProgramPanel.SelectedActions.Count;
                }
                return output;
            }
        }

        private void EnableExecuteNowButton()
        {
            this.splitBtnExecute.Enabled = this.CountOfSelectedControls > 0;
            this.btnExecute.Enabled = this.CountOfSelectedControls > 0;
        }

        /// <summary>
        /// For each panel, a checked child task is added only if CanBeSecurelyDeleted passes;
        /// otherwise its message is kept, and a later failure in the same panel overwrites it.
        /// Tasks in neither the selected nor the not-selected list are left as they are. Only the
        /// first panel with a failure shows a warning, and the result is always true.
        /// </summary>
        public override bool ApplyChanges()
        {
            Cursor.Current = Cursors.WaitCursor;

            bool alertIsShown = false;

            foreach (Control control in this.panelContent.Controls)
            {
                SECollapseableProgramPanel collapseableProgramPanel = control as SECollapseableProgramPanel; 
                if (collapseableProgramPanel == null) continue;

                string message = string.Empty;
                
                foreach (Task task in NavigationActions.DeleteInternetFiles.Instance.EngineTask.ChildTasks)
                {
                    if (collapseableProgramPanel.SelectedActions.Contains(task))
                        if(task.CanBeSecurelyDeleted.CheckResult)
                            TasksToExecute.Add(task);
                        else
                            message = task.CanBeSecurelyDeleted.Message;

                    // This is checked independently of the selected branch, so a task listed as
                    // not selected is removed even if it was added above.
                    if (collapseableProgramPanel.NotSelectedActions.Contains(task))
                        TasksToExecute.Remove(task);
                }

                if (!string.IsNullOrEmpty(message) && !alertIsShown)
                {
                    alertIsShown = true;
                    MessageBox.Show(message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }


            }
            this.IsDirty = false;
            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Refreshes each program panel with layout suspended, then re-evaluates the execute
        /// buttons from the refreshed checks.
        /// </summary>
        public override void RefreshControl()
        {
            this._isLoading = true;
            this.panelContent.SuspendLayout();
            foreach (Control control in this.panelContent.Controls)
            {
                SECollapseableProgramPanel collapseableProgramPanel = control as SECollapseableProgramPanel;
                if (collapseableProgramPanel == null) continue;
                collapseableProgramPanel.RefreshControl();
            }
            this.panelContent.ResumeLayout();
            this.EnableExecuteNowButton();
            this._isLoading = false;
        }

        private void btnExecute_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Applying first means the execute view sees the updated TasksToExecute list.
            this.ApplyChanges();
            NavigationActions.Controller.ActionOnChanged(QUALERIO.NavigationAction.ExecuteTasks.Instance);

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Applies the current checks, then returns to the start menu so more tasks can be marked
        /// before executing.
        /// </summary>
        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ApplyChanges();
            NavigationActions.Controller.ActionOnChanged(QUALERIO.NavigationAction.ShowStartMenu.Instance);
        }

        private void DeleteTempInternetFilesAction_Load(object sender, EventArgs e)
        {
            List<Task> taskList = NavigationActions.DeleteInternetFiles.Instance.EngineTask.ChildTasks;
            // An empty name marks "no group open yet", so the first task does not flush an empty
            // group.
            Browser currentBrowser = new Browser {Name = string.Empty, DisplayVersion = string.Empty, InstalledProgramMajorVersionIsSupported = false };

            Dictionary<Browser, List<Task>> browserList = new Dictionary<Browser, List<Task>>();
            List<Task> addInList = new List<Task>();

            foreach (Task task in taskList)
            {
                // Tasks of one browser must be adjacent in ChildTasks. Otherwise the same name and
                // version come back as a new group, and Dictionary.Add throws on the repeated key.
                // For example, A, A, B flushes A when B arrives, and B is flushed after the loop.
                if ((!task.ProgramName.Equals(currentBrowser.Name) || !task.DisplayProgramVersion.Equals(currentBrowser.DisplayVersion)) && currentBrowser.Name != string.Empty)
                {
                    browserList.Add(currentBrowser, addInList);
                    addInList = new List<Task>();
                }

                // Browser is a struct, so the key stored by Add is a copy and mutating
                // currentBrowser here leaves it unchanged. The group takes the supported flag of
                // its last task, and tasks of unsupported versions are never listed, so a group
                // can end up with an empty list.
                currentBrowser.DisplayVersion = task.DisplayProgramVersion;
                currentBrowser.Name = task.ProgramName;
                currentBrowser.InstalledProgramMajorVersionIsSupported = task.InstalledProgramMajorVersionIsSupported;
                if (currentBrowser.InstalledProgramMajorVersionIsSupported)
                    addInList.Add(task);
            }

            // Flushes the last group. An empty ChildTasks list still adds the sentinel, giving one
            // panel titled " ".
            browserList.Add(currentBrowser, addInList);

            int top = 5;

            foreach (KeyValuePair<Browser, List<Task>> browser in browserList)
            {
                // The icon comes from the first listed task, so a group with no listed tasks gets
                // no image.
                Image browserImage = null;
                if (browser.Value.Count > 0)
                    browserImage = browser.Value[0].ProgramImage;

                // Groups for unsupported versions are shown disabled and without a select-all
                // button.
                SECollapseableProgramPanel myPanel = new SECollapseableProgramPanel(browser.Key.Name + " " + browser.Key.DisplayVersion, browserImage, browser.Key.InstalledProgramMajorVersionIsSupported, browser.Value)
                {
                    Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right),
                    ShowSelectAllButton = browser.Key.InstalledProgramMajorVersionIsSupported,
                    Top = top,
                    Left = 12,
                    Enabled = browser.Key.InstalledProgramMajorVersionIsSupported
                };

                Function.LogClass.WriteToLog("DeleteInternetFilesControl: add " + browser.Key.Name + " " + browser.Key.DisplayVersion + " " + (browser.Key.InstalledProgramMajorVersionIsSupported ? "supported" : "not supported"));

                // Stretches the panel across the client area, minus its left offset and both
                // horizontal paddings.
                myPanel.Width = this.panelContent.ClientSize.Width - myPanel.Left - this.panelContent.Padding.Right - this.panelContent.Padding.Left;
                myPanel.Expand();
                myPanel.PanelCollapseChanged += this.myPanel_PanelCollapseChanged;
                myPanel.CheckedChanged += this.myPanel_CheckedChanged;
                this.panelContent.Controls.Add(myPanel);

                // Each panel starts below the previous one plus its top margin. For example, with
                // height 100 and margin 3, panels sit at 5, 108 and 211.
                top += myPanel.Height + myPanel.Margin.Top;
            }
        }

        private void myPanel_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._isLoading)
            {
                this.IsDirty = true;
            }
            this.EnableExecuteNowButton();
        }

        /// <summary>
        /// Collapsing or expanding changes a panel's height, so every panel below it must be
        /// restacked.
        /// </summary>
        private void myPanel_PanelCollapseChanged(object sender, SECollapseableProgramPanel.CollapseChangedEventArgs e)
        {
            this.CalcCollapseControlPosistions();
        }

        private void CalcCollapseControlPosistions()
        {
            this.panelContent.SuspendLayout();

            int posY = 5;
            foreach (Control control in this.panelContent.Controls)
            {
                SECollapseableProgramPanel collapseableProgramPanel = control as SECollapseableProgramPanel;
                if (collapseableProgramPanel == null) continue;
                // Top is relative to the scrolled view, so the scroll offset is subtracted. With a
                // scroll value of 40, the first panel goes to -35.
                collapseableProgramPanel.Top = posY - this.panelContent.VerticalScroll.Value;
                posY += collapseableProgramPanel.Height + collapseableProgramPanel.Margin.Top;

            }

            this.panelContent.ResumeLayout();

            //trick to remove scroll bar (so width  calc correctly)
            this.panelContentEraser.Size = this.panelContent.Size;
            this.panelContentEraser.Size = new System.Drawing.Size(0, 0);

        }
        
        /// <summary>
        /// Leaves without ApplyChanges, so unapplied checks do not reach TasksToExecute.
        /// </summary>
        private void btnAbort_Click(object sender, EventArgs e)
        {
            NavigationActions.Controller.ActionOnChanged(QUALERIO.NavigationAction.ShowStartMenu.Instance);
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
        /// Designer layout: ApplyResources supplies localized text, positions and sizes, and both
        /// execute buttons share one Click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleteInternetFilesControl));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnAbort = new System.Windows.Forms.Button();
            this.splitBtnExecute = new QUALERIO.Controls.SESplitButton();
            this.SplitButtonDropDown = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelContent = new System.Windows.Forms.Panel();
            this.panelContentEraser = new System.Windows.Forms.Panel();
            this.seHeaderAndDescriptionUserControl1 = new QUALERIO.Controls.SEHeaderAndDescription();
            this.btnExecute = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SplitButtonDropDown.SuspendLayout();
            this.panelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnExecute);
            this.panel1.Controls.Add(this.btnAbort);
            this.panel1.Controls.Add(this.splitBtnExecute);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnAbort
            // 
            resources.ApplyResources(this.btnAbort, "btnAbort");
            this.btnAbort.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.UseVisualStyleBackColor = false;
            this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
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
            // SplitButtonDropDown
            // 
            resources.ApplyResources(this.SplitButtonDropDown, "SplitButtonDropDown");
            this.SplitButtonDropDown.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem});
            this.SplitButtonDropDown.Name = "SplitButtonDropDown";
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            resources.ApplyResources(this.addToolStripMenuItem, "addToolStripMenuItem");
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // panelContent
            // 
            resources.ApplyResources(this.panelContent, "panelContent");
            this.panelContent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelContent.Controls.Add(this.panelContentEraser);
            this.panelContent.Name = "panelContent";
            // 
            // panelContentEraser
            // 
            resources.ApplyResources(this.panelContentEraser, "panelContentEraser");
            this.panelContentEraser.Name = "panelContentEraser";
            // 
            // seHeaderAndDescriptionUserControl1
            // 
            resources.ApplyResources(this.seHeaderAndDescriptionUserControl1, "seHeaderAndDescriptionUserControl1");
            this.seHeaderAndDescriptionUserControl1.IsDirty = false;
            this.seHeaderAndDescriptionUserControl1.Name = "seHeaderAndDescriptionUserControl1";
            // 
            // btnExecute
            // 
            resources.ApplyResources(this.btnExecute, "btnExecute");
            this.btnExecute.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnExecute.Name = "btnExecute";
            this.btnExecute.UseVisualStyleBackColor = false;
            this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // DeleteInternetFilesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.seHeaderAndDescriptionUserControl1);
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.panel1);
            this.HelpTopicId = 3;
            this.Name = "DeleteInternetFilesControl";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.SplitButtonDropDown.ResumeLayout(false);
            this.panelContent.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        /// <summary>
        /// The group key. Default struct equality compares all three fields, so the supported flag
        /// is part of the key as well as name and version.
        /// </summary>
        private struct Browser
        {
            public string Name;
            public string DisplayVersion;
            public bool InstalledProgramMajorVersionIsSupported;
        }
    }
}
