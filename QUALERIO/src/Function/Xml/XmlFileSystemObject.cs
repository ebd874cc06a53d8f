namespace QUALERIO.Function.Xml
{
    using System;
    using System.IO;
    using System.Xml.Serialization;

    /// <summary>Kinds of objects the engine erases.</summary>
    public enum XmlFileSystemObjectType
    {
        File,
        Directory,
        Disk,
        Partition,
        FreeSpace
    }

    /// <summary>How a disk is attached to the computer.</summary>
    public enum XmlBusType
    {
        Unknown,
        ATA,
        SATA,
        SCSI,
        USB,
        FireWire,
        SSD,
        VirtualDrives
    }

    /// <summary>Kind of medium. SolidState is the engine's name for SSD; both stand for the same medium.</summary>
    public enum XmlDiskType
    {
        Unknown,
        Fixed,
        HardDisk,
        SSD,
        Floppy,
        Removable,
        SolidState = SSD
    }

    /// <summary>
    /// One object to erase: a file, a folder, a disk, a partition or the free space of a partition.
    /// For a partition, ObjectPath holds the device path of its disk, so the drive grid can hang it
    /// under that disk. Serialized as it is into delete lists.
    /// </summary>
    [Serializable]
    public class XmlFileSystemObject
    {
        public XmlFileSystemObjectType ObjectType { get; set; }

        public string ObjectPath { get; set; }

        /// <summary>Display name; files and folders fall back to their path.</summary>
        public string ObjectName
        {
            get { return string.IsNullOrEmpty(_objectName) ? ObjectPath : _objectName; }
            set { _objectName = value; }
        }
        private string _objectName;

        public long Size { get; set; }

        public string FileSystem { get; set; }

        public int DiskId { get; set; }

        /// <summary>Spanned partitions share one RegionId across disks; 0 = not spanned.</summary>
        public int RegionId { get; set; }

        /// <summary>Number of a partition on its disk (1 based), 0 for a whole disk.</summary>
        public int PartitionNumber { get; set; }

        /// <summary>Where a partition starts on its disk, in bytes.</summary>
        public long Offset { get; set; }

        /// <summary>Where a partition is mounted, empty when it is not.</summary>
        public string MountPoint { get; set; }

        public XmlDiskType DiskType { get; set; }

        public XmlBusType BusType { get; set; }

        public bool IsSystemDrive { get; set; }

        public bool IsActiv { get; set; }

        public bool IsPageFileDrive { get; set; }

        public bool IsUneraseable { get; set; }

        public bool IsOnlyDestructableOffline { get; set; }

        [XmlIgnore]
        public bool ObjectIsDisabled { get; set; }

        [XmlIgnore]
        public string CommentText { get; set; }

        /// <summary>Result of a safety check: CheckResult false means the object must not be erased.</summary>
        public class SecureDeletionCheckResult
        {
            public SecureDeletionCheckResult(bool checkResult, string message)
            {
                CheckResult = checkResult;
                Message = message;
            }

            public bool CheckResult { get; private set; }

            public string Message { get; private set; }

            internal static readonly SecureDeletionCheckResult Ok = new SecureDeletionCheckResult(true, string.Empty);
        }

        /// <summary>
        /// Refuses what would break the running system when erased: the system's own folders, the
        /// program's folder and any folder above them. Disks and partitions are judged by the drive
        /// list, not here.
        /// </summary>
        public SecureDeletionCheckResult CanBeSafelyDeleted()
        {
            if (ObjectType != XmlFileSystemObjectType.File && ObjectType != XmlFileSystemObjectType.Directory)
                return SecureDeletionCheckResult.Ok;
            if (string.IsNullOrEmpty(ObjectPath))
                return new SecureDeletionCheckResult(false, string.Format(Strings.ObjectCannotBeDeleted, ObjectPath));

            string path = Path.GetFullPath(ObjectPath).TrimEnd(Path.DirectorySeparatorChar);
            foreach (string protectedFolder in DirectoryHelper.ProtectedFolders)
            {
                // A protected folder, what it holds and any folder holding it are refused.
                if (IsRelated(path, protectedFolder))
                    return new SecureDeletionCheckResult(false, string.Format(Strings.ObjectCannotBeDeleted, ObjectPath));
            }
            return SecureDeletionCheckResult.Ok;
        }

        /// <summary>True when path is the folder, lies in it or holds it.</summary>
        private static bool IsRelated(string path, string folder)
        {
            if (string.IsNullOrEmpty(folder)) return false;
            folder = folder.TrimEnd(Path.DirectorySeparatorChar);
            if (path.Length == 0 || folder.Length == 0) return true;
            return string.Equals(folder, path, StringComparison.OrdinalIgnoreCase) ||
                   folder.StartsWith(path + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase) ||
                   path.StartsWith(folder + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Objects are equal when they name the same thing, so a selection made before a refresh
        /// still finds the refreshed objects.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as XmlFileSystemObject;
            if (other == null) return false;
            return other.ObjectType == ObjectType && other.DiskId == DiskId && other.PartitionNumber == PartitionNumber &&
                   other.Offset == Offset && string.Equals(other.ObjectPath, ObjectPath, StringComparison.Ordinal);
        }

        public override int GetHashCode()
        {
            return (int)ObjectType ^ DiskId ^ (PartitionNumber << 8) ^ Offset.GetHashCode() ^ (ObjectPath ?? string.Empty).GetHashCode();
        }

        public override string ToString()
        {
            return ObjectName;
        }
    }
}
