namespace QUALERIO.Function.Task
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using Microsoft.Win32;

    /// <summary>
    /// The data of the installed browsers, as ChildTasks grouped by browser, one browser after
    /// another. The browsers are looked for once, when the task is first used.
    /// </summary>
    public class DeleteInternetFilesTask : BaseTask
    {
        private static DeleteInternetFilesTask _instance;

        public static DeleteInternetFilesTask Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DeleteInternetFilesTask();
                    _instance.DetectBrowsers();
                }
                return _instance;
            }
        }

        public override bool Enabled
        {
            get { return ChildTasks.Count > 0; }
        }

        public override string ReasonForNotAvailible
        {
            get { return Enabled ? string.Empty : Strings.NoBrowserFound; }
        }

        /// <summary>Looks for the browsers again and replaces the ChildTasks with theirs.</summary>
        internal void DetectBrowsers()
        {
            foreach (BaseTask task in ChildTasks) AllTasks.Remove(task.Id);
            ChildTasks.Clear();
            foreach (Browser browser in Browser.FindInstalled())
                foreach (BrowserDataKind kind in Enum.GetValues(typeof(BrowserDataKind)))
                    if (browser.Locations(kind).Any())
                        ChildTasks.Add(new BrowserDataTask(browser, kind));
        }
    }

    /// <summary>The kinds of data a browser keeps.</summary>
    public enum BrowserDataKind
    {
        Cache,
        Cookies,
        History,
        FormDataAndPasswords,
        Favorites
    }

    /// <summary>One kind of data of one browser.</summary>
    public class BrowserDataTask : AreaTask
    {
        internal BrowserDataTask(Browser browser, BrowserDataKind kind)
        {
            Browser = browser;
            Kind = kind;
        }

        internal Browser Browser { get; private set; }

        public BrowserDataKind Kind { get; private set; }

        public override string Name
        {
            get { return Strings.ResourceManager.GetString("BrowserData_" + Kind, Strings.Culture); }
        }

        public override string Description
        {
            get { return Name; }
        }

        public override string ProgramName
        {
            get { return Browser.Name; }
        }

        public override string DisplayProgramVersion
        {
            get { return Browser.Version ?? "?"; }
        }

        public override bool InstalledProgramMajorVersionIsSupported
        {
            get { return Browser.IsSupported; }
        }

        public override Image ProgramImage
        {
            get { return AdditionalResources.GetBitmap(Properties.ImageResourceNames.InternetFilesDelete_16); }
        }

        public override IList<string> ProcessNames
        {
            get { return new[] { Browser.ProcessName }; }
        }

        internal override IEnumerable<Location> AllLocations
        {
            get { return Browser.Locations(Kind); }
        }
    }

    /// <summary>
    /// A browser found in the user's profile folders, where Windows keeps them, with the version it
    /// wrote there itself and the folders of each kind of its data.
    /// </summary>
    public abstract class Browser
    {
        internal string Name { get; set; }
        internal string ProcessName { get; set; }
        /// <summary>Null when the browser left no version.</summary>
        internal string Version { get; set; }
        /// <summary>The oldest major version whose data lies where it is looked for.</summary>
        internal int OldestSupportedMajorVersion { get; set; }

        internal bool IsSupported
        {
            get
            {
                int major;
                return Version != null && int.TryParse(Version.Split('.')[0], out major) && major >= OldestSupportedMajorVersion;
            }
        }

        internal abstract IEnumerable<AreaTask.Location> Locations(BrowserDataKind kind);

        /// <summary>The installed browsers, in a fixed order.</summary>
        internal static IEnumerable<Browser> FindInstalled()
        {
            var browsers = new List<Browser>();
            browsers.AddRange(InternetExplorer.Find());
            browsers.AddRange(Firefox.Find());
            browsers.AddRange(ChromiumBrowser.Find("Google Chrome", "chrome", AreaTask.LocalAppData, @"Google\Chrome\User Data", "Default", 1));
            browsers.AddRange(ChromiumBrowser.Find("Opera", "opera", AreaTask.AppData, @"Opera Software\Opera Stable", string.Empty, 15));
            return browsers;
        }

        /// <summary>The first line of a text file, or null when there is none.</summary>
        internal static string ReadFirstLine(string file)
        {
            return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0) : null;
        }
    }

    /// <summary>
    /// Internet Explorer: its folders below the user's profile; its version is the one its setup
    /// recorded in the registry (svcVersion, else Version).
    /// </summary>
    internal class InternetExplorer : Browser
    {
        internal static IEnumerable<Browser> Find()
        {
            if (string.IsNullOrEmpty(AreaTask.LocalAppData) || !Directory.Exists(Path.Combine(AreaTask.LocalAppData, "Microsoft", "Internet Explorer")))
                yield break;
            object version = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Internet Explorer", "svcVersion", null) ??
                             Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Internet Explorer", "Version", null);
            yield return new InternetExplorer { Name = "Internet Explorer", ProcessName = "iexplore", Version = version as string, OldestSupportedMajorVersion = 7 };
        }

        internal override IEnumerable<AreaTask.Location> Locations(BrowserDataKind kind)
        {
            switch (kind)
            {
                case BrowserDataKind.Cache:
                    return new[] { new AreaTask.Location(AreaTask.LocalAppData, @"Microsoft\Windows\Temporary Internet Files", "*") };
                case BrowserDataKind.Cookies:
                    return new[] { new AreaTask.Location(AreaTask.AppData, @"Microsoft\Windows\Cookies", "*") };
                case BrowserDataKind.History:
                    return new[] { new AreaTask.Location(AreaTask.LocalAppData, @"Microsoft\Windows\History", "*") };
                case BrowserDataKind.Favorites:
                    return new[] { new AreaTask.Location(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Favorites", "*") };
                default:
                    // Internet Explorer keeps form data and passwords in the registry, not in files.
                    return new AreaTask.Location[0];
            }
        }
    }

    /// <summary>
    /// Firefox: the profiles listed in profiles.ini; a profile's version is the LastVersion of its
    /// compatibility.ini. Versions before 3 kept their data in other files.
    /// </summary>
    internal class Firefox : Browser
    {
        private readonly List<string> _profiles = new List<string>();

        internal static IEnumerable<Browser> Find()
        {
            if (string.IsNullOrEmpty(AreaTask.AppData)) yield break;
            string root = Path.Combine(AreaTask.AppData, "Mozilla", "Firefox");
            string ini = Path.Combine(root, "profiles.ini");
            if (!File.Exists(ini)) yield break;

            var firefox = new Firefox { Name = "Mozilla Firefox", ProcessName = "firefox", OldestSupportedMajorVersion = 3 };
            bool relative = true;
            string path = null;
            foreach (string line in File.ReadAllLines(ini).Select(l => l.Trim()).Concat(new[] { "[" }))
            {
                if (line.StartsWith("[", StringComparison.Ordinal))
                {
                    if (path != null) firefox._profiles.Add(relative ? Path.Combine(root, path.Replace('/', Path.DirectorySeparatorChar)) : path);
                    path = null;
                    relative = true;
                }
                else if (line.StartsWith("Path=", StringComparison.OrdinalIgnoreCase)) path = line.Substring(5);
                else if (line.StartsWith("IsRelative=", StringComparison.OrdinalIgnoreCase)) relative = line.Substring(11) != "0";
            }
            foreach (string profile in firefox._profiles)
            {
                string compatibility = Path.Combine(profile, "compatibility.ini");
                if (!File.Exists(compatibility)) continue;
                string lastVersion = File.ReadAllLines(compatibility).FirstOrDefault(l => l.StartsWith("LastVersion=", StringComparison.OrdinalIgnoreCase));
                if (lastVersion != null) firefox.Version = lastVersion.Substring(12).Split('_')[0];
            }
            if (firefox._profiles.Count > 0) yield return firefox;
        }

        internal override IEnumerable<AreaTask.Location> Locations(BrowserDataKind kind)
        {
            string[] patterns;
            switch (kind)
            {
                case BrowserDataKind.Cache:
                    // The cache lies below Local AppData, in a folder named like the profile's.
                    return _profiles.Select(p => new AreaTask.Location(AreaTask.LocalAppData, Path.Combine(@"Mozilla\Firefox\Profiles", Path.GetFileName(p), "cache2"), "*"));
                case BrowserDataKind.Cookies: patterns = new[] { "cookies.sqlite*" }; break;
                case BrowserDataKind.History: patterns = new[] { "places.sqlite*", "favicons.sqlite*" }; break;
                case BrowserDataKind.FormDataAndPasswords: patterns = new[] { "formhistory.sqlite*", "logins.json", "signons.sqlite", "key3.db", "key4.db" }; break;
                default: patterns = new[] { "bookmarkbackups" }; break;
            }
            return _profiles.SelectMany(p => patterns.Select(pattern => new AreaTask.Location(p, string.Empty, pattern)));
        }
    }

    /// <summary>
    /// Google Chrome and Opera (from 15 on, built the same way): the user data folder; the version
    /// is the one in its "Last Version" file. The cache lies in the same folder below Local AppData.
    /// </summary>
    internal class ChromiumBrowser : Browser
    {
        private string _profile;
        private string _cache;

        internal static IEnumerable<Browser> Find(string name, string processName, string baseFolder, string userData, string profile, int oldestSupportedMajorVersion)
        {
            if (string.IsNullOrEmpty(baseFolder)) yield break;
            string folder = Path.Combine(baseFolder, userData.Replace('\\', Path.DirectorySeparatorChar));
            if (!Directory.Exists(folder)) yield break;
            yield return new ChromiumBrowser
            {
                Name = name,
                ProcessName = processName,
                Version = ReadFirstLine(Path.Combine(folder, "Last Version")),
                OldestSupportedMajorVersion = oldestSupportedMajorVersion,
                _profile = Path.Combine(folder, profile),
                _cache = Path.Combine(AreaTask.LocalAppData, userData.Replace('\\', Path.DirectorySeparatorChar), profile)
            };
        }

        internal override IEnumerable<AreaTask.Location> Locations(BrowserDataKind kind)
        {
            string[] patterns;
            switch (kind)
            {
                case BrowserDataKind.Cache: return new[] { new AreaTask.Location(_cache, "Cache", "*") };
                case BrowserDataKind.Cookies: patterns = new[] { "Cookies", "Cookies-journal" }; break;
                case BrowserDataKind.History: patterns = new[] { "History", "History-journal", "Visited Links", "Top Sites" }; break;
                case BrowserDataKind.FormDataAndPasswords: patterns = new[] { "Web Data", "Web Data-journal", "Login Data", "Login Data-journal" }; break;
                default: patterns = new[] { "Bookmarks", "Bookmarks.bak" }; break;
            }
            return patterns.Select(pattern => new AreaTask.Location(_profile, string.Empty, pattern));
        }
    }
}
