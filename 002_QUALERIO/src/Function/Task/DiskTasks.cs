namespace QUALERIO.Function.Task
{
    /// <summary>Erases whole disks or partitions the user selected on the drive grid.</summary>
    public class DiskEraseTask : BaseTask
    {
        private static DiskEraseTask _instance;

        public static DiskEraseTask Instance
        {
            get { return _instance ?? (_instance = new DiskEraseTask()); }
        }
    }

    /// <summary>Overwrites the free space of the selected partitions without touching their files.</summary>
    public class FreeSpaceWipingTask : BaseTask
    {
        private static FreeSpaceWipingTask _instance;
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

        /// <summary>Empty means the default report name.</summary>
        public override string TargetPathForTotalEraseReport { get; set; }
    }
}
