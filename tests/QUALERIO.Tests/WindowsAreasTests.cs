/*
 * Tests the tasks that erase Windows and application areas: the folder and file pattern each one
 * searches, erasing ticked areas through the pages and the execute page, and the system-drive
 * areas, which depend on the SystemDrive environment variable. Trace files are written under
 * AreaTask.AppData and LocalAppData. Each path is recorded, so Dispose can delete any that are
 * still there.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QUALERIO.Controls;
using QUALERIO.Function;
using QUALERIO.Function.Task;
using QUALERIO.NavigationAction;
using QUALERIO.Services;
using Xunit;
using EngineController = QUALERIO.Function.Engine.Controller;

namespace QUALERIO.Tests
{
    public class WindowsAreasTests : IDisposable
    {
        /// <summary>
        /// Every file written by Make, whether or not the test erased it.
        /// </summary>
        private readonly System.Collections.Generic.List<string> _made = new System.Collections.Generic.List<string>();

        public void Dispose()
        {
            // File.Exists skips the files the run erased; the folders Make created stay.
            foreach (string file in _made.Where(File.Exists)) File.Delete(file);
        }

        /// <summary>
        /// Creates the missing parent folders and writes a small text file, "trace" unless given
        /// other content.
        /// </summary>
        private string Make(string baseFolder, string relativePath, string content = "trace")
        {
            string path = Path.Combine(baseFolder, relativePath);
            _made.Add(path);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            return path;
        }

        private static void Tick(DeleteWindowsAndAppFilesControl page, BaseTask task)
        {
            // Finds the check box whose Tag Guid is the task's Id; Single throws if there is none
            // or more than one.
            GuiHost.Run(() => page.Controls.OfType<CheckBox>().Single(c => (Guid)c.Tag == task.Id).Checked = true);
        }

        [Fact]
        public void TickedAreas_AreErasedThroughThePages()
        {
            string appData = AreaTask.AppData, localAppData = AreaTask.LocalAppData;
            string recent = Make(appData, "Microsoft/Windows/Recent/letter.doc.lnk");
            string jumpList = Make(appData, "Microsoft/Windows/Recent/AutomaticDestinations/1.automaticDestinations-ms");
            string temp = Make(localAppData, "Temp/setup/t.tmp");
            string dump = Make(localAppData, "CrashDumps/app.exe.1.dmp");
            string notADump = Make(localAppData, "CrashDumps/readme.txt");
            string ftp = Make(appData, "FileZilla/sitemanager.xml");
            // An empty preview cache folder, so that task finds nothing and says so in a dialog.
            Directory.CreateDirectory(Path.Combine(localAppData, "Microsoft/Windows/Explorer"));
            SettingsClassGUI.AutomaticSaveReports = true;
            // Kept so that the report saved by this run can be found with Except.
            string[] reportsBefore = Directory.GetFiles(SettingsClass.ReportsFolder);

            var page = (DeleteWindowsAndAppFilesControl)GuiHost.Navigate(DeleteWindowsAndAppFiles.Instance);
            Tick(page, DeleteLastOpenedFilesTask.Instance);
            Tick(page, DeleteTempWindowsFilesTask.Instance);
            Tick(page, DeleteDumpsTask.Instance);
            Tick(page, DeletePicturePreviewCacheTask.Instance);
            // Queued as in the update test, because the click opens a dialog.
            GuiHost.Run(() => GuiHost.MainForm.BeginInvoke((MethodInvoker)(() => GuiHost.Field<Button>(page, "splitBtnExecute").PerformClick())));
            // The empty picture preview cache says so and is not queued.
            GuiHost.AnswerDialog(DialogResult.OK);
            GuiHost.WaitFor(() => NavigationHistory.CurrentAction == ExecuteTasks.Instance);
            // Sorted by name, so only which tasks are queued matters: three of them, without the
            // empty preview cache.
            Assert.Equal(new BaseTask[] { DeleteLastOpenedFilesTask.Instance, DeleteTempWindowsFilesTask.Instance, DeleteDumpsTask.Instance }.OrderBy(t => t.Name), TasksToExecute.MarkedForExecution.OrderBy(t => t.Name));
            // The execute page is the first control of the main content panel.
            var execute = (ExecuteAction)GuiHost.Run(() => GuiHost.Field<Panel>(GuiHost.MainForm, "PanelMainContent").Controls[0]);
            Assert.Contains(dump, GuiHost.Run(() => GuiHost.Field<RichTextBox>(execute, "txtSelectedActions").Text));

            GuiHost.Run(() => GuiHost.Field<Button>(execute, "btnExecute").PerformClick());
            // Waits up to 60 seconds for the engine to end and the queue to empty.
            GuiHost.WaitFor(() => EngineController.AllTaksFinished && TasksToExecute.Count == 0, 60);

            // The four trace files of ticked areas are gone. readme.txt does not match *.dmp, and
            // FileZilla was not ticked, so both stay.
            Assert.False(File.Exists(recent) || File.Exists(jumpList) || File.Exists(temp) || File.Exists(dump));
            // The Recent folder is emptied entirely, including the AutomaticDestinations
            // subfolder.
            Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(appData, "Microsoft/Windows/Recent")));
            Assert.True(File.Exists(notADump) && File.Exists(ftp));
            // Exactly one new report must exist; it is turned into text before it is searched.
            string report = ReportView.ToText(File.ReadAllText(Directory.GetFiles(SettingsClass.ReportsFolder).Except(reportsBefore).Single()));
            Assert.Contains(dump, report);
            Assert.Contains(DeleteTempWindowsFilesTask.Instance.Name, report);
            // Stopping leaves the execute page.
            GuiHost.Run(() => GuiHost.Field<ExecuteActionProgress>(execute, "_myControl").Stop());
        }

        [Fact]
        public void Areas_AreLookedForWhereWindowsKeepsThem()
        {
            // Each location as "folder|pattern", compared in order.
            Func<AreaTask, string[]> folders = task => task.Locations.Select(l => l.Folder + "|" + l.Pattern).ToArray();
            string appData = AreaTask.AppData, localAppData = AreaTask.LocalAppData;

            Assert.Equal(new[] { Path.Combine(appData, "Microsoft/Windows/Recent") + "|*" }, folders(DeleteLastOpenedFilesTask.Instance));
            Assert.Equal(new[] { Path.Combine(localAppData, "Microsoft/Windows/Explorer") + "|thumbcache_*.db" }, folders(DeletePicturePreviewCacheTask.Instance));
            Assert.Equal(new[] { Path.Combine(appData, "Macromedia/Flash Player/#SharedObjects") + "|*", Path.Combine(appData, "Macromedia/Flash Player/macromedia.com/support/flashplayer/sys") + "|*" }, folders(DeleteAdobeFlashTask.Instance));
            Assert.Equal(new[] { Path.Combine(appData, "FileZilla") + "|sitemanager.xml", Path.Combine(appData, "FileZilla") + "|recentservers.xml" }, folders(DeleteFTPAccountsTask.Instance));
            Assert.Equal(new[] { "filezilla" }, DeleteFTPAccountsTask.Instance.ProcessNames);
            // This system has no Windows folder: only the user's parts of these areas are left.
            Assert.Equal(new[] { Path.Combine(localAppData, "Temp") + "|*" }, folders(DeleteTempWindowsFilesTask.Instance));
            Assert.Equal(new[] { Path.Combine(localAppData, "CrashDumps") + "|*.dmp" }, folders(DeleteDumpsTask.Instance));
        }

        [Fact]
        public void Areas_OnTheSystemDriveNeedOne()
        {
            // A temporary folder stands as the system drive.
            string drive = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "SystemDrive_" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                // Without the variable, both drive areas are disabled with AreaDoesNotExist as the
                // reason, while their group task stays enabled.
                Environment.SetEnvironmentVariable("SystemDrive", null);
                Assert.False(DeleteRecyclerTask.Instance.Enabled);
                Assert.False(DeleteCheckDiskFilesTask.Instance.Enabled);
                Assert.Equal(Function.Strings.AreaDoesNotExist, DeleteRecyclerTask.Instance.ReasonForNotAvailible);
                Assert.True(DeleteWindowsAndAppFilesTask.Instance.Enabled);

                Environment.SetEnvironmentVariable("SystemDrive", drive);
                Assert.True(DeleteRecyclerTask.Instance.Enabled);
                // The drive exists but holds nothing yet, so there is nothing to erase.
                Assert.False(DeleteRecyclerTask.Instance.CanBeSecurelyDeleted.CheckResult);
                string deleted = Make(drive, "$Recycle.Bin/S-1-5-21-1/$RABC.txt");
                Make(drive, "FOUND.000/FILE0000.CHK");
                // FOUNDER must not match the check-disk folder pattern that FOUND.000 matches.
                Make(drive, "FOUNDER/keep.txt");
                Assert.True(DeleteRecyclerTask.Instance.CanBeSecurelyDeleted.CheckResult);
                // The recycler target is the user's SID folder, not the single file in it.
                Assert.Equal(new[] { Path.Combine(drive, "$Recycle.Bin", "S-1-5-21-1") }, DeleteRecyclerTask.Instance.PredefinedAndUserTargetObjects.Select(o => o.ObjectPath));
                Assert.Equal(new[] { Path.Combine(drive, "FOUND.000") }, DeleteCheckDiskFilesTask.Instance.PredefinedAndUserTargetObjects.Select(o => o.ObjectPath));
                // Listing targets erases nothing.
                Assert.True(File.Exists(deleted));
            }
            finally
            {
                // Unset again so other tests see no system drive.
                Environment.SetEnvironmentVariable("SystemDrive", null);
                Directory.Delete(drive, true);
            }
        }
    }
}
