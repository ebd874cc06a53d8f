using QUALERIO.Function;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using QUALERIO.Function.Engine;
using QUALERIO.Function.Helper;
using QUALERIO.Function.Task;
using QUALERIO.NavigationAction;
using QUALERIO.Services;
using Controller = QUALERIO.Function.Engine.Controller;
using NativeMethods = QUALERIO.Function.NativeMethods;

namespace QUALERIO.Controls
{
    /// <summary>
    /// Progress view for one engine run. Start subscribes to the static Controller events and
    /// Controller_EngineFinished unsubscribes, so each Start must be matched by a finish before the
    /// next Start, or the handlers run twice.
    /// </summary>
    public class ExecuteActionProgress : SEUserControl
    {
        /// <summary>
        /// Static, so one lock is shared by every instance. It keeps progress updates and the
        /// finish handling from interleaving.
        /// </summary>
        private static readonly object LockObject = new object();
        public static event EventHandler<EventArgs> CloseRequest;
        /// <summary>
        /// Static count of log rows appended while the log tab is not selected. It feeds the "(n)"
        /// suffix on the tab title and is reset when that tab is selected or a run starts.
        /// </summary>
        private static int _newEntriesInLog;
        private bool _automaticlShutdownAfterExecution = false;
        private bool UserCancelOperation = false;
        private System.ComponentModel.IContainer components = null;
        private Button cmdStop;
        private Label lblCurrentObject;
        private TextBox txtCurrentObject;
        private TextBox txtCurrentStatus;
        private BufferedGrid gridLogMessages;
        private Button cmdSaveReport;
        private DataGridViewImageColumn colImage;
        private DataGridViewTextBoxColumn colDate;
        private DataGridViewTextBoxColumn colFileName;
        private Label lblTimeLeft;
        private TextBox txtTimeLeft;
        private TextBox txtItemCount;
        private Label lblItemCount;
        private TextBox txtCurrentAction;
        private Label lblCurrentAction;
        private Label lblPass;
        private TextBox txtPass;
        private SEProgressbarUserControl progressBar1;
        private Timer tmrSetFirstRowInGrid;
        private TextBox txtDataAmount;
        private Label lblDataAmount;
        private TextBox txtAnalyze;
        private Panel DisplayWorkingStatusPanel;
        private Panel DisplayFinishStatusPanel;
        private Label lblDataAmountFinish;
        private TextBox txtDataAmountFinish;
        private Label lblItemCountFinish;
        private TextBox txtMehodFinish;
        private Label lblMethodFinish;
        private TextBox txtItemCountFinish;
        private TextBox txtTaskCount;
        private TabControl gridTabControl;
        private TabPage StatusTab;
        private TabPage LogTab;
        private BufferedGrid gridStatusMessages;
        private TextBox txtCurrentStatusParallelProcessing;
        private SEHeaderAndDescription seHeaderAndDescriptionUserControl1;

        public ExecuteActionProgress()
        {
            InitializeComponent();
        }

        public bool AnalyseOnly { get; private set; }

        public bool UserRequestedCloseControl { get; private set; }


        /// <summary>
        /// False on an empty grid, which is why callers also test Rows.Count == 0 before appending.
        /// </summary>
        private bool LastRowRequiersNewRow
        {
            get
            {
                if (gridLogMessages.Rows.Count == 0)
                {
                    return false;
                }

                var lastRow = (LogDataGridViewRow)gridLogMessages.Rows[gridLogMessages.Rows.Count - 1];

                return lastRow.NextRowIsNewRow;
            }
        }

        /// <summary>
        /// Resets the view, then attaches the handlers before Controller.Start so that no early
        /// progress or finish event is missed.
        /// </summary>
        public void Start(Collection<BaseTask> actionsToDo, NativeMethods.ESafeEraseMethode method, bool isAutoClean, bool onlyAnalyze, bool automaticlShutdownAfterExecution)
        {
            AnalyseOnly = onlyAnalyze;

            _automaticlShutdownAfterExecution = automaticlShutdownAfterExecution;

            ClearControls();

            txtAnalyze.Text = onlyAnalyze ? Strings.OnlyAnalyseAdvice : string.Empty;

            tmrSetFirstRowInGrid.Start();

            lblItemCount.Text = string.Format("{0}:", Strings.Objects);

            progressBar1.Maximum = 100;

            cmdSaveReport.Visible = !SettingsClassGUI.AutomaticSaveReports;

            cmdSaveReport.Enabled = false;

            DisplayWorkingStatusPanel.Visible = true;
            DisplayFinishStatusPanel.Visible = false;

            btnOptions.Visible = true;

            UserCancelOperation = false;

            toolStripMenuItemAutomaticShutdown.Enabled = SettingsClassGUI.AutomaticSaveReports || SettingsClassGUI.EnableAutomaticShutdownOptionWithoutAutomaticSaveReportOption;

            _newEntriesInLog = 0;

            LogTab.Text = Strings.LogTabName;


            // With one action at a time the detailed working panel and bar are shown. Otherwise
            // only the parallel-processing status line is shown.
            if (Constants.GetMaxActionPossibleOneTime() == 1)
            {
                DisplayWorkingStatusPanel.Visible = true;
                txtCurrentStatus.Visible = true;
                progressBar1.Visible = true;
                txtCurrentStatusParallelProcessing.Visible = false;

                CalculateGridTabControlSizeAndLocation();
            }
            else
            {
                DisplayWorkingStatusPanel.Visible = false;
                txtCurrentStatus.Visible = false;
                progressBar1.Visible = false;
                txtCurrentStatusParallelProcessing.Visible = true;

                CalculateGridTabControlSizeAndLocation();
            }

            // Taken off again when the run finishes, like the engine's events.
            gridStatusMessages.VerticalScrollBarValueChanged += Grid_VerticalScrollBarValueChanged;
            gridLogMessages.VerticalScrollBarValueChanged += Grid_VerticalScrollBarValueChanged;
            Controller.EngineProgressMessage += Controller_EngineProgressMessage;
            Controller.EngineFinished += Controller_EngineFinished;

            Controller.Start(actionsToDo, method, isAutoClean, onlyAnalyze, SettingsClassGUI.AutomaticSaveReports, string.Empty);
        }

