/*
 * Tests the erasing engine: the pass lists of each method, the FileEraser block writer, the check
 * that refuses protected paths, and whole runs through Controller.Start and the progress page. Run
 * and StartPaused fill the static selection of DeleteFilesFoldersTask and start the engine on the
 * window thread, and tests then wait for AllTaksFinished. StartPaused sends a pause through
 * MessageChannel before Start, so the Stop question can be answered before anything is erased.
 * Files are made in a fresh temp folder, filled with 'x' bytes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QUALERIO.Controls;
using QUALERIO.Function;
using QUALERIO.Function.Engine;
using QUALERIO.Function.Task;
using QUALERIO.Function.Xml;
using QUALERIO.Services;
using Xunit;
using static QUALERIO.Function.NativeMethods;
using EngineController = QUALERIO.Function.Engine.Controller;

namespace QUALERIO.Tests
{
    public class EngineTests : IDisposable
    {
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "EngineTests_" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private string MakeFile(string name, int size)
        {
            string path = Path.Combine(_folder, name);
            // size bytes of 'x', so any overwrite or change in length can be detected.
            File.WriteAllBytes(path, Enumerable.Repeat((byte)'x', size).ToArray());
            return path;
        }

        /// <summary>Runs the files-and-folders task on the window thread, as the progress page starts it.</summary>
        private static void Run(ESafeEraseMethode method, bool simulate, params string[] files)
        {
            // The selection lives on the task instance and is shared by all tests, so it is
            // cleared before the new files are added.
            DeleteFilesFoldersTask.Instance.UserSelectedFileSystemObjects.Clear();
            DeleteFilesFoldersTask.Instance.AddObjectNamesToSelectedObjects(files);
            // Report saving is off here; Report_StartsWithTheMetadataOfTheRun passes true and a
            // path in the last two arguments.
            GuiHost.Run(() => EngineController.Start(new Collection<BaseTask> { DeleteFilesFoldersTask.Instance }, method, false, simulate, false, string.Empty));
            GuiHost.WaitFor(() => EngineController.AllTaksFinished, 60);
        }

        private static byte[] Written(byte[] pattern, int length)
        {
            var stream = new MemoryStream();
            // Writes length bytes from offset 0 with the one pass, and returns what landed in the
            // memory stream.
            new FileEraser(new[] { pattern }).Overwrite(stream, 0, length, pattern, 1);
            return stream.ToArray();
        }

        [Fact]
        public void Methods_WriteTheirPassesInOrder()
        {
            byte[] zero = { 0x00 }, ones = { 0xFF };
            // A null entry is a random pass; the other entries are constant byte patterns.
            Assert.Equal(new[] { zero }, new TMethod(ESafeEraseMethode.DoDNASOneRound).Passes);
            Assert.Equal(new[] { null, zero }, new TMethod(ESafeEraseMethode.Ulffberg2Round).Passes);
            Assert.Equal(4, new TMethod(ESafeEraseMethode.C2Soft).Passes.Count);
            Assert.Equal(new[] { zero, ones, null }, new TMethod(ESafeEraseMethode.DoD).Passes);
            Assert.Equal(new[] { ones, zero, null, null, null, null, null }, new TMethod(ESafeEraseMethode.Schneier).Passes);
            IList<byte[]> gutmann = new TMethod(ESafeEraseMethode.Gutmann).Passes;
            Assert.Equal(35, gutmann.Count);
            // Gutmann has 35 passes, and the first four and the last four (indices 31 to 34) are
            // random.
            Assert.True(gutmann.Take(4).Concat(gutmann.Skip(31)).All(p => p == null));
            Assert.Equal(new byte[] { 0x92, 0x49, 0x24 }, gutmann[6]);
            Assert.Equal(new byte[] { 0xDB, 0x6D, 0xB6 }, gutmann[30]);
            Assert.Equal("35 pass(es)", new TMethod(ESafeEraseMethode.Gutmann).Cycles);

            // A pattern runs on unbroken across the eraser's blocks; random data is not constant.
            byte[] threeBytes = Written(new byte[] { 0x92, 0x49, 0x24 }, 200000);
            // 200000 bytes is more than the 65536-byte block seen in the stop test, so byte i must
            // equal pattern[i % 3] across block edges.
            Assert.True(threeBytes.Select((b, i) => b == new byte[] { 0x92, 0x49, 0x24 }[i % 3]).All(ok => ok));
            Assert.True(Written(null, 4096).Distinct().Count() > 1);
        }

        [Fact]
        public void CanBeSafelyDeleted_RefusesWhatTheSystemOrProgramNeeds()
        {
            // Builds an object from a path and a type and returns only its CheckResult flag.
            Func<string, XmlFileSystemObjectType, bool> allowed = (path, type) => new XmlFileSystemObject { ObjectPath = path, ObjectType = type }.CanBeSafelyDeleted().CheckResult;

            Assert.False(allowed("/", XmlFileSystemObjectType.Directory));
            Assert.False(allowed("/usr", XmlFileSystemObjectType.Directory));
            Assert.False(allowed(Constants.ProgramFolder, XmlFileSystemObjectType.Directory));
            // The program folder's parent is refused too; TrimEnd drops a trailing slash, so
            // GetDirectoryName returns the parent and not the folder itself.
            Assert.False(allowed(Path.GetDirectoryName(Constants.ProgramFolder.TrimEnd('/')), XmlFileSystemObjectType.Directory));
            Assert.False(allowed(Path.Combine(Constants.ProgramFolder, "QUALERIO.exe"), XmlFileSystemObjectType.File));
            Assert.True(allowed(MakeFile("a.txt", 1), XmlFileSystemObjectType.File));
            Assert.True(allowed(_folder, XmlFileSystemObjectType.Directory));
            var refusal = new XmlFileSystemObject { ObjectPath = "/etc", ObjectType = XmlFileSystemObjectType.Directory }.CanBeSafelyDeleted();
            // The refusal message names the refused path.
            Assert.Contains("/etc", refusal.Message);
        }

        [Fact]
        public void Simulate_WritesNothing()
        {
            string file = MakeFile("keep.txt", 3000);

            // Simulate is true, so the seven Schneier passes run without writing.
            Run(ESafeEraseMethode.Schneier, true, file);

            Assert.Equal(Enumerable.Repeat((byte)'x', 3000), File.ReadAllBytes(file));
        }

        [Fact]
        public void StopImmediately_LeavesTheOverwrittenObjectAndTheRest()
        {
            string first = MakeFile("first.bin", 300000);
            string second = MakeFile("second.bin", 10);
            // DoD passes in order: 0x00, 0xFF, then random.
            var eraser = new FileEraser(new TMethod(ESafeEraseMethode.DoD).Passes);
            int pass = 0;
            // Pass 1 writes 0x00 over all 300000 bytes; the first block of pass 2 writes 0xFF to
            // bytes 0 to 65535 and sets pass to 2, so the next stop check ends the erase.
            eraser.BlockWritten = (p, bytes) => pass = p;
            eraser.StopRequested = () => pass > 1;

            // Erase returns false when it is stopped.
            Assert.False(eraser.Erase(first, false));
            // Stopped in the second pass: its first block and the rest of the first pass (zeros) are there.
            byte[] content = File.ReadAllBytes(first);
            Assert.Equal(300000, content.Length);
            Assert.True(content.Skip(65536).All(b => b == 0x00));
            Assert.True(content.Take(65536).All(b => b == 0xFF));
            // The second file was never handed to this eraser, so it is still there.
            Assert.True(File.Exists(second));
        }

        /// <summary>Starts the progress page on the window thread, with the engine held before its first block.</summary>
        private static ExecuteActionProgress StartPaused(ESafeEraseMethode method, params string[] files)
        {
            DeleteFilesFoldersTask.Instance.UserSelectedFileSystemObjects.Clear();
            DeleteFilesFoldersTask.Instance.AddObjectNamesToSelectedObjects(files);
            return GuiHost.Run(() =>
            {
                var page = new ExecuteActionProgress();
                GuiHost.MainForm.Controls.Add(page);
                // The pause is sent before Start, so the engine is already held when the run
                // begins.
                MessageChannel.SendPauseEngine();
                page.Start(new Collection<BaseTask> { DeleteFilesFoldersTask.Instance }, method, false, false, false);
                return page;
            });
        }

        private static string Stop(ExecuteActionProgress progress, DialogResult answer)
        {
            // Stop is posted because it asks a modal question; the dialog's text is returned for
            // the caption check.
            GuiHost.Run(() => progress.BeginInvoke((MethodInvoker)(() => progress.Stop())));
            return GuiHost.AnswerDialog(answer);
        }

        [Fact]
        public void ProgressPage_StopAsksAndYesCancelsWhileAbortCarriesOn()
        {
            // With automatic saving off, the report count below changes only through the save
            // button.
            SettingsClassGUI.AutomaticSaveReports = false;
            string first = MakeFile("first.bin", 200000), second = MakeFile("second.txt", 10);
            ExecuteActionProgress progress = StartPaused(ESafeEraseMethode.DoD, first, second);

            // Abort lets the run carry on, so both files end up erased.
            Assert.Contains(QUALERIO.Strings.ExecutionAbortQuestionCaption, Stop(progress, DialogResult.Abort));
            GuiHost.WaitFor(() => EngineController.AllTaksFinished, 60);
            Assert.False(File.Exists(first) || File.Exists(second));
            GuiHost.Run(() => GuiHost.MainForm.Controls.Remove(progress));

            string big = MakeFile("big.bin", 8000000), rest = MakeFile("rest.txt", 10);
            progress = StartPaused(ESafeEraseMethode.Gutmann, big, rest);
            // Yes cancels the run: both files are still there after the engine finishes.
            Stop(progress, DialogResult.Yes);
            GuiHost.WaitFor(() => EngineController.AllTaksFinished, 60);
            Assert.True(File.Exists(big) && File.Exists(rest));

            // The report is saved on request; cancelling the path question saves nothing.
            int reports = Directory.GetFiles(SettingsClass.ReportsFolder).Length;
            GuiHost.Run(() => progress.BeginInvoke((MethodInvoker)(() => GuiHost.Field<Button>(progress, "cmdSaveReport").PerformClick())));
            // Cancelling the path question saves nothing.
            GuiHost.AnswerDialog(DialogResult.Cancel);
            // Waits until a log cell holds the could-not-be-saved message.
            GuiHost.WaitFor(() => GuiHost.Field<DataGridView>(progress, "gridLogMessages").Rows.Cast<DataGridViewRow>().Any(r => r.Cells.Cast<DataGridViewCell>().Any(c => QUALERIO.Strings.ReportCouldnotBeSaved.Equals(c.Value))));
            Assert.Equal(reports, Directory.GetFiles(SettingsClass.ReportsFolder).Length);
            GuiHost.Run(() => GuiHost.MainForm.Controls.Remove(progress));
        }

        [Fact]
        public void Report_StartsWithTheMetadataOfTheRun()
        {
            string missing = Path.Combine(_folder, "gone.txt");
            string file = MakeFile("b.txt", 10);
            DeleteFilesFoldersTask.Instance.UserSelectedFileSystemObjects.Clear();
            DeleteFilesFoldersTask.Instance.AddObjectNamesToSelectedObjects(new[] { file });
            // Added directly with a path that does not exist, so the report gets an
            // object-not-found entry.
            DeleteFilesFoldersTask.Instance.UserSelectedFileSystemObjects.Add(new XmlFileSystemObject { ObjectPath = missing, ObjectType = XmlFileSystemObjectType.File });
            string report = Path.Combine(_folder, "report.html");
            // The last two arguments turn on report saving and give the report path.
            GuiHost.Run(() => EngineController.Start(new Collection<BaseTask> { DeleteFilesFoldersTask.Instance }, ESafeEraseMethode.DoDNASOneRound, false, false, true, report));
            GuiHost.WaitFor(() => EngineController.AllTaksFinished, 60);

            string[] lines = File.ReadAllLines(report, System.Text.Encoding.Unicode);
            // The first three lines are the status (Attention for this run with one missing
            // object), the analysis flag and the task name.
            Assert.Equal(new[] { "<!-- $StatusAttention -->", "<!-- $IsAnalysefalse -->", "<!-- $Tasks" + DeleteFilesFoldersTask.Instance.Name + "-->" }, lines.Take(3));
            // ReportView.ToText turns the saved page into text, and the test looks for the erased
            // path and the not-found message in it.
            string text = ReportView.ToText(File.ReadAllText(report, System.Text.Encoding.Unicode));
            Assert.Contains(file, text);
            Assert.Contains(string.Format(Function.Strings.ObjectNotFound, missing), text);
        }
    }
}
