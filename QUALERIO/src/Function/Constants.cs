namespace QUALERIO.Function
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using static QUALERIO.Function.NativeMethods;

    /// <summary>
    /// Product data, paths and the values the command line sets. The product strings come from
    /// AdditionalResources.
    /// </summary>
    public static class Constants
    {
        private static RegistrationInfo _registrationData = new RegistrationInfo();

        /// <summary>Raised when RegistrationData is assigned; it can change which links show.</summary>
        public static event EventHandler<EventArgs> RegistrationData_Changed;

        public static string ProductName
        {
            get { return AdditionalResources.ProductName; }
        }

        /// <summary>The product name with '&amp;' doubled, for labels that treat '&amp;' as a mnemonic.</summary>
        public static string ProductNameForDoubleMnemonicLabels
        {
            get { return ProductName.Replace("&", "&&"); }
        }

        /// <summary>Registry path below HKCU\Software, e.g. ALRITRA\Eraser.</summary>
        public static string PublisherRegistryPath
        {
            get { return Path.Combine(AdditionalResources.PublisherFolderName, ProductName).Replace('/', '\\'); }
        }

        public static string AssemblyFileVersion
        {
            get
            {
                var attribute = (AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(typeof(Constants).Assembly, typeof(AssemblyFileVersionAttribute));
                return attribute != null ? attribute.Version : AssemblyVersion.ToString();
            }
        }

        public static Version AssemblyVersion
        {
            get { return typeof(Constants).Assembly.GetName().Version; }
        }

        public static int MajorAssemblyVersion
        {
            get { return AssemblyVersion.Major; }
        }

        /// <summary>What the licence service answered last.</summary>
        public static RegistrationInfo RegistrationData
        {
            get { return _registrationData; }
            set
            {
                _registrationData = value;
                RegistrationData_Changed?.Invoke(null, EventArgs.Empty);
            }
        }

        /// <summary>The method handed over on the command line; null when none was.</summary>
        public static ESafeEraseMethode? QuickMethod { get; internal set; }

        /// <summary>What the command line asked for.</summary>
        public static class CommandLineArgs
        {
            public static bool StartInSilentMode { get; internal set; }

            public static bool DoAnalyseOnStart { get; internal set; }
        }

        /// <summary>The engine works on one object at a time.</summary>
        public static int GetMaxActionPossibleOneTime()
        {
            return 1;
        }

        /// <summary>Help topic of each erase method.</summary>
        public static readonly IDictionary<ESafeEraseMethode, int> MethodHelpIds = new Dictionary<ESafeEraseMethode, int>
        {
            { ESafeEraseMethode.DoDNASOneRound, 20 },
            { ESafeEraseMethode.Ulffberg2Round, 21 },
            { ESafeEraseMethode.C2Soft, 22 },
            { ESafeEraseMethode.Gutmann, 23 },
            { ESafeEraseMethode.DoD, 24 },
            { ESafeEraseMethode.Schneier, 25 }
        };

        /// <summary>The folder the program runs from.</summary>
        public static string ProgramFolder
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>The program's folder for its data of this user, e.g. ~/.local/share/ALRITRA/Eraser.</summary>
        public static string PathToProgramData
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), AdditionalResources.PublisherFolderName, ProductName); }
        }

        /// <summary>The program's folder in the user's documents; delete lists are looked for there.</summary>
        public static string PathToSafeErasesMyDocumentsFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), ProductName); }
        }

        public static string DeleteListExtention()
        {
            return ".sedl";
        }

        /// <summary>The last delete list, saved before each run.</summary>
        public static string PathToUserDeleteListFile
        {
            get { return Path.Combine(PathToProgramData, "LastDeleteList" + DeleteListExtention()); }
        }

        /// <summary>The delete list the analysis writes with what it found.</summary>
        public static string PathToCleanDeleteListFile
        {
            get { return Path.Combine(PathToProgramData, "CleanDeleteList" + DeleteListExtention()); }
        }
    }
}
