/*
 * Exercises delete lists end to end through the running main window: each test queues tasks, saves
 * or loads a list, and then checks the task queue in TasksToExecute. Every instance makes its own
 * temp folder and writes one file into each of two areas under AreaTask.LocalAppData, so the
 * temp-files and crash-dump area tasks have something to queue. Dispose clears the delete list on
 * the window thread, then removes those files and the folder. Calls that touch the window go
 * through GuiHost.Run, and clicks that open a modal dialog are posted with BeginInvoke first so
 * the test thread is free to answer the dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QUALERIO.Controls;
using QUALERIO.Function;
using QUALERIO.Function.Task;
using QUALERIO.NavigationAction;
using Xunit;

namespace QUALERIO.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own folder, area files and
    /// Dispose call.
    /// </summary>
    public class DeleteListTests : IDisposable
    {
        /// <summary>
        /// A Guid in the folder name keeps dropped files from different instances apart;
        /// CreateDirectory returns a DirectoryInfo, and only its FullName is kept.
        /// </summary>
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "DeleteListTests_" + Guid.NewGuid().ToString("N"))).FullName;
        /// <summary>
        /// One file goes under the Temp area and one under CrashDumps; with both non-empty, the
        /// Windows list is expected to queue exactly these two area tasks.
        /// </summary>
        private readonly string[] _areaFiles =
        {
            Path.Combine(AreaTask.LocalAppData, "Temp", "setup.tmp"), Path.Combine(AreaTask.LocalAppData, "CrashDumps", "app.dmp")
        };

        public DeleteListTests()
        {
            foreach (string file in _areaFiles)
            {
                // The area folders may be missing on a fresh profile; CreateDirectory does nothing
                // when they already exist.
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, "trace");
            }
        }

        public void Dispose()
        {
            // Clearing comes first and runs on the window thread, so the next test starts with an
            // empty queue even when an assertion here failed.
            GuiHost.Run(() => ActionDeleteLists.ClearDeleteList());
            foreach (string file in _areaFiles) File.Delete(file);
            // The recursive delete also removes the dropped files and any list file written into
            // the folder.
            Directory.Delete(_folder, true);
        }

        private string MakeFile(string name)
        {
            // Each file's content is its own name, so no made file is empty.
            string path = Path.Combine(_folder, name);
            File.WriteAllText(path, name);
            return path;
        }

        private static ToolStripMenuItem MenuItem(string name)
        {
            // Looks up the main form's private menu control by field name, then one of that
            // control's private menu items, also by field name.
            return GuiHost.Field<ToolStripMenuItem>(GuiHost.Field<SEMainMenu>(GuiHost.MainForm, "seMainMenuUserControl"), name);
        }

        private static void ClickLater(Func<ToolStripItem> item)
        {
            // The click is posted with BeginInvoke rather than run inline, because the save item
            // opens a modal file dialog that would block GuiHost.Run; the item is looked up only
            // when the posted call runs.
            GuiHost.Run(() => GuiHost.MainForm.BeginInvoke((MethodInvoker)(() => item().PerformClick())));
        }

        [Fact]
        public void DeleteList_IsSavedResetAndLoadedBack()
        {
            string[] files = { MakeFile("a.txt"), MakeFile("b.txt") };
            var filesPage = (DeleteFilesFoldersControl)GuiHost.Navigate(DeleteFilesFolders.Instance);
            GuiHost.Run(() =>
            {
                // Calls the grid's private drag-drop handler with a null sender and a FileDrop
                // data object holding both paths, as a drop onto the page would.
                GuiHost.Call(filesPage, "gridFiles_DragDrop", null, new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                // Adding from the files page queues the files task, the first of the three entries
                // expected below.
                GuiHost.Field<ToolStripMenuItem>(filesPage, "addToolStripMenuItem").PerformClick();
            });
            var areasPage = (DeleteWindowsAndAppFilesControl)GuiHost.Navigate(DeleteWindowsAndAppFiles.Instance);
            GuiHost.Run(() =>
            {
                // Ticks only the boxes whose Tag Guid matches the temp-files or dumps task id;
                // every CheckBox on the page must carry a Guid Tag for this cast.
                foreach (CheckBox box in areasPage.Controls.OfType<CheckBox>().Where(c => (Guid)c.Tag == DeleteTempWindowsFilesTask.Instance.Id || (Guid)c.Tag == DeleteDumpsTask.Instance.Id))
                    box.Checked = true;
                GuiHost.Field<ToolStripMenuItem>(areasPage, "addToolStripMenuItem").PerformClick();
            });
            // A snapshot of the queue: the files task plus the two area tasks make 3.
            BaseTask[] queue = TasksToExecute.MarkedForExecution.ToArray();
            Assert.Equal(3, queue.Length);

            // The list is saved in the documents folder with the list extension; its bare file
            // name, mine, is the menu text checked further down.
            string list = Path.Combine(Constants.PathToSafeErasesMyDocumentsFolder, "mine" + Constants.DeleteListExtention());
            ClickLater(() => MenuItem("SaveDeleteList"));
            // Answers the save dialog opened by the posted click with this path, and the file must
            // exist afterwards.
            GuiHost.AnswerFileDialog(list);
            Assert.True(File.Exists(list));

            // Reset empties the queue and also clears the status string of the files page.
            GuiHost.Run(() => MenuItem("ResetDeleteList").PerformClick());
            Assert.Equal(0, TasksToExecute.Count);
            Assert.Equal(string.Empty, GuiHost.Run(() => DeleteFilesFolders.Instance.NavigationControl.StatusString));

            // The saved list is among the menu's lists; choosing it brings the queue back.
            ToolStripItem listItem = GuiHost.Run(() => GuiHost.Field<ContextMenuStrip>(GuiHost.Field<SEMainMenu>(GuiHost.MainForm, "seMainMenuUserControl"), "contextMenuDeleteLists").Items.Cast<ToolStripItem>().Single(i => list.Equals(i.Tag)));
            Assert.Equal("mine", listItem.Text);
            GuiHost.Run(() => listItem.PerformClick());

            // The queues are compared in name order, so the order after loading does not matter;
            // loading also puts this list first among the recent lists.
            Assert.Equal(queue.OrderBy(t => t.Name), TasksToExecute.MarkedForExecution.OrderBy(t => t.Name));
            Assert.Equal(list, SettingsClass.RecentDeleteListsFiles.First());
            filesPage = (DeleteFilesFoldersControl)GuiHost.Navigate(DeleteFilesFolders.Instance);
            // A fresh visit to the files page shows both dropped files restored into the grid.
            Assert.Equal(2, GuiHost.Run(() => GuiHost.Field<DataGridView>(filesPage, "gridFiles").Rows.Count));
        }

        [Fact]
        public void ListTypes_QueueWhatTheyName()
        {
            // The built-in Windows list takes the areas that hold something.
            Assert.True(GuiHost.Run(() => ActionDeleteLists.LoadActionFromDeleteList(ActionDeleteListsType.Windows)));
            // Only the two area tasks that have files are queued; they are compared in name order.
            Assert.Equal(new BaseTask[] { DeleteTempWindowsFilesTask.Instance, DeleteDumpsTask.Instance }.OrderBy(t => t.Name), TasksToExecute.MarkedForExecution.OrderBy(t => t.Name));

            // The last list is the queue saved before a run.
            GuiHost.Run(() => TasksToExecute.Remove(DeleteDumpsTask.Instance));
            // The list is saved from the queue as it now stands, without the dumps task, so
            // loading the last list yields only the temp-files task.
            ActionDeleteLists.SaveLastUserDeleteList();
            GuiHost.Run(() => ActionDeleteLists.ClearDeleteList());
            Assert.True(GuiHost.Run(() => ActionDeleteLists.LoadActionFromDeleteList(ActionDeleteListsType.LoadLastList)));
            Assert.Equal(new BaseTask[] { DeleteTempWindowsFilesTask.Instance }, TasksToExecute.MarkedForExecution);

            // The clean list is what the analysis wrote.
            File.Copy(Constants.PathToUserDeleteListFile, Constants.PathToCleanDeleteListFile, true);
            GuiHost.Run(() => ActionDeleteLists.ClearDeleteList());
            // FilesOnly reads the clean list file, here a copy of the user list just saved, so it
            // queues the single temp-files task.
            Assert.True(GuiHost.Run(() => ActionDeleteLists.LoadActionFromDeleteList(ActionDeleteListsType.FilesOnly)));
            Assert.Equal(1, TasksToExecute.Count);
            // The copy is removed so that a leftover clean list cannot affect later tests.
            File.Delete(Constants.PathToCleanDeleteListFile);

            // No browser here: the Internet list is loaded and queues nothing; Empty takes the Windows part.
            Assert.True(GuiHost.Run(() => ActionDeleteLists.LoadActionFromDeleteList(ActionDeleteListsType.Internet)));
            Assert.Equal(0, TasksToExecute.Count);
            Assert.True(GuiHost.Run(() => ActionDeleteLists.LoadActionFromDeleteList(ActionDeleteListsType.Empty)));
            Assert.Equal(2, TasksToExecute.Count);
        }

        [Fact]
        public void BrokenOrMissingListFile_LoadsNothingAndKeepsTheQueue()
        {
            // Queues the two area tasks first, so the test can show that failed loads leave them
            // in place.
            GuiHost.Run(() => ActionDeleteLists.LoadActionFromDeleteList(ActionDeleteListsType.Windows));
            // The content is the file's name, which is not a list, so parsing it fails.
            string broken = MakeFile("broken" + Constants.DeleteListExtention());

            Assert.False(GuiHost.Run(() => ActionDeleteLists.LoadActionFromDeleteList(ActionDeleteListsType.Select, broken)));
            // This path was never created; like the broken file, loading it returns false.
            Assert.False(GuiHost.Run(() => ActionDeleteLists.LoadActionFromDeleteList(ActionDeleteListsType.Select, Path.Combine(_folder, "missing.sedl"))));
            // The two tasks from the Windows list are still queued.
            Assert.Equal(2, TasksToExecute.Count);
            // A failed load is not recorded among the recent lists.
            Assert.DoesNotContain(broken, SettingsClass.RecentDeleteListsFiles);
        }
    }
}
