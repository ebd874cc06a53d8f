/*
 * Shows a start page where six picture-and-link pairs each open one navigation action, and an info
 * label under each pair shows that action's status string in bold or regular type. An execute
 * split button appears only while TasksToExecute holds tasks, and its drop-down can save or reset
 * the delete list. The constructor fills images, names and tooltips from each action's singleton
 * and then subscribes to static events. Delete-list loads and clears and registration data changes
 * trigger RefreshControl, which rebuilds status texts, fonts, enabled states and the last-analysis
 * text. Action start and stop events turn the links off and on, and are marshalled onto the UI
 * thread first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using QUALERIOResources = QUALERIO.Properties.Resources;
using QUALERIO.NavigationAction;
using QUALERIO.Function;
using QUALERIO.Function.Xml;
using QUALERIO.Function.Task;
using System.Drawing;
using QUALERIO.Function.Helper;

namespace QUALERIO.Controls
{
    /// <summary>
    /// User control with main functions.
    /// </summary>
    public class Start : SEUserControl
    {
        /// <summary>
        /// Private initialization for all components in the user control.
        /// </summary>
        Panel panelStart;
        HelpProvider helpProvider1;
        /// <summary>
        /// Shows the text from GetLastAnalysisDateString; it is set on every RefreshControl and
        /// again whenever the analyser finishes.
        /// </summary>
        LinkLabel lblLastExecution;
        Label lblWipePartitionInfo;
        LinkLabel lblWipePartition;
        PictureBox pctWipePartition;
        Label lblTotalEraseInfo;
        PictureBox pctTotalErase;
        LinkLabel lblTotalErase;
        Label lblFreeSpaceWipingInfo;
        LinkLabel lblFreeSpaceWiping;
        Label lblDeleteTempInternetFilesInfo;
        LinkLabel lblDeleteTempInternetFiles;
        Label lblDeleteTempFilesInfo;
        LinkLabel lblDeleteTempFiles;
        Label lblDeleteFilesFoldersInfo;
        PictureBox pctDeleteFilesFolders;
        LinkLabel lblDeleteFilesFolders;
        ScanUserControl scanUserControl1;
        /// <summary>
        /// Drop-down of btnExecute holding the reset and save items; the constructor removes both
        /// items when delete lists are disabled.
        /// </summary>
        ContextMenuStrip SplitButtonDropDown;
        ToolStripMenuItem resetDeleteListToolStripMenuItem;
        /// <summary>
        /// Visible only while TasksToExecute.Count is above zero; SetVisibleExecutionButtons
        /// re-evaluates this after action changes and after every EnableButtons call.
        /// </summary>
        SESplitButton btnExecute;
        PictureBox pctFreeSpaceWiping;
        PictureBox pctDeleteTempInternetFiles;
        PictureBox pctDeleteTempFiles;
        private SEHeaderAndDescription seHeaderAndDescriptionUserControl1;
        /// <summary>
        /// Each picture box and its link label get the same tooltip, the action's Description, so
        /// hovering over either one shows the same text.
        /// </summary>
        ToolTip toolTip;
        ToolStripMenuItem saveDeleteListToolStripMenuItem;
        private Label label6;
        private Label label5;
        private Label label4;
        private Label label3;
        private Label label2;
        private Label label1;
        /// <summary>
        /// Owns the context menu and tooltip, which are created with it as their container, and is
        /// disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Normal constructor without parameter.
        /// </summary>
        public Start()
        {
            // Creates every control field; all the code below dereferences these fields, so this
            // call must come first.
            InitializeComponent();

            // When DesignMode is true, only the designer layout is built, and no images, texts,
            // tooltips or event subscriptions are set up.
            if (DesignMode)
                return;        
            // The same four steps repeat for each of the six actions: image on the picture box,
            // name on the link label, and description as the tooltip of both.
            this.pctDeleteFilesFolders.Image = NavigationAction.DeleteFilesFolders.Instance.Image;
            this.lblDeleteFilesFolders.Text = NavigationAction.DeleteFilesFolders.Instance.Name;
            toolTip.SetToolTip(pctDeleteFilesFolders, NavigationAction.DeleteFilesFolders.Instance.Description);
            toolTip.SetToolTip(lblDeleteFilesFolders, NavigationAction.DeleteFilesFolders.Instance.Description);

            this.pctFreeSpaceWiping.Image = NavigationAction.FreeSpaceWiping.Instance.Image;
            this.lblFreeSpaceWiping.Text = NavigationAction.FreeSpaceWiping.Instance.Name;
            toolTip.SetToolTip(pctFreeSpaceWiping, NavigationAction.FreeSpaceWiping.Instance.Description);
            toolTip.SetToolTip(lblFreeSpaceWiping, NavigationAction.FreeSpaceWiping.Instance.Description);

            // The WipePartition picture and label are bound to the DiskErase action, and clicks on
            // them also go to DiskErase.
            this.pctWipePartition.Image = NavigationAction.DiskErase.Instance.Image;
            this.lblWipePartition.Text = NavigationAction.DiskErase.Instance.Name;
            toolTip.SetToolTip(pctWipePartition, NavigationAction.DiskErase.Instance.Description);
            toolTip.SetToolTip(lblWipePartition, NavigationAction.DiskErase.Instance.Description);

            this.pctDeleteTempFiles.Image = NavigationAction.DeleteWindowsAndAppFiles.Instance.Image;
            this.lblDeleteTempFiles.Text = NavigationAction.DeleteWindowsAndAppFiles.Instance.Name;
            toolTip.SetToolTip(pctDeleteTempFiles, NavigationAction.DeleteWindowsAndAppFiles.Instance.Description);
            toolTip.SetToolTip(lblDeleteTempFiles, NavigationAction.DeleteWindowsAndAppFiles.Instance.Description);

            this.pctDeleteTempInternetFiles.Image = NavigationAction.DeleteInternetFiles.Instance.Image;
            this.lblDeleteTempInternetFiles.Text = NavigationAction.DeleteInternetFiles.Instance.Name;
            toolTip.SetToolTip(pctDeleteTempInternetFiles, NavigationAction.DeleteInternetFiles.Instance.Description);
            toolTip.SetToolTip(lblDeleteTempInternetFiles, NavigationAction.DeleteInternetFiles.Instance.Description);

            this.pctTotalErase.Image = NavigationAction.TotalErase.Instance.Image;
            this.lblTotalErase.Text = NavigationAction.TotalErase.Instance.Name;
            toolTip.SetToolTip(pctTotalErase, NavigationAction.TotalErase.Instance.Description);
            toolTip.SetToolTip(lblTotalErase, NavigationAction.TotalErase.Instance.Description);

            this.saveDeleteListToolStripMenuItem.Image = AdditionalResources.GetBitmap(QUALERIO.Properties.ImageResourceNames.SaveDeleteLists_16);
            this.resetDeleteListToolStripMenuItem.Image = AdditionalResources.GetBitmap(QUALERIO.Properties.ImageResourceNames.DeleteListRestet_16);

            // Sets the first visibility of the execute button from the current task count, before
            // any ActionChanged event can arrive.
            this.SetVisibleExecutionButtons();

            // Subscribing happens once per constructed instance; a second call to the public
            // RegisterEventListener would attach every handler again, so each event would run it
            // twice.
            this.RegisterEventListener();
                        
            // With delete lists disabled, both menu items are removed, which leaves the split
            // button's drop-down empty.
            if (!SettingsClass.EnableDeleteLists)
            {
                SplitButtonDropDown.Items.Remove(saveDeleteListToolStripMenuItem);
                SplitButtonDropDown.Items.Remove(resetDeleteListToolStripMenuItem);
            }
        }

        /// <summary>
        /// Forwards to the embedded scan control; this control adds no logic of its own here.
        /// </summary>
        internal void AnalyseOnStart()
        {
            scanUserControl1.AnalyseOnStart();
        }

        #region Events / Registrations
        /// <summary>
        /// Hooks static application events to refresh handlers, then wires each action's link label
        /// LinkClicked, label Click and picture Click to the same navigation method.
        /// </summary>
        public void RegisterEventListener()
        {
            QUALERIO.Function.ActionDeleteLists.DeleteListLoaded += new System.EventHandler<System.EventArgs>(this.ActionDeleteLists_DeleteListLoaded);
            QUALERIO.Function.ActionDeleteLists.DeleteListCleared += new System.EventHandler<System.EventArgs>(this.ActionDeleteLists_DeleteListCleared);

            QUALERIO.NavigationAction.Controller.ActionChanged += new System.EventHandler<QUALERIO.NavigationAction.Controller.ActionChangedEventArgs>(Controller_ActionChanged);
            QUALERIO.NavigationAction.Controller.RequestActionChanged += new System.EventHandler<QUALERIO.NavigationAction.Controller.ActionChangedEventArgs>(Controller_RequestActionChanged);

            // The analyser finishing updates only the last-analysis label, not the status labels
            // or the enabled states.
            QUALERIO.Function.Analyser.AnalyserFinishedWorking += new QUALERIO.Function.AnalyserFinishedWorking(this.Analyser_AnalyserFinishedWorking);

            QUALERIO.Function.Constants.RegistrationData_Changed += new EventHandler<EventArgs>(RegistrationData_Changed);

            NavigationBase.NavigationActionStarted += new EventHandler<EventArgs>(NavigationBase_NavigationActionStarted);
            NavigationBase.NavigationActionStopped += new EventHandler<EventArgs>(NavigationBase_NavigationActionStopped);

            // Clicking the execute button runs the SSD check before switching to the execute page.
            this.btnExecute.Click += new EventHandler(ChangeToExecuteTasks);

            this.lblDeleteFilesFolders.LinkClicked += new LinkLabelLinkClickedEventHandler(ChangeToDeleteFilesFolders);
            this.lblDeleteFilesFolders.Click += new EventHandler(ChangeToDeleteFilesFolders);
            this.pctDeleteFilesFolders.Click += new EventHandler(ChangeToDeleteFilesFolders);
            // The picture boxes switch the control's cursor to a hand on mouse move and back on
            // leave, so they act like the link beside them.
            this.pctDeleteFilesFolders.MouseMove += new MouseEventHandler(ShowCursorHand);
            this.pctDeleteFilesFolders.MouseLeave += new EventHandler(ShowCursorDefault);

            this.lblDeleteTempFiles.LinkClicked += new LinkLabelLinkClickedEventHandler(ChangeToDeleteWindowsAndAppFiles);
            this.lblDeleteTempFiles.Click += new EventHandler(ChangeToDeleteWindowsAndAppFiles);
            this.pctDeleteTempFiles.Click += new EventHandler(ChangeToDeleteWindowsAndAppFiles);
            this.pctDeleteTempFiles.MouseMove += new MouseEventHandler(ShowCursorHand);
            this.pctDeleteTempFiles.MouseLeave += new EventHandler(ShowCursorDefault);

            this.lblDeleteTempInternetFiles.LinkClicked += new LinkLabelLinkClickedEventHandler(ChangeToDeleteInternetFiles);
            this.lblDeleteTempInternetFiles.Click += new EventHandler(ChangeToDeleteInternetFiles);
            this.pctDeleteTempInternetFiles.Click += new EventHandler(ChangeToDeleteInternetFiles);
            this.pctDeleteTempInternetFiles.MouseMove += new MouseEventHandler(ShowCursorHand);
            this.pctDeleteTempInternetFiles.MouseLeave += new EventHandler(ShowCursorDefault);

            this.lblFreeSpaceWiping.LinkClicked += new LinkLabelLinkClickedEventHandler(ChangeToFreeSpaceWiping);
            this.lblFreeSpaceWiping.Click += new EventHandler(ChangeToFreeSpaceWiping);
            this.pctFreeSpaceWiping.Click += new EventHandler(ChangeToFreeSpaceWiping);
            this.pctFreeSpaceWiping.MouseMove += new MouseEventHandler(ShowCursorHand);
            this.pctFreeSpaceWiping.MouseLeave += new EventHandler(ShowCursorDefault);

            this.lblTotalErase.LinkClicked += new LinkLabelLinkClickedEventHandler(ChangeToTotalErase);
            this.lblTotalErase.Click += new EventHandler(ChangeToTotalErase);
            this.pctTotalErase.Click += new EventHandler(ChangeToTotalErase);
            this.pctTotalErase.MouseMove += new MouseEventHandler(ShowCursorHand);
            this.pctTotalErase.MouseLeave += new EventHandler(ShowCursorDefault);

            this.lblWipePartition.LinkClicked += new LinkLabelLinkClickedEventHandler(ChangeToDiskErase);
            this.lblWipePartition.Click += new EventHandler(ChangeToDiskErase);
            this.pctWipePartition.Click += new EventHandler(ChangeToDiskErase);
            this.pctWipePartition.MouseMove += new MouseEventHandler(ShowCursorHand);
            this.pctWipePartition.MouseLeave += new EventHandler(ShowCursorDefault);
        }

        delegate void ActionStoppedCallback(object sender, EventArgs e);
        /// <summary>
        /// May be raised off the UI thread; in that case it re-enters itself through Invoke, which
        /// blocks the raising thread until the UI thread has run the second pass and re-enabled the
        /// links.
        /// </summary>
        void NavigationBase_NavigationActionStopped(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                ActionStoppedCallback d = new ActionStoppedCallback(NavigationBase_NavigationActionStopped);
                this.Invoke(d, new object[] { sender, e });
                return;
            }
            EnableButtons(true);
        }

        delegate void ActionStartedCallback(object sender, EventArgs e);
        /// <summary>
        /// Same marshalling pattern as the stopped handler; while an action runs, every action link
        /// and picture is disabled.
        /// </summary>
        void NavigationBase_NavigationActionStarted(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                ActionStartedCallback d = new ActionStartedCallback(NavigationBase_NavigationActionStarted);
                this.Invoke(d, new object[] { sender, e });
                return;
            }
            EnableButtons(false);
        }

        /// <summary>
        /// Event handler (DeleteListCleared).
        /// </summary>
        void ActionDeleteLists_DeleteListCleared(object sender, EventArgs e)
        {
            // A cleared delete list changes the action status strings, so the whole control is
            // refreshed.
            this.RefreshControl();
        }

        /// <summary>
        /// Event handler (ActionChanged).
        /// </summary>
        void Controller_ActionChanged(object sender, EventArgs e)
        {
            // Any action change only re-evaluates whether the execute button should be visible.
            this.SetVisibleExecutionButtons();
        }

        /// <summary>
        /// Event handler (RequestActionChanged).
        /// </summary>
        void Controller_RequestActionChanged(object sender, Controller.ActionChangedEventArgs e)
        {
            // With delete lists disabled, asking for the start, options or report page empties the
            // task queue. Otherwise, a request sent by ExecuteTasks empties it only if the queue
            // was built automatically. For example, with delete lists enabled and a queue the user
            // built, the queue is kept.
            if (!SettingsClass.EnableDeleteLists && (e.NewAction is ShowStartMenu || e.NewAction is ShowOptions || e.NewAction is ShowReportMenu))
            {
                TasksToExecute.Clear();
            }
            else if (sender is ExecuteTasks)
            {
                if (TasksToExecute.IsAutomaticCreatedCollection)
                {
                    TasksToExecute.Clear();
                }
            }
        }
        #endregion

        /// <summary>
        /// Event handler (DeleteListLoaded).
        /// </summary>
        void ActionDeleteLists_DeleteListLoaded(object sender, EventArgs e)
        {
            // A loaded delete list changes the status strings, so the whole control is refreshed.
            RefreshControl();
        }
        #region Overrides
        /// <summary>
        /// Refreshes the elements for changing language etc...
        /// </summary>
        public override void RefreshControl()
        {
            // Runs the same text, font and dispose sequence for each of the six info labels, then
            // updates the last-analysis text and finally calls EnableButtons(true), which also
            // re-evaluates the execute button.
            this.lblDeleteFilesFoldersInfo.Text = DeleteFilesFolders.Instance.NavigationControl.StatusString;

            // A new Font is built on every refresh, keeping the family and size and switching only
            // the style. The font it replaces is disposed.
            Font oldFont = this.lblDeleteFilesFoldersInfo.Font;
            // Label.Font returns the parent's font until the label has its own, so the first
            // refresh reads the panel's font as oldFont.
            this.lblDeleteFilesFoldersInfo.Font = DeleteFilesFolders.Instance.NavigationControl.StatusStringIsBold ?
                new Font(this.lblDeleteFilesFoldersInfo.Font.Name, this.lblDeleteFilesFoldersInfo.Font.Size, FontStyle.Bold) :
                new Font(this.lblDeleteFilesFoldersInfo.Font.Name, this.lblDeleteFilesFoldersInfo.Font.Size, FontStyle.Regular);
            DisposeReplacedFont(this.lblDeleteFilesFoldersInfo, oldFont);
                
            this.lblFreeSpaceWipingInfo.Text = FreeSpaceWiping.Instance.NavigationControl.StatusString;

            oldFont = this.lblFreeSpaceWipingInfo.Font;
            this.lblFreeSpaceWipingInfo.Font = FreeSpaceWiping.Instance.NavigationControl.StatusStringIsBold ?
                new Font(this.lblFreeSpaceWipingInfo.Font.Name, this.lblFreeSpaceWipingInfo.Font.Size, FontStyle.Bold) :
                new Font(this.lblFreeSpaceWipingInfo.Font.Name, this.lblFreeSpaceWipingInfo.Font.Size, FontStyle.Regular);
            DisposeReplacedFont(this.lblFreeSpaceWipingInfo, oldFont);

            this.lblDeleteTempFilesInfo.Text = DeleteWindowsAndAppFiles.Instance.NavigationControl.StatusString;

            oldFont = this.lblDeleteTempFilesInfo.Font;
            this.lblDeleteTempFilesInfo.Font = DeleteWindowsAndAppFiles.Instance.NavigationControl.StatusStringIsBold ?
                new Font(this.lblDeleteTempFilesInfo.Font.Name, this.lblDeleteTempFilesInfo.Font.Size, FontStyle.Bold) :
                new Font(this.lblDeleteTempFilesInfo.Font.Name, this.lblDeleteTempFilesInfo.Font.Size, FontStyle.Regular);
            DisposeReplacedFont(this.lblDeleteTempFilesInfo, oldFont);
            this.lblDeleteTempInternetFilesInfo.Text = DeleteInternetFiles.Instance.NavigationControl.StatusString;

            oldFont = this.lblDeleteTempInternetFilesInfo.Font;
            this.lblDeleteTempInternetFilesInfo.Font = DeleteInternetFiles.Instance.NavigationControl.StatusStringIsBold ?
               new Font(this.lblDeleteTempInternetFilesInfo.Font.Name, this.lblDeleteTempInternetFilesInfo.Font.Size, FontStyle.Bold) :
               new Font(this.lblDeleteTempInternetFilesInfo.Font.Name, this.lblDeleteTempInternetFilesInfo.Font.Size, FontStyle.Regular);
            DisposeReplacedFont(this.lblDeleteTempInternetFilesInfo, oldFont);

            this.lblWipePartitionInfo.Text = DiskErase.Instance.NavigationControl.StatusString;

            oldFont = this.lblWipePartitionInfo.Font;
            this.lblWipePartitionInfo.Font = DiskErase.Instance.NavigationControl.StatusStringIsBold ?
               new Font(this.lblWipePartitionInfo.Font.Name, this.lblWipePartitionInfo.Font.Size, FontStyle.Bold) :
               new Font(this.lblWipePartitionInfo.Font.Name, this.lblWipePartitionInfo.Font.Size, FontStyle.Regular);
            DisposeReplacedFont(this.lblWipePartitionInfo, oldFont);


            this.lblTotalEraseInfo.Text = TotalErase.Instance.NavigationControl.StatusString;

            oldFont = this.lblTotalEraseInfo.Font;
            this.lblTotalEraseInfo.Font = TotalErase.Instance.NavigationControl.StatusStringIsBold ?
              new Font(this.lblTotalEraseInfo.Font.Name, this.lblTotalEraseInfo.Font.Size, FontStyle.Bold) :
              new Font(this.lblTotalEraseInfo.Font.Name, this.lblTotalEraseInfo.Font.Size, FontStyle.Regular);
            DisposeReplacedFont(this.lblTotalEraseInfo, oldFont);

            // A single space here means that no analysis has been recorded or that formatting
            // failed.
            this.lblLastExecution.Text = GetLastAnalysisDateString();

            EnableButtons(true);
        }

        #endregion

        /// <summary>
        /// Each link and picture is enabled only when its action's engine task is enabled and
        /// enable is true. For example, a disabled engine task with enable true gives false, and an
        /// enabled task with enable false also gives false.
        /// </summary>
        private void EnableButtons(bool enable)
        {
            this.lblDeleteFilesFolders.Enabled = DeleteFilesFolders.Instance.EngineTask.Enabled ? enable : false;
            this.pctDeleteFilesFolders.Enabled = DeleteFilesFolders.Instance.EngineTask.Enabled ? enable : false;

            this.lblFreeSpaceWiping.Enabled = FreeSpaceWiping.Instance.EngineTask.Enabled ? enable : false;
            this.pctFreeSpaceWiping.Enabled = FreeSpaceWiping.Instance.EngineTask.Enabled ? enable : false;

            this.lblDeleteTempFiles.Enabled = DeleteWindowsAndAppFiles.Instance.EngineTask.Enabled ? enable : false;
            this.pctDeleteTempFiles.Enabled = DeleteWindowsAndAppFiles.Instance.EngineTask.Enabled ? enable : false;

            this.lblDeleteTempInternetFiles.Enabled = DeleteInternetFiles.Instance.EngineTask.Enabled ? enable : false;
            this.pctDeleteTempInternetFiles.Enabled = DeleteInternetFiles.Instance.EngineTask.Enabled ? enable : false;

            this.lblWipePartition.Enabled = DiskErase.Instance.EngineTask.Enabled ? enable : false;
            this.pctWipePartition.Enabled = DiskErase.Instance.EngineTask.Enabled ? enable : false;

            this.lblTotalErase.Enabled = TotalErase.Instance.EngineTask.Enabled ? enable : false;
            this.pctTotalErase.Enabled = TotalErase.Instance.EngineTask.Enabled ? enable : false;

            // Because every enable or disable also re-checks the task count, the execute button
            // stays in step after start, stop and refresh.
            this.SetVisibleExecutionButtons();
        }

        /// <summary>
        /// Disposes the font a refresh replaced, unless the label kept it or shares it with its
        /// parent, as before its first refresh.
        /// </summary>
        private static void DisposeReplacedFont(Label label, Font oldFont)
        {
            // On the first refresh the label has no font of its own, so oldFont is the parent's
            // font and is kept. On later refreshes oldFont is the font built by the previous
            // refresh, matches neither font, and is disposed. label.Parent must not be null here;
            // all six info labels sit in panelStart.
            if (oldFont != label.Font && oldFont != label.Parent.Font) oldFont.Dispose();
        }

        /// <summary>
        /// Getting the last analysis date and time.
        /// </summary>
        static private string GetLastAnalysisDateString()
        {
            // DateTime.MinValue stands for "never analysed" and yields a single space rather than
            // an empty string. Otherwise the date and the time are formatted separately with the
            // current culture's short patterns and inserted into Strings.LastAnalyseDateTime. Any
            // exception is logged and the same single space is returned.
            DateTimeFormatInfo dateTimeFormat;
            try
            {
                dateTimeFormat = CultureInfo.CurrentCulture.DateTimeFormat;
                return SettingsClass.LastAnalysisDateTime == DateTime.MinValue ? " " : string.Format(Strings.LastAnalyseDateTime, SettingsClass.LastAnalysisDateTime.ToString(dateTimeFormat.ShortDatePattern),
                    SettingsClass.LastAnalysisDateTime.ToString(dateTimeFormat.ShortTimePattern));
            }
            catch (Exception ex)
            {
                QUALERIO.Function.LogClass.LogException(ex);
            }
            return " ";
        }

        /// <summary>
        /// Show or hide the execution start buttons.
        /// </summary>
        private void SetVisibleExecutionButtons()
        {
            // The button is hidden when the queue is empty, so execution can only start with at
            // least one task.
            this.btnExecute.Visible = TasksToExecute.Count > 0;
        }


        /// <summary>
        /// Change control to execute tasks.
        /// </summary>
        static private void ChangeToExecuteTasks(object sender, EventArgs e)
        {
            // The SSD check may remove queued tasks, and navigation to the execute page happens
            // whether or not it removed any.
            CheckForSSDWarnings();
            QUALERIO.NavigationAction.Controller.ActionOnChanged(NavigationAction.ExecuteTasks.Instance);
        }

        /// <summary>
        /// Gathers every marked task whose CanBeSecurelyDeleted check returned false, keeping only
        /// the message of the last one found. If that last message is null or empty, no task is
        /// removed and nothing is shown, even when earlier failing tasks had text. Otherwise all
        /// gathered tasks are removed, and then one warning box is shown.
        /// </summary>
        static private void CheckForSSDWarnings()
        {
            string ssdWarning = string.Empty;
            List<BaseTask> warnTasks = new List<BaseTask>();
            // Tasks are removed only after this loop finishes, never while MarkedForExecution is
            // being enumerated.
            foreach (BaseTask task in TasksToExecute.MarkedForExecution)
            {
                if (task.CanBeSecurelyDeleted.CheckResult == false)
                {
                    warnTasks.Add(task);
                    ssdWarning = task.CanBeSecurelyDeleted.Message;
                }
            }
            if (!string.IsNullOrEmpty(ssdWarning))
            {
                foreach (BaseTask item in warnTasks)
                    TasksToExecute.Remove(item);
                    
                // Shown after the removal, so the queue is already trimmed when the user reads the
                // warning; the caption is empty.
                MessageBox.Show(ssdWarning, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Change control to delete files and folders.
        /// </summary>
        static private void ChangeToDeleteFilesFolders(object sender, EventArgs e)
        {
            QUALERIO.NavigationAction.Controller.ActionOnChanged(NavigationAction.DeleteFilesFolders.Instance);
        }
        
        /// <summary>
        /// Show the default cursor.
        /// </summary>
        private void ShowCursorDefault(object sender, EventArgs e)
        {
            // Sets the cursor of the whole control, not of the picture, so leaving any picture
            // restores the default.
            this.Cursor = Cursors.Default;
        }
        
        /// <summary>
        /// Show the hand cursor.
        /// </summary>
        private void ShowCursorHand(object sender, MouseEventArgs e)
        {
            // Runs on every mouse move over a picture and sets the same hand cursor each time.
            this.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Change control to delete windows and app files.
        /// </summary>
        static private void ChangeToDeleteWindowsAndAppFiles(object sender, EventArgs e)
        {
            QUALERIO.NavigationAction.Controller.ActionOnChanged(NavigationAction.DeleteWindowsAndAppFiles.Instance);
        }

        /// <summary>
        /// Change control to delete internet files.
        /// </summary>
        static private void ChangeToDeleteInternetFiles(object sender, EventArgs e)
        {
            QUALERIO.NavigationAction.Controller.ActionOnChanged(NavigationAction.DeleteInternetFiles.Instance);
        }

        /// <summary>
        /// Change control to freespace wiping.
        /// </summary>
        static private void ChangeToFreeSpaceWiping(object sender, EventArgs e)
        {
            QUALERIO.NavigationAction.Controller.ActionOnChanged(NavigationAction.FreeSpaceWiping.Instance);
        }

        /// <summary>
        /// Builds the drive list for the automatic total erase from GetDrivesAndRegions. It drops
        /// file entries and any object on the USB, SSD, VirtualDrives or FireWire bus types, and
        /// keeps everything else in enumeration order. An empty source gives an empty list.
        /// </summary>
        static private IEnumerable<XmlFileSystemObject> GetInternDrives()
        {
            List<XmlFileSystemObject> drives = new List<XmlFileSystemObject>();


            foreach (XmlFileSystemObject systemObject in NativeMethods.GetDrivesAndRegions(true, true, false, false))
            {
                if (systemObject.ObjectType == XmlFileSystemObjectType.File)
                    continue;

                if (systemObject.ObjectType == XmlFileSystemObjectType.Directory && drives.FindAll(d => d.ObjectPath == systemObject.ObjectPath && d.ObjectType == XmlFileSystemObjectType.File && d.IsUneraseable).Count > 0)
                {
                    continue;
                }

                if (systemObject.BusType == XmlBusType.USB ||
                    systemObject.BusType == XmlBusType.SSD ||
                    systemObject.BusType == XmlBusType.VirtualDrives ||
                    systemObject.BusType == XmlBusType.FireWire)
                {
                    continue;
                }

                drives.Add(systemObject);
            }
            return drives;
        }

        /// <summary>
        /// Change control to total erase.
        /// </summary>
        static private void ChangeToTotalErase(object sender, EventArgs e)
        {
            // When Helper.AmIBlueCon() is true, the page is skipped: the DiskErase selection and
            // the whole task queue are cleared, and every drive from GetInternDrives is selected.
            // If no drive was selected, the method returns and stays on this page, with the queue
            // already empty. Otherwise DiskEraseTask is queued. If adding it fails, the selection
            // is cleared again; if it succeeds, the execute page opens. When the check is false,
            // the normal TotalErase page opens.
            if (Helper.AmIBlueCon())
            {
                DiskErase.Instance.ClearUserSelectedItems();
                TasksToExecute.Clear();

                foreach (XmlFileSystemObject fso in GetInternDrives())
                {
                    DiskErase.Instance.AddUserSelectedFileSystemObject(fso);
                }

                if (DiskErase.Instance.UserSelectedItemCount == 0)
                    return;

                if (!TasksToExecute.Add(QUALERIO.Function.Task.DiskEraseTask.Instance))
                {
                    DiskErase.Instance.ClearUserSelectedItems();
                }
                else
                    QUALERIO.NavigationAction.Controller.ActionOnChanged(NavigationAction.ExecuteTasks.Instance);

            }
            else
                QUALERIO.NavigationAction.Controller.ActionOnChanged(NavigationAction.TotalErase.Instance);
        }

        /// <summary>
        /// Change control to drive wipe.
        /// </summary>
        static private void ChangeToDiskErase(object sender, EventArgs e)
        {
            // Opens the DiskErase page without changing any selection or the task queue.
            QUALERIO.NavigationAction.Controller.ActionOnChanged(NavigationAction.DiskErase.Instance);
        }

        /// <summary>
        /// Reset the deletelist to it's default values.
        /// </summary>
        private void resetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Wired in InitializeComponent to the reset item of the split button menu.
            ActionDeleteLists.ClearDeleteList();
        }

        /// <summary>
        /// Save the deletelist.
        /// </summary>
        private void saveDeleteListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Wired in InitializeComponent to the save item of the split button menu.
            ActionDeleteLists.SaveUserDeleteList();
        }

        /// <summary>
        /// Refreshes only the last-analysis label, using the setting the analyser has just updated.
        /// </summary>
        void Analyser_AnalyserFinishedWorking(object sender, Analyser.AnalyserFinishedEventArgs e)
        {
            this.lblLastExecution.Text = GetLastAnalysisDateString();
        }

        void RegistrationData_Changed(object sender, EventArgs e)
        {
            // A change in registration data can change the status strings and engine task states,
            // so the full refresh runs.
            this.RefreshControl();
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposing components frees the context menu and tooltip; child controls are disposed
            // by the base call that follows.
            if (disposing && ( components != null ))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Start));
            this.SplitButtonDropDown = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.resetDeleteListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveDeleteListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.panelStart = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.seHeaderAndDescriptionUserControl1 = new QUALERIO.Controls.SEHeaderAndDescription();
            this.pctDeleteTempInternetFiles = new System.Windows.Forms.PictureBox();
            this.pctFreeSpaceWiping = new System.Windows.Forms.PictureBox();
            this.pctDeleteTempFiles = new System.Windows.Forms.PictureBox();
            this.btnExecute = new QUALERIO.Controls.SESplitButton();
            this.lblTotalEraseInfo = new System.Windows.Forms.Label();
            this.lblDeleteTempInternetFiles = new System.Windows.Forms.LinkLabel();
            this.scanUserControl1 = new QUALERIO.Controls.ScanUserControl();
            this.lblDeleteTempInternetFilesInfo = new System.Windows.Forms.Label();
            this.lblDeleteTempFiles = new System.Windows.Forms.LinkLabel();
            this.lblWipePartitionInfo = new System.Windows.Forms.Label();
            this.lblLastExecution = new System.Windows.Forms.LinkLabel();
            this.lblDeleteTempFilesInfo = new System.Windows.Forms.Label();
            this.lblDeleteFilesFolders = new System.Windows.Forms.LinkLabel();
            this.pctDeleteFilesFolders = new System.Windows.Forms.PictureBox();
            this.pctTotalErase = new System.Windows.Forms.PictureBox();
            this.lblFreeSpaceWiping = new System.Windows.Forms.LinkLabel();
            this.lblWipePartition = new System.Windows.Forms.LinkLabel();
            this.lblTotalErase = new System.Windows.Forms.LinkLabel();
            this.pctWipePartition = new System.Windows.Forms.PictureBox();
            this.lblDeleteFilesFoldersInfo = new System.Windows.Forms.Label();
            this.lblFreeSpaceWipingInfo = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SplitButtonDropDown.SuspendLayout();
            this.panelStart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctDeleteTempInternetFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctFreeSpaceWiping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctDeleteTempFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctDeleteFilesFolders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctTotalErase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctWipePartition)).BeginInit();
            this.SuspendLayout();
            // 
            // SplitButtonDropDown
            // 
            resources.ApplyResources(this.SplitButtonDropDown, "SplitButtonDropDown");
            this.SplitButtonDropDown.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resetDeleteListToolStripMenuItem,
            this.saveDeleteListToolStripMenuItem});
            this.SplitButtonDropDown.Name = "SplitButtonDropDown";
            this.helpProvider1.SetShowHelp(this.SplitButtonDropDown, ((bool)(resources.GetObject("SplitButtonDropDown.ShowHelp"))));
            // 
            // resetDeleteListToolStripMenuItem
            // 
            this.resetDeleteListToolStripMenuItem.Name = "resetDeleteListToolStripMenuItem";
            resources.ApplyResources(this.resetDeleteListToolStripMenuItem, "resetDeleteListToolStripMenuItem");
            this.resetDeleteListToolStripMenuItem.Click += new System.EventHandler(this.resetToolStripMenuItem_Click);
            // 
            // saveDeleteListToolStripMenuItem
            // 
            this.saveDeleteListToolStripMenuItem.Name = "saveDeleteListToolStripMenuItem";
            resources.ApplyResources(this.saveDeleteListToolStripMenuItem, "saveDeleteListToolStripMenuItem");
            this.saveDeleteListToolStripMenuItem.Click += new System.EventHandler(this.saveDeleteListToolStripMenuItem_Click);
            // 
            // panelStart
            // 
            this.panelStart.BackColor = System.Drawing.SystemColors.Window;
            this.panelStart.Controls.Add(this.label6);
            this.panelStart.Controls.Add(this.label5);
            this.panelStart.Controls.Add(this.label4);
            this.panelStart.Controls.Add(this.label3);
            this.panelStart.Controls.Add(this.label2);
            this.panelStart.Controls.Add(this.label1);
            this.panelStart.Controls.Add(this.seHeaderAndDescriptionUserControl1);
            this.panelStart.Controls.Add(this.pctDeleteTempInternetFiles);
            this.panelStart.Controls.Add(this.pctFreeSpaceWiping);
            this.panelStart.Controls.Add(this.pctDeleteTempFiles);
            this.panelStart.Controls.Add(this.btnExecute);
            this.panelStart.Controls.Add(this.lblTotalEraseInfo);
            this.panelStart.Controls.Add(this.lblDeleteTempInternetFiles);
            this.panelStart.Controls.Add(this.scanUserControl1);
            this.panelStart.Controls.Add(this.lblDeleteTempInternetFilesInfo);
            this.panelStart.Controls.Add(this.lblDeleteTempFiles);
            this.panelStart.Controls.Add(this.lblWipePartitionInfo);
            this.panelStart.Controls.Add(this.lblLastExecution);
            this.panelStart.Controls.Add(this.lblDeleteTempFilesInfo);
            this.panelStart.Controls.Add(this.lblDeleteFilesFolders);
            this.panelStart.Controls.Add(this.pctDeleteFilesFolders);
            this.panelStart.Controls.Add(this.pctTotalErase);
            this.panelStart.Controls.Add(this.lblFreeSpaceWiping);
            this.panelStart.Controls.Add(this.lblWipePartition);
            this.panelStart.Controls.Add(this.lblTotalErase);
            this.panelStart.Controls.Add(this.pctWipePartition);
            this.panelStart.Controls.Add(this.lblDeleteFilesFoldersInfo);
            this.panelStart.Controls.Add(this.lblFreeSpaceWipingInfo);
            resources.ApplyResources(this.panelStart, "panelStart");
            this.panelStart.Name = "panelStart";
            this.helpProvider1.SetShowHelp(this.panelStart, ((bool)(resources.GetObject("panelStart.ShowHelp"))));
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            this.helpProvider1.SetShowHelp(this.label6, ((bool)(resources.GetObject("label6.ShowHelp"))));
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.helpProvider1.SetShowHelp(this.label5, ((bool)(resources.GetObject("label5.ShowHelp"))));
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.helpProvider1.SetShowHelp(this.label4, ((bool)(resources.GetObject("label4.ShowHelp"))));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.helpProvider1.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.helpProvider1.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.helpProvider1.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // seHeaderAndDescriptionUserControl1
            // 
            resources.ApplyResources(this.seHeaderAndDescriptionUserControl1, "seHeaderAndDescriptionUserControl1");
            this.seHeaderAndDescriptionUserControl1.IsDirty = false;
            this.seHeaderAndDescriptionUserControl1.Name = "seHeaderAndDescriptionUserControl1";
            this.helpProvider1.SetShowHelp(this.seHeaderAndDescriptionUserControl1, ((bool)(resources.GetObject("seHeaderAndDescriptionUserControl1.ShowHelp"))));
            // 
            // pctDeleteTempInternetFiles
            // 
            resources.ApplyResources(this.pctDeleteTempInternetFiles, "pctDeleteTempInternetFiles");
            this.pctDeleteTempInternetFiles.Name = "pctDeleteTempInternetFiles";
            this.helpProvider1.SetShowHelp(this.pctDeleteTempInternetFiles, ((bool)(resources.GetObject("pctDeleteTempInternetFiles.ShowHelp"))));
            this.pctDeleteTempInternetFiles.TabStop = false;
            // 
            // pctFreeSpaceWiping
            // 
            resources.ApplyResources(this.pctFreeSpaceWiping, "pctFreeSpaceWiping");
            this.pctFreeSpaceWiping.Name = "pctFreeSpaceWiping";
            this.helpProvider1.SetShowHelp(this.pctFreeSpaceWiping, ((bool)(resources.GetObject("pctFreeSpaceWiping.ShowHelp"))));
            this.pctFreeSpaceWiping.TabStop = false;
            // 
            // pctDeleteTempFiles
            // 
            resources.ApplyResources(this.pctDeleteTempFiles, "pctDeleteTempFiles");
            this.pctDeleteTempFiles.Name = "pctDeleteTempFiles";
            this.helpProvider1.SetShowHelp(this.pctDeleteTempFiles, ((bool)(resources.GetObject("pctDeleteTempFiles.ShowHelp"))));
            this.pctDeleteTempFiles.TabStop = false;
            // 
            // btnExecute
            // 
            resources.ApplyResources(this.btnExecute, "btnExecute");
            this.btnExecute.ContextMenuStrip = this.SplitButtonDropDown;
            this.btnExecute.Name = "btnExecute";
            this.helpProvider1.SetShowHelp(this.btnExecute, ((bool)(resources.GetObject("btnExecute.ShowHelp"))));
            this.btnExecute.SplitMenuStrip = this.SplitButtonDropDown;
            this.btnExecute.UseVisualStyleBackColor = true;
            // 
            // lblTotalEraseInfo
            // 
            resources.ApplyResources(this.lblTotalEraseInfo, "lblTotalEraseInfo");
            this.lblTotalEraseInfo.Name = "lblTotalEraseInfo";
            this.helpProvider1.SetShowHelp(this.lblTotalEraseInfo, ((bool)(resources.GetObject("lblTotalEraseInfo.ShowHelp"))));
            // 
            // lblDeleteTempInternetFiles
            // 
            this.lblDeleteTempInternetFiles.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            resources.ApplyResources(this.lblDeleteTempInternetFiles, "lblDeleteTempInternetFiles");
            this.lblDeleteTempInternetFiles.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblDeleteTempInternetFiles.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lblDeleteTempInternetFiles.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblDeleteTempInternetFiles.Name = "lblDeleteTempInternetFiles";
            this.helpProvider1.SetShowHelp(this.lblDeleteTempInternetFiles, ((bool)(resources.GetObject("lblDeleteTempInternetFiles.ShowHelp"))));
            this.lblDeleteTempInternetFiles.TabStop = true;
            this.lblDeleteTempInternetFiles.UseCompatibleTextRendering = true;
            this.lblDeleteTempInternetFiles.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            // 
            // scanUserControl1
            // 
            resources.ApplyResources(this.scanUserControl1, "scanUserControl1");
            this.scanUserControl1.BackColor = System.Drawing.SystemColors.Window;
            this.scanUserControl1.IsDirty = false;
            this.scanUserControl1.Name = "scanUserControl1";
            this.helpProvider1.SetShowHelp(this.scanUserControl1, ((bool)(resources.GetObject("scanUserControl1.ShowHelp"))));
            // 
            // lblDeleteTempInternetFilesInfo
            // 
            resources.ApplyResources(this.lblDeleteTempInternetFilesInfo, "lblDeleteTempInternetFilesInfo");
            this.lblDeleteTempInternetFilesInfo.Name = "lblDeleteTempInternetFilesInfo";
            this.helpProvider1.SetShowHelp(this.lblDeleteTempInternetFilesInfo, ((bool)(resources.GetObject("lblDeleteTempInternetFilesInfo.ShowHelp"))));
            // 
            // lblDeleteTempFiles
            // 
            this.lblDeleteTempFiles.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            resources.ApplyResources(this.lblDeleteTempFiles, "lblDeleteTempFiles");
            this.lblDeleteTempFiles.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblDeleteTempFiles.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lblDeleteTempFiles.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblDeleteTempFiles.Name = "lblDeleteTempFiles";
            this.helpProvider1.SetShowHelp(this.lblDeleteTempFiles, ((bool)(resources.GetObject("lblDeleteTempFiles.ShowHelp"))));
            this.lblDeleteTempFiles.TabStop = true;
            this.lblDeleteTempFiles.UseCompatibleTextRendering = true;
            this.lblDeleteTempFiles.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            // 
            // lblWipePartitionInfo
            // 
            resources.ApplyResources(this.lblWipePartitionInfo, "lblWipePartitionInfo");
            this.lblWipePartitionInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblWipePartitionInfo.Name = "lblWipePartitionInfo";
            this.helpProvider1.SetShowHelp(this.lblWipePartitionInfo, ((bool)(resources.GetObject("lblWipePartitionInfo.ShowHelp"))));
            // 
            // lblLastExecution
            // 
            resources.ApplyResources(this.lblLastExecution, "lblLastExecution");
            this.lblLastExecution.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.lblLastExecution.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lblLastExecution.LinkColor = System.Drawing.SystemColors.ControlDark;
            this.lblLastExecution.Name = "lblLastExecution";
            this.helpProvider1.SetShowHelp(this.lblLastExecution, ((bool)(resources.GetObject("lblLastExecution.ShowHelp"))));
            this.lblLastExecution.UseCompatibleTextRendering = true;
            // 
            // lblDeleteTempFilesInfo
            // 
            resources.ApplyResources(this.lblDeleteTempFilesInfo, "lblDeleteTempFilesInfo");
            this.lblDeleteTempFilesInfo.Name = "lblDeleteTempFilesInfo";
            this.helpProvider1.SetShowHelp(this.lblDeleteTempFilesInfo, ((bool)(resources.GetObject("lblDeleteTempFilesInfo.ShowHelp"))));
            // 
            // lblDeleteFilesFolders
            // 
            this.lblDeleteFilesFolders.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            resources.ApplyResources(this.lblDeleteFilesFolders, "lblDeleteFilesFolders");
            this.lblDeleteFilesFolders.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblDeleteFilesFolders.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lblDeleteFilesFolders.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblDeleteFilesFolders.Name = "lblDeleteFilesFolders";
            this.helpProvider1.SetShowHelp(this.lblDeleteFilesFolders, ((bool)(resources.GetObject("lblDeleteFilesFolders.ShowHelp"))));
            this.lblDeleteFilesFolders.TabStop = true;
            this.lblDeleteFilesFolders.UseCompatibleTextRendering = true;
            this.lblDeleteFilesFolders.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            // 
            // pctDeleteFilesFolders
            // 
            resources.ApplyResources(this.pctDeleteFilesFolders, "pctDeleteFilesFolders");
            this.pctDeleteFilesFolders.Name = "pctDeleteFilesFolders";
            this.helpProvider1.SetShowHelp(this.pctDeleteFilesFolders, ((bool)(resources.GetObject("pctDeleteFilesFolders.ShowHelp"))));
            this.pctDeleteFilesFolders.TabStop = false;
            // 
            // pctTotalErase
            // 
            resources.ApplyResources(this.pctTotalErase, "pctTotalErase");
            this.pctTotalErase.Name = "pctTotalErase";
            this.helpProvider1.SetShowHelp(this.pctTotalErase, ((bool)(resources.GetObject("pctTotalErase.ShowHelp"))));
            this.pctTotalErase.TabStop = false;
            // 
            // lblFreeSpaceWiping
            // 
            this.lblFreeSpaceWiping.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            resources.ApplyResources(this.lblFreeSpaceWiping, "lblFreeSpaceWiping");
            this.lblFreeSpaceWiping.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblFreeSpaceWiping.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lblFreeSpaceWiping.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblFreeSpaceWiping.Name = "lblFreeSpaceWiping";
            this.helpProvider1.SetShowHelp(this.lblFreeSpaceWiping, ((bool)(resources.GetObject("lblFreeSpaceWiping.ShowHelp"))));
            this.lblFreeSpaceWiping.TabStop = true;
            this.lblFreeSpaceWiping.UseCompatibleTextRendering = true;
            this.lblFreeSpaceWiping.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            // 
            // lblWipePartition
            // 
            this.lblWipePartition.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            resources.ApplyResources(this.lblWipePartition, "lblWipePartition");
            this.lblWipePartition.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblWipePartition.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lblWipePartition.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblWipePartition.Name = "lblWipePartition";
            this.helpProvider1.SetShowHelp(this.lblWipePartition, ((bool)(resources.GetObject("lblWipePartition.ShowHelp"))));
            this.lblWipePartition.TabStop = true;
            this.lblWipePartition.UseCompatibleTextRendering = true;
            this.lblWipePartition.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            // 
            // lblTotalErase
            // 
            this.lblTotalErase.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            resources.ApplyResources(this.lblTotalErase, "lblTotalErase");
            this.lblTotalErase.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblTotalErase.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lblTotalErase.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblTotalErase.Name = "lblTotalErase";
            this.helpProvider1.SetShowHelp(this.lblTotalErase, ((bool)(resources.GetObject("lblTotalErase.ShowHelp"))));
            this.lblTotalErase.TabStop = true;
            this.lblTotalErase.UseCompatibleTextRendering = true;
            this.lblTotalErase.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            // 
            // pctWipePartition
            // 
            resources.ApplyResources(this.pctWipePartition, "pctWipePartition");
            this.pctWipePartition.Name = "pctWipePartition";
            this.helpProvider1.SetShowHelp(this.pctWipePartition, ((bool)(resources.GetObject("pctWipePartition.ShowHelp"))));
            this.pctWipePartition.TabStop = false;
            // 
            // lblDeleteFilesFoldersInfo
            // 
            resources.ApplyResources(this.lblDeleteFilesFoldersInfo, "lblDeleteFilesFoldersInfo");
            this.lblDeleteFilesFoldersInfo.Name = "lblDeleteFilesFoldersInfo";
            this.helpProvider1.SetShowHelp(this.lblDeleteFilesFoldersInfo, ((bool)(resources.GetObject("lblDeleteFilesFoldersInfo.ShowHelp"))));
            // 
            // lblFreeSpaceWipingInfo
            // 
            resources.ApplyResources(this.lblFreeSpaceWipingInfo, "lblFreeSpaceWipingInfo");
            this.lblFreeSpaceWipingInfo.Name = "lblFreeSpaceWipingInfo";
            this.helpProvider1.SetShowHelp(this.lblFreeSpaceWipingInfo, ((bool)(resources.GetObject("lblFreeSpaceWipingInfo.ShowHelp"))));
            // 
            // Start
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelStart);
            this.HelpTopicId = 1;
            this.Name = "Start";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.SplitButtonDropDown.ResumeLayout(false);
            this.panelStart.ResumeLayout(false);
            this.panelStart.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctDeleteTempInternetFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctFreeSpaceWiping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctDeleteTempFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctDeleteFilesFolders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctTotalErase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctWipePartition)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