        /// <summary>
        /// Only acts when one action runs at a time. It moves the tab control to the bottom of the
        /// working panel and shrinks it by the same shift, so its bottom edge stays put. Example:
        /// old Y 100, panel Y 40 with height 120 gives new Y 160 and a height 60 smaller. A second
        /// call shifts by 0.
        /// </summary>
        private void CalculateGridTabControlSizeAndLocation()
        {
            if (Constants.GetMaxActionPossibleOneTime() == 1)
            {
                var gridTabControlYLocationOld = gridTabControl.Location;

                gridTabControl.Location = new Point(gridTabControl.Location.X,
                    DisplayWorkingStatusPanel.Location.Y + DisplayWorkingStatusPanel.Size.Height);

                gridTabControl.Size =
                    new Size(gridTabControl.Size.Width,
                        gridTabControl.Size.Height -
                        (gridTabControl.Location.Y - gridTabControlYLocationOld.Y));
            }
        }

        /// <summary>
        /// Runs under the shared lock so no progress update lands between the final values and the
        /// switch to the finished panel. ExecutionFinished is raised last, after all state and
        /// subscriptions are settled.
        /// </summary>
        private void Controller_EngineFinished(object sender, Controller.EngineProgressEventArgs e)
        {
            LogClass.WriteToLog("Controller_EngineFinished start");

            lock (LockObject)
            {
                tmrSetFirstRowInGrid.Stop();

                cmdStop.Text = Strings.Close;
                cmdSaveReport.Enabled = true;
                btnOptions.Visible = false;

                cmdStop.Enabled = true;

                DisplayWorkingStatusPanel.Visible = false;
                DisplayFinishStatusPanel.Visible = true;
                txtCurrentStatus.Visible = true;
                txtCurrentStatusParallelProcessing.Visible = false;

                txtMehodFinish.Text = e.Progress.Pass;
                txtItemCountFinish.Text = e.Progress.ItemCount;
                txtDataAmountFinish.Text = e.Progress.DataAmount;

                progressBar1.Value = 100;
                progressBar1.TextToShow = @"100%";

                tmrSetFirstRowInGrid.Stop();

                gridStatusMessages.VerticalScrollBarValueChanged -= Grid_VerticalScrollBarValueChanged;
                gridLogMessages.VerticalScrollBarValueChanged -= Grid_VerticalScrollBarValueChanged;

                Controller.EngineProgressMessage -= Controller_EngineProgressMessage;
                Controller.EngineFinished -= Controller_EngineFinished;

                ExecuteTasks.Instance.OnStopped();

                // Analyse-only runs leave the task list in place.
                if (!AnalyseOnly) TasksToExecute.Clear();

                // UserCancelOperation is set when the user cancels through Stop, so a cancelled
                // run never triggers the shutdown.
                if (_automaticlShutdownAfterExecution && !UserCancelOperation)
                {
                    ShutDownComputer();
                }

                InvokeExecutionFinished(new EventArgs());
            }

            LogClass.WriteToLog("Controller_EngineFinished end");
        }

        /// <summary>
        /// When Helper.AmIBlueCon() is true, wpeutil is used. Otherwise shutdown.exe runs with -s
        /// (shut down), -f (force running apps closed), -t 10 (a 10-second delay) and -c (the
        /// comment shown to the user).
        /// </summary>
        private void ShutDownComputer()
        {
            if (Helper.AmIBlueCon())
                Process.Start("wpeutil.exe", "shutdown");
            else
                Process.Start("shutdown.exe", string.Format("-s -f -t 10 -c \"{0}\"", Strings.ShutdownRequestedByVelmeLio));
        }

        /// <summary>
        /// Runs under the shared lock. ProgressInPercent is expected to be 0..100, matching the
        /// bar's Maximum.
        /// </summary>
        private void Controller_EngineProgressMessage(object sender, Controller.EngineProgressEventArgs e)
        {
            lock (LockObject)
            {
                txtCurrentObject.Text = e.Progress.CurrentObject;
                txtCurrentStatus.Text = e.Progress.CurrentStatus;
                txtCurrentAction.Text = e.Progress.CurrentTaskName;
                txtCurrentStatusParallelProcessing.Text = e.Progress.CurrentStatusParallelProcessing;

                txtDataAmount.Text = e.Progress.DataAmount;
                txtItemCount.Text = e.Progress.ItemCount;
                txtPass.Text = e.Progress.Pass;

                progressBar1.Value = e.Progress.ProgressInPercent;

                txtTimeLeft.Text = e.Progress.TimeLeft;
                txtTaskCount.Text = e.Progress.TaskCount;

                progressBar1.TextToShow = e.Progress.ProgressInPercent + "%";

                UpdateCurrentDatagridRows(e.Progress);
            }
        }

        /// <summary>
        /// Returns false only when the user chose to keep the run going. A close request from an
        /// idle control also passes through here and is marked as a user cancel.
        /// </summary>
        public override bool StopAction(bool closeAfterStop)
        {
            if (!Stop())
            {
                return false;
            }
            UserCancelOperation = true;

            UserRequestedCloseControl = closeAfterStop;

            return true;
        }

        /// <summary>
        /// While the engine is busy this asks whether to cancel; when idle it acts as Close.
        /// Returns false only for the Abort answer.
        /// </summary>
        public bool Stop()
        {
            if (Controller.IsBusy)
            {
                LogClass.WriteToLog("Stop");

                MessageChannel.SendPauseEngine();

                var tmb = new ThreeButtonMessageBox(new MessageChannel.QuestionParameter
                {
                    Caption = Strings.ExecutionAbortQuestionCaption,
                    MessageText = Strings.ExecutionAbortQuestion,
                    ButtonRightText = Strings.Abort,
                    ButtonRightResult = DialogResult.Abort,
                    ButtonMiddleText = Strings.No,
                    ButtonMiddleResult = DialogResult.No,
                    ButtonLeftText = Strings.Yes,
                    ButtonLeftResult = DialogResult.Yes,
                    MessageIcon = MessageChannel.EIcon.None,
                    DefaultDialogResult = DialogResult.Abort
                });
                DialogResult dr = tmb.ShowDialog();
                // The engine is resumed for every answer, before any cancel request is sent.
                MessageChannel.SendContinueEngine();

                // Abort, the dialog's default result, means keep running, so no cancel is sent.
                if (dr == DialogResult.Abort) return false;

                // May be the Controller finished while the user is chosing
                if (!Controller.AllTaksFinished)
                {
                    // Both Yes and No cancel; the answer is passed on as the flag.
                    Controller.CancelOperation(dr == DialogResult.Yes);
                    UserCancelOperation = true;
                }
            }
            else
            {
                LogClass.WriteToLog("Close");
                LogClass.WriteToLog("Set UserRequestedCloseControl = true;");
                UserRequestedCloseControl = true;
                LogClass.WriteToLog("done");

                // CloseRequest is static, so every subscriber hears it, whichever instance raised
                // it.
                if (CloseRequest != null)
                {
                    LogClass.WriteToLog("CloseRequest-Handler != null");
                    CloseRequest(this, new EventArgs());
                }
                else
                {
                    LogClass.WriteToLog("No CloseRequest-Handler");
                }
            }

            return true;
        }

