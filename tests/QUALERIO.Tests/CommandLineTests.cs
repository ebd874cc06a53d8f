/*
 * Runs the program's start-up as a command line or the file manager's extension would start it,
 * and checks the work it queues and carries out. Hand-overs are written with the extension's
 * HandOver.Write, and EAL.DeinitEal is called before each start so EAL reads the freshly written
 * file instead of keeping what it read before. Each test instance works in its own temporary
 * folder; Dispose starts the program again without switches to reset what earlier switches set,
 * clears the delete list and removes the folder. Engine runs are waited on until every task is
 * finished and the queue is empty.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QUALERIO.Controls;
using QUALERIO.Function;
using QUALERIO.Function.Task;
using QUALERIO.NavigationAction;
using QUALERIO.Services;
using Stubs.ShellExtension;
using Xunit;
using static QUALERIO.Function.NativeMethods;
using EngineController = QUALERIO.Function.Engine.Controller;

namespace QUALERIO.Tests
{
    public class CommandLineTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps each test's folder apart from the others.
        /// </summary>
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "CommandLineTests_" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            GuiHost.Run(() =>
            {
                ProgramInitAndShutdown.InitProgram(new string[0]);
                ActionDeleteLists.ClearDeleteList();
            });
            Directory.Delete(_folder, true);
        }

        private string[] MakeFiles(params string[] names)
        {
            // Each file holds its own relative name, which lets the tests check moved copies by
            // content and work out sizes.
            return names.Select(name =>
            {
                string path = Path.Combine(_folder, name);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, name);
                return path;
            }).ToArray();
        }

        /// <summary>Starts the program's initialisation for a hand-over the file manager's extension wrote.</summary>
        private static bool StartWith(int command, string target, string[] objects, params string[] switches)
        {
            HandOver.Write(command, target, objects);
            // Drops EAL's current instance so the next EAL.Instance reads the file just written.
            EAL.DeinitEal();
            // Returns InitProgram's result, which is false when start-up refuses a switch.
            return GuiHost.Run(() => ProgramInitAndShutdown.InitProgram(switches));
        }

        [Fact]
        public void HandOver_OpensTheProgramWithTheWorkQueued()
        {
            string[] files = MakeFiles("a.txt", "b.txt", "c.txt");

            // Command 1 queues only the files-and-folders task, with the three paths in the order
            // given.
            Assert.True(StartWith(1, null, files, "/handover"));

            Assert.Equal(new BaseTask[] { DeleteFilesFoldersTask.Instance }, TasksToExecute.MarkedForExecution);
            Assert.Equal(files, DeleteFilesFoldersTask.Instance.UserSelectedFileSystemObjects.Select(o => o.ObjectPath));
            GuiHost.Navigate(ShowStartMenu.Instance);
            // The start page's status for the files-and-folders item counts the selected objects.
            Assert.Equal("3 " + QUALERIO.Strings.ObjectsSelected, GuiHost.Run(() => DeleteFilesFolders.Instance.NavigationControl.StatusString));
            // The hand-over file is gone once start-up has read it.
            Assert.False(File.Exists(EAL.HandOverFile));
        }

        [Fact]
        public void SecureMove_LeavesCopiesAndNoOriginals()
        {
            string[] files = MakeFiles("move/a.txt", "move/sub/b.txt", "other.txt");
            // Command 5 moves the folder move, with its subfolder, into target, and other.txt is
            // queued for erasing beside the move.
            string folder = Path.Combine(_folder, "move"), target = Directory.CreateDirectory(Path.Combine(_folder, "target")).FullName;
            StartWith(5, target, new[] { folder }, "/handover");
            GuiHost.Run(() =>
            {
                DeleteFilesFoldersTask.Instance.AddObjectNamesToSelectedObjects(new[] { files[2] }, false);
                TasksToExecute.Add(DeleteFilesFoldersTask.Instance);
            });

            var execute = (ExecuteAction)GuiHost.Navigate(ExecuteTasks.Instance);
            // With a secure move queued, the execute button is labelled for moving.
            Assert.Equal(QUALERIO.Strings.SecureMoveWithArrow, GuiHost.Run(() => GuiHost.Field<Button>(execute, "btnExecute").Text));
            // The next task's name starts a line of its own after the move target.
            string[] summary = GuiHost.Run(() => GuiHost.Field<RichTextBox>(execute, "txtSelectedActions").Lines);
            Assert.Equal(DeleteFilesFoldersTask.Instance.Name, summary[Array.FindIndex(summary, l => l.EndsWith(target)) + 1]);
            GuiHost.Run(() => GuiHost.Field<Button>(execute, "btnExecute").PerformClick());
            GuiHost.WaitFor(() => EngineController.AllTaksFinished && TasksToExecute.Count == 0, 60);

            // The source folder and the erased file are gone, and the copies keep what MakeFiles
            // wrote, so a.txt still holds "move/a.txt".
            Assert.False(Directory.Exists(folder) || File.Exists(files[2]));
            Assert.Equal("move/a.txt", File.ReadAllText(Path.Combine(target, "move", "a.txt")));
            Assert.Equal("move/sub/b.txt", File.ReadAllText(Path.Combine(target, "move", "sub", "b.txt")));
        }

        [Fact]
        public void SilentRun_ErasesTheHandedOverFilesAndCloses()
        {
            string[] files = MakeFiles("x.txt", "y.txt");
            // Automatic closing lets the window hide itself once the silent run ends, which the
            // wait below relies on.
            SettingsClassGUI.AutomaticClose = true;
            // The method switch names the erase method for the run, as "/method:schneier" gives
            // Schneier in another test.
            StartWith(1, null, files, "/handover", "/silent", "/method:DoDNASOneRound");
            Assert.True(Constants.CommandLineArgs.StartInSilentMode);

            var form = GuiHost.Run(() =>
            {
                var window = new MainFormCommandLine();
                // Tests begin behind the licence check; the test host lives on, so the window's
                // closing does not end the program here.
                window.Shown -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), window, "MainFormCommandLine_Shown");
                // Delegate.CreateDelegate on the same window and method gives a delegate equal to
                // the subscribed one, so -= removes it.
                window.FormClosing -= (FormClosingEventHandler)Delegate.CreateDelegate(typeof(FormClosingEventHandler), window, "MainFormCommandLine_FormClosing");
                window.Show();
                GuiHost.Call(window, "StartAfterRegistration");
                return window;
            });
            try
            {
                GuiHost.WaitFor(() => !form.Visible, 60);
                Assert.False(File.Exists(files[0]) || File.Exists(files[1]));
            }
            finally
            {
                // Reset in finally so a timed-out wait doesn't leave automatic closing on or the
                // window subscribed for later tests.
                SettingsClassGUI.AutomaticClose = false;
                GuiHost.Run(() => GuiHost.Unsubscribe(form));
            }
        }

        [Fact]
        public void AnalyseOnStart_StartsTheAnalysis()
        {
            // Set to NotRunning so that any stored result of the analysis shows as a change.
            SettingsClass.LastAnalysisState = (int)Analyser.AnalyserState.NotRunning;
            GuiHost.Run(() => ProgramInitAndShutdown.InitProgram(new[] { "/analyse" }));
            // The panel's loading starts nothing: the licence check comes first.
            Assert.False(GuiHost.Run(() =>
            {
                var panel = new ScanUserControl();
                GuiHost.MainForm.Controls.Add(panel);
                GuiHost.MainForm.Controls.Remove(panel);
                return NavigationBase.NavigationActionInProgress;
            }));
            // The analysis begins here; the wait ends once a state other than NotRunning is stored
            // and navigation is idle.
            GuiHost.Run(() => GuiHost.Call(GuiHost.MainForm, "StartAfterRegistration"));
            GuiHost.WaitFor(() => SettingsClass.LastAnalysisState != (int)Analyser.AnalyserState.NotRunning && !NavigationBase.NavigationActionInProgress, 60);
        }

        [Fact]
        public void Switches_AreReadAndAnUnknownOneIsAnswered()
        {
            // Switches match without regard to case: "/SILENT" turns silent mode on and
            // "/method:schneier" gives ESafeEraseMethode.Schneier.
            Assert.True(GuiHost.Run(() => ProgramInitAndShutdown.InitProgram(new[] { "/SILENT", "/method:schneier" })));
            Assert.True(Constants.CommandLineArgs.StartInSilentMode && !Constants.CommandLineArgs.DoAnalyseOnStart);
            Assert.Equal(ESafeEraseMethode.Schneier, Constants.QuickMethod);
            // Starting again with no switches clears both, which Dispose relies on.
            Assert.True(GuiHost.Run(() => ProgramInitAndShutdown.InitProgram(new string[0])));
            Assert.False(Constants.CommandLineArgs.StartInSilentMode || Constants.QuickMethod.HasValue);

            bool? started = null;
            // "fast" names no method, so start-up shows a dialog and returns false; posting with
            // BeginInvoke lets the dialog be answered, and started stays null until InitProgram
            // returns.
            GuiHost.Run(() => GuiHost.MainForm.BeginInvoke((MethodInvoker)(() => started = ProgramInitAndShutdown.InitProgram(new[] { "/method:fast" }))));
            GuiHost.AnswerDialog(DialogResult.OK);
            GuiHost.WaitFor(() => started.HasValue);
            Assert.False(started.Value);
        }

        [Fact]
        public void HandOver_IsReadOnceByCommand()
        {
            string[] files = MakeFiles("d/a.txt", "d/b.txt", "e.txt");
            // Command 5 with _folder as move target and a folder plus a file as objects.
            HandOver.Write(5, _folder, new[] { Path.Combine(_folder, "d"), files[2] });
            EAL.DeinitEal();

            Assert.Equal(5, EAL.Instance.GetSharedMemoryCommand());
            Assert.Equal(_folder, EAL.Instance.GetMoveTarget());
            Assert.Equal(new[] { Path.Combine(_folder, "d"), files[2] }, EAL.Instance.GetSharedMemoryFileList());
            // A second reset finds no hand-over, so the command reads 0: the file is consumed by
            // the first read.
            EAL.DeinitEal();
            Assert.Equal(0, EAL.Instance.GetSharedMemoryCommand());

            // Files and folders: a folder is resolved into what it holds, as the page does.
            StartWith(1, null, new[] { Path.Combine(_folder, "d"), files[2] }, "/handover");
            Assert.Equal(new[] { Path.Combine(_folder, "d"), files[2] }, DeleteFilesFoldersTask.Instance.UserSelectedFileSystemObjects.Select(o => o.ObjectPath));
            // The folder's size is the sum of its files: "d/a.txt" and "d/b.txt" are 7 bytes each,
            // 14 in all.
            Assert.Equal(14, DeleteFilesFoldersTask.Instance.UserSelectedFileSystemObjects[0].Size);
            // Without a hand-over nothing is queued.
            GuiHost.Run(() => ActionDeleteLists.ClearDeleteList());
            EAL.DeinitEal();
            // The switch without a hand-over file still lets start-up succeed but queues nothing.
            Assert.True(GuiHost.Run(() => ProgramInitAndShutdown.InitProgram(new[] { "/handover" })));
            Assert.Equal(0, TasksToExecute.Count);
        }
    }
}
