/*
 * Finds the files and folders that Windows and some programs leave behind, grouped into areas.
 * Each area subclass names its folders as a base, a relative path and a pattern. The shared
 * AreaTask base drops folders whose base is empty, treats an area as enabled when any folder is
 * left, and scans the folders that exist for matching entries and their sizes.
 * DeleteWindowsAndAppFilesTask gathers eight area singletons as its children and is enabled when
 * any child is. Every singleton is created on the first read of its Instance.
 */
namespace QUALERIO.Function.Task
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using QUALERIO.Function.Xml;

    /// <summary>The eight Windows and application areas, as ChildTasks of one task.</summary>
    public class DeleteWindowsAndAppFilesTask : BaseTask
    {
        private static DeleteWindowsAndAppFilesTask _instance;

        public static DeleteWindowsAndAppFilesTask Instance
        {
            get
            {
                // Children are added only when the instance is created, so each of the eight
                // appears once; they are the same objects each area's own Instance returns.
                if (_instance == null)
                {
                    _instance = new DeleteWindowsAndAppFilesTask();
                    _instance.ChildTasks.AddRange(new BaseTask[]
                    {
                        DeleteLastOpenedFilesTask.Instance, DeletePicturePreviewCacheTask.Instance,
                        DeleteTempWindowsFilesTask.Instance, DeleteRecyclerTask.Instance,
                        DeleteAdobeFlashTask.Instance, DeleteDumpsTask.Instance,
                        DeleteCheckDiskFilesTask.Instance, DeleteFTPAccountsTask.Instance
                    });
                }
                return _instance;
            }
        }

        public override bool Enabled
        {
            // With no child enabled, for example when every child's bases are empty, the whole
            // group reports itself as not available.
            get { return ChildTasks.Any(task => task.Enabled); }
        }

        public override string ReasonForNotAvailible
        {
            // The reason is empty while enabled, so it only carries text when there is something
            // to explain.
            get { return Enabled ? string.Empty : Strings.AreaDoesNotExist; }
        }
    }

    /// <summary>
    /// An area where Windows or a program leaves traces: the entries of some folders that match a
    /// pattern. A folder's base comes from a special folder or an environment variable; where the
    /// running system has no such base, that folder is left out, and an area with no folder left
    /// is not available.
    /// </summary>
    public abstract class AreaTask : BaseTask
    {
        /// <summary>Where an area looks: the entries of Base\RelativePath matching Pattern.</summary>
        internal class Location
        {
            internal Location(string baseFolder, string relativePath, string pattern)
            {
                Base = baseFolder;
                RelativePath = relativePath;
                Pattern = pattern;
            }

            internal string Base { get; private set; }
            internal string RelativePath { get; private set; }
            internal string Pattern { get; private set; }

            internal string Folder
            {
                // Path.Combine with an empty RelativePath yields Base itself. For example,
                // WindowsFolder with "" gives the Windows folder, and AppData with
                // "Microsoft\Windows\Recent" gives the Recent folder under Roaming.
                get { return Path.Combine(Base, RelativePath.Replace('\\', Path.DirectorySeparatorChar)); }
            }
        }

        internal static string AppData
        {
            // GetFolderPath returns an empty string when the folder does not exist on this system;
            // Locations relies on that emptiness to drop a location.
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData); }
        }

        internal static string LocalAppData
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData); }
        }

        internal static string WindowsFolder
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.Windows); }
        }

        /// <summary>The system drive's root, e.g. "C:\"; empty where there is no such drive.</summary>
        internal static string SystemDrive
        {
            get
            {
                // An unset variable gives null, and IsNullOrEmpty covers that case.
                string drive = Environment.GetEnvironmentVariable("SystemDrive");
                // "C:" and "C:\" both become "C:\" because trailing separators are trimmed before
                // one is appended. With no variable the result is empty, and every SystemDrive
                // location is dropped.
                return string.IsNullOrEmpty(drive) ? string.Empty : drive.TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>Every folder of the area, whether the running system has its base or not.</summary>
        internal abstract IEnumerable<Location> AllLocations { get; }

        /// <summary>The folders whose base the running system has.</summary>
        internal IEnumerable<Location> Locations
        {
            // The filter runs lazily on each enumeration, so base folders and environment
            // variables are read again each time.
            get { return AllLocations.Where(location => !string.IsNullOrEmpty(location.Base)); }
        }

        public override bool Enabled
        {
            // This checks only that a base is known, not that the folder exists or holds anything;
            // an existing but empty area is caught by CanBeSecurelyDeleted instead.
            get { return Locations.Any(); }
        }

        public override string ReasonForNotAvailible
        {
            get { return Enabled ? string.Empty : Strings.AreaDoesNotExist; }
        }

        /// <summary>An area with nothing in it can't be queued; the page says so.</summary>
        public override XmlFileSystemObject.SecureDeletionCheckResult CanBeSecurelyDeleted
        {
            get
            {
                // Each read rescans the disk through PredefinedTargetObjects, so the answer
                // follows the current contents.
                return PredefinedTargetObjects.Any()
                    ? XmlFileSystemObject.SecureDeletionCheckResult.Ok
                    : new XmlFileSystemObject.SecureDeletionCheckResult(false, string.Format(Strings.AreaIsEmpty, Name));
            }
        }

        internal override IEnumerable<XmlFileSystemObject> PredefinedTargetObjects
        {
            get
            {
                // Results go into a list, so the disk is scanned once per read rather than once
                // per enumeration.
                var found = new List<XmlFileSystemObject>();
                foreach (Location location in Locations)
                {
                    var folder = new DirectoryInfo(location.Folder);
                    // A missing folder is skipped without error; the area then simply contributes
                    // nothing from it.
                    if (!folder.Exists) continue;
                    try
                    {
                        // The pattern is matched against the direct entries of the folder, both
                        // files and subfolders.
                        foreach (FileSystemInfo entry in folder.GetFileSystemInfos(location.Pattern))
                        {
                            var directory = entry as DirectoryInfo;
                            // A matched folder becomes one Directory object whose size sums what
                            // DirectoryHelper.GetFiles returns for it. A file uses its own length.
                            found.Add(directory != null
                                ? new XmlFileSystemObject { ObjectType = XmlFileSystemObjectType.Directory, ObjectPath = entry.FullName, Size = DirectoryHelper.GetFiles(directory).Sum(f => f.Length) }
                                : new XmlFileSystemObject { ObjectType = XmlFileSystemObjectType.File, ObjectPath = entry.FullName, Size = ((FileInfo)entry).Length });
                        }
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        LogClass.LogException(ex);
                    }
                }
                return found;
            }
        }
    }

    /// <summary>The list of recently opened files.</summary>
    public class DeleteLastOpenedFilesTask : AreaTask
    {
        private static DeleteLastOpenedFilesTask _instance;

        public static DeleteLastOpenedFilesTask Instance
        {
            // Same lazy singleton as the group, written with the null-coalescing operator.
            get { return _instance ?? (_instance = new DeleteLastOpenedFilesTask()); }
        }

        internal override IEnumerable<Location> AllLocations
        {
            // Being an iterator, each enumeration builds a new Location and reads AppData again.
            get { yield return new Location(AppData, @"Microsoft\Windows\Recent", "*"); }
        }
    }

    /// <summary>The thumbnails Explorer caches of pictures.</summary>
    public class DeletePicturePreviewCacheTask : AreaTask
    {
        private static DeletePicturePreviewCacheTask _instance;

        public static DeletePicturePreviewCacheTask Instance
        {
            get { return _instance ?? (_instance = new DeletePicturePreviewCacheTask()); }
        }

        internal override IEnumerable<Location> AllLocations
        {
            get { yield return new Location(LocalAppData, @"Microsoft\Windows\Explorer", "thumbcache_*.db"); }
        }
    }

    /// <summary>The temporary files of the user and of Windows.</summary>
    public class DeleteTempWindowsFilesTask : AreaTask
    {
        private static DeleteTempWindowsFilesTask _instance;

        public static DeleteTempWindowsFilesTask Instance
        {
            get { return _instance ?? (_instance = new DeleteTempWindowsFilesTask()); }
        }

        internal override IEnumerable<Location> AllLocations
        {
            get
            {
                // Two independent locations; if either base exists, the area stays enabled.
                yield return new Location(LocalAppData, "Temp", "*");
                yield return new Location(WindowsFolder, "Temp", "*");
            }
        }
    }

    /// <summary>The recycle bin of the system drive.</summary>
    public class DeleteRecyclerTask : AreaTask
    {
        private static DeleteRecyclerTask _instance;

        public static DeleteRecyclerTask Instance
        {
            get { return _instance ?? (_instance = new DeleteRecyclerTask()); }
        }

        internal override IEnumerable<Location> AllLocations
        {
            // With SystemDrive "C:\" this looks at every entry of "C:\$Recycle.Bin".
            get { yield return new Location(SystemDrive, "$Recycle.Bin", "*"); }
        }
    }

    /// <summary>The cookies of the Flash browser plug-in ("local shared objects").</summary>
    public class DeleteAdobeFlashTask : AreaTask
    {
        private static DeleteAdobeFlashTask _instance;

        public static DeleteAdobeFlashTask Instance
        {
            get { return _instance ?? (_instance = new DeleteAdobeFlashTask()); }
        }

        internal override IEnumerable<Location> AllLocations
        {
            get
            {
                // Both Flash folders sit under roaming AppData; either one existing is enough to
                // find entries.
                yield return new Location(AppData, @"Macromedia\Flash Player\#SharedObjects", "*");
                yield return new Location(AppData, @"Macromedia\Flash Player\macromedia.com\support\flashplayer\sys", "*");
            }
        }
    }

    /// <summary>The memory dumps written when a program or Windows crashed.</summary>
    public class DeleteDumpsTask : AreaTask
    {
        private static DeleteDumpsTask _instance;

        public static DeleteDumpsTask Instance
        {
            get { return _instance ?? (_instance = new DeleteDumpsTask()); }
        }

        internal override IEnumerable<Location> AllLocations
        {
            get
            {
                // Only files ending in .dmp are taken from the two dump folders.
                yield return new Location(LocalAppData, "CrashDumps", "*.dmp");
                yield return new Location(WindowsFolder, "Minidump", "*.dmp");
                // An empty relative path means the Windows folder itself, and the pattern is a
                // single exact name, so at most one file matches.
                yield return new Location(WindowsFolder, string.Empty, "MEMORY.DMP");
            }
        }
    }

    /// <summary>The file fragments the disk check saves in FOUND.nnn folders of the system drive.</summary>
    public class DeleteCheckDiskFilesTask : AreaTask
    {
        private static DeleteCheckDiskFilesTask _instance;

        public static DeleteCheckDiskFilesTask Instance
        {
            get { return _instance ?? (_instance = new DeleteCheckDiskFilesTask()); }
        }

        internal override IEnumerable<Location> AllLocations
        {
            // Each "?" matches exactly one character, so names like FOUND.000 are found in the
            // drive root. Each match is a folder, sized by its files.
            get { yield return new Location(SystemDrive, string.Empty, "FOUND.???"); }
        }
    }

    /// <summary>The server accounts FileZilla stores; FileZilla must be closed first.</summary>
    public class DeleteFTPAccountsTask : AreaTask
    {
        private static DeleteFTPAccountsTask _instance;

        public static DeleteFTPAccountsTask Instance
        {
            get { return _instance ?? (_instance = new DeleteFTPAccountsTask()); }
        }

        public override string ProgramName
        {
            get { return "FileZilla"; }
        }

        public override IList<string> ProcessNames
        {
            // A new one-element array is returned on each read.
            get { return new[] { "filezilla" }; }
        }

        internal override IEnumerable<Location> AllLocations
        {
            get
            {
                // Two exact file names in the same folder; if only one exists, only that one is
                // listed.
                yield return new Location(AppData, "FileZilla", "sitemanager.xml");
                yield return new Location(AppData, "FileZilla", "recentservers.xml");
            }
        }
    }
}