        private void ClearControls()
        {
            txtCurrentObject.Text = string.Empty;

            gridLogMessages.Rows.Clear();
            gridStatusMessages.Rows.Clear();
        }

        /// <summary>
        /// Layout is suspended only around the status grid. The log grid is updated afterwards
        /// without suspension.
        /// </summary>
        private void UpdateCurrentDatagridRows(Controller.EngineProgressEventArgs.EngineProgress progress)
        {
            gridStatusMessages.SuspendLayout();

            UpdateStatusDatagridRow(progress);

            gridStatusMessages.ResumeLayout();

            UpdateLogDatagridRow(progress);
        }

        /// <summary>
        /// Keeps one live row per DiskId. An update for a disk whose newest row is finished gets a
        /// new row. An update with no message and DiskId -1 adds no row.
        /// </summary>
        private void UpdateStatusDatagridRow(Controller.EngineProgressEventArgs.EngineProgress progress)
        {
            int rowIndex = GetRowIndexForDiskId(progress);

            if (rowIndex == -1)
            {
                // Reads as IsDisposed || (empty message && DiskId == -1).
                if (gridStatusMessages.IsDisposed || string.IsNullOrEmpty(progress.DataGridStatusMessage) && progress.DiskId == -1) return;
                gridStatusMessages.Rows.Add(new StatusDataGridViewRow(progress.Result, progress.DataGridStatusMessage, progress.ProgressInPercent, progress.TaskExecutionFinished ? TaskStatus.Finished : TaskStatus.InProgress, progress.DiskId));
            }
            else
            {
                var statusDgr = (StatusDataGridViewRow)gridStatusMessages.Rows[rowIndex];

                if (!string.IsNullOrEmpty(progress.DataGridStatusMessage))
                {
                    statusDgr.Message(progress.DataGridStatusMessage);
                }

                statusDgr.Progress(progress.ProgressInPercent, progress.TimeLeft);

                // Result and status change only on the finishing update, so a row never goes back
                // to InProgress.
                if (progress.TaskExecutionFinished)
                {
                    statusDgr.Result = progress.Result;
                    statusDgr.ProgressStatus = progress.TaskExecutionFinished ? TaskStatus.Finished : TaskStatus.InProgress;
                }
            }
        }

        /// <summary>
        /// Searches from the bottom and looks only at the newest row for the disk. If that row is
        /// finished it returns -1 so the caller appends, even if an older row for the same disk is
        /// still in progress.
        /// </summary>
        private int GetRowIndexForDiskId(Controller.EngineProgressEventArgs.EngineProgress progress)
        {
            for (int i = gridStatusMessages.Rows.Count - 1; i >= 0; i--)
            {
                var statusDgr = (StatusDataGridViewRow)gridStatusMessages.Rows[i];

                if (statusDgr.DiskId != progress.DiskId)
                {
                    continue;
                }

                if (statusDgr.ProgressStatus == TaskStatus.Finished)
                {
                    return -1;
                }

                return i;
            }

            return -1;
        }

        /// <summary>
        /// An empty message is ignored. The last row's NextRowIsNewRow decides whether this message
        /// appends a row or overwrites the last one.
        /// </summary>
        private void UpdateLogDatagridRow(Controller.EngineProgressEventArgs.EngineProgress progress)
        {
            if (string.IsNullOrEmpty(progress.DataGridLogMessage)) return;
            var newRowStatus = progress.DataGridNextRowIsNewRow ? TaskStatus.Finished : TaskStatus.InProgress;

            if (LastRowRequiersNewRow || gridLogMessages.Rows.Count == 0)
            {
                if (gridLogMessages.IsDisposed) return;
                gridLogMessages.Rows.Add(new LogDataGridViewRow(progress.Result, progress.DataGridLogMessage, progress.DataGridNextRowIsNewRow, newRowStatus));

                // if this is not the Log-Tab add new entries (Text)
                if (gridTabControl.SelectedTab != LogTab)
                {
                    // Counts appended rows only, not overwrites. Example: three appends while the
                    // status tab is shown give "(3)".
                    LogTab.Text = string.Format(Strings.LogTabName + @" ({0})", (_newEntriesInLog += 1));
                }
            }
            else
            {
                // Past 1000 errors in free-space wiping, failed messages are dropped so the "too
                // many errors" row stays. Successful ones still overwrite it.
                if (progress.ErrorCount > 1000 && progress.Task is FreeSpaceWipingTask && !progress.Result)
                    return;
                // At exactly 1000 errors the last row is turned into the "too many errors" line.
                if (progress.ErrorCount == 1000 && progress.Task is FreeSpaceWipingTask)
                {
                    var lastRowOfManyErrors = (LogDataGridViewRow)gridLogMessages.Rows[gridLogMessages.Rows.Count - 1];

                    lastRowOfManyErrors.Message = Strings.TooManyErrors;
                    lastRowOfManyErrors.NextRowIsNewRow = progress.DataGridNextRowIsNewRow;
                    lastRowOfManyErrors.Result = false;
                    lastRowOfManyErrors.ProgressStatus = newRowStatus;
                }
                else
                {
                    var lastRow = (LogDataGridViewRow)gridLogMessages.Rows[gridLogMessages.Rows.Count - 1];

                    lastRow.Message = progress.DataGridLogMessage;
                    lastRow.NextRowIsNewRow = progress.DataGridNextRowIsNewRow;
                    lastRow.Result = progress.Result;
                    lastRow.ProgressStatus = newRowStatus;
                }
            }
        }

