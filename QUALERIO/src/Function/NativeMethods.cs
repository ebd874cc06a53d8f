namespace QUALERIO.Function
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using QUALERIO.Function.Xml;
    using Stubs.Devices;
    using Stubs.Licence;
    using Stubs.Update;

    /// <summary>
    /// The engine's services to the windows: erase methods, drives, the licence, updates, About and
    /// the hand-over from the file manager (EAL).
    /// </summary>
    public static class NativeMethods
    {
        /// <summary>The erase methods, in the order of the method slider.</summary>
        public enum ESafeEraseMethode
        {
            DoDNASOneRound,
            Ulffberg2Round,
            C2Soft,
            Gutmann,
            DoD,
            Schneier
        }

        /// <summary>Asks the licence service; showRegistration also offers the registration.</summary>
        public static RegistrationInfo CheckForRegistration(bool showRegistration, bool silent)
        {
            LicenceAnswer answer = LicenceService.Query(showRegistration && !silent);
            return new RegistrationInfo { pbIsRegistered = answer.IsRegistered, pbIsTrial = answer.IsTrial, pnTrialDaysLeft = answer.TrialDaysLeft };
        }

        /// <summary>
        /// Asks the update server for the newest version and compares it with this one. The check
        /// at start (DoWork) speaks only of a newer version; asked by the user, it always answers.
        /// False when the update server can't be reached.
        /// </summary>
        public static bool CheckForUpdates(int flags)
        {
            Version newest = UpdateServer.NewestVersion(SettingsClass.UpdateServerFile);
            if (newest == null)
                return false;
            bool newer = newest > Constants.AssemblyVersion;
            if (newer || (flags & (int)CheckForUpdatesType.DoWork) == 0)
            {
                string answer = newer
                    ? string.Format(Strings.UpdateNewerVersion, newest, Constants.ProductName, Constants.AssemblyVersion)
                    : string.Format(Strings.UpdateNoNewerVersion, Constants.ProductName, Constants.AssemblyVersion);
                MessageBox.Show(answer, AdditionalResources.LiveUpdateWindowCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return true;
        }

        /// <summary>Shows the About box; false when it can't be shown.</summary>
        public static bool ShowAbout()
        {
            try
            {
                using (var about = new AboutBox())
                    about.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                LogClass.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// The disks and, with the disk's device path as their ObjectPath, their partitions; new
        /// objects on every call. For free-space wiping a partition without a file system can't be
        /// chosen; the hide switches make disks or partitions unselectable.
        /// </summary>
        public static IEnumerable<XmlFileSystemObject> GetDrivesAndRegions(bool forFreeSpaceWiping, bool hideUnpartitionedAreas, bool hideSelectionOfHardDisks, bool hideSelectionOfRegions)
        {
            var objects = new List<XmlFileSystemObject>();
            List<DiskEntry> disks = EAL.Instance.Disks;
            for (int i = 0; i < disks.Count; i++)
            {
                DiskEntry disk = disks[i];
                XmlDiskType diskType;
                XmlBusType busType;
                if (!Enum.TryParse(disk.DiskType, true, out diskType)) diskType = XmlDiskType.HardDisk;
                if (!Enum.TryParse(disk.BusType, true, out busType)) busType = XmlBusType.Unknown;
                long diskSize = new System.IO.FileInfo(disk.Image).Length;
                objects.Add(new XmlFileSystemObject
                {
                    ObjectType = XmlFileSystemObjectType.Disk, ObjectPath = disk.Image, ObjectName = disk.Name ?? System.IO.Path.GetFileName(disk.Image),
                    Size = diskSize, DiskId = i + 1, DiskType = diskType, BusType = busType, FileSystem = string.Empty,
                    ObjectIsDisabled = hideSelectionOfHardDisks
                });

                long end = 0;
                int number = 0;
                // Partitions on solid-state disks cannot be erased one by one: the whole disk instead.
                string ssdComment = !forFreeSpaceWiping && diskType == XmlDiskType.SSD ? QUALERIO.Strings.SSDPartitionsCannotBeDeletedWarning : null;
                foreach (PartitionEntry partition in disk.Partitions.OrderBy(p => p.Offset))
                {
                    if (!hideUnpartitionedAreas && partition.Offset > end)
                        objects.Add(UnpartitionedArea(disk.Image, i + 1, diskType, busType, end, partition.Offset - end, hideSelectionOfRegions, ssdComment));
                    end = Math.Max(end, partition.Offset + partition.Length);
                    bool hasFileSystem = !string.IsNullOrEmpty(partition.FileSystem) && !string.IsNullOrEmpty(partition.Folder);
                    number++;
                    objects.Add(new XmlFileSystemObject
                    {
                        ObjectType = XmlFileSystemObjectType.Partition, ObjectPath = disk.Image,
                        ObjectName = string.IsNullOrEmpty(partition.Label) ? string.Format(CultureInfo.CurrentCulture, Strings.PartitionName, number) : partition.Label,
                        PartitionNumber = number,
                        Offset = partition.Offset, Size = partition.Length, FileSystem = partition.FileSystem ?? string.Empty, MountPoint = partition.Folder,
                        DiskId = i + 1, DiskType = diskType, BusType = busType, RegionId = partition.Region,
                        IsSystemDrive = partition.System, IsActiv = partition.Boot, IsPageFileDrive = partition.PageFile,
                        IsUneraseable = partition.Uneraseable, IsOnlyDestructableOffline = partition.System || partition.PageFile,
                        ObjectIsDisabled = hideSelectionOfRegions || ssdComment != null || (forFreeSpaceWiping && !hasFileSystem),
                        CommentText = forFreeSpaceWiping && !hasFileSystem ? Strings.NoFileSystem : ssdComment
                    });
                }
                if (!hideUnpartitionedAreas && diskSize > end)
                    objects.Add(UnpartitionedArea(disk.Image, i + 1, diskType, busType, end, diskSize - end, hideSelectionOfRegions, ssdComment));
            }
            return objects;
        }

        private static XmlFileSystemObject UnpartitionedArea(string image, int diskId, XmlDiskType diskType, XmlBusType busType, long offset, long size, bool disabled, string comment)
        {
            return new XmlFileSystemObject
            {
                ObjectType = XmlFileSystemObjectType.Partition, ObjectPath = image, ObjectName = Strings.UnpartitionedArea,
                Offset = offset, Size = size, FileSystem = string.Empty, DiskId = diskId, DiskType = diskType, BusType = busType,
                ObjectIsDisabled = disabled || comment != null, CommentText = comment
            };
        }

        /// <summary>1 Professional, 3 Workstation, anything else Server, as the installer recorded it.</summary>
        public static uint GetInstalledProductEdition()
        {
            object value = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Fabrikam\Fabrikam SafeErase\{627F6893-0A43-4018-9CD7-B912EEAAF8F0}", "InstalledProductEdition", null);
            uint edition;
            return value != null && uint.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), out edition) ? edition : 0u;
        }

        /// <summary>The engine's access layer to drives and to the file manager's hand-over.</summary>
        public class EAL
        {
            private static EAL _instance;
            private List<DiskEntry> _disks;

            /// <summary>The disks of the device layer, read once until RefreshDrives.</summary>
            internal List<DiskEntry> Disks
            {
                get { return _disks ?? (_disks = DeviceLayer.Load(SettingsClass.DiskImagesDescription).Disks); }
            }

            public static EAL Instance
            {
                get { return _instance ?? (_instance = new EAL()); }
            }

            /// <summary>Releases the drives the engine opened.</summary>
            public static void DeinitEal()
            {
                _instance = null;
            }

            /// <summary>Reads the drives again on the next GetDrivesAndRegions.</summary>
            public void RefreshDrives()
            {
                _disks = null;
            }

            private string[] _handOver;

            /// <summary>Where the file manager's extension leaves its hand-over.</summary>
            internal static string HandOverFile
            {
                get { return System.IO.Path.Combine(System.IO.Path.GetTempPath(), "QUALERIO.HandOver"); }
            }

            /// <summary>
            /// The hand-over: the command, the move target, then the objects, a line each. It is read
            /// once and removed, so a later start does not take it again.
            /// </summary>
            private string[] HandOver
            {
                get
                {
                    if (_handOver == null)
                    {
                        _handOver = System.IO.File.Exists(HandOverFile) ? System.IO.File.ReadAllLines(HandOverFile) : new string[0];
                        if (_handOver.Length > 0) System.IO.File.Delete(HandOverFile);
                    }
                    return _handOver;
                }
            }

            /// <summary>What the file manager handed over: 0 nothing, 1 files and folders, 2 recycle bin, 3 disk, 4 free space, 5 secure move.</summary>
            public int GetSharedMemoryCommand()
            {
                int command;
                return HandOver.Length > 0 && int.TryParse(HandOver[0], out command) ? command : 0;
            }

            public IEnumerable<string> GetSharedMemoryFileList()
            {
                return HandOver.Skip(2).Where(line => line.Length > 0).ToList();
            }

            public string GetMoveTarget()
            {
                return HandOver.Length > 1 ? HandOver[1] : string.Empty;
            }
        }
    }
}
