/*
 * Erases a single file and a folder tree through the program's own pages on the shared window,
 * then checks the disk, the finish page and the saved report. Each test instance gets a fresh
 * temporary folder, which MakeFile fills and Dispose removes with anything left in it. StartRun
 * drives the Files & folders page first and then the Execute page. WaitForFinish polls until the
 * engine reports all tasks done and the stop button reads Close. Close then clicks that button to
 * leave the progress page.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QUALERIO.Controls;
using QUALERIO.Function;
using QUALERIO.Function.Xml;
using QUALERIO.NavigationAction;
using QUALERIO.Services;
using Xunit;
using static QUALERIO.Function.NativeMethods;
using EngineController = QUALERIO.Function.Engine.Controller;

namespace QUALERIO.Tests
{
    public class EraseFilesTests : IDisposable
    {
        /// <summary>
        /// The GUID in the name keeps the folders of separate test instances apart.
        /// </summary>
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "EraseFilesTests_" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            // The Exists check keeps Dispose from throwing if the folder is already gone; the
            // recursive delete clears whatever a failed run left behind.
            if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
        }

        private string MakeFile(string relativePath, int size)
        {
            string path = Path.Combine(_folder, relativePath);
            // Parent folders are created first, so nested paths such as dir/sub/b.bin can be
            // written.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The file holds size bytes of 'x', so its length equals size.
            File.WriteAllBytes(path, Enumerable.Repeat((byte)'x', size).ToArray());
            return path;
        }

        /// <summary>Drops the paths on the Files &amp; folders page, goes to the Execute page and starts the run there.</summary>
        internal static ExecuteAction StartRun(ESafeEraseMethode method, bool simulate, params string[] paths)
        {
            var page = (DeleteFilesFoldersControl)GuiHost.Navigate(DeleteFilesFolders.Instance);
            GuiHost.Run(() =>
            {
                // Clearing first keeps rows from an earlier test out of this run.
                GuiHost.Call(page, "cmdClearlist_Click", null, EventArgs.Empty);
                // The drop is built as a FileDrop data object holding the paths, the form the drop
                // handler reads.
                var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, paths), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
                GuiHost.Call(page, "gridFiles_DragDrop", null, drop);
                // Execute switches the window to the Execute page, which is read back afterwards
                // as the first control of the content panel.
                GuiHost.Field<Button>(page, "splitBtnExecute").PerformClick();
            });
            // This runs in a separate call, after the click's page change has been made.
            var execute = (ExecuteAction)GuiHost.Run(() => GuiHost.Field<Panel>(GuiHost.MainForm, "PanelMainContent").Controls[0]);
            GuiHost.Run(() =>
            {
                // The method is set before starting; simulate calls the analyse handler instead of
                // clicking the execute button.
                GuiHost.Field<SEMethodChooser>(execute, "methodeChooser").SetMethod(method);
                if (simulate) GuiHost.Call(execute, "cmdAnalyze_Click", null, EventArgs.Empty);
                else GuiHost.Field<Button>(execute, "btnExecute").PerformClick();
            });
            return execute;
        }

        private static ExecuteActionProgress WaitForFinish(ExecuteAction execute)
        {
            var progress = GuiHost.Run(() => GuiHost.Field<ExecuteActionProgress>(execute, "_myControl"));
            // The test needs both the engine to be finished and the button caption to have become
            // Close; it allows 60 seconds instead of WaitFor's default of 20.
            GuiHost.WaitFor(() => EngineController.AllTaksFinished && GuiHost.Field<Button>(progress, "cmdStop").Text == QUALERIO.Strings.Close, 60);
            return progress;
        }

        private static void Close(ExecuteActionProgress progress)
        {
            GuiHost.Click(progress, "cmdStop");
        }

        [Fact]
        public void FilesAndFolder_AreErasedThroughThePages()
        {
            string file = MakeFile("a.txt", 5000);
            // The sizes add up to 5000 + 70000 + 10 = 75010 bytes, which the finish page is
            // expected to show as 73.25 KB (75010 / 1024 ≈ 73.25).
            string folder = Path.GetDirectoryName(MakeFile(Path.Combine("dir", "sub", "b.bin"), 70000));
            MakeFile(Path.Combine("dir", "c.txt"), 10);
            // The tree is the dir folder, the parent of dir/sub, so it holds both b.bin and c.txt.
            string tree = Path.GetDirectoryName(folder);
            // Reports are saved automatically, and the list taken beforehand lets the new report
            // be found by difference.
            SettingsClassGUI.AutomaticSaveReports = true;
            string[] reportsBefore = Directory.GetFiles(SettingsClass.ReportsFolder);
            // A list with rows but none selected can still be cleared.
            var page = (DeleteFilesFoldersControl)GuiHost.Navigate(DeleteFilesFolders.Instance);
            // Each path is dropped with no row selected, and the clear button must still be
            // enabled afterwards.
            Assert.True(GuiHost.Run(() =>
            {
                GuiHost.Call(page, "cmdClearlist_Click", null, EventArgs.Empty);
                foreach (string path in new[] { file, tree })
                {
                    GuiHost.Field<DataGridView>(page, "gridFiles").ClearSelection();
                    GuiHost.Call(page, "gridFiles_DragDrop", null, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                }
                return GuiHost.Field<Button>(page, "cmdClearlist").Enabled;
            }));

            // This is a real DoD erase, not a simulation, of the single file and the whole tree.
            ExecuteActionProgress progress = WaitForFinish(StartRun(ESafeEraseMethode.DoD, false, file, tree));

            Assert.False(File.Exists(file));
            Assert.False(Directory.Exists(tree));
            Assert.Equal(new[] { "4", "73.25 KB", new TMethod(ESafeEraseMethode.DoD).Name },
                GuiHost.Run(() => new[] { "txtItemCountFinish", "txtDataAmountFinish", "txtMehodFinish" }.Select(n => GuiHost.Field<TextBox>(progress, n).Text).ToArray()));
            // The temporary folder itself remains, but it must be empty.
            Assert.Empty(Directory.GetFileSystemEntries(_folder));
            // Single throws if the run wrote no new report or more than one.
            string report = Directory.GetFiles(SettingsClass.ReportsFolder).Except(reportsBefore).Single();
            XmlReportLite lite = XmlReportLite.ReadReport(report);
            Assert.Equal(XmlReportStatus.Ok, lite.ReportStatus);
            // The report text must contain the erased file's full path.
            Assert.Contains(file, File.ReadAllText(report));
            Close(progress);
            // Closing the finished progress page returns the window to the start menu.
            Assert.Same(ShowStartMenu.Instance, NavigationHistory.CurrentAction);
        }
    }
}