        /// <summary>
        /// Stop is disabled while saving. Save is disabled afterwards whatever the outcome, so only
        /// one attempt is offered. Both result rows set NextRowIsNewRow, so a later message cannot
        /// overwrite them.
        /// </summary>
        private void cmdSaveReport_Click(object sender, EventArgs e)
        {
            LogClass.WriteToLog("cmdSaveReport_Click start");

            cmdStop.Enabled = false;
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            try
            {
                Controller.SaveReport(string.Empty);

                gridLogMessages.Rows.Add(new LogDataGridViewRow(true, Strings.ReportWasSaved, true, TaskStatus.Finished));
            }
            catch (Exception ex)
            {
                LogClass.LogException(ex);
                gridLogMessages.Rows.Add(new LogDataGridViewRow(false, Strings.ReportCouldnotBeSaved, true, TaskStatus.Finished));
            }

            cmdSaveReport.Enabled = false;
            cmdStop.Enabled = true;

            Cursor.Current = System.Windows.Forms.Cursors.Default;

            LogClass.WriteToLog("cmdSaveReport_Click end");
        }

        private void cmdStop_Click(object sender, EventArgs e)
        {
            LogClass.WriteToLog("cmdStop_Click start");

            Stop();

            LogClass.WriteToLog("cmdStop_Click end");
        }

        /// <summary>
        /// Every tick (1000 ms) both grids are scrolled to their last row.
        /// </summary>
        private void tmrSetFirstRowInGrid_Tick(object sender, EventArgs e)
        {
            if (!gridLogMessages.IsDisposed)
            {
                if (gridLogMessages.RowCount > 0)
                {
                    gridLogMessages.FirstDisplayedScrollingRowIndex = gridLogMessages.RowCount - 1;

                }
            }

            if (!gridStatusMessages.IsDisposed)
            {
                if (gridStatusMessages.RowCount > 0)
                {
                    gridStatusMessages.FirstDisplayedScrollingRowIndex = gridStatusMessages.RowCount - 1;
                }
            }
        }

        private void SuppressKeyPress(object sender, KeyEventArgs e)
        {
            e.SuppressKeyPress = true;
        }

        /// <summary>
        /// ClearSelection raises SelectionChanged itself. The handler is detached around it to
        /// avoid re-entering.
        /// </summary>
        private void gridLogMessages_SelectionChanged(object sender, EventArgs e)
        {
            gridLogMessages.SelectionChanged -= gridLogMessages_SelectionChanged;
            gridLogMessages.ClearSelection();
            gridLogMessages.SelectionChanged += gridLogMessages_SelectionChanged;
        }

        private void gridStatusMessages_SelectionChanged(object sender, EventArgs e)
        {
            gridStatusMessages.SelectionChanged -= gridStatusMessages_SelectionChanged;
            gridStatusMessages.ClearSelection();
            gridStatusMessages.SelectionChanged += gridStatusMessages_SelectionChanged;
        }

        /// <summary>
        /// Make rows updated after scroll
        /// </summary>
        private void gridLogMessages_Scroll(object sender, ScrollEventArgs e)
        {
            // An empty grid has no first cell.
            if (gridLogMessages.FirstDisplayedCell == null) return;
            // current firstvisible row up to lowest row ==> to redraw
            for (int i = gridLogMessages.FirstDisplayedCell.RowIndex; i < gridLogMessages.Rows.Count; i++)
            {
                gridLogMessages.InvalidateCell(0, i);
            }

            // mark first row selected - looks nice
            gridLogMessages.Rows[gridLogMessages.FirstDisplayedCell.RowIndex].Selected = true;
        }

        /// <summary>
        /// Make rows updated after scroll
        /// </summary>
        private void gridStatusMessages_Scroll(object sender, ScrollEventArgs e)
        {
            // An empty grid has no first cell.
            if (gridStatusMessages.FirstDisplayedCell == null) return;
            // current firstvisible row up to lowest row ==> to redraw
            for (int i = gridStatusMessages.FirstDisplayedCell.RowIndex; i < gridStatusMessages.Rows.Count; i++)
            {
                gridStatusMessages.InvalidateCell(0, i);
            }

            // mark first row selected - looks nice
            gridStatusMessages.Rows[gridStatusMessages.FirstDisplayedCell.RowIndex].Selected = true;
        }

        private void gridTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (gridTabControl.SelectedTab != LogTab)
                return;
            _newEntriesInLog = 0;
            LogTab.Text = Strings.LogTabName;
        }

        /// <summary>
        /// A manual scroll restarts the timer, delaying the next jump to the last row by a full
        /// interval.
        /// </summary>
        private void Grid_VerticalScrollBarValueChanged(object sender, EventArgs e)
        {
            tmrSetFirstRowInGrid.Stop();
            tmrSetFirstRowInGrid.Start();
        }

        private void toolStripMenuItemAutomaticShutdown_Click(object sender, EventArgs e)
        {
            _automaticlShutdownAfterExecution = !_automaticlShutdownAfterExecution;
        }

