/*
 * Defines three singleton tasks that work on whole devices: erasing selected disks or partitions,
 * wiping the free space of partitions, and a total erase of every disk. Each task turns its
 * targets into engine WorkItems in CollectWork. The disk and total erase tasks overwrite a region
 * given by offset and length. The free space task adds a wipe item per partition, plus items
 * marking the parts the device layer cannot reach. Names handed over by the file manager are
 * matched against the drive list by AddDrivesByName, which the first two tasks share. The total
 * erase fills a text report while its disk items run and writes it in a last item.
 */
namespace QUALERIO.Function.Task
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using QUALERIO.Function.Engine;
    using QUALERIO.Function.Xml;

    /// <summary>Erases whole disks or partitions the user selected on the drive grid.</summary>
    public class DiskEraseTask : BaseTask
    {
        /// <summary>
        /// Created on first use; the base constructor then registers this one object in AllTasks.
        /// </summary>
        private static DiskEraseTask _instance;

        public static DiskEraseTask Instance
        {
            get { return _instance ?? (_instance = new DiskEraseTask()); }
        }

        public override bool Enabled
        {
            // Enabled when the engine reports any disk at all.
            get { return NativeMethods.EAL.Instance.Disks.Count > 0; }
        }

        public override string ReasonForNotAvailible
        {
            get { return Enabled ? string.Empty : Strings.NoDiskFound; }
        }

        /// <summary>A solid-state disk can only be erased as a whole: its cells are not where its partitions appear to be.</summary>
        public override XmlFileSystemObject.SecureDeletionCheckResult CanBeSecurelyDeleted
        {
            get
            {
                // Only a partition on an SSD triggers the warning. A whole SSD, or a partition on
                // another disk type, passes as Ok.
                return UserSelectedFileSystemObjects.Any(o => o.ObjectType == XmlFileSystemObjectType.Partition && o.DiskType == XmlDiskType.SSD)
                    ? new XmlFileSystemObject.SecureDeletionCheckResult(false, QUALERIO.Strings.SSDPartitionsCannotBeDeletedWarning)
                    : XmlFileSystemObject.SecureDeletionCheckResult.Ok;
            }
        }

        /// <summary>A hand-over names drives by their mount point or name.</summary>
        public override void AddObjectNamesToSelectedObjects(IEnumerable<string> objectNames)
        {
            AddDrivesByName(this, objectNames, false);
        }

        internal static void AddDrivesByName(BaseTask task, IEnumerable<string> objectNames, bool partitionsOnly)
        {
            // The drive list is read once for all names. When partitionsOnly is set, the filter
            // below again keeps only partitions.
            List<XmlFileSystemObject> drives = NativeMethods.GetDrivesAndRegions(partitionsOnly, true, false, false).ToList();
            foreach (string name in objectNames)
            {
                // A name matches a drive's name, ignoring case, or its mount point, compared
                // exactly after the name is made absolute and a trailing separator is trimmed, so
                // a mount point given with or without its final separator matches.
                XmlFileSystemObject drive = drives.FirstOrDefault(d => (!partitionsOnly || d.ObjectType == XmlFileSystemObjectType.Partition) &&
                    (string.Equals(d.ObjectName, name, StringComparison.OrdinalIgnoreCase) || string.Equals(d.MountPoint, Path.GetFullPath(name).TrimEnd(Path.DirectorySeparatorChar), StringComparison.Ordinal)));
                // Names that match no drive are skipped. A name given twice adds the drive twice.
                if (drive != null) task.UserSelectedFileSystemObjects.Add(drive);
            }
        }

        internal override void CollectWork(List<WorkItem> items)
        {
            foreach (XmlFileSystemObject target in PredefinedAndUserTargetObjects)
            {
                // A disk is overwritten from its start; a partition from its own offset on the
                // disk, for its size.
                long offset = target.ObjectType == XmlFileSystemObjectType.Disk ? 0 : target.Offset;
                items.Add(WorkItem.OverwriteRegion(target.ObjectName, target.ObjectPath, offset, target.Size));
            }
        }
    }

    /// <summary>Overwrites the free space of the selected partitions without touching their files.</summary>
    public class FreeSpaceWipingTask : BaseTask
    {
        private static FreeSpaceWipingTask _instance;
        /// <summary>
        /// Filled from the settings once, when the class is first initialised; a run reads this
        /// object, not the settings.
        /// </summary>
        private static readonly FreeSpaceWipingParameter _parameter = new FreeSpaceWipingParameter
        {
            EraseFreeSpace = SettingsClass.EraseFreeSpace,
            EraseClusterTips = SettingsClass.EraseClusterTips,
            EraseMFTRecords = SettingsClass.EraseMFTRecords
        };

        public static FreeSpaceWipingTask Instance
        {
            get { return _instance ?? (_instance = new FreeSpaceWipingTask()); }
        }

        /// <summary>What a run wipes; the Options page keeps it in step with the settings.</summary>
        public static FreeSpaceWipingParameter Parameter
        {
            get { return _parameter; }
        }

        public class FreeSpaceWipingParameter
        {
            /// <summary>The unused clusters of the partition.</summary>
            public bool EraseFreeSpace { get; set; }

            /// <summary>The unused ends of the last clusters of the files.</summary>
            public bool EraseClusterTips { get; set; }

            /// <summary>The file system's records of deleted files.</summary>
            public bool EraseMFTRecords { get; set; }
        }

        public override bool Enabled
        {
            get { return NativeMethods.EAL.Instance.Disks.Count > 0; }
        }

        public override string ReasonForNotAvailible
        {
            get { return Enabled ? string.Empty : Strings.NoDiskFound; }
        }

        /// <summary>A hand-over names partitions by their mount point or name.</summary>
        public override void AddObjectNamesToSelectedObjects(IEnumerable<string> objectNames)
        {
            DiskEraseTask.AddDrivesByName(this, objectNames, true);
        }

        /// <summary>A partition's length less what the files of its file system use.</summary>
        internal static long FreeSpace(XmlFileSystemObject partition)
        {
            // A partition with no mount point, or with a mount point that is missing, counts as
            // having no free space.
            if (string.IsNullOrEmpty(partition.MountPoint) || !Directory.Exists(partition.MountPoint)) return 0;
            // Sums the lengths of all files found under the mount point; for example, a 100 GB
            // partition holding 30 GB of files gives 70 GB.
            long used = DirectoryHelper.GetFiles(new DirectoryInfo(partition.MountPoint)).Sum(file => file.Length);
            // Clamped to zero when the files add up to more than the partition's size.
            return Math.Max(0, partition.Size - used);
        }

        internal override void CollectWork(List<WorkItem> items)
        {
            foreach (XmlFileSystemObject partition in PredefinedAndUserTargetObjects)
            {
                // Each partition yields up to three items, one for each chosen part, in this
                // order.
                if (Parameter.EraseFreeSpace)
                    items.Add(WorkItem.WipeFreeSpace(string.Format(Strings.FreeSpaceOf, partition.ObjectName), partition.MountPoint, FreeSpace(partition)));
                // The device layer has no cluster map and no file records to reach.
                if (Parameter.EraseClusterTips)
                    items.Add(WorkItem.NotAvailable(string.Format(Strings.ClusterTipsOf, partition.ObjectName)));
                if (Parameter.EraseMFTRecords)
                    items.Add(WorkItem.NotAvailable(string.Format(Strings.MftRecordsOf, partition.ObjectName)));
            }
        }
    }

    /// <summary>Erases every internal disk, and the external ones when asked, and writes a text report.</summary>
    public class TotalEraseTask : BaseTask
    {
        private static TotalEraseTask _instance;

        public static TotalEraseTask Instance
        {
            get { return _instance ?? (_instance = new TotalEraseTask()); }
        }

        public bool AlsoDeleteExternalDrives { get; set; }

        /// <summary>Empty means the default report name in the reports folder.</summary>
        public override string TargetPathForTotalEraseReport { get; set; }

        public override bool Enabled
        {
            // Needs at least one internal disk: external disks alone never enable the task,
            // whatever AlsoDeleteExternalDrives says.
            get { return Disks(false).Any(); }
        }

        public override string ReasonForNotAvailible
        {
            get { return Enabled ? string.Empty : Strings.NoDiskFound; }
        }

        /// <summary>The disks a total erase takes: internal ones, and with external the USB and FireWire ones too.</summary>
        private static IEnumerable<XmlFileSystemObject> Disks(bool withExternal)
        {
            // Virtual drives are never taken; USB and FireWire disks are taken only when external
            // drives are wanted.
            return NativeMethods.GetDrivesAndRegions(false, true, false, false).Where(o =>
                o.ObjectType == XmlFileSystemObjectType.Disk && o.BusType != XmlBusType.VirtualDrives &&
                (withExternal || (o.BusType != XmlBusType.USB && o.BusType != XmlBusType.FireWire)));
        }

        internal override IEnumerable<XmlFileSystemObject> PredefinedTargetObjects
        {
            // Read again on each access, so the disks follow AlsoDeleteExternalDrives as it is
            // when work is collected.
            get { return Disks(AlsoDeleteExternalDrives).ToList(); }
        }

        internal string ReportPath
        {
            get
            {
                // The default name puts the current time, in the file name format, into the
                // localised report name, with .txt, in the reports folder.
                if (!string.IsNullOrEmpty(TargetPathForTotalEraseReport)) return TargetPathForTotalEraseReport;
                string name = string.Format(QUALERIO.Strings.TotalEraseReportWithDate, DateTime.Now.ToString(QUALERIO.Strings.DateFormatForFileName, CultureInfo.CurrentCulture));
                return Path.Combine(SettingsClass.ReportsFolder, name + ".txt");
            }
        }

        internal override void CollectWork(List<WorkItem> items)
        {
            // One builder is shared by every disk item and the final report item, so the lines
            // appear in the order the items run.
            var report = new StringBuilder();
            report.AppendLine(Constants.ProductName + " " + Constants.AssemblyFileVersion + " - " + Name);
            report.AppendLine(DateTime.Now.ToString(CultureInfo.CurrentCulture));
            foreach (XmlFileSystemObject disk in PredefinedAndUserTargetObjects)
            {
                WorkItem erase = WorkItem.OverwriteRegion(disk.ObjectName, disk.ObjectPath, 0, disk.Size);
                // The wrapper runs the overwrite and records a line for the disk even when the
                // erase throws. In that case done stays false, so the line says the disk ended
                // with errors.
                items.Add(new WorkItem(disk.ObjectName, disk.Size, true, false, (method, simulate, blockWritten, stop) =>
                {
                    bool done = false;
                    try
                    {
                        return done = erase.Execute(method, simulate, blockWritten, stop);
                    }
                    finally
                    {
                        // One tab-separated line per disk: name, bus, readable size, method and
                        // outcome.
                        report.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}\t{1}\t{2}\t{3}\t{4}", disk.ObjectName, disk.BusType,
                            Helper.Helper.GetReadableFileSize(disk.Size), method.Name, done ? QUALERIO.Strings.Successful : QUALERIO.Strings.EndsWithErrors));
                    }
                }));
            }
            // The path is fixed when work is collected, so the time in a default name is the
            // collection time, not the time of writing.
            string path = ReportPath;
            // Added last and with size 0, so it runs after the disk items and writes their lines;
            // the second time stamp marks the end of the run.
            items.Add(new WorkItem(string.Format(Strings.TotalEraseReportOf, path), 0, false, false, (method, simulate, blockWritten, stop) =>
            {
                report.AppendLine(DateTime.Now.ToString(CultureInfo.CurrentCulture));
                // The report's folder is created first; File.WriteAllText replaces any file
                // already at the path.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, report.ToString());
                return true;
            }));
        }
    }
}
