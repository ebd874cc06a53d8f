/*
 * Stores GUI settings as string values under a per-user registry key built from the publisher path
 * and the major assembly version. Booleans are written with ToString and read back with TryParse;
 * the main form size is written as "width;height". Some getters write a default back when the
 * value is missing, and three settings are cached in nullable static fields after their first
 * non-empty read. The read and write helpers catch the usual registry exceptions, log them and
 * fall back to an empty string or to doing nothing, so property callers never see those failures.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Security;

using Microsoft.Win32;

using QUALERIO.Function;
using QUALERIO.Function.Reports;
using QUALERIO.Function.Task;
using QUALERIO.Properties;

#endregion

namespace QUALERIO.Services
{
    /// <summary>
    /// This class contains methods used for saving application settings
    /// </summary>
    public static class SettingsClassGUI
    {
        /// <summary>
        /// A missing or empty value is replaced by "false" and written back; an unparsable value
        /// also yields false but is left unchanged in the registry.
        /// </summary>
        public static Boolean MainFormMaximized
        {
            get
            {
                string strMainFormMaximized = ReadFromRegistry(Resources.MainFormMaximizedRegKey, false);

                //if there isn't any value -> write it to registry
                if (String.IsNullOrEmpty(strMainFormMaximized))
                {
                    strMainFormMaximized = "false";
                    WriteToRegistry(Resources.MainFormMaximizedRegKey, strMainFormMaximized);
                }

                Boolean b;
                Boolean.TryParse(strMainFormMaximized, out b);

                return b;
            }

            set
            {
                WriteToRegistry(Resources.MainFormMaximizedRegKey, value.ToString()); 
            }
        }

        /// <summary>
        /// A missing value writes and returns 720 x 550; a value that cannot be split and
        /// converted, such as "800" with no ";", returns 1024 x 768 and is not rewritten.
        /// </summary>
        public static Size MainFormSize
        {
            get
            {
                string strMainFormSize = ReadFromRegistry(Resources.MainFormSizeRegKey, false);

                //if there isn't any value -> write it to registry
                if (String.IsNullOrEmpty(strMainFormSize))
                {
                    Size mainFormSize = new Size(720, 550);

                    WriteToRegistry(Resources.MainFormSizeRegKey,
                                    String.Format(CultureInfo.CurrentCulture,
                                                  "{0};{1}",
                                                  mainFormSize.Width,
                                                  mainFormSize.Height));

                    return mainFormSize;
                }


                try
                {
                    // seperate the horizontal resolution from the vertical resolution
                    string[] strWidthHeight = strMainFormSize.Split(';');

                    // Example: "800;600" splits into "800" and "600" and gives a size of 800 x
                    // 600; extra parts after the second are ignored.
                    return new Size(Convert.ToInt32(strWidthHeight[0], CultureInfo.CurrentCulture),
                                    Convert.ToInt32(strWidthHeight[1], CultureInfo.CurrentCulture));
                }
                catch (Exception)
                {
                    return new Size(1024, 768);
                }
            }

            set
            {
                WriteToRegistry(Resources.MainFormSizeRegKey,
                                String.Format(CultureInfo.CurrentCulture,
                                              "{0};{1}",
                                              value.Width,
                                              value.Height));
            }
        }

        /// <summary>
        /// Null means not yet read. A field stays null while its registry value is empty, so those
        /// reads go back to the registry each time.
        /// </summary>
        private static Boolean? _automaticClose;
        private static Boolean? _automaticSaveReports;
        private static Boolean? _enableAutomaticShutdownOptionWithoutAutomaticSaveReportsOption;

        /// <summary>
        /// Returns the cached value if present; otherwise reads the registry and caches the parsed
        /// result, but returns false uncached when the value is empty.
        /// </summary>
        public static Boolean AutomaticSaveReports
        {
            get
            {
                if (_automaticSaveReports != null)
                    return (Boolean)_automaticSaveReports;

                string reg = ReadFromRegistry(Resources.AutomaticSaveRepotsKeyName, false);

                if (String.IsNullOrEmpty(reg))
                    return false;

                bool b;
                Boolean.TryParse(reg, out b);

                _automaticSaveReports = b;

                return b;
            }
            set
            {
                // The cache is updated before the write, so if WriteToRegistry fails the in-memory
                // value still differs from the registry until the process restarts.
                _automaticSaveReports = value;
                WriteToRegistry(Resources.AutomaticSaveRepotsKeyName, value.ToString());
            }
        }

        /// <summary>
        /// Read-only: the registry value is never written by this class, and the cache is filled
        /// only by this getter.
        /// </summary>
        public static Boolean EnableAutomaticShutdownOptionWithoutAutomaticSaveReportOption
        {
            get
            {
                if (_enableAutomaticShutdownOptionWithoutAutomaticSaveReportsOption != null)
                    return (Boolean)_enableAutomaticShutdownOptionWithoutAutomaticSaveReportsOption;

                string reg = ReadFromRegistry(Resources.EnableAutomaticShutdownOptionWithoutAutomaticSaveReportsOptionKeyName, false);

                if (String.IsNullOrEmpty(reg))
                    return false;

                bool b;
                Boolean.TryParse(reg, out b);

                _enableAutomaticShutdownOptionWithoutAutomaticSaveReportsOption = b;

                return b;
            }
        }

        /// <summary>
        /// Same caching as AutomaticSaveReports: empty reads return false without caching, and the
        /// setter updates the cache before writing.
        /// </summary>
        public static Boolean AutomaticClose
        {
            get
            {
                if (_automaticClose != null)
                {
                    return (Boolean)_automaticClose;
                }

                string reg = ReadFromRegistry(Resources.AutomaticCloseRegkeyName, false);

                if (String.IsNullOrEmpty(reg))
                    return false;

                bool b;
                Boolean.TryParse(reg, out b);

                _automaticClose = b;

                return b;
            }
            set
            {
                _automaticClose = value;

                WriteToRegistry(Resources.AutomaticCloseRegkeyName, value.ToString());
            }
        }

        /// <summary>
        /// Like MainFormMaximized, a missing value is written back as "false" before parsing.
        /// </summary>
        public static Boolean MinimizedToTray
        {
            get
            {
                string strMinimizedToTray = ReadFromRegistry(Resources.MinimizedToTrayRegKey, false);

                //if there isn't any value -> write it to registry
                if (String.IsNullOrEmpty(strMinimizedToTray))
                {
                    strMinimizedToTray = "false";
                    WriteToRegistry(Resources.MinimizedToTrayRegKey, strMinimizedToTray);
                }

                Boolean b;
                Boolean.TryParse(strMinimizedToTray, out b);

                return b;
            }

            set
            {
                WriteToRegistry(Resources.MinimizedToTrayRegKey, value.ToString());
            }
        }

        /// <summary>
        /// Uncached; every read goes to the registry and writes "false" back when the value is
        /// empty.
        /// </summary>
        public static Boolean LoadLastDeleteListAtStart
        {
            get
            {


                string strLoadLastDeleteListAtStart = ReadFromRegistry(Resources.LoadLastDeleteListAtStartRegKey, false);

                //if there isn't any value -> write it to registry
                if (String.IsNullOrEmpty(strLoadLastDeleteListAtStart))
                {
                    strLoadLastDeleteListAtStart = "false";
                    WriteToRegistry(Resources.LoadLastDeleteListAtStartRegKey, strLoadLastDeleteListAtStart);
                }

                Boolean b;
                Boolean.TryParse(strLoadLastDeleteListAtStart, out b);

                return b;
            }

            set
            {
                WriteToRegistry(Resources.LoadLastDeleteListAtStartRegKey, value.ToString());
            }
        }

        /// <summary>
        /// Gets the HKCU registry path.
        /// </summary>
        /// <value>The HKCU path.</value>
        private static string HKCURegistryPath
        {
            // Registry.CurrentUser formats as its key name, giving a path like
            // HKEY_CURRENT_USER\Software\<publisher path>\<major version>.
            get
            {
                return string.Format(CultureInfo.CurrentCulture,
                                     "{0}\\{1}\\{2}\\{3}",
                                     Registry.CurrentUser,
                                     "Software",
                                     Constants.PublisherRegistryPath,
                                     Constants.MajorAssemblyVersion);
            }
        }

        /// <summary>
        /// Gets the registry policies path.
        /// </summary>
        /// <value>The registry policies path.</value>
        private static string RegistryPoliciesPath
        {
            // Differs from the HKCU path by the added "Policies" level, the ".0" appended to the
            // major version and the trailing "Settings", e.g. a major version of 5 gives
            // ...\Policies\<publisher path>\5.0\Settings.
            get
            {
                return string.Format(CultureInfo.CurrentCulture,
                                      "{0}\\{1}\\{2}\\{3}\\{4}.0\\{5}",
                                      Registry.CurrentUser,
                                      "Software",
                                      "Policies",
                                      Constants.PublisherRegistryPath,
                                      Constants.MajorAssemblyVersion,
                                      "Settings");
            }
        }

        /// <summary>
        /// Reads from the per-user settings key unless readFromPoliciesKey is true.
        /// </summary>
        internal static string ReadFromRegistry(string valueName, bool readFromPoliciesKey)
        {
            return ReadFromRegistry(HKCURegistryPath, valueName, readFromPoliciesKey);
        }

        /// <summary>
        /// Reads a setting from the registry
        /// </summary>
        /// <param name="path">Path in the registry to the required registry entry</param>
        /// <param name="valueName">Name of the value to retrieve</param>
        /// <returns>The value read from the registry as string</returns>
        private static string ReadFromRegistry(string path, string valueName, bool readFromPoliciesKey)
        {
            try
            {
                // When readFromPoliciesKey is true the path argument is ignored and the policies
                // path is used instead.
                object objValue = readFromPoliciesKey
                                      ? Registry.GetValue(RegistryPoliciesPath, valueName, string.Empty)
                                      : Registry.GetValue(path, valueName, string.Empty);

                // Registry.GetValue returns null when the key does not exist and the empty-string
                // default when only the value is missing; both reach callers as an empty string.
                if (objValue == null)
                    return string.Empty;

                // Non-string data, such as a DWORD, comes back as its ToString text, e.g. "1",
                // which Boolean.TryParse does not accept.
                return objValue.ToString();
            }
            catch (SecurityException ex)
            {
                LogClass.LogException(ex);
                return string.Empty;
            }
            catch (IOException ex)
            {
                LogClass.LogException(ex);
                return string.Empty;
            }
            catch (ArgumentException ex)
            {
                LogClass.LogException(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Writes a setting to the registry
        /// </summary>
        /// <param name="valueName">Name of the Key in the HKCU part of the registry in which the value will be written</param>
        /// <param name="valueData">The value to write to the registry</param>
        internal static void WriteToRegistry(string valueName, string valueData)
        {
            try
            {
                // Registry.SetValue creates the key if needed and stores the string as a string
                // value.
                Registry.SetValue(HKCURegistryPath, valueName, valueData);
            }
            catch (ArgumentException ex)
            {
                // Write failures are only logged; callers get no signal that the setting was not
                // saved.
                LogClass.LogException(ex);
            }
            catch (SecurityException ex)
            {
                LogClass.LogException(ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                LogClass.LogException(ex);
            }
        }
            
    }
}