        private void SplitButtonDropDown_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The check image is the only sign of the toggle state, refreshed each time the menu
            // opens.
            toolStripMenuItemAutomaticShutdown.Image = _automaticlShutdownAfterExecution ? AdditionalResources.GetBitmap(Properties.ImageResourceNames.Ok_16) : null;
        }

        /// <summary>
        /// Cells are added in the order image, date, message, matching the log grid's columns. The
        /// icon is a sandglass while in progress, otherwise ok or error by Result.
        /// </summary>
        private class LogDataGridViewRow : DataGridViewRow
        {
            private readonly DataGridViewTextBoxCell _dateCell;
            private readonly DataGridViewImageCell _imgCell;
            private readonly DataGridViewCell _messageCell;
            private TaskStatus _progressStatus;

            internal LogDataGridViewRow(bool result, string message, bool nextRowIsNewRow, TaskStatus progressStatus)
            {
                NextRowIsNewRow = nextRowIsNewRow;
                // Result and status must be set before SetImage, which reads both.
                Result = result;
                _progressStatus = progressStatus;

                _imgCell = new DataGridViewImageCell { Style = { Alignment = DataGridViewContentAlignment.MiddleRight } };
                SetImage();

                Cells.Add(_imgCell);

                _dateCell = new DataGridViewTextBoxCell()
                {
                    Value = DateTime.Now
                };

                Cells.Add(_dateCell);

                _messageCell = new DataGridViewTextBoxCell { Value = message };

                Cells.Add(_messageCell);
            }

            /// <summary>
            /// The image is rebuilt only when the status changes. Callers therefore set Result
            /// before ProgressStatus. A new Result with an unchanged status keeps the old icon.
            /// </summary>
            internal TaskStatus ProgressStatus
            {
                set
                {
                    var oldStatus = _progressStatus;

                    if (_progressStatus != value) _progressStatus = value;

                    if (value != oldStatus) SetImage();
                }
            }

            public string Message
            {
                set
                {
                    // The timestamp is refreshed on every message set. It is compared through
                    // ToString, so two sets within the same displayed second keep the first time.
                    if (_messageCell.Value.ToString() != value) _messageCell.Value = value;

                    if (_dateCell.Value.ToString() != DateTime.Now.ToString()) _dateCell.Value = DateTime.Now;
                }
            }

            public bool NextRowIsNewRow { get; set; }

            public bool Result { get; set; }

            private void SetImage()
            {
                if (_progressStatus == TaskStatus.InProgress)
                    _imgCell.Value = AdditionalResources.GetBitmap(Properties.ImageResourceNames.Sandglass);
                else
                    _imgCell.Value = Result ? AdditionalResources.GetBitmap(Properties.ImageResourceNames.Ok_16) : AdditionalResources.GetBitmap(Properties.ImageResourceNames.Error_16);
            }
        }

        /// <summary>
        /// Cells are percent, message and time left, matching the status grid's columns. The
        /// percent and time cells stay blank until the first Progress call.
        /// </summary>
        private class StatusDataGridViewRow : DataGridViewRow
        {
            private readonly DataGridViewCell _statusInPercentCell;
            private readonly DataGridViewCell _taskCell;
            private readonly DataGridViewCell _timeLeftCell;

            internal StatusDataGridViewRow(bool result, string messageText, int progress, TaskStatus progressStatus, int diskId)
            {
                Result = result;
                ProgressStatus = progressStatus;
                DiskId = diskId;

                _statusInPercentCell = new DataGridViewTextBoxCell { Value = "" };

                Cells.Add(_statusInPercentCell);

                _taskCell = new DataGridViewTextBoxCell { Value = messageText };

                Cells.Add(_taskCell);

                _timeLeftCell = new DataGridViewTextBoxCell { Value = "" };

                Cells.Add(_timeLeftCell);
            }

            internal TaskStatus ProgressStatus { get; set; }

            public void Message(string message)
            {
                if (_taskCell.Value.ToString() != message) _taskCell.Value = message;
            }

            /// <summary>
            /// At 100 or more the time left is blanked. Below that, an empty timeLeft keeps the
            /// previous value. Example: 42 shows "42%".
            /// </summary>
            public void Progress(int progress, string timeLeft)
            {
                if (progress >= 100)
                    _timeLeftCell.Value = string.Empty;
                else
                    if (!string.IsNullOrEmpty(timeLeft)) _timeLeftCell.Value = timeLeft;

                _statusInPercentCell.Value = string.Format("{0}%", progress);
            }

            public bool Result { get; set; }

            public int DiskId { get; set; }
        }

        internal enum TaskStatus
        {
            InProgress,
            Finished
        }

        #region Windows Forms Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExecuteActionProgress));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.cmdStop = new System.Windows.Forms.Button();
            this.lblCurrentObject = new System.Windows.Forms.Label();
            this.txtCurrentObject = new System.Windows.Forms.TextBox();
            this.txtCurrentStatus = new System.Windows.Forms.TextBox();
            this.gridLogMessages = new QUALERIO.Controls.BufferedGrid(this.components);
            this.colImage = new System.Windows.Forms.DataGridViewImageColumn();
            this.colDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmdSaveReport = new System.Windows.Forms.Button();
            this.lblTimeLeft = new System.Windows.Forms.Label();
            this.txtTimeLeft = new System.Windows.Forms.TextBox();
            this.txtItemCount = new System.Windows.Forms.TextBox();
            this.lblItemCount = new System.Windows.Forms.Label();
            this.txtCurrentAction = new System.Windows.Forms.TextBox();
            this.lblCurrentAction = new System.Windows.Forms.Label();
            this.lblPass = new System.Windows.Forms.Label();
            this.txtPass = new System.Windows.Forms.TextBox();
            this.progressBar1 = new QUALERIO.Controls.SEProgressbarUserControl();
            this.tmrSetFirstRowInGrid = new System.Windows.Forms.Timer(this.components);
            this.txtDataAmount = new System.Windows.Forms.TextBox();
            this.lblDataAmount = new System.Windows.Forms.Label();
            this.txtAnalyze = new System.Windows.Forms.TextBox();
            this.DisplayWorkingStatusPanel = new System.Windows.Forms.Panel();
            this.txtTaskCount = new System.Windows.Forms.TextBox();
            this.DisplayFinishStatusPanel = new System.Windows.Forms.Panel();
            this.lblDataAmountFinish = new System.Windows.Forms.Label();
            this.txtDataAmountFinish = new System.Windows.Forms.TextBox();
            this.lblItemCountFinish = new System.Windows.Forms.Label();
            this.txtMehodFinish = new System.Windows.Forms.TextBox();
            this.lblMethodFinish = new System.Windows.Forms.Label();
            this.txtItemCountFinish = new System.Windows.Forms.TextBox();
            this.gridTabControl = new System.Windows.Forms.TabControl();
            this.StatusTab = new System.Windows.Forms.TabPage();
            this.gridStatusMessages = new QUALERIO.Controls.BufferedGrid(this.components);
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TimeLeft = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LogTab = new System.Windows.Forms.TabPage();
            this.txtCurrentStatusParallelProcessing = new System.Windows.Forms.TextBox();
            this.seHeaderAndDescriptionUserControl1 = new QUALERIO.Controls.SEHeaderAndDescription();
            this.SplitButtonDropDown = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemAutomaticShutdown = new System.Windows.Forms.ToolStripMenuItem();
            this.btnOptions = new QUALERIO.Controls.SESplitButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridLogMessages)).BeginInit();
            this.DisplayWorkingStatusPanel.SuspendLayout();
            this.DisplayFinishStatusPanel.SuspendLayout();
            this.gridTabControl.SuspendLayout();
            this.StatusTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridStatusMessages)).BeginInit();
            this.LogTab.SuspendLayout();
            this.SplitButtonDropDown.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdStop
            // 
            resources.ApplyResources(this.cmdStop, "cmdStop");
            this.cmdStop.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.cmdStop.Name = "cmdStop";
            this.cmdStop.UseVisualStyleBackColor = false;
            this.cmdStop.Click += new System.EventHandler(this.cmdStop_Click);
            // 
            // lblCurrentObject
            // 
            resources.ApplyResources(this.lblCurrentObject, "lblCurrentObject");
            this.lblCurrentObject.Name = "lblCurrentObject";
            // 
            // txtCurrentObject
            // 
            resources.ApplyResources(this.txtCurrentObject, "txtCurrentObject");
            this.txtCurrentObject.BackColor = System.Drawing.SystemColors.Window;
            this.txtCurrentObject.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtCurrentObject.Name = "txtCurrentObject";
            this.txtCurrentObject.ReadOnly = true;
            this.txtCurrentObject.TabStop = false;
            this.txtCurrentObject.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SuppressKeyPress);
            // 
            // txtCurrentStatus
            // 
            this.txtCurrentStatus.BackColor = System.Drawing.SystemColors.Window;
            this.txtCurrentStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txtCurrentStatus, "txtCurrentStatus");
            this.txtCurrentStatus.Name = "txtCurrentStatus";
            this.txtCurrentStatus.ReadOnly = true;
            this.txtCurrentStatus.TabStop = false;
            // 
            // gridLogMessages
            // 
            this.gridLogMessages.AllowUserToAddRows = false;
            this.gridLogMessages.AllowUserToDeleteRows = false;
            this.gridLogMessages.AllowUserToResizeColumns = false;
            this.gridLogMessages.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridLogMessages.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.gridLogMessages.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridLogMessages.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.gridLogMessages.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.gridLogMessages.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gridLogMessages.ColumnHeadersVisible = false;
            this.gridLogMessages.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colImage,
            this.colDate,
            this.colFileName});
            resources.ApplyResources(this.gridLogMessages, "gridLogMessages");
            this.gridLogMessages.MultiSelect = false;
            this.gridLogMessages.Name = "gridLogMessages";
            this.gridLogMessages.ReadOnly = true;
            this.gridLogMessages.RowHeadersVisible = false;
            this.gridLogMessages.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridLogMessages.ShowCellErrors = false;
            this.gridLogMessages.ShowEditingIcon = false;
            this.gridLogMessages.ShowRowErrors = false;
            this.gridLogMessages.Scroll += new System.Windows.Forms.ScrollEventHandler(this.gridLogMessages_Scroll);
            this.gridLogMessages.SelectionChanged += new System.EventHandler(this.gridLogMessages_SelectionChanged);
            // 
            // colImage
            // 
            resources.ApplyResources(this.colImage, "colImage");
            this.colImage.Name = "colImage";
            this.colImage.ReadOnly = true;
            // 
            // colDate
            // 
            resources.ApplyResources(this.colDate, "colDate");
            this.colDate.Name = "colDate";
            this.colDate.ReadOnly = true;
            // 
            // colFileName
            // 
            this.colFileName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colFileName, "colFileName");
            this.colFileName.Name = "colFileName";
            this.colFileName.ReadOnly = true;
            // 
            // cmdSaveReport
            // 
            resources.ApplyResources(this.cmdSaveReport, "cmdSaveReport");
            this.cmdSaveReport.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.cmdSaveReport.Name = "cmdSaveReport";
            this.cmdSaveReport.UseVisualStyleBackColor = false;
            this.cmdSaveReport.Click += new System.EventHandler(this.cmdSaveReport_Click);
            // 
            // lblTimeLeft
            // 
            resources.ApplyResources(this.lblTimeLeft, "lblTimeLeft");
            this.lblTimeLeft.Name = "lblTimeLeft";
            // 
            // txtTimeLeft
            // 
            resources.ApplyResources(this.txtTimeLeft, "txtTimeLeft");
            this.txtTimeLeft.BackColor = System.Drawing.SystemColors.Window;
            this.txtTimeLeft.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtTimeLeft.Name = "txtTimeLeft";
            this.txtTimeLeft.ReadOnly = true;
            this.txtTimeLeft.TabStop = false;
            this.txtTimeLeft.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SuppressKeyPress);
            // 
            // txtItemCount
            // 
            resources.ApplyResources(this.txtItemCount, "txtItemCount");
            this.txtItemCount.BackColor = System.Drawing.SystemColors.Window;
            this.txtItemCount.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtItemCount.Name = "txtItemCount";
            this.txtItemCount.ReadOnly = true;
            this.txtItemCount.TabStop = false;
            this.txtItemCount.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SuppressKeyPress);
            // 
            // lblItemCount
            // 
            resources.ApplyResources(this.lblItemCount, "lblItemCount");
            this.lblItemCount.Name = "lblItemCount";
            // 
            // txtCurrentAction
            // 
            resources.ApplyResources(this.txtCurrentAction, "txtCurrentAction");
            this.txtCurrentAction.BackColor = System.Drawing.SystemColors.Window;
            this.txtCurrentAction.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtCurrentAction.Name = "txtCurrentAction";
            this.txtCurrentAction.ReadOnly = true;
            this.txtCurrentAction.TabStop = false;
            this.txtCurrentAction.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SuppressKeyPress);
            // 
            // lblCurrentAction
            // 
            resources.ApplyResources(this.lblCurrentAction, "lblCurrentAction");
            this.lblCurrentAction.Name = "lblCurrentAction";
            // 
            // lblPass
            // 
            resources.ApplyResources(this.lblPass, "lblPass");
            this.lblPass.Name = "lblPass";
            // 
            // txtPass
            // 
            resources.ApplyResources(this.txtPass, "txtPass");
            this.txtPass.BackColor = System.Drawing.SystemColors.Window;
            this.txtPass.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtPass.Name = "txtPass";
            this.txtPass.ReadOnly = true;
            this.txtPass.TabStop = false;
            this.txtPass.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SuppressKeyPress);
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.BarColor = System.Drawing.SystemColors.HotTrack;
            this.progressBar1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.progressBar1.IsDirty = false;
            this.progressBar1.Maximum = 100;
            this.progressBar1.Minimum = 0;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.ShowText = true;
            this.progressBar1.Step = 10;
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar1.TextToShow = "0%";
            this.progressBar1.Value = 0;
            // 
            // tmrSetFirstRowInGrid
            // 
            this.tmrSetFirstRowInGrid.Interval = 1000;
            this.tmrSetFirstRowInGrid.Tick += new System.EventHandler(this.tmrSetFirstRowInGrid_Tick);
            // 
            // txtDataAmount
            // 
            resources.ApplyResources(this.txtDataAmount, "txtDataAmount");
            this.txtDataAmount.BackColor = System.Drawing.SystemColors.Window;
            this.txtDataAmount.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtDataAmount.Name = "txtDataAmount";
            this.txtDataAmount.ReadOnly = true;
            this.txtDataAmount.TabStop = false;
            this.txtDataAmount.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SuppressKeyPress);
            // 
            // lblDataAmount
            // 
            resources.ApplyResources(this.lblDataAmount, "lblDataAmount");
            this.lblDataAmount.Name = "lblDataAmount";
            // 
            // txtAnalyze
            // 
            this.txtAnalyze.BackColor = System.Drawing.SystemColors.Window;
            this.txtAnalyze.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txtAnalyze, "txtAnalyze");
            this.txtAnalyze.ForeColor = System.Drawing.Color.Red;
            this.txtAnalyze.Name = "txtAnalyze";
            this.txtAnalyze.ReadOnly = true;
            this.txtAnalyze.TabStop = false;
            // 
            // DisplayWorkingStatusPanel
            // 
            resources.ApplyResources(this.DisplayWorkingStatusPanel, "DisplayWorkingStatusPanel");
            this.DisplayWorkingStatusPanel.Controls.Add(this.txtTaskCount);
            this.DisplayWorkingStatusPanel.Controls.Add(this.lblCurrentAction);
            this.DisplayWorkingStatusPanel.Controls.Add(this.txtCurrentAction);
            this.DisplayWorkingStatusPanel.Controls.Add(this.txtCurrentObject);
            this.DisplayWorkingStatusPanel.Controls.Add(this.lblDataAmount);
            this.DisplayWorkingStatusPanel.Controls.Add(this.txtDataAmount);
            this.DisplayWorkingStatusPanel.Controls.Add(this.lblItemCount);
            this.DisplayWorkingStatusPanel.Controls.Add(this.txtItemCount);
            this.DisplayWorkingStatusPanel.Controls.Add(this.lblPass);
            this.DisplayWorkingStatusPanel.Controls.Add(this.txtPass);
            this.DisplayWorkingStatusPanel.Controls.Add(this.lblTimeLeft);
            this.DisplayWorkingStatusPanel.Controls.Add(this.txtTimeLeft);
            this.DisplayWorkingStatusPanel.Controls.Add(this.lblCurrentObject);
            this.DisplayWorkingStatusPanel.Name = "DisplayWorkingStatusPanel";
            // 
            // txtTaskCount
            // 
            resources.ApplyResources(this.txtTaskCount, "txtTaskCount");
            this.txtTaskCount.BackColor = System.Drawing.SystemColors.Window;
            this.txtTaskCount.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtTaskCount.Name = "txtTaskCount";
            this.txtTaskCount.ReadOnly = true;
            this.txtTaskCount.TabStop = false;
            // 
            // DisplayFinishStatusPanel
            // 
            resources.ApplyResources(this.DisplayFinishStatusPanel, "DisplayFinishStatusPanel");
            this.DisplayFinishStatusPanel.Controls.Add(this.lblDataAmountFinish);
            this.DisplayFinishStatusPanel.Controls.Add(this.txtDataAmountFinish);
            this.DisplayFinishStatusPanel.Controls.Add(this.lblItemCountFinish);
            this.DisplayFinishStatusPanel.Controls.Add(this.txtMehodFinish);
            this.DisplayFinishStatusPanel.Controls.Add(this.lblMethodFinish);
            this.DisplayFinishStatusPanel.Controls.Add(this.txtItemCountFinish);
            this.DisplayFinishStatusPanel.Name = "DisplayFinishStatusPanel";
            // 
            // lblDataAmountFinish
            // 
            resources.ApplyResources(this.lblDataAmountFinish, "lblDataAmountFinish");
            this.lblDataAmountFinish.Name = "lblDataAmountFinish";
            // 
            // txtDataAmountFinish
            // 
            resources.ApplyResources(this.txtDataAmountFinish, "txtDataAmountFinish");
            this.txtDataAmountFinish.BackColor = System.Drawing.SystemColors.Window;
            this.txtDataAmountFinish.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtDataAmountFinish.Name = "txtDataAmountFinish";
            this.txtDataAmountFinish.ReadOnly = true;
            this.txtDataAmountFinish.TabStop = false;
            // 
            // lblItemCountFinish
            // 
            resources.ApplyResources(this.lblItemCountFinish, "lblItemCountFinish");
            this.lblItemCountFinish.Name = "lblItemCountFinish";
            // 
            // txtMehodFinish
            // 
            resources.ApplyResources(this.txtMehodFinish, "txtMehodFinish");
            this.txtMehodFinish.BackColor = System.Drawing.SystemColors.Window;
            this.txtMehodFinish.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtMehodFinish.Name = "txtMehodFinish";
            this.txtMehodFinish.ReadOnly = true;
            this.txtMehodFinish.TabStop = false;
            // 
            // lblMethodFinish
            // 
            resources.ApplyResources(this.lblMethodFinish, "lblMethodFinish");
            this.lblMethodFinish.Name = "lblMethodFinish";
            // 
            // txtItemCountFinish
            // 
            resources.ApplyResources(this.txtItemCountFinish, "txtItemCountFinish");
            this.txtItemCountFinish.BackColor = System.Drawing.SystemColors.Window;
            this.txtItemCountFinish.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtItemCountFinish.Name = "txtItemCountFinish";
            this.txtItemCountFinish.ReadOnly = true;
            this.txtItemCountFinish.TabStop = false;
            // 
            // gridTabControl
            // 
            resources.ApplyResources(this.gridTabControl, "gridTabControl");
            this.gridTabControl.Controls.Add(this.StatusTab);
            this.gridTabControl.Controls.Add(this.LogTab);
            this.gridTabControl.Name = "gridTabControl";
            this.gridTabControl.SelectedIndex = 0;
            this.gridTabControl.SelectedIndexChanged += new System.EventHandler(this.gridTabControl_SelectedIndexChanged);
            // 
            // StatusTab
            // 
            this.StatusTab.Controls.Add(this.gridStatusMessages);
            resources.ApplyResources(this.StatusTab, "StatusTab");
            this.StatusTab.Name = "StatusTab";
            this.StatusTab.UseVisualStyleBackColor = true;
            // 
            // gridStatusMessages
            // 
            this.gridStatusMessages.AllowUserToAddRows = false;
            this.gridStatusMessages.AllowUserToDeleteRows = false;
            this.gridStatusMessages.AllowUserToResizeColumns = false;
            this.gridStatusMessages.AllowUserToResizeRows = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridStatusMessages.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.gridStatusMessages.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridStatusMessages.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.gridStatusMessages.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.gridStatusMessages.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gridStatusMessages.ColumnHeadersVisible = false;
            this.gridStatusMessages.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewImageColumn1,
            this.dataGridViewTextBoxColumn2,
            this.TimeLeft});
            resources.ApplyResources(this.gridStatusMessages, "gridStatusMessages");
            this.gridStatusMessages.MultiSelect = false;
            this.gridStatusMessages.Name = "gridStatusMessages";
            this.gridStatusMessages.ReadOnly = true;
            this.gridStatusMessages.RowHeadersVisible = false;
            this.gridStatusMessages.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridStatusMessages.ShowCellErrors = false;
            this.gridStatusMessages.ShowEditingIcon = false;
            this.gridStatusMessages.ShowRowErrors = false;
            this.gridStatusMessages.Scroll += new System.Windows.Forms.ScrollEventHandler(this.gridStatusMessages_Scroll);
            this.gridStatusMessages.SelectionChanged += new System.EventHandler(this.gridStatusMessages_SelectionChanged);
            // 
            // dataGridViewImageColumn1
            // 
            resources.ApplyResources(this.dataGridViewImageColumn1, "dataGridViewImageColumn1");
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.ReadOnly = true;
            this.dataGridViewImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImageColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.FillWeight = 470F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // TimeLeft
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.TimeLeft.DefaultCellStyle = dataGridViewCellStyle3;
            this.TimeLeft.FillWeight = 6.802719F;
            resources.ApplyResources(this.TimeLeft, "TimeLeft");
            this.TimeLeft.Name = "TimeLeft";
            this.TimeLeft.ReadOnly = true;
            // 
            // LogTab
            // 
            this.LogTab.BackColor = System.Drawing.SystemColors.Control;
            this.LogTab.Controls.Add(this.gridLogMessages);
            resources.ApplyResources(this.LogTab, "LogTab");
            this.LogTab.Name = "LogTab";
            // 
            // txtCurrentStatusParallelProcessing
            // 
            this.txtCurrentStatusParallelProcessing.BackColor = System.Drawing.SystemColors.Window;
            this.txtCurrentStatusParallelProcessing.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txtCurrentStatusParallelProcessing, "txtCurrentStatusParallelProcessing");
            this.txtCurrentStatusParallelProcessing.Name = "txtCurrentStatusParallelProcessing";
            this.txtCurrentStatusParallelProcessing.ReadOnly = true;
            this.txtCurrentStatusParallelProcessing.TabStop = false;
            // 
            // seHeaderAndDescriptionUserControl1
            // 
            resources.ApplyResources(this.seHeaderAndDescriptionUserControl1, "seHeaderAndDescriptionUserControl1");
            this.seHeaderAndDescriptionUserControl1.IsDirty = false;
            this.seHeaderAndDescriptionUserControl1.Name = "seHeaderAndDescriptionUserControl1";
            // 
            // SplitButtonDropDown
            // 
            resources.ApplyResources(this.SplitButtonDropDown, "SplitButtonDropDown");
            this.SplitButtonDropDown.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAutomaticShutdown});
            this.SplitButtonDropDown.Name = "SplitButtonDropDown";
            this.SplitButtonDropDown.Opening += new System.ComponentModel.CancelEventHandler(this.SplitButtonDropDown_Opening);
            // 
            // toolStripMenuItemAutomaticShutdown
            // 
            this.toolStripMenuItemAutomaticShutdown.Name = "toolStripMenuItemAutomaticShutdown";
            resources.ApplyResources(this.toolStripMenuItemAutomaticShutdown, "toolStripMenuItemAutomaticShutdown");
            this.toolStripMenuItemAutomaticShutdown.Click += new System.EventHandler(this.toolStripMenuItemAutomaticShutdown_Click);
            // 
            // btnOptions
            // 
            resources.ApplyResources(this.btnOptions, "btnOptions");
            this.btnOptions.ContextMenuStrip = this.SplitButtonDropDown;
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.SplitMenuStrip = this.SplitButtonDropDown;
            this.btnOptions.UseVisualStyleBackColor = true;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.txtAnalyze);
            this.Controls.Add(this.btnOptions);
            this.Controls.Add(this.seHeaderAndDescriptionUserControl1);
            this.Controls.Add(this.txtCurrentStatusParallelProcessing);
            this.Controls.Add(this.gridTabControl);
            this.Controls.Add(this.DisplayFinishStatusPanel);
            this.Controls.Add(this.DisplayWorkingStatusPanel);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.cmdSaveReport);
            this.Controls.Add(this.txtCurrentStatus);
            this.Controls.Add(this.cmdStop);
            this.DoubleBuffered = true;
            this.Name = "ExecuteActionProgress";
            ((System.ComponentModel.ISupportInitialize)(this.gridLogMessages)).EndInit();
            this.DisplayWorkingStatusPanel.ResumeLayout(false);
            this.DisplayWorkingStatusPanel.PerformLayout();
            this.DisplayFinishStatusPanel.ResumeLayout(false);
            this.DisplayFinishStatusPanel.PerformLayout();
            this.gridTabControl.ResumeLayout(false);
            this.StatusTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridStatusMessages)).EndInit();
            this.LogTab.ResumeLayout(false);
            this.SplitButtonDropDown.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DataGridViewTextBoxColumn dataGridViewImageColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn TimeLeft;
        private ContextMenuStrip SplitButtonDropDown;
        private ToolStripMenuItem toolStripMenuItemAutomaticShutdown;
        private SESplitButton btnOptions;
    }
}
