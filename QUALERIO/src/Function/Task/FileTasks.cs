/*
 * Holds three tasks, each created once on first use of Instance. DeleteFilesFoldersTask takes the
 * user's files and folders by name and can expand a folder into its contents. SecureMoveTask
 * queues, for each object, a copy step and then that object's erase steps, which run only if the
 * copy step set a flag they share. DeleteReportsTask erases a report file at once with the
 * standard method's passes, outside the queue.
 */
namespace QUALERIO.Function.Task
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using QUALERIO.Function.Xml;

    /// <summary>Erases the files and folders the user selected.</summary>
    public class DeleteFilesFoldersTask : BaseTask
    {
        private static DeleteFilesFoldersTask _instance;

        public static DeleteFilesFoldersTask Instance
        {
            // The first call builds the task, and the BaseTask constructor registers it in
            // AllTasks.
            get { return _instance ?? (_instance = new DeleteFilesFoldersTask()); }
        }

        /// <summary>
        /// Adds files and folders by name; with resolveDirectories a folder is expanded into the
        /// objects it holds, as the Files &amp; folders page does.
        /// </summary>
        public void AddObjectNamesToSelectedObjects(IEnumerable<string> objectNames, bool resolveDirectories)
        {
            // Without resolving, each folder stays a single Directory object, through the base
            // method.
            if (!resolveDirectories)
            {
                AddObjectNamesToSelectedObjects(objectNames);
                return;
            }
            foreach (string name in objectNames)
            {
                if (Directory.Exists(name))
                {
                    foreach (XmlFileSystemObject fileSystemObject in DirectoryHelper.ResolveDirectoryToXmlFileSystemObjects(new DirectoryInfo(name)))
                        UserSelectedFileSystemObjects.Add(fileSystemObject);
                }
                else
                {
                    // The base method adds the name only if it is an existing file, so names that
                    // exist as neither file nor folder are dropped.
                    AddObjectNamesToSelectedObjects(new[] { name });
                }
            }
        }
    }

    /// <summary>Copies the selected files and folders to a target, then erases the originals.</summary>
    public class SecureMoveTask : BaseTask
    {
        private static SecureMoveTask _instance;

        public static SecureMoveTask Instance
        {
            get { return _instance ?? (_instance = new SecureMoveTask()); }
        }

        public override string TargetForFileMove { get; set; }

        /// <summary>Each object is copied first; an object that was not copied is not erased.</summary>
        internal override void CollectWork(List<Engine.WorkItem> items)
        {
            foreach (XmlFileSystemObject source in PredefinedAndUserTargetObjects)
            {
                // Declared inside the loop so each source has its own flag, shared by its copy
                // step and its erase conditions.
                bool copied = false;
                // The trailing separator is trimmed so a folder keeps its name, e.g. source
                // "C:\Data\Docs\" with target "D:\Backup" gives "D:\Backup\Docs".
                string destination = Path.Combine(TargetForFileMove, Path.GetFileName(source.ObjectPath.TrimEnd(Path.DirectorySeparatorChar)));
                items.Add(new Engine.WorkItem(destination, source.Size, false, false, (method, simulate, blockWritten, stop) =>
                {
                    // A simulation copies nothing but still sets the flag, so the erase steps are
                    // simulated too.
                    if (!simulate) Copy(source, destination);
                    // If Copy throws, the flag stays false and the gated erase steps leave the
                    // source in place.
                    return copied = true;
                }));
                var erase = new List<Engine.WorkItem>();
                Engine.WorkItem.AddEraseSteps(source, erase);
                items.AddRange(erase.Select(step => step.OnlyIf(() => copied, Strings.NotCopied)));
            }
        }

        private static void Copy(XmlFileSystemObject source, string destination)
        {
            if (source.ObjectType == XmlFileSystemObjectType.File)
            {
                // With overwrite false, an existing destination file makes the copy throw instead
                // of replacing it.
                File.Copy(source.ObjectPath, destination, false);
                return;
            }
            var folder = new DirectoryInfo(source.ObjectPath);
            foreach (DirectoryInfo subFolder in folder.GetDirectories("*", SearchOption.AllDirectories))
                Directory.CreateDirectory(Path.Combine(destination, subFolder.FullName.Substring(folder.FullName.Length + 1)));
            // Creates the destination even when the folder has no subfolders.
            Directory.CreateDirectory(destination);
            foreach (FileInfo file in DirectoryHelper.GetFiles(folder))
                file.CopyTo(Path.Combine(destination, file.FullName.Substring(folder.FullName.Length + 1)), false);
        }
    }

    /// <summary>Erases report files from the Reports page; it is not queued.</summary>
    public class DeleteReportsTask : BaseTask
    {
        private static DeleteReportsTask _instance;

        public static DeleteReportsTask Instance
        {
            get { return _instance ?? (_instance = new DeleteReportsTask()); }
        }

        /// <summary>Erases the report's file with the default method; true when it is gone.</summary>
        public bool DeleteReportList(XmlReportLite report)
        {
            try
            {
                if (File.Exists(report.FileName))
                    new Engine.FileEraser(new TMethod(SettingsClass.StdMethod).Passes).Erase(report.FileName, false);
            }
            catch (IOException ex)
            {
                LogClass.LogException(ex);
            }
            catch (System.UnauthorizedAccessException ex)
            {
                LogClass.LogException(ex);
            }
            // Errors are only logged, so the answer comes from whether the file still exists; a
            // file that never existed also gives true.
            return !File.Exists(report.FileName);
        }
    }
}
