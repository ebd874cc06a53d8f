/*
 * Gives each engine setting a typed property over the string store that SettingsClassGUI reads and
 * writes. Every getter reads the stored string and parses it, falling back to a default; every
 * setter converts its value with the invariant culture, so numbers round-trip whatever the user's
 * locale. A few getters do more than parse: ReportsFolder creates its folder, the recent delete
 * lists are split into a fresh list, and the journal setting is mapped to flags. Some entries have
 * no setter here and can only be read.
 */
namespace QUALERIO.Function
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using QUALERIO.Services;
    using static QUALERIO.Function.NativeMethods;

    /// <summary>
    /// The engine's settings, kept as strings in the same registry key as SettingsClassGUI's
    /// (HKCU\Software\&lt;publisher&gt;\&lt;product&gt;\&lt;major version&gt;). A value that is missing or
    /// does not parse reads as its default.
    /// </summary>
    public static class SettingsClass
    {
        /// <summary>Saves the "don't show again" check box of a question.</summary>
        public delegate void SetBoolSettingDelegate(bool value);

        /// <summary>State of the journal of deleted files, which finds files deleted unsafely.</summary>
        [Flags]
        public enum UsnJournal
        {
            None = 0,
            /// <summary>
            /// Powers of two, so both flags can be set together (Analyse | IsAvailable is 3), with
            /// None as the empty set.
            /// </summary>
            Analyse = 1,
            IsAvailable = 2
        }

        #region Reading and writing

        /// <summary>
        /// Every read goes through here, so all settings share the store that SettingsClassGUI
        /// uses.
        /// </summary>
        private static string Read(string name)
        {
            return SettingsClassGUI.ReadFromRegistry(name, false);
        }

        private static void Write(string name, object value)
        {
            // With the invariant culture, a bool is written as True or False, an int without group
            // separators and an enum by its name, which is what the readers below expect.
            SettingsClassGUI.WriteToRegistry(name, Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        private static bool ReadBool(string name, bool defaultValue)
        {
            bool value;
            // bool.TryParse ignores case and surrounding white space, so True and true both read
            // as set. Anything else, including a missing value, gives the default.
            return bool.TryParse(Read(name), out value) ? value : defaultValue;
        }

        private static int ReadInt(string name, int defaultValue)
        {
            int value;
            // Integer style with the invariant culture allows a leading sign but no separators;
            // for example, 1,000 falls back to the default.
            return int.TryParse(Read(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        private static string ReadString(string name, string defaultValue)
        {
            string value = Read(name);
            // An empty stored string reads like a missing one, so it gives the default.
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        #endregion

        #region Program

        public static string Language
        {
            // A culture name: en-US unless another is stored.
            get { return ReadString("Language", "en-US"); }
            set { Write("Language", value); }
        }

        public static bool LogGui
        {
            get { return ReadBool("LogGui", false); }
            set { Write("LogGui", value); }
        }

        public static string LogDirectory
        {
            // No setter here; the default is a Logs folder under the program data path.
            get { return ReadString("LogDirectory", Path.Combine(Constants.PathToProgramData, "Logs")); }
        }

        public static bool StartLiveUpdateOnStart
        {
            get { return ReadBool("StartLiveUpdateOnStart", false); }
            set { Write("StartLiveUpdateOnStart", value); }
        }

        /// <summary>Whether delete lists are offered at all; an administrator's setting.</summary>
        public static bool EnableDeleteLists
        {
            get { return ReadBool("EnableDeleteLists", true); }
        }

        public static bool Policy_AllowDriveErase
        {
            // Missing values mean allowed. The stored names lack the Policy_ prefix of the
            // properties.
            get { return ReadBool("AllowDriveErase", true); }
        }

        public static bool Policy_AllowVolumeErase
        {
            get { return ReadBool("AllowVolumeErase", true); }
        }

        /// <summary>The file describing the disk images the device layer stands in with (stubs/Devices).</summary>
        public static string DiskImagesDescription
        {
            get { return ReadString("DiskImagesDescription", Path.Combine(Constants.PathToProgramData, "Disks.xml")); }
            set { Write("DiskImagesDescription", value); }
        }

        /// <summary>The file the update server's stand-in (stubs/Update) reads the newest version from.</summary>
        public static string UpdateServerFile
        {
            get { return ReadString("UpdateServerFile", Path.Combine(Constants.PathToProgramData, "NewestVersion.txt")); }
            set { Write("UpdateServerFile", value); }
        }

        /// <summary>Delete lists loaded or saved lately, newest first; a new list on every read.</summary>
        public static List<string> RecentDeleteListsFiles
        {
            get
            {
                var files = new List<string>();
                // The list is stored as one string separated by |. An empty store splits into one
                // empty entry, which the length check drops, so a missing value gives an empty
                // list.
                foreach (string file in ReadString("RecentDeleteListsFiles", string.Empty).Split('|'))
                    if (file.Length > 0) files.Add(file);
                return files;
            }
        }

        internal static void AddRecentDeleteListFile(string fileName)
        {
            List<string> files = RecentDeleteListsFiles;
            // Matching ignores case, so two spellings of one path count as one file, and the new
            // spelling replaces the old.
            files.RemoveAll(f => string.Equals(f, fileName, StringComparison.OrdinalIgnoreCase));
            // Moved or added to the front, then cut to five. With five lists stored, adding a new
            // one drops the oldest; re-adding one already present only moves it to the front.
            files.Insert(0, fileName);
            if (files.Count > 5) files.RemoveRange(5, files.Count - 5);
            Write("RecentDeleteListsFiles", string.Join("|", files));
        }

        #endregion

        #region Erasing and reports

        public static ESafeEraseMethode StdMethod
        {
            get
            {
                ESafeEraseMethode method;
                // Enum.TryParse also accepts numbers and is case-sensitive here. IsDefined rejects
                // a number that names no method, so a missing, unknown or undefined value gives
                // Gutmann.
                return Enum.TryParse(Read("StdMethod"), out method) && Enum.IsDefined(typeof(ESafeEraseMethode), method) ? method : ESafeEraseMethode.Gutmann;
            }
            set { Write("StdMethod", value); }
        }

        /// <summary>The folder reports are saved in; it is created when missing.</summary>
        public static string ReportsFolder
        {
            get
            {
                // The folder is created on read. An IO or access failure is only logged and the
                // path is still returned, so a caller may get a folder that does not exist; other
                // exceptions reach the caller.
                string folder = ReadString("ReportsFolder", Path.Combine(Constants.PathToProgramData, "Reports"));
                if (!Directory.Exists(folder))
                {
                    try { Directory.CreateDirectory(folder); }
                    catch (IOException ex) { LogClass.LogException(ex); }
                    catch (UnauthorizedAccessException ex) { LogClass.LogException(ex); }
                }
                return folder;
            }
            set { Write("ReportsFolder", value); }
        }

        public static bool AnonymizeReports
        {
            get { return ReadBool("AnonymizeReports", false); }
            set { Write("AnonymizeReports", value); }
        }

        public static bool ShowLocationAndSignatureOnReports
        {
            get { return ReadBool("ShowLocationAndSignatureOnReports", false); }
            set { Write("ShowLocationAndSignatureOnReports", value); }
        }

        public static bool EraseFreeSpace
        {
            // Free space is wiped by default; cluster tips and file records are not.
            get { return ReadBool("EraseFreeSpace", true); }
            set { Write("EraseFreeSpace", value); }
        }

        public static bool EraseClusterTips
        {
            get { return ReadBool("EraseClusterTips", false); }
            set { Write("EraseClusterTips", value); }
        }

        public static bool EraseMFTRecords
        {
            get { return ReadBool("EraseMFTRecords", false); }
            set { Write("EraseMFTRecords", value); }
        }

        #endregion

        #region Analysis

        public static bool AnalyseForUndeletedInternetFiles
        {
            get { return ReadBool("AnalyseForUndeletedInternetFiles", true); }
            set { Write("AnalyseForUndeletedInternetFiles", value); }
        }

        public static bool AnalyseForUndeletedWindowsAndAppFiles
        {
            get { return ReadBool("AnalyseForUndeletedWindowsAndAppFiles", true); }
            set { Write("AnalyseForUndeletedWindowsAndAppFiles", value); }
        }

        public static bool AnalysePasswordAndFormularFiles
        {
            get { return ReadBool("AnalysePasswordAndFormularFiles", false); }
            set { Write("AnalysePasswordAndFormularFiles", value); }
        }

        public static bool AnalyseBrowserFavorites
        {
            get { return ReadBool("AnalyseBrowserFavorites", false); }
            set { Write("AnalyseBrowserFavorites", value); }
        }

        /// <summary>
        /// The journal of deleted files is kept by NTFS volumes of a Windows system. The running
        /// system has none, so IsAvailable stays off and only the stored wish is returned.
        /// </summary>
        public static UsnJournal GetAnalyseSettingForUnsafeDeletedFiles()
        {
            return ReadBool("AnalyseForUnsafeDeletedFiles", false) ? UsnJournal.Analyse : UsnJournal.None;
        }

        public static void SetAnalyseSettingForUnsafeDeletedFiles(bool analyse)
        {
            Write("AnalyseForUnsafeDeletedFiles", analyse);
        }

        /// <summary>-1 means no limit.</summary>
        public static int MaxNumberOfFoundUneraserFilesPerDriveSavedInReport
        {
            // Text that is not a number gives 10000, not the unlimited -1.
            get { return ReadInt("MaxNumberOfFoundUneraserFilesPerDriveSavedInReport", 10000); }
            set { Write("MaxNumberOfFoundUneraserFilesPerDriveSavedInReport", value); }
        }

        /// <summary>An Analyser.AnalyserState value; EProcessingState names the ones a run sets.</summary>
        public static int LastAnalysisState
        {
            // Missing means NotRunning; the state is stored as a plain int.
            get { return ReadInt("LastAnalysisState", (int)Analyser.AnalyserState.NotRunning); }
            set { Write("LastAnalysisState", value); }
        }

        public static string LastAnalysisResultString
        {
            // These three return what Read gives, with no default for a missing value.
            get { return Read("LastAnalysisResultString"); }
            set { Write("LastAnalysisResultString", value); }
        }

        public static string LastAnalysisAdditionalErrorMessage
        {
            get { return Read("LastAnalysisAdditionalErrorMessage"); }
            set { Write("LastAnalysisAdditionalErrorMessage", value); }
        }

        public static string LastAnalysisReportPath
        {
            get { return Read("LastAnalysisReportPath"); }
            set { Write("LastAnalysisReportPath", value); }
        }

        /// <summary>DateTime.MinValue when no analysis has been recorded.</summary>
        public static DateTime LastAnalysisDateTime
        {
            get
            {
                DateTime value;
                // Parsed with RoundtripKind to match the o format of the setter, so the Kind
                // written with the value is restored.
                return DateTime.TryParse(Read("LastAnalysisDateTime"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out value) ? value : DateTime.MinValue;
            }
            // Bypasses Write, because Convert.ToString would not use the round-trip o format.
            set { SettingsClassGUI.WriteToRegistry("LastAnalysisDateTime", value.ToString("o", CultureInfo.InvariantCulture)); }
        }

        #endregion
    }
}
