/*
 * Builds browser profile folders under the application data folders and checks how detection
 * groups them into child tasks and how the browser page erases chosen data. Each test makes its
 * files in the folders listed in _made, and Dispose deletes those folders and detects browsers
 * again, so the next test starts with none found. The first test keeps a process named chrome
 * running to reach the page's warning about a running browser before erasing. The second calls
 * DetectBrowsers directly and inspects the child tasks it makes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QUALERIO.Controls;
using QUALERIO.Function;
using QUALERIO.Function.Task;
using QUALERIO.NavigationAction;
using Xunit;
using EngineController = QUALERIO.Function.Engine.Controller;

namespace QUALERIO.Tests
{
    public class BrowserTests : IDisposable
    {
        /// <summary>
        /// The top folders the tests may create; only these are removed in Dispose, with everything
        /// under them.
        /// </summary>
        private readonly string[] _made =
        {
            Path.Combine(AreaTask.AppData, "Mozilla"), Path.Combine(AreaTask.LocalAppData, "Mozilla"),
            Path.Combine(AreaTask.LocalAppData, "Google"), Path.Combine(AreaTask.AppData, "Opera Software"), Path.Combine(AreaTask.LocalAppData, "Opera Software")
        };

        public void Dispose()
        {
            foreach (string folder in _made.Where(Directory.Exists)) Directory.Delete(folder, true);
            // Detection runs after the deletion so the task's children and availability match an
            // empty set of browsers, and the page's control is dropped with them.
            DeleteInternetFilesTask.Instance.DetectBrowsers();
            DeleteInternetFiles.Instance.NavigationControl = null;
        }

        /// <summary>
        /// Writes the file after creating its folders and returns its path; content defaults to
        /// "data".
        /// </summary>
        private static string Make(string baseFolder, string relativePath, string content = "data")
        {
            string path = Path.Combine(baseFolder, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            return path;
        }

        /// <summary>
        /// A relative profile folder named in profiles.ini, whose compatibility.ini carries the
        /// version passed in; the test expects it shown as given, such as "Mozilla Firefox 52.0".
        /// </summary>
        private static void MakeFirefox(string version)
        {
            Make(AreaTask.AppData, "Mozilla/Firefox/profiles.ini", "[General]\nStartWithLastProfile=1\n\n[Profile0]\nName=default\nIsRelative=1\nPath=Profiles/abc.default\n");
            Make(AreaTask.AppData, "Mozilla/Firefox/Profiles/abc.default/compatibility.ini", "[Compatibility]\nLastVersion=" + version + "_20170302120751/20170302120751\n");
        }

        [Fact]
        public void CookiesAndCacheOfOneBrowser_AreErasedThroughThePages()
        {
            // Chrome's version comes from its Last Version file; Cookies and Cache are to be
            // erased while History must stay.
            string chrome = Path.Combine(AreaTask.LocalAppData, "Google/Chrome/User Data");
            Make(chrome, "Last Version", "49.0.2623.112");
            string cookies = Make(chrome, "Default/Cookies");
            string cache = Make(chrome, "Default/Cache/data_1");
            string history = Make(chrome, "Default/History");
            MakeFirefox("52.0");
            string firefoxCookies = Make(AreaTask.AppData, "Mozilla/Firefox/Profiles/abc.default/cookies.sqlite");
            DeleteInternetFilesTask.Instance.DetectBrowsers();
            DeleteInternetFiles.Instance.NavigationControl = null;
            string fakeChrome = Path.Combine(Path.GetTempPath(), "chrome");
            // A copy of /bin/sleep named chrome keeps a process of that name alive for 60 seconds
            // while the execute button is clicked.
            File.Copy("/bin/sleep", fakeChrome, true);
            Process running = Process.Start(fakeChrome, "60");
            try
            {
                var page = (DeleteInternetFilesControl)GuiHost.Navigate(DeleteInternetFiles.Instance);
                // The queue size before the drop-down click, compared with the size after it.
                int queued = TasksToExecute.Count;
                string[] headers = GuiHost.Run(() => GuiHost.Field<Panel>(page, "panelContent").Controls.OfType<SECollapseableProgramPanel>().Select(p => GuiHost.Field<string>(p, "_originalProgramName")).ToArray());
                // The panels follow detection order, Firefox before Chrome, each headed by name
                // and version.
                Assert.Equal(new[] { "Mozilla Firefox 52.0", "Google Chrome 49.0.2623.112" }, headers);
                GuiHost.Run(() =>
                {
                    // The last panel is Chrome's; only its Cookies and Cache boxes are checked, so
                    // Firefox's data stays.
                    var chromePanel = GuiHost.Field<Panel>(page, "panelContent").Controls.OfType<SECollapseableProgramPanel>().Last();
                    foreach (CheckBox box in chromePanel.Controls.OfType<CheckBox>().Where(c => c.Text == Function.Strings.BrowserData_Cookies || c.Text == Function.Strings.BrowserData_Cache))
                        box.Checked = true;
                    // A click on the drop-down menu beside its item neither queues nor leaves the page.
                    GuiHost.Call(GuiHost.Field<ContextMenuStrip>(page, "SplitButtonDropDown"), "OnClick", EventArgs.Empty);
                });
                Assert.Same(DeleteInternetFiles.Instance, NavigationHistory.CurrentAction);
                Assert.Equal(queued, TasksToExecute.Count);
                GuiHost.Run(() => GuiHost.Field<Button>(page, "splitBtnExecute").PerformClick());
                // The busy cursor is gone once the execute view shows.
                Assert.Same(Cursors.Default, GuiHost.Run(() => Cursor.Current));
                var execute = (ExecuteAction)GuiHost.Run(() => GuiHost.Field<Panel>(GuiHost.MainForm, "PanelMainContent").Controls[0]);
                // Posted with BeginInvoke so the call returns and the warning dialog the click
                // opens can then be answered.
                GuiHost.Run(() => GuiHost.MainForm.BeginInvoke((MethodInvoker)(() => GuiHost.Field<Button>(execute, "btnExecute").PerformClick())));
                // Chrome is running: the page asks first.
                Assert.Contains(string.Format(QUALERIO.Strings.ProcessIsRunningWarningCaption, "Google Chrome"), GuiHost.AnswerDialog(DialogResult.Yes));
                GuiHost.WaitFor(() => EngineController.AllTaksFinished && TasksToExecute.Count == 0, 60);
            }
            finally
            {
                // Runs even when an assertion fails, so no sleeping process or copy is left over.
                running.Kill();
                File.Delete(fakeChrome);
            }

            Assert.False(File.Exists(cookies) || File.Exists(cache));
            // The cache's files go but its folder stays; History and the Firefox cookies are
            // untouched.
            Assert.True(Directory.Exists(Path.Combine(chrome, "Default/Cache")));
            Assert.True(File.Exists(history) && File.Exists(firefoxCookies));
        }

        [Fact]
        public void Browsers_AreFoundGroupedAndJudgedByTheirVersion()
        {
            // Run before any folder is made, so nothing is found and the task is disabled with the
            // no-browser reason.
            DeleteInternetFilesTask.Instance.DetectBrowsers();
            Assert.False(DeleteInternetFilesTask.Instance.Enabled);
            Assert.Equal(Function.Strings.NoBrowserFound, DeleteInternetFilesTask.Instance.ReasonForNotAvailible);

            MakeFirefox("2.0.0.20");
            Make(AreaTask.AppData, "Opera Software/Opera Stable/Last Version", "36.0.2130.65");
            Make(AreaTask.AppData, "Opera Software/Opera Stable/Bookmarks");
            DeleteInternetFilesTask.Instance.DetectBrowsers();

            var children = DeleteInternetFilesTask.Instance.ChildTasks.Cast<BrowserDataTask>().ToList();
            Assert.Equal(new[] { "Mozilla Firefox", "Opera" }, children.Select(c => c.ProgramName).Distinct());
            // Ten children for two browsers; ordering by a bool puts false first, so the sequence
            // equals itself only when every Firefox child already comes before every Opera child.
            Assert.Equal(10, children.Count);
            Assert.Equal(children.Select(c => c.ProgramName).OrderBy(n => n == "Opera"), children.Select(c => c.ProgramName));
            // Each child is registered in BaseTask.AllTasks under its own Id.
            Assert.True(children.All(c => BaseTask.AllTasks[c.Id] == c));
            Assert.False(children.First().InstalledProgramMajorVersionIsSupported);
            Assert.Equal("2.0.0.20", children.First().DisplayProgramVersion);
            BrowserDataTask operaBookmarks = children.Single(c => c.ProgramName == "Opera" && c.Kind == BrowserDataKind.Favorites);
            // Opera's bookmarks have a file and a supported version, so they can be erased; its
            // cookies, with no file made, are expected not to be.
            Assert.True(operaBookmarks.InstalledProgramMajorVersionIsSupported && operaBookmarks.CanBeSecurelyDeleted.CheckResult);
            // The process name that counts as Opera running.
            Assert.Equal(new[] { "opera" }, operaBookmarks.ProcessNames);
            Assert.False(children.Single(c => c.ProgramName == "Opera" && c.Kind == BrowserDataKind.Cookies).CanBeSecurelyDeleted.CheckResult);
        }
    }
}
