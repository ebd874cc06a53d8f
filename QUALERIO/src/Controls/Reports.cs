/*
 * Lists saved reports in a grid, loads them in the background, and lets the user open, sort and
 * delete them. RefreshControl puts the control into a wait state, clears the grid and starts a
 * loader. The loader's worker thread hands each report back through progress events, so every row
 * is built and added on the window thread. When loading ends, the grid is sorted newest first and
 * the controls are enabled again. Deleting uses the same wait state, removes the selected reports
 * one by one on a second worker, and sends back the list of removed reports so their rows can be
 * dropped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using QUALERIO.Function;
using QUALERIO.Function.Xml;
using QUALERIO.NavigationAction;
using QUALERIO.Properties;

namespace QUALERIO.Controls
{
    public class Reports : QUALERIO.Controls.SEUserControl
    {
        
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem openReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteReportSaveToolStripMenuItem;
        private System.Windows.Forms.DataGridView gridReports;
        private System.Windows.Forms.Button cmdOk;
        /// <summary>
        /// Direction of the last sort by creation date. The load sets it to Descending, so the
        /// first click on the date header sorts ascending.
        /// </summary>
        private System.Windows.Forms.SortOrder _lastDateSortDirection;
        private SEHeaderAndDescription seHeaderAndDescriptionUserControl1;
        private System.Windows.Forms.Button cmdOpenReport;
        /// <summary>
        /// Direction of the last sort started from the image column. It starts as Descending, so
        /// the first click on that header sorts ascending.
        /// </summary>
        private System.ComponentModel.ListSortDirection _lastSortDirection;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Label lblWaitLoading;
        private System.Windows.Forms.PictureBox pctWaitLoading;
        private System.ComponentModel.BackgroundWorker bgWorkerDeleteReports;
        private System.Windows.Forms.ContextMenuStrip SplitButtonDropDown;
        private System.Windows.Forms.ToolStripMenuItem deleteAllReportsSaveToolStripMenuItem;
        private SESplitButton btnDeleteReportSave;
        private System.Windows.Forms.DataGridViewImageColumn ImageCell;
        private System.Windows.Forms.DataGridViewTextBoxColumn colActions;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDateString;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDate;
        /// <summary>
        /// Row indexes that a Control-click wants selected. gridReports_SelectionChanged puts them
        /// back whenever the grid changes the selection while Control is held.
        /// </summary>
        private readonly List<int> _selectedRowsBuffer = new List<int>();
        /// <summary>
        /// Set only by a Control-click on a row and cleared on every mouse-down, so the buffer is
        /// used only during that gesture.
        /// </summary>
        private bool _useSelectedRowsBuffer;
        /// <summary>
        /// Cell positions in the order ReportDataGridViewRow adds its cells. Column 3 holds the
        /// full creation date text and column 4 the status value, and both are used only for
        /// sorting.
        /// </summary>
        private const int ImageColumnIndex = 0;
        private const int ActionColumnIndex = 1;
        private const int DateStingColumnIndex = 2;
        private const int DateColumnIndex = 3;
        private const int StatusColumnIndex = 4;



        /// <summary>
        /// Both sizes are passed as -1 after a report viewer closes; with the current process
        /// handle, this asks Windows to trim the process's working set.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "SetProcessWorkingSetSize",
        SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool SetProcessWorkingSetSize(IntPtr pProcess,
            int dwMinimumWorkingSetSize, int dwMaximumWorkingSetSize);
        [DllImport("KERNEL32.DLL", EntryPoint = "GetCurrentProcess",
        SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        internal static extern IntPtr GetCurrentProcess();

        public Reports()
        {
            InitializeComponent();
            this.Load += new EventHandler(ReportUserControl_Load);
            gridReports.ColumnHeaderMouseClick +=new DataGridViewCellMouseEventHandler(gridReports_ColumnHeaderMouseClick);
            _lastSortDirection = ListSortDirection.Descending;
            this.gridReports.SelectionChanged += new EventHandler(gridReports_SelectionChanged);
            this.gridReports.MouseUp += new MouseEventHandler(gridReports_MouseUp);

            // Resource images are loaded only outside the designer. The event wiring above is done
            // in both cases.
            if (DesignMode) return;
            openReportToolStripMenuItem.Image = AdditionalResources.GetBitmap(ImageResourceNames.Report_16);
            this.deleteReportSaveToolStripMenuItem.Image = AdditionalResources.GetBitmap(ImageResourceNames.ReportsDelete_16);
            pctWaitLoading.Image = AdditionalResources.GetBitmap(ImageResourceNames.WaitGif_32);
        }


        /// <summary>
        /// Opens the row context menu on right-button release, and only when the grid has a current
        /// row and at least one selected row.
        /// </summary>
        private void gridReports_MouseUp(object sender, MouseEventArgs e)
        {
            if (gridReports.CurrentRow == null || gridReports.CurrentRow.Index == -1)
                return;
            if (e.Button == MouseButtons.Right && gridReports.SelectedRows.Count > 0)
            {
                contextMenuStrip1.Show((Control)sender, e.X, e.Y);
            }
        }

        /// <summary>
        /// Does nothing while a load is already running, so repeated refreshes cannot start the
        /// worker twice or clear the grid under it.
        /// </summary>
        public override void RefreshControl()
        {
            if (this.backgroundWorker1.IsBusy)
                return;
            WaitLoadingState();
            ClearGrid();
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// Shared by loading and deleting. It is paired with NormalState, which calls OnStopped
        /// after either worker completes.
        /// </summary>
        private void WaitLoadingState()
        {
            DeleteReports.Instance.OnStarted();
            lblWaitLoading.Visible = true;
            pctWaitLoading.Visible = true;
            gridReports.Enabled = false;
            cmdOpenReport.Enabled = false;
            btnDeleteReportSave.Enabled = false;
            cmdOk.Enabled = false;
        }

        /// <summary>
        /// Column 3 is declared as DateTime after the rows go, while each row still fills that cell
        /// with date text.
        /// </summary>
        private void ClearGrid()
        {
            gridReports.Rows.Clear();
            gridReports.Columns[DateColumnIndex].ValueType = typeof(DateTime);
        }

        /// <summary>
        /// The confirmation defaults to No. If a delete is already running, a confirmed request is
        /// dropped without notice, and the wait cursor is reset only by the delete worker's
        /// completion handler.
        /// </summary>
        private void DeleteSelectedReports()
        {
            if (MessageBox.Show(Strings.AreYouSureQuestion, Strings.AreYouSureQuestionCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                return;

            if (!bgWorkerDeleteReports.IsBusy)
            {
                Cursor = Cursors.WaitCursor;
                WaitLoadingState();
                bgWorkerDeleteReports.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Opening needs exactly one selected row, and deleting needs one or more. The context menu
        /// items copy the button states, so both stay in step.
        /// </summary>
        private void EnableDisableButtons()
        {
            cmdOpenReport.Enabled = gridReports.SelectedRows.Count == 1;
            openReportToolStripMenuItem.Enabled = cmdOpenReport.Enabled;
            btnDeleteReportSave.Enabled = gridReports.SelectedRows.Count > 0;
            deleteReportSaveToolStripMenuItem.Enabled = btnDeleteReportSave.Enabled;
        }

        /// <summary>
        /// Only the first selected row is opened, and a row that is not a ReportDataGridViewRow or
        /// has no report is ignored. The viewer is modal, and it is disposed after each attempt.
        /// </summary>
        private void ShowReport()
        {
            if (gridReports.CurrentRow == null || gridReports.SelectedRows.Count<1)
                return;
            ReportDataGridViewRow reportDataGridViewRow = gridReports.SelectedRows[0] as ReportDataGridViewRow;
            if (reportDataGridViewRow == null)
                return;
            XmlReportLite xmlReportLite = reportDataGridViewRow.Report;
            if (xmlReportLite == null)
                return;
            IntPtr pHandle = GetCurrentProcess();
            try
            {
                ReportView reportView;
                try { 
                    // An ObjectDisposedException is only logged. Any other exception is logged and
                    // the viewer is built and shown once more; if that second attempt fails too,
                    // the user gets a message.
                    using (reportView = new ReportView(xmlReportLite.FileName, xmlReportLite.IsAnalyse))
                        reportView.ShowDialog();
                }
                catch (ObjectDisposedException exObject) { LogClass.LogException(exObject); }
                catch (Exception exception) {
                    LogClass.LogException(exception);
                    try { 
                        using (reportView = new ReportView(xmlReportLite.FileName, xmlReportLite.IsAnalyse))
                            reportView.ShowDialog();
                    }
                    catch (Exception retryException) { 
                        LogClass.LogException(retryException);
                        MessageBox.Show(Strings.ReportNotAvailible, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Exclamation); 
                    }
                }
            }
            finally
            {
                // Runs after the viewer closes, whether or not it could be shown.
                SetProcessWorkingSetSize(pHandle, -1, -1);
            }
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            Controller.ActionOnChanged(ShowStartMenu.Instance);
        }


        private void cmdOpenReport_Click(object sender, EventArgs e)
        {
            ShowReport();
        }

        private void gridReports_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Glyphs are cleared on columns 0, 2 and 4 before the clicked column sets its own.
            // Columns 1 and 3 get no glyph from this handler.
            gridReports.Columns[ImageColumnIndex].HeaderCell.SortGlyphDirection = SortOrder.None;
            gridReports.Columns[DateStingColumnIndex].HeaderCell.SortGlyphDirection = SortOrder.None;
            gridReports.Columns[StatusColumnIndex].HeaderCell.SortGlyphDirection = SortOrder.None;

            // The image column sorts by the status value in column 4, and only the image header
            // shows the arrow. Two clicks from the start give ascending, then descending.
            if(e.ColumnIndex == ImageColumnIndex)
            {
                _lastSortDirection = _lastSortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;

                // Sort the data.
                gridReports.Sort(gridReports.Columns[StatusColumnIndex], _lastSortDirection);
                gridReports.Columns[ImageColumnIndex].HeaderCell.SortGlyphDirection = _lastSortDirection == ListSortDirection.Ascending ?
                        SortOrder.Ascending : SortOrder.Descending;
            }
            // The visible date text in column 2 uses short patterns and is not compared as text.
            // Rows are ordered by the comparer, which parses the full date in column 3.
            if (e.ColumnIndex == DateStingColumnIndex)
            {
                _lastDateSortDirection = _lastDateSortDirection == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
                gridReports.Columns[DateStingColumnIndex].HeaderCell.SortGlyphDirection = _lastDateSortDirection == SortOrder.Ascending ?
                    SortOrder.Ascending : SortOrder.Descending; 
                gridReports.Sort(new Datums_comparer(_lastDateSortDirection));
            }
        }

        /// <summary>
        /// Decides the selection before the grid's own click handling. A right-click on a row that
        /// is already selected returns at once, so the context menu acts on the whole
        /// multi-selection.
        /// </summary>
        private void gridReports_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo info = gridReports.HitTest(e.X, e.Y);
            _useSelectedRowsBuffer = false;
            if (info.RowIndex != -1)
            {
                DataGridViewRow row = gridReports.Rows[info.RowIndex];
                if (e.Button == MouseButtons.Right && gridReports.SelectedRows.Contains(row))
                    return;
                // The modifier checks use equality, so only Shift alone or Control alone keep the
                // current selection; Control+Shift counts as a plain click.
                if(!Control.ModifierKeys.Equals(Keys.Shift) && !Control.ModifierKeys.Equals(Keys.Control))
                    gridReports.ClearSelection();
                bool selected = row.Selected;
                row.Selected = true;
                // For Control-click, the buffer takes every selected row, including the clicked
                // one. If the clicked row was already selected, it is removed, so it toggles: rows
                // 2 and 5 selected, then Control-click on 5, leaves {2}. Clearing here fires
                // SelectionChanged, which rebuilds the selection from the buffer.
                if (Control.ModifierKeys.Equals(Keys.Control))
                {
                    _useSelectedRowsBuffer = true;
                    _selectedRowsBuffer.Clear();
                    foreach (DataGridViewRow selectedRow in gridReports.SelectedRows)
                    {
                        _selectedRowsBuffer.Add(selectedRow.Index);
                    }
                    if (selected)
                        _selectedRowsBuffer.Remove(row.Index);
                    gridReports.ClearSelection();
                }
                EnableDisableButtons();
            }
            else
            {
                // A left click on a column header is left to the header sort. A click on empty
                // grid space, or any other button off the rows, clears the selection.
                if (info.ColumnIndex != -1 && e.Button == MouseButtons.Left)
                    return;
                gridReports.ClearSelection();
                EnableDisableButtons();
            }
        }

        private void gridReports_SelectionChanged(object sender, EventArgs e)
        {
            // While Control is held during a buffered click, any selection the grid made is
            // replaced by the buffer. The handler detaches itself first, so its own ClearSelection
            // and Selected changes do not run it again.
            if (Control.ModifierKeys.Equals(Keys.Control) && _useSelectedRowsBuffer)
            {
                gridReports.SelectionChanged -= new EventHandler(gridReports_SelectionChanged);
                gridReports.ClearSelection();
                foreach (int row in _selectedRowsBuffer)
                {
                    gridReports.Rows[row].Selected = true;
                }
                gridReports.SelectionChanged += new EventHandler(gridReports_SelectionChanged);
            }
            EnableDisableButtons();
        }

        private void ReportUserControl_Load(object sender, EventArgs e)
        {
            ClearGrid();
            EnableDisableButtons();
        }

        /// <summary>
        /// Orders rows by the date text in column 3. It is passed to DataGridView.Sort, which calls
        /// Compare for pairs of rows.
        /// </summary>
        public class Datums_comparer : System.Collections.IComparer
        {
            /// <summary>
            /// Static, so every comparer shares it, and each constructor overwrites it.
            /// SortOrder.None leaves whatever value it had before.
            /// </summary>
            static int _sortOrderModifier = 1;

            public Datums_comparer(SortOrder sortOrder)
            {
                if (sortOrder == SortOrder.Descending)
                    _sortOrderModifier = -1;
                else if (sortOrder == SortOrder.Ascending)
                    _sortOrderModifier = 1;
            }

            public int Compare(object x, object y)
            {
                DataGridViewRow row1 = (DataGridViewRow)x;
                DataGridViewRow row2 = (DataGridViewRow)y;

                DateTime dt1 = DateTime.MinValue;
                DateTime dt2 = DateTime.MinValue;
                // Both dates are parsed with the current culture, the same culture that wrote them
                // in ReportDataGridViewRow. If the first parse throws, both stay MinValue and the
                // rows compare equal. If only the second throws, it stays MinValue, which sorts
                // before any real date.
                try { 
                    dt1 = DateTime.Parse(row1.Cells[DateColumnIndex].Value.ToString());
                    dt2 = DateTime.Parse(row2.Cells[DateColumnIndex].Value.ToString());
                }
                catch (Exception){}
                return DateTime.Compare(dt1, dt2) * _sortOrderModifier;
            }
        }

        private void gridReports_KeyUp(object sender, KeyEventArgs e)
        {
            // Keys.Apps is the context menu key. The menu opens 10 pixels inside the first
            // selected row.
            if (e.KeyValue != (int)Keys.Apps || gridReports.SelectedRows.Count < 1)
                return;

            contextMenuStrip1.Show((Control)sender, gridReports.GetRowDisplayRectangle(gridReports.SelectedRows[0].Index, false).X + 10, gridReports.GetRowDisplayRectangle(gridReports.SelectedRows[0].Index, false).Y + 10);
        }

        /// <summary>
        /// Runs on a worker thread and only passes each report on. ProgressChanged runs on the
        /// window thread and builds the row there, and the percentage 0 is not used.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            foreach (XmlReportLite report in XmlReportLite.GetAllReports())
            {
                backgroundWorker1.ReportProgress(0, report);
            }
        }

        /// <summary>
        /// Each load ends newest first, with the arrow shown on the visible date column.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        	_lastDateSortDirection = SortOrder.Descending;
        	gridReports.Sort(new Datums_comparer(_lastDateSortDirection));
        	gridReports.Columns[DateStingColumnIndex].HeaderCell.SortGlyphDirection = _lastDateSortDirection;
        	NormalState();
        }

        private void NormalState()
        {
            lblWaitLoading.Visible = false;
            pctWaitLoading.Visible = false;
            gridReports.Enabled = true;
            EnableDisableButtons();
            cmdOk.Enabled = true;
            DeleteReports.Instance.OnStopped();
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            gridReports.Rows.Add(new ReportDataGridViewRow((XmlReportLite)e.UserState));
        }

        /// <summary>
        /// The reports are collected from the selection before deleting starts, so later changes to
        /// the grid do not change the list. Invoke waits for the label update, so i still holds the
        /// current index when it runs.
        /// </summary>
        private void bgWorkerDeleteReports_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                List<XmlReportLite> toDelete = new List<XmlReportLite>();
                foreach (ReportDataGridViewRow row in gridReports.SelectedRows)
                    toDelete.Add(row.Report);
                for (int i = 0; i < toDelete.Count; i++)
                {
                    Invoke((MethodInvoker) delegate { lblWaitLoading.Text = Strings.Delete + (i + 1) + Strings.Of + toDelete.Count; });
                    // Deleting stops at the first failure; only the rows of the reports deleted
                    // before it leave the grid.
                    if (!DeleteReports.DeleteReportsList(toDelete[i]))
                    {
                        // Up to the failed one, only the reports already deleted go back for row
                        // removal: with three selected and a failure at index 1, only the first
                        // row leaves the grid.
                        bgWorkerDeleteReports.ReportProgress(0, toDelete.GetRange(0, i));
                        // The message is shown on the window thread: under Mono a message box's
                        // loop on this thread races the window thread's and can crash it.
                        Invoke((MethodInvoker) delegate { MessageBox.Show(Strings.ReportCouldnotBeDeleted); });
                        return;
                    }
                }
                // The grid rows of the deleted reports are removed.
                bgWorkerDeleteReports.ReportProgress(0, toDelete);
            }
            catch (Exception exp)
            {
                // After an exception, no list is sent back, so no rows are removed, even for
                // reports deleted before it.
                Invoke((MethodInvoker) delegate { MessageBox.Show(string.Format("{0} {1}", Strings.ReportCouldnotBeDeleted, exp.Message)); });
            } 
        }

        private void bgWorkerDeleteReports_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Rows are matched by List.Contains against each selected row's report, and only rows
            // that are still selected are checked.
            var deleted = (List<XmlReportLite>)e.UserState;

            // The selected rows are taken first: removing a row can move the current cell and, under
            // Mono, change the selection.
            var selectedRows = new DataGridViewRow[gridReports.SelectedRows.Count];
            gridReports.SelectedRows.CopyTo(selectedRows, 0);
            foreach (ReportDataGridViewRow row in selectedRows)
                if (deleted.Contains(row.Report))
                    gridReports.Rows.Remove(row);
        }

        /// <summary>
        /// This runs after success, failure or an exception, so the wait state and cursor are
        /// always put back.
        /// </summary>
        private void bgWorkerDeleteReports_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            NormalState();
            Cursor = Cursors.Default;
            cmdOk.Enabled = true;
        }


        private void btnDeleteReportSave_Click(object sender, EventArgs e)
        {
            DeleteSelectedReports();
        }

        /// <summary>
        /// Every row is selected and then handled like a normal delete, with the same confirmation.
        /// If the user answers No, all rows stay selected.
        /// </summary>
        private void deleteAllReportsSaveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in gridReports.Rows)
            {
                row.Selected = true;
            }
            DeleteSelectedReports();
        }


        /// <summary>
        /// Double-clicks on the header row are ignored. Any other double-click opens the selected
        /// row, not necessarily the one clicked.
        /// </summary>
        private void gridReports_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
           if(e.RowIndex == -1)
               return;
           ShowReport();
        }

        /// <summary>
        /// Row that keeps its report and adds cells in the order the index constants expect: image,
        /// tasks, visible date, full date, status.
        /// </summary>
        private class ReportDataGridViewRow : DataGridViewRow
        {
            private readonly DataGridViewImageCell _imgCell;
            private readonly XmlReportLite _report;
            public ReportDataGridViewRow(XmlReportLite report)
            {
                _report = report;
                _imgCell = new DataGridViewImageCell();
                // A status outside these cases leaves the image cell with no value, shown as no
                // picture rather than the grid's error picture.
                _imgCell.Style.NullValue = null;
                // Ok, the two warning states and Error each get their own 16-pixel icon.
                if (report.ReportStatus == XmlReportStatus.Ok)
                    _imgCell.Value = AdditionalResources.GetBitmap(ImageResourceNames.Report_16);
                else if(report.ReportStatus == XmlReportStatus.Attention || report.ReportStatus == XmlReportStatus.TakeUpsNotWritten)
                    _imgCell.Value = AdditionalResources.GetBitmap(ImageResourceNames.ReportWarning_16);
                else if(report.ReportStatus == XmlReportStatus.Error)
                    _imgCell.Value = AdditionalResources.GetBitmap(ImageResourceNames.ReportError_16);

                Cells.Add(_imgCell);
                DataGridViewTextBoxCell tasksCell = new DataGridViewTextBoxCell();
                // Reports from an analysis show a fixed label instead of a task list. A report
                // with a null task list shows an empty cell.
                if (!_report.IsAnalyse)
                {
                    string tasks = string.Empty;
                    if (report.XmlReportTasks != null)
                    {
                        foreach (string task in report.XmlReportTasks)
                        {
                            // Each task gets a ", " prefix, and then the first one is removed:
                            // tasks a and b give "a, b".
                            tasks += string.Format(", {0}", task);
                        }
                        if (tasks.Length > 0)
                        {
                            tasks = tasks.Remove(0, 2);
                        }
                    }
                    tasksCell.Value = tasks;
                }
                else
                {
                    tasksCell.Value = Strings.Analyse;
                }

                Cells.Add(tasksCell);
                // Short date and short time of the current culture, joined by a space; seconds are
                // not shown.
                DataGridViewTextBoxCell dateCell = new DataGridViewTextBoxCell { Value = report.CreationDate.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern) };
                Cells.Add(dateCell);
                // Written with the culture's general format, which keeps the seconds, and parsed
                // back by Datums_comparer for date sorting.
                DataGridViewTextBoxCell dateHiddenCell = new DataGridViewTextBoxCell { Value = report.CreationDate.ToString() };
                Cells.Add(dateHiddenCell);
                // Holds the status value itself, not text. The image-column sort uses it.
                DataGridViewTextBoxCell statusCell = new DataGridViewTextBoxCell { Value = report.ReportStatus };
                Cells.Add(statusCell);
            }

            public XmlReportLite Report
            {
                get { return _report; }
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Owns the two context menu strips built in InitializeComponent, so disposing it disposes
        /// them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The container is disposed only on an explicit Dispose, before the base control runs its
        /// own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Reports));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteReportSaveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gridReports = new System.Windows.Forms.DataGridView();
            this.ImageCell = new System.Windows.Forms.DataGridViewImageColumn();
            this.colActions = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDateString = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmdOk = new System.Windows.Forms.Button();
            this.seHeaderAndDescriptionUserControl1 = new QUALERIO.Controls.SEHeaderAndDescription();
            this.cmdOpenReport = new System.Windows.Forms.Button();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.lblWaitLoading = new System.Windows.Forms.Label();
            this.pctWaitLoading = new System.Windows.Forms.PictureBox();
            this.bgWorkerDeleteReports = new System.ComponentModel.BackgroundWorker();
            this.SplitButtonDropDown = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteAllReportsSaveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnDeleteReportSave = new QUALERIO.Controls.SESplitButton();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridReports)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctWaitLoading)).BeginInit();
            this.SplitButtonDropDown.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openReportToolStripMenuItem,
            this.deleteReportSaveToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // openReportToolStripMenuItem
            // 
            this.openReportToolStripMenuItem.Name = "openReportToolStripMenuItem";
            resources.ApplyResources(this.openReportToolStripMenuItem, "openReportToolStripMenuItem");
            this.openReportToolStripMenuItem.Click += new System.EventHandler(this.cmdOpenReport_Click);
            // 
            // deleteReportSaveToolStripMenuItem
            // 
            this.deleteReportSaveToolStripMenuItem.Name = "deleteReportSaveToolStripMenuItem";
            resources.ApplyResources(this.deleteReportSaveToolStripMenuItem, "deleteReportSaveToolStripMenuItem");
            this.deleteReportSaveToolStripMenuItem.Click += new System.EventHandler(this.btnDeleteReportSave_Click);
            // 
            // gridReports
            // 
            this.gridReports.AllowUserToAddRows = false;
            this.gridReports.AllowUserToDeleteRows = false;
            this.gridReports.AllowUserToResizeColumns = false;
            this.gridReports.AllowUserToResizeRows = false;
            resources.ApplyResources(this.gridReports, "gridReports");
            this.gridReports.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridReports.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridReports.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ImageCell,
            this.colActions,
            this.colDateString,
            this.colStatus,
            this.colDate});
            this.gridReports.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.gridReports.Name = "gridReports";
            this.gridReports.RowHeadersVisible = false;
            this.gridReports.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridReports.StandardTab = true;
            this.gridReports.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridReports_CellDoubleClick);
            this.gridReports.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridReports_KeyUp);
            this.gridReports.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridReports_MouseDown);
            // 
            // ImageCell
            // 
            resources.ApplyResources(this.ImageCell, "ImageCell");
            this.ImageCell.Name = "ImageCell";
            this.ImageCell.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // colActions
            // 
            this.colActions.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colActions, "colActions");
            this.colActions.Name = "colActions";
            // 
            // colDateString
            // 
            this.colDateString.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colDateString.FillWeight = 110F;
            resources.ApplyResources(this.colDateString, "colDateString");
            this.colDateString.Name = "colDateString";
            this.colDateString.ReadOnly = true;
            this.colDateString.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // colStatus
            // 
            resources.ApplyResources(this.colStatus, "colStatus");
            this.colStatus.Name = "colStatus";
            this.colStatus.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // colDate
            // 
            resources.ApplyResources(this.colDate, "colDate");
            this.colDate.Name = "colDate";
            this.colDate.ReadOnly = true;
            this.colDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // cmdOk
            // 
            resources.ApplyResources(this.cmdOk, "cmdOk");
            this.cmdOk.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.UseVisualStyleBackColor = false;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // seHeaderAndDescriptionUserControl1
            // 
            resources.ApplyResources(this.seHeaderAndDescriptionUserControl1, "seHeaderAndDescriptionUserControl1");
            this.seHeaderAndDescriptionUserControl1.IsDirty = false;
            this.seHeaderAndDescriptionUserControl1.Name = "seHeaderAndDescriptionUserControl1";
            // 
            // cmdOpenReport
            // 
            resources.ApplyResources(this.cmdOpenReport, "cmdOpenReport");
            this.cmdOpenReport.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.cmdOpenReport.Name = "cmdOpenReport";
            this.cmdOpenReport.UseVisualStyleBackColor = false;
            this.cmdOpenReport.Click += new System.EventHandler(this.cmdOpenReport_Click);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // lblWaitLoading
            // 
            resources.ApplyResources(this.lblWaitLoading, "lblWaitLoading");
            this.lblWaitLoading.Name = "lblWaitLoading";
            // 
            // pctWaitLoading
            // 
            resources.ApplyResources(this.pctWaitLoading, "pctWaitLoading");
            this.pctWaitLoading.Name = "pctWaitLoading";
            this.pctWaitLoading.TabStop = false;
            // 
            // bgWorkerDeleteReports
            // 
            this.bgWorkerDeleteReports.WorkerReportsProgress = true;
            this.bgWorkerDeleteReports.WorkerSupportsCancellation = true;
            this.bgWorkerDeleteReports.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorkerDeleteReports_DoWork);
            this.bgWorkerDeleteReports.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgWorkerDeleteReports_ProgressChanged);
            this.bgWorkerDeleteReports.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorkerDeleteReports_RunWorkerCompleted);
            // 
            // SplitButtonDropDown
            // 
            resources.ApplyResources(this.SplitButtonDropDown, "SplitButtonDropDown");
            this.SplitButtonDropDown.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteAllReportsSaveToolStripMenuItem});
            this.SplitButtonDropDown.Name = "SplitButtonDropDown";
            // 
            // deleteAllReportsSaveToolStripMenuItem
            // 
            this.deleteAllReportsSaveToolStripMenuItem.Name = "deleteAllReportsSaveToolStripMenuItem";
            resources.ApplyResources(this.deleteAllReportsSaveToolStripMenuItem, "deleteAllReportsSaveToolStripMenuItem");
            this.deleteAllReportsSaveToolStripMenuItem.Click += new System.EventHandler(this.deleteAllReportsSaveToolStripMenuItem_Click);
            // 
            // btnDeleteReportSave
            // 
            resources.ApplyResources(this.btnDeleteReportSave, "btnDeleteReportSave");
            this.btnDeleteReportSave.ContextMenuStrip = this.SplitButtonDropDown;
            this.btnDeleteReportSave.Name = "btnDeleteReportSave";
            this.btnDeleteReportSave.SplitMenuStrip = this.SplitButtonDropDown;
            this.btnDeleteReportSave.UseVisualStyleBackColor = true;
            this.btnDeleteReportSave.Click += new System.EventHandler(this.btnDeleteReportSave_Click);
            // 
            // Reports
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.seHeaderAndDescriptionUserControl1);
            this.Controls.Add(this.lblWaitLoading);
            this.Controls.Add(this.pctWaitLoading);
            this.Controls.Add(this.gridReports);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.btnDeleteReportSave);
            this.Controls.Add(this.cmdOpenReport);
            this.HelpTopicId = 9;
            this.Name = "Reports";
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridReports)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctWaitLoading)).EndInit();
            this.SplitButtonDropDown.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
