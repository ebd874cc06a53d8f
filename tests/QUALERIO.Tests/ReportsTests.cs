/*
 * Tests the Reports page and the report reader against hand-written HTML reports in a temporary
 * folder. The constructor makes that folder the reports folder, and Dispose restores the old one
 * and deletes the folder. WriteReport puts status, analysis and task comments at the top of each
 * file, writes it as UTF-16 and backdates it by the given minutes, so the youngest report is
 * listed first. Clicks that open modal dialogs are queued with BeginInvoke. A direct click inside
 * Run would block the window thread in the dialog, and AnswerDialog could not answer it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using QUALERIO.Controls;
using QUALERIO.Function;
using QUALERIO.Function.Xml;
using QUALERIO.NavigationAction;
using Xunit;

namespace QUALERIO.Tests
{
    public class ReportsTests : IDisposable
    {
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ReportsTests_" + Guid.NewGuid().ToString("N"))).FullName;
        /// <summary>
        /// The old folder is read before the constructor replaces it, so Dispose can put it back.
        /// </summary>
        private readonly string _reportsFolder = SettingsClass.ReportsFolder;

        public ReportsTests()
        {
            SettingsClass.ReportsFolder = _folder;
        }

        public void Dispose()
        {
            SettingsClass.ReportsFolder = _reportsFolder;
            Directory.Delete(_folder, true);
        }

        private string WriteReport(string name, string status, bool isAnalyse, string tasks, int ageMinutes, string body = "<html><body>report</body></html>")
        {
            string path = Path.Combine(_folder, name + ".html");
            // For example, status "Ok" and tasks "A,B" give "<!-- $StatusOk -->" and "<!--
            // $TasksA,B-->".
            string head = "<!-- $Status" + status + " -->\r\n<!-- $IsAnalyse" + (isAnalyse ? "true" : "false") + " -->\r\n<!-- $Tasks" + tasks + "-->\r\n";
            File.WriteAllText(path, head + body, Encoding.Unicode);
            // The last-write time is set this many minutes in the past; a smaller age sorts
            // earlier.
            File.SetLastWriteTime(path, DateTime.Now.AddMinutes(-ageMinutes));
            return path;
        }

        private static DataGridView Grid(Reports page)
        {
            return GuiHost.Field<DataGridView>(page, "gridReports");
        }

        private static void WaitLoaded(Reports page, int rows)
        {
            // The page counts as loaded once OK is enabled and the grid holds exactly the expected
            // number of rows.
            GuiHost.WaitFor(() => GuiHost.Field<Button>(page, "cmdOk").Enabled && Grid(page).Rows.Count == rows);
        }

        private static void SelectRows(Reports page, params int[] rows)
        {
            GuiHost.Run(() =>
            {
                Grid(page).ClearSelection();
                foreach (int row in rows) Grid(page).Rows[row].Selected = true;
                // The current cell is on the row clicked last, as after a Ctrl-click.
                Grid(page).CurrentCell = Grid(page).Rows[rows[rows.Length - 1]].Cells[1];
                // Setting the current cell can change the selection, so the rows are selected
                // again after it.
                foreach (int row in rows) Grid(page).Rows[row].Selected = true;
            });
        }

        private static void ClickLater(Func<ToolStripItem> item)
        {
            // The item is looked up inside the queued call, and Run returns before the click
            // happens.
            GuiHost.Run(() => GuiHost.MainForm.BeginInvoke((MethodInvoker)(() => item().PerformClick())));
        }

        private static void ClickLater(Reports page, string button)
        {
            GuiHost.Run(() => GuiHost.MainForm.BeginInvoke((MethodInvoker)(() => GuiHost.Field<Button>(page, button).PerformClick())));
        }

        [Fact]
        public void Reports_ListsOpensAndDeletesReports()
        {
            // "Success": the converter's name, as converted old reports have it.
            string files = WriteReport("files", "Success", false, "Files & folders", 1, "<html><body><h2>Files</h2><p>/tmp/secret.txt erased</p></body></html>");
            // Two tasks stored with a comma are shown as "Disk erase, Total erase".
            string disks = WriteReport("disks", "Error", false, "Disk erase,Total erase", 2);
            // An analysis report with no tasks is shown with the Analyse text.
            string analysis = WriteReport("analysis", "Attention", true, "", 3);
            string held = WriteReport("held", "Ok", false, "Held", 4);
            WriteReport("last", "Ok", false, "Last", 5);

            var page = (Reports)GuiHost.Navigate(ShowReportMenu.Instance);
            WaitLoaded(page, 5);

            string[] tasks = GuiHost.Run(() => Grid(page).Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value).ToArray());
            Assert.Equal(new[] { "Files & folders", "Disk erase, Total erase", QUALERIO.Strings.Analyse, "Held", "Last" }, tasks);
            Assert.True(GuiHost.Run(() => Grid(page).Rows.Cast<DataGridViewRow>().All(r => r.Cells[0].Value is System.Drawing.Image)));
            // Every header sorts, as a click on it does; the date sorts newest first again.
            GuiHost.Run(() =>
            {
                // The date column is clicked once more at the end to restore newest-first order,
                // which the row indexes below rely on.
                foreach (DataGridViewColumn column in Grid(page).Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Concat(new[] { Grid(page).Columns[2] }))
                    GuiHost.Call(Grid(page), "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(column.Index, -1, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)));
            });

            SelectRows(page, 0);
            ClickLater(page, "cmdOpenReport");
            // The shown text must contain the report's content without its HTML tags.
            string shown = GuiHost.AnswerDialog(DialogResult.OK);
            Assert.Contains("/tmp/secret.txt erased", shown);
            Assert.DoesNotContain("<p>", shown);

            // Rows 0 and 1 are the files and disks reports.
            SelectRows(page, 0, 1);
            ClickLater(page, "btnDeleteReportSave");
            Assert.Contains(QUALERIO.Strings.AreYouSureQuestionCaption, GuiHost.AnswerDialog(DialogResult.Yes));
            // The analysis, held and last reports remain, with analysis now on top.
            WaitLoaded(page, 3);
            Assert.Equal(QUALERIO.Strings.Analyse, GuiHost.Run(() => Grid(page).Rows[0].Cells[1].Value));
            Assert.False(File.Exists(files) || File.Exists(disks));
            Assert.True(File.Exists(analysis));

            // A report still open elsewhere can't be deleted: the reports deleted before it leave
            // the grid, the rest stay.
            using (new FileStream(held, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // The rows are now analysis, held and last. Held can't be deleted because the open
                // stream does not share delete, so at least one other row goes while held stays.
                SelectRows(page, 1, 0, 2);
                ClickLater(page, "btnDeleteReportSave");
                GuiHost.AnswerDialog(DialogResult.Yes);
                // The failure is told by the window thread, not by a message loop of the worker's.
                Form failure = GuiHost.WaitForDialog<Form>();
                // InvokeRequired is false on the window thread, which shows the dialog belongs to
                // that thread.
                Assert.False(GuiHost.Run(() => failure.InvokeRequired));
                // The failure dialog has not been answered yet, so AnswerDialog finds it.
                Assert.Contains(QUALERIO.Strings.ReportCouldnotBeDeleted, GuiHost.AnswerDialog(DialogResult.OK));
                GuiHost.WaitFor(() => GuiHost.Field<Button>(page, "cmdOk").Enabled);
            }
            // Each row's own report file name is read, so the grid is compared with what is
            // actually on disk.
            string[] listed = GuiHost.Run(() => Grid(page).Rows.Cast<DataGridViewRow>().Select(r => GuiHost.Field<XmlReportLite>(r, "_report").FileName).ToArray());
            Assert.Equal(Directory.GetFiles(_folder).OrderBy(f => f), listed.OrderBy(f => f));
            Assert.Contains(held, listed);
            Assert.True(listed.Length < 3);

            ClickLater(() => GuiHost.Field<ToolStripMenuItem>(page, "deleteAllReportsSaveToolStripMenuItem"));
            GuiHost.AnswerDialog(DialogResult.Yes);
            WaitLoaded(page, 0);
            Assert.Empty(Directory.GetFiles(_folder));

            // The page has unlocked the main menu again.
            Assert.False(NavigationBase.NavigationActionInProgress);
            Assert.Same(ShowStartMenu.Instance.NavigationControl, GuiHost.Navigate(ShowStartMenu.Instance));
        }

        [Fact]
        public void GetAllReports_ReadsTheMetadataComments()
        {
            // The ages give the expected order: ok, attention, takeups, error, converted, aborted.
            WriteReport("ok", "Ok", false, "A,B", 1);
            WriteReport("attention", "Attention", false, "A", 2);
            WriteReport("takeups", "TakeUpsNotWritten", true, "", 3);
            WriteReport("error", "Error", false, "", 4);
            WriteReport("converted", "Success", false, "", 5);
            WriteReport("aborted", "Aborted", false, "", 6);
            // This file has no metadata comments and must be left out of the list.
            File.WriteAllText(Path.Combine(_folder, "plain.html"), "<html><body>no comments</body></html>", Encoding.Unicode);

            List<XmlReportLite> reports = XmlReportLite.GetAllReports().ToList();

            Assert.Equal(new[] { "ok", "attention", "takeups", "error", "converted", "aborted" }, reports.Select(r => Path.GetFileNameWithoutExtension(r.FileName)));
            // The converted status "Success" reads as Ok, and "Aborted" reads as Attention.
            Assert.Equal(new[] { XmlReportStatus.Ok, XmlReportStatus.Attention, XmlReportStatus.TakeUpsNotWritten, XmlReportStatus.Error, XmlReportStatus.Ok, XmlReportStatus.Attention }, reports.Select(r => r.ReportStatus).ToArray());
            Assert.Equal(new[] { false, false, true, false, false, false }, reports.Select(r => r.IsAnalyse).ToArray());
            // The stored "A,B" is split on the comma into two tasks.
            Assert.Equal(new[] { "A", "B" }, reports[0].XmlReportTasks);
            // An empty task comment gives an empty list, not one empty entry.
            Assert.Empty(reports[3].XmlReportTasks);
        }
    }
}
