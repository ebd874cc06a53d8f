namespace QUALERIO.Function.Engine
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using QUALERIO.Function.Task;
    using QUALERIO.Function.Xml;

    /// <summary>
    /// One step of a run: erasing a file, removing an emptied folder, or a step a task adds of its
    /// own (e.g. copying before a secure move). Units measure its share of the run's work.
    /// </summary>
    internal class WorkItem
    {
        /// <summary>The step itself: gets the method, whether to simulate, the block callback and the stop check; false when stopped.</summary>
        internal delegate bool Step(TMethod method, bool simulate, Action<int, long> blockWritten, Func<bool> stopRequested);

        private readonly Step _step;
        private readonly bool _overwrites;

        internal WorkItem(string displayName, long size, bool overwrites, bool isSubObject, Step step)
        {
            DisplayName = displayName;
            Size = size;
            IsSubObject = isSubObject;
            _overwrites = overwrites;
            _step = step;
        }

        internal string DisplayName { get; private set; }

        internal long Size { get; private set; }

        /// <summary>A file found inside a selected folder.</summary>
        internal bool IsSubObject { get; private set; }

        internal long Units(int passCount)
        {
            return _overwrites ? Math.Max(Size, 1) * passCount : 1;
        }

        internal bool Execute(TMethod method, bool simulate, Action<int, long> blockWritten, Func<bool> stopRequested)
        {
            return _step(method, simulate, blockWritten, stopRequested);
        }

        /// <summary>This step, run only while the condition holds; else it fails with the message.</summary>
        internal WorkItem OnlyIf(Func<bool> condition, string message)
        {
            return new WorkItem(DisplayName, Size, _overwrites, IsSubObject, (method, simulate, blockWritten, stop) =>
            {
                if (!condition()) throw new InvalidOperationException(message);
                return _step(method, simulate, blockWritten, stop);
            });
        }

        /// <summary>The steps of a task, in order.</summary>
        internal static List<WorkItem> Collect(BaseTask task)
        {
            var items = new List<WorkItem>();
            task.CollectWork(items);
            return items;
        }

        /// <summary>The steps that erase one object: a file, or a folder with all it holds.</summary>
        internal static void AddEraseSteps(XmlFileSystemObject target, List<WorkItem> items)
        {
            switch (target.ObjectType)
            {
                case XmlFileSystemObjectType.File:
                    items.Add(EraseFile(new FileInfo(target.ObjectPath), false));
                    break;
                case XmlFileSystemObjectType.Directory:
                    var directory = new DirectoryInfo(target.ObjectPath);
                    if (directory.Exists)
                        items.AddRange(DirectoryHelper.GetFiles(directory).Select(file => EraseFile(file, true)));
                    items.Add(RemoveDirectory(directory));
                    break;
                default:
                    items.Add(new WorkItem(target.ObjectName, target.Size, true, false,
                        (method, simulate, blockWritten, stop) => { throw new NotSupportedException(string.Format(Strings.ObjectCannotBeDeleted, target.ObjectName)); }));
                    break;
            }
        }

        /// <summary>Overwrites a stretch of a disk's bytes with each pass, as disk erase does.</summary>
        internal static WorkItem OverwriteRegion(string displayName, string device, long offset, long length)
        {
            return new WorkItem(displayName, length, true, false, (method, simulate, blockWritten, stop) =>
            {
                var eraser = new FileEraser(method.Passes) { BlockWritten = blockWritten, StopRequested = stop };
                if (simulate) return eraser.Count(length);
                using (Stream disk = Stubs.Devices.DeviceLayer.OpenDisk(device))
                    return eraser.OverwriteWithAllPasses(disk, offset, length);
            });
        }

        /// <summary>
        /// Fills the free space of a file system with a wipe file written with each pass, then removes
        /// it; the files already there are not touched.
        /// </summary>
        internal static WorkItem WipeFreeSpace(string displayName, string folder, long freeSpace)
        {
            return new WorkItem(displayName, freeSpace, true, false, (method, simulate, blockWritten, stop) =>
            {
                var eraser = new FileEraser(method.Passes) { BlockWritten = blockWritten, StopRequested = stop };
                if (simulate) return eraser.Count(freeSpace);
                var wipeFile = new FileInfo(Path.Combine(folder, "~wipe_" + Path.GetRandomFileName()));
                try
                {
                    using (var stream = new FileStream(wipeFile.FullName, FileMode.CreateNew, FileAccess.Write, FileShare.None, 64 * 1024, FileOptions.WriteThrough))
                        return eraser.OverwriteWithAllPasses(stream, 0, freeSpace);
                }
                finally
                {
                    wipeFile.Refresh();
                    if (wipeFile.Exists) FileEraser.RemoveWithRandomName(wipeFile);
                }
            });
        }

        /// <summary>A step the device can't do: it is reported as not available, not faked.</summary>
        internal static WorkItem NotAvailable(string displayName)
        {
            return new WorkItem(displayName, 0, false, false, (method, simulate, blockWritten, stop) =>
            {
                throw new NotSupportedException(Strings.NotAvailableOnThisDevice);
            });
        }

        internal static WorkItem EraseFile(FileInfo file, bool isSubObject)
        {
            long size = file.Exists ? file.Length : 0;
            return new WorkItem(file.FullName, size, true, isSubObject, (method, simulate, blockWritten, stop) =>
            {
                if (!file.Exists) throw new FileNotFoundException(string.Format(Strings.ObjectNotFound, file.FullName), file.FullName);
                return new FileEraser(method.Passes) { BlockWritten = blockWritten, StopRequested = stop }.Erase(file.FullName, simulate);
            });
        }

        /// <summary>Removes a folder whose files were erased, its subfolders first, each under a random name.</summary>
        private static WorkItem RemoveDirectory(DirectoryInfo directory)
        {
            return new WorkItem(directory.FullName, 0, false, false, (method, simulate, blockWritten, stop) =>
            {
                if (!directory.Exists) throw new DirectoryNotFoundException(string.Format(Strings.ObjectNotFound, directory.FullName));
                if (simulate) return true;
                RemoveTree(directory, method);
                return true;
            });
        }

        private static void RemoveTree(DirectoryInfo directory, TMethod method)
        {
            foreach (DirectoryInfo subDirectory in directory.GetDirectories())
            {
                if ((subDirectory.Attributes & FileAttributes.ReparsePoint) != 0) subDirectory.Delete();
                else RemoveTree(subDirectory, method);
            }
            // Files that appeared after the run was planned are erased here.
            foreach (FileInfo file in directory.GetFiles())
                new FileEraser(method.Passes).Erase(file.FullName, false);
            FileEraser.RemoveWithRandomName(directory);
        }
    }
}
