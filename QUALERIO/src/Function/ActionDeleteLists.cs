namespace QUALERIO.Function
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;
    using QUALERIO.Function.Task;
    using QUALERIO.Function.Xml;

    /// <summary>Which delete list LoadActionFromDeleteList loads.</summary>
    public enum ActionDeleteListsType
    {
        /// <summary>The built-in list of Windows and internet files.</summary>
        Empty,
        /// <summary>The built-in list of internet files.</summary>
        Internet,
        /// <summary>The built-in list of Windows files.</summary>
        Windows,
        /// <summary>A list the user picks in a file dialog, or the file named.</summary>
        Select,
        /// <summary>The list saved before the last run.</summary>
        LoadLastList,
        /// <summary>The list of what the last analysis found.</summary>
        FilesOnly
    }

    /// <summary>
    /// A delete list: the queued tasks, each with the objects selected in it, so that loading it
    /// restores the same queue and the pages' selections.
    /// </summary>
    [XmlRoot("DeleteList")]
    public class DeleteList
    {
        [XmlElement("Task")]
        public List<Entry> Tasks { get; set; } = new List<Entry>();

        /// <summary>A task by its class name; a browser's data also by browser and kind.</summary>
        public class Entry
        {
            [XmlAttribute] public string Type { get; set; }
            [XmlAttribute] public string Program { get; set; }
            [XmlAttribute] public string Kind { get; set; }
            [XmlAttribute] public bool AlsoDeleteExternalDrives { get; set; }
            [XmlAttribute] public string ReportPath { get; set; }
            [XmlAttribute] public string MoveTarget { get; set; }
            [XmlElement("Object")] public List<XmlFileSystemObject> Objects { get; set; } = new List<XmlFileSystemObject>();
        }
    }

    /// <summary>Saves the queue as a delete list and loads such lists back into the queue.</summary>
    public static class ActionDeleteLists
    {
        public static event EventHandler<EventArgs> DeleteListSaved;
        public static event EventHandler<EventArgs> DeleteListLoaded;
        public static event EventHandler<EventArgs> DeleteListCleared;

        /// <summary>Every task a list can name, the browsers' and areas' too.</summary>
        private static IEnumerable<BaseTask> KnownTasks
        {
            get
            {
                return new BaseTask[] { DeleteFilesFoldersTask.Instance, SecureMoveTask.Instance, DiskEraseTask.Instance, FreeSpaceWipingTask.Instance, TotalEraseTask.Instance }
                    .Concat(DeleteWindowsAndAppFilesTask.Instance.ChildTasks).Concat(DeleteInternetFilesTask.Instance.ChildTasks);
            }
        }

        /// <summary>
        /// Replaces the queue with a delete list; true when a list was loaded. Select without a file
        /// name asks for one; the built-in lists queue what the areas and browsers hold.
        /// </summary>
        public static bool LoadActionFromDeleteList(ActionDeleteListsType type = ActionDeleteListsType.LoadLastList, string fileName = null)
        {
            DeleteList list;
            switch (type)
            {
                case ActionDeleteListsType.Internet:
                    list = BuiltIn(DeleteInternetFilesTask.Instance.ChildTasks);
                    break;
                case ActionDeleteListsType.Windows:
                    list = BuiltIn(DeleteWindowsAndAppFilesTask.Instance.ChildTasks);
                    break;
                case ActionDeleteListsType.Empty:
                    list = BuiltIn(DeleteWindowsAndAppFilesTask.Instance.ChildTasks.Concat(DeleteInternetFilesTask.Instance.ChildTasks));
                    break;
                default:
                    if (type == ActionDeleteListsType.LoadLastList) fileName = Constants.PathToUserDeleteListFile;
                    else if (type == ActionDeleteListsType.FilesOnly) fileName = Constants.PathToCleanDeleteListFile;
                    else if (string.IsNullOrEmpty(fileName) && (fileName = AskForFile(new OpenFileDialog())) == null) return false;
                    list = Read(fileName);
                    if (list == null) return false;
                    if (type == ActionDeleteListsType.Select) SettingsClass.AddRecentDeleteListFile(fileName);
                    break;
            }

            Load(list);
            DeleteListLoaded?.Invoke(null, EventArgs.Empty);
            return true;
        }

        /// <summary>Asks where to save the queue and saves it there.</summary>
        public static void SaveUserDeleteList()
        {
            string fileName = AskForFile(new SaveFileDialog { OverwritePrompt = true });
            if (fileName == null) return;
            Write(fileName);
            SettingsClass.AddRecentDeleteListFile(fileName);
            DeleteListSaved?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>Saves the queue as the last list, before a run.</summary>
        public static void SaveLastUserDeleteList()
        {
            Write(Constants.PathToUserDeleteListFile);
        }

        /// <summary>Empties the queue and the pages' selections.</summary>
        public static void ClearDeleteList()
        {
            foreach (BaseTask task in KnownTasks) task.UserSelectedFileSystemObjects.Clear();
            TasksToExecute.Clear();
            DeleteListCleared?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>The queue as a list.</summary>
        internal static DeleteList FromQueue()
        {
            var list = new DeleteList();
            foreach (BaseTask task in TasksToExecute.MarkedForExecution)
            {
                DeleteList.Entry entry = EntryFor(task);
                entry.AlsoDeleteExternalDrives = task == TotalEraseTask.Instance && TotalEraseTask.Instance.AlsoDeleteExternalDrives;
                entry.ReportPath = task.TargetPathForTotalEraseReport;
                entry.MoveTarget = task.TargetForFileMove;
                entry.Objects = task.UserSelectedFileSystemObjects.ToList();
                list.Tasks.Add(entry);
            }
            return list;
        }

        /// <summary>Writes the queue into a list file.</summary>
        internal static void Write(string fileName)
        {
            Write(fileName, FromQueue());
        }

        internal static void Write(string fileName, DeleteList list)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            using (var writer = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
                new XmlSerializer(typeof(DeleteList)).Serialize(writer, list);
        }

        /// <summary>The list in the file; null when it is missing or not a delete list.</summary>
        internal static DeleteList Read(string fileName)
        {
            try
            {
                using (XmlReader reader = XmlReader.Create(fileName))
                    return (DeleteList)new XmlSerializer(typeof(DeleteList)).Deserialize(reader);
            }
            catch (Exception ex) when (ex is IOException || ex is InvalidOperationException || ex is XmlException || ex is UnauthorizedAccessException)
            {
                LogClass.LogException(ex);
                return null;
            }
        }

        /// <summary>Queues each named task with its objects; a task this computer lacks is left out.</summary>
        private static void Load(DeleteList list)
        {
            ClearDeleteList();
            foreach (DeleteList.Entry entry in list.Tasks)
            {
                BaseTask task = KnownTasks.FirstOrDefault(t => t.GetType().Name == entry.Type &&
                    (!(t is BrowserDataTask) || (t.ProgramName == entry.Program && ((BrowserDataTask)t).Kind.ToString() == entry.Kind)));
                if (task == null) continue;
                foreach (XmlFileSystemObject fileSystemObject in entry.Objects) task.UserSelectedFileSystemObjects.Add(fileSystemObject);
                if (task == TotalEraseTask.Instance) TotalEraseTask.Instance.AlsoDeleteExternalDrives = entry.AlsoDeleteExternalDrives;
                task.TargetPathForTotalEraseReport = entry.ReportPath;
                if (!string.IsNullOrEmpty(entry.MoveTarget)) task.TargetForFileMove = entry.MoveTarget;
                TasksToExecute.Add(task);
            }
        }

        /// <summary>A built-in list: the given tasks that have something to erase here.</summary>
        private static DeleteList BuiltIn(IEnumerable<BaseTask> tasks)
        {
            return ListOf(tasks.Where(t => t.Enabled && t.InstalledProgramMajorVersionIsSupported && t.CanBeSecurelyDeleted.CheckResult));
        }

        /// <summary>A list naming the tasks, without objects.</summary>
        internal static DeleteList ListOf(IEnumerable<BaseTask> tasks)
        {
            var list = new DeleteList();
            list.Tasks.AddRange(tasks.Select(EntryFor));
            return list;
        }

        /// <summary>The entry naming the task: its class, and a browser's data by browser and kind.</summary>
        private static DeleteList.Entry EntryFor(BaseTask task)
        {
            var browserData = task as BrowserDataTask;
            return new DeleteList.Entry { Type = task.GetType().Name, Program = task.ProgramName, Kind = browserData == null ? null : browserData.Kind.ToString() };
        }

        /// <summary>Shows the dialog on the lists' folder; the chosen file, or null.</summary>
        private static string AskForFile(FileDialog dialog)
        {
            using (dialog)
            {
                Directory.CreateDirectory(Constants.PathToSafeErasesMyDocumentsFolder);
                dialog.InitialDirectory = Constants.PathToSafeErasesMyDocumentsFolder;
                dialog.Filter = string.Format("{0}|*{1}", Strings.DeleteListFileType, Constants.DeleteListExtention());
                dialog.DefaultExt = Constants.DeleteListExtention();
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }
    }
}
