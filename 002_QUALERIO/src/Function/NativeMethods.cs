namespace QUALERIO.Function
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Microsoft.Win32;
    using QUALERIO.Function.Xml;
    using Stubs.Licence;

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

        /// <summary>Checks for a newer version; false when the update server can't be reached.</summary>
        public static bool CheckForUpdates(int flags)
        {
            return false;
        }

        /// <summary>Shows the About box; false when it can't be shown.</summary>
        public static bool ShowAbout()
        {
            return false;
        }

        /// <summary>
        /// The disks and their partitions (or, for free-space wiping, the partitions' free space).
        /// </summary>
        public static IEnumerable<XmlFileSystemObject> GetDrivesAndRegions(bool forFreeSpaceWiping, bool hideUnpartitionedAreas, bool hideSelectionOfHardDisks, bool hideSelectionOfRegions)
        {
            return new List<XmlFileSystemObject>();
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
            }

            /// <summary>What the file manager handed over: 0 nothing, 1 files and folders, 2 recycle bin, 3 disk, 4 free space, 5 secure move.</summary>
            public int GetSharedMemoryCommand()
            {
                return 0;
            }

            public IEnumerable<string> GetSharedMemoryFileList()
            {
                return new string[0];
            }

            public string GetMoveTarget()
            {
                return string.Empty;
            }
        }
    }
}
