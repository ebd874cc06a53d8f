/*
 * Tests the main window's update check, its tray menu, the error form shown for exceptions on the
 * window thread, the splash screen, and closing the window while a drive scan is still running.
 * The tests drive the window through GuiHost and reach private handlers and controls by name. Each
 * test instance makes its own temporary folder and deletes it with its contents on Dispose. The
 * tests that end a program or need a message loop of their own build a new AppDomain. There, a
 * static method starts an STA thread with a fresh MainForm and reports back through the domain's
 * data slots, which the test then reads.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using QUALERIO.Controls;
using QUALERIO.Function;
using QUALERIO.NavigationAction;
using QUALERIO.Services;
using Xunit;
using static QUALERIO.Function.NativeMethods;
using EngineController = QUALERIO.Function.Engine.Controller;

namespace QUALERIO.Tests
{
    public class TrayUpdateAndErrorTests : IDisposable
    {
        /// <summary>
        /// A Guid in "N" format (32 hex digits, no dashes) gives each instance a folder of its own,
        /// so runs never share files; FullName makes the path absolute.
        /// </summary>
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "TrayUpdateAndErrorTests_" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            // Recursive, so it also removes what the tests wrote here: the server file, big.bin
            // and the named pipe.
            Directory.Delete(_folder, true);
        }

        /// <summary>Clicks the main window's Update link and answers what it shows.</summary>
        private static string ClickUpdate()
        {
            // BeginInvoke only queues the click, so Run returns before the modal dialog opened by
            // the click blocks the window thread; AnswerDialog then closes that dialog.
            GuiHost.Run(() => GuiHost.MainForm.BeginInvoke((MethodInvoker)(() => GuiHost.Call(GuiHost.MainForm, "btnUpdate_Clicked", null, null))));
            return GuiHost.AnswerDialog(DialogResult.OK);
        }

        [Fact]
        public void UpdateCheck_TellsWhetherTheServerHasANewerVersionAndFailsWhenUnreachable()
        {
            string serverFile = Path.Combine(_folder, "NewestVersion.txt");
            SettingsClass.UpdateServerFile = serverFile;
            Version own = Constants.AssemblyVersion;
            var newer = new Version(own.Major, own.Minor, own.Build + 1, 0);

            // The trailing newline here, and its absence at the next write, check that both forms
            // of the file are read as a version.
            File.WriteAllText(serverFile, newer + Environment.NewLine);
            Assert.Contains(string.Format(Function.Strings.UpdateNewerVersion, newer, Constants.ProductName, own), ClickUpdate());

            File.WriteAllText(serverFile, own.ToString());
            Assert.Contains(string.Format(Function.Strings.UpdateNoNewerVersion, Constants.ProductName, own), ClickUpdate());
            // The check at start says nothing when there is no newer version.
            Task<bool> atStart = Task.Run(() => GuiHost.Run(() => CheckForUpdates((int)CheckForUpdatesType.DoWork)));
            // Run on a pool thread and waited for at most 10 seconds, so a check that hangs fails
            // the test instead of stopping it.
            Assert.True(atStart.Wait(10000) && atStart.Result);

            // With the server file gone, the check cannot read a version and must report failure.
            File.Delete(serverFile);
            Assert.Contains(QUALERIO.Strings.UpdateFailed, ClickUpdate());
        }

        [Fact]
        public void TrayCancel_AsksToStopTheRun()
        {
            // Switched off so that ending the run does not save a report.
            SettingsClassGUI.AutomaticSaveReports = false;
            string big = Path.Combine(_folder, "big.bin");
            // 8,000,000 zero bytes erased with the Gutmann method, so the run is long enough to
            // still be going when Cancel is clicked.
            File.WriteAllBytes(big, new byte[8000000]);
            // The engine is held before its first block, so the run still goes on when Cancel comes.
            MessageChannel.SendPauseEngine();
            ExecuteAction execute = EraseFilesTests.StartRun(ESafeEraseMethode.Gutmann, false, big);
            var tray = GuiHost.Field<NotifyIcon>(GuiHost.MainForm, "notifyIcon");

            GuiHost.Run(() => GuiHost.MainForm.BeginInvoke((MethodInvoker)(() =>
            {
                // The strip is shown at the screen origin first, so the item is clicked in an open
                // menu, as a user would do it.
                tray.ContextMenuStrip.Show(0, 0);
                tray.ContextMenuStrip.Items["CancelToolStripMenuItem"].PerformClick();
            })));
            // Yes to the abort question; the answered dialog must carry its caption.
            Assert.Contains(QUALERIO.Strings.ExecutionAbortQuestionCaption, GuiHost.AnswerDialog(DialogResult.Yes));
            GuiHost.WaitFor(() => EngineController.AllTaksFinished, 60);
            // The engine has finished and the file is still there, so the run stopped before
            // erasing it.
            Assert.True(File.Exists(big));
            GuiHost.Run(() =>
            {
                tray.ContextMenuStrip.Close();
                // Closing the menu and pressing Stop leaves the execute page, which must bring
                // back the start menu.
                GuiHost.Field<Button>(GuiHost.Field<ExecuteActionProgress>(execute, "_myControl"), "cmdStop").PerformClick();
            });
            Assert.Same(ShowStartMenu.Instance, NavigationHistory.CurrentAction);
        }

        [Fact]
        public void TrayShow_BringsTheMinimisedWindowBack()
        {
            // Minimising to the tray needs a window manager that iconifies; none runs on the bare display.
            Process windowManager = Process.Start(new ProcessStartInfo("icewm") { UseShellExecute = false, RedirectStandardError = true });
            MainForm form = GuiHost.MainForm;
            var tray = GuiHost.Field<NotifyIcon>(form, "notifyIcon");
            // With this setting, minimising hides the form and shows the tray icon instead; the
            // loop waits for exactly that.
            SettingsClassGUI.MinimizedToTray = true;
            try
            {
                // Gives the window manager time to start before the first minimise.
                Thread.Sleep(2000);
                // Both ways back are tried, the menu item and the double-click handler, each after
                // a fresh minimise.
                foreach (Action show in new Action[] { () => tray.ContextMenuStrip.Items["ShowGUIToolstripMenuItem"].PerformClick(), () => GuiHost.Call(form, "notifyIcon_MouseDoubleClick", null, null) })
                {
                    GuiHost.Run(() => form.WindowState = FormWindowState.Minimized);
                    GuiHost.WaitFor(() => !form.Visible && tray.Visible);
                    GuiHost.Run(show);
                    GuiHost.WaitFor(() => form.Visible && form.WindowState == FormWindowState.Normal && !tray.Visible);
                }
            }
            finally
            {
                // Undoes the setting, stops the window manager, and shows the form again for the
                // tests that follow.
                SettingsClassGUI.MinimizedToTray = false;
                windowManager.Kill();
                windowManager.WaitForExit();
                GuiHost.Run(() => form.Show());
            }
        }

        [Fact]
        public void ExceptionOnTheWindowThread_ShowsTheErrorFormAndEndsTheProgram()
        {
            // Ending the program ends every window of its domain, so it runs in a domain of its own.
            AppDomain program = AppDomain.CreateDomain("ErrorFormTest", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // Runs inside the new domain and returns once its window thread has ended, or
                // throws TimeoutException after 60 seconds.
                program.DoCallBack(RunMainWindowThatFails);
                // The slots were filled by the error form's text box, picture box and the end of
                // Application.Run in the other domain.
                Assert.Contains("System.InvalidOperationException: broken", (string)program.GetData("errorText"));
                Assert.True((bool)program.GetData("picture"));
                Assert.True((bool)program.GetData("ended"));
            }
            finally
            {
                AppDomain.Unload(program);
            }
        }

        [Fact]
        public void Splash_LoadsOnceAndItsTimerClosesItOnce()
        {
            // Counts close events through the static event; the handler is removed in finally, so
            // later tests do not count.
            int closed = 0;
            EventHandler<EventArgs> count = (sender, e) => closed++;
            string log = Path.Combine(SettingsClass.LogDirectory, "QUALERIO_GUI.log");
            // Deleting the old log means only this run's lines are counted.
            if (File.Exists(log)) File.Delete(log);
            SplashForm.SplashFormClosed += count;
            LogClass.GuiLoggingEnabled = true;
            try
            {
                GuiHost.Run(() => SplashForm.ShowSplash(true));
                GuiHost.WaitFor(() => closed > 0);
                // The extra half second leaves time for a second close to arrive before the count
                // is checked.
                Thread.Sleep(500);
                Assert.Equal(1, closed);
                Assert.Single(File.ReadAllLines(log).Where(l => l.EndsWith("Start EmcSplashForm_Load")));
            }
            finally
            {
                LogClass.GuiLoggingEnabled = false;
                SplashForm.SplashFormClosed -= count;
            }
        }

        [Fact]
        public void ClosingDuringTheDriveScan_WaitsForItsEndAndKeepsTheWindowSize()
        {
            // The drive scan reads the disk description from a pipe, so it runs until the test writes.
            string pipe = Path.Combine(_folder, "Disks.xml");
            // mkfifo makes a named pipe: the scan that reads it blocks until the test writes.
            Process.Start("mkfifo", pipe).WaitForExit();
            AppDomain program = AppDomain.CreateDomain("CloseTest", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                program.SetData("pipe", pipe);
                program.DoCallBack(StartMainWindowAndCloseIt);
                GuiHost.WaitFor(() => program.GetData("closed") != null);
                // Two seconds after the close was asked for, the program must not have ended,
                // because it waits for the blocked scan.
                Thread.Sleep(2000);
                Assert.Null(program.GetData("ended"));
                // Writing blocks until the reader has the pipe open, so it runs as a task with a
                // 10 second limit.
                Assert.True(Task.Run(() => File.WriteAllText(pipe, "<Disks />")).Wait(10000));
                GuiHost.WaitFor(() => program.GetData("ended") != null);
                // The size set in Shown before closing must be the one kept in MainFormSize.
                Assert.Equal(new System.Drawing.Size(777, 555), program.GetData("size"));
            }
            finally
            {
                AppDomain.Unload(program);
            }
        }

        /// <summary>The main window on a thread of its own; once shown, it is resized and closed.</summary>
        private static void StartMainWindowAndCloseIt()
        {
            var thread = new Thread(() =>
            {
                // Kept to restore the setting once the window has closed.
                string description = SettingsClass.DiskImagesDescription;
                var window = new MainForm();
                // A delegate built for the same instance and method compares equal to the one
                // already attached, so this detaches the form's own Shown handler.
                window.Shown -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), window, "MainForm_Shown");
                // The scan that Load starts reads the drives afresh.
                SettingsClass.DiskImagesDescription = (string)AppDomain.CurrentDomain.GetData("pipe");
                EAL.Instance.RefreshDrives();
                window.Shown += (sender, e) =>
                {
                    window.Size = new System.Drawing.Size(777, 555);
                    window.Close();
                    AppDomain.CurrentDomain.SetData("closed", true);
                };
                Application.Run(window);
                SettingsClass.DiskImagesDescription = description;
                AppDomain.CurrentDomain.SetData("size", SettingsClassGUI.MainFormSize);
                AppDomain.CurrentDomain.SetData("ended", true);
            });
            // Windows Forms needs a single-threaded apartment. The method returns without waiting,
            // and the test polls the "closed" and "ended" slots.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        private static T Member<T>(object target, string name)
        {
            // Reads a private instance field by name; a wrong name makes GetField return null, and
            // the call then throws NullReferenceException.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>The main window with Program's handler for window-thread exceptions, as Main attaches it.</summary>
        private static void RunMainWindowThatFails()
        {
            var thread = new Thread(() =>
            {
                // Attaches Program's private static handler by name, as the summary says.
                Application.ThreadException += (ThreadExceptionEventHandler)Delegate.CreateDelegate(typeof(ThreadExceptionEventHandler), typeof(Program), "Application_ThreadException");
                var window = new MainForm();
                window.Shown -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), window, "MainForm_Shown");
                // A page that fails while it paints, on the window's own message.
                bool failed = false;
                window.Controls[0].Paint += (sender, e) =>
                {
                    // Only the first paint throws, so the handler is reached once and the error
                    // form is not shown again.
                    if (failed) return;
                    failed = true;
                    throw new InvalidOperationException("broken");
                };
                // Invalidating after Shown forces the paint that throws.
                window.Shown += (sender, e) => window.Controls[0].Invalidate();
                // Polls every 100 ms on the window thread for a visible ErrorForm. It records the
                // error text and whether an image is shown, then presses OK; the test expects the
                // program to end after that.
                var answer = new System.Windows.Forms.Timer { Interval = 100 };
                answer.Tick += (sender, e) =>
                {
                    ErrorForm error = Application.OpenForms.OfType<ErrorForm>().FirstOrDefault(f => f.Visible);
                    if (error == null) return;
                    answer.Stop();
                    AppDomain.CurrentDomain.SetData("errorText", Member<TextBox>(error, "txtErrorInfo").Text);
                    AppDomain.CurrentDomain.SetData("picture", Member<PictureBox>(error, "pictureBox1").Image != null);
                    Member<Button>(error, "cmdOk").PerformClick();
                };
                answer.Start();
                Application.Run(window);
                // Reached only after Application.Run returns, that is, once the program ended.
                AppDomain.CurrentDomain.SetData("ended", true);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(60000)) throw new TimeoutException("The program did not end.");
        }
    }
}
