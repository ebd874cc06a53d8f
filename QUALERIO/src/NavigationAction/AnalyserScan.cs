/*
 * Singleton navigation entry that starts and cancels the analyser. The first access to Instance
 * creates the entry and subscribes to the analyser's finished event, whose handler calls
 * OnStopped. Together with the OnStarted call in Start, this brackets each analysis with the
 * NavigationBase started and stopped events. Start builds the analysis parameters from the current
 * settings before launching it.
 */
namespace QUALERIO.NavigationAction
{
    internal class AnalyserScan : NavigationBase
    {
        private static AnalyserScan _instance;

        #region Properties

        internal static AnalyserScan Instance
        {
            get
            {
                // The finished-event subscription happens only inside this creation branch, so the
                // handler is attached once per created instance.
                if (_instance == null)
                {
                    _instance = new AnalyserScan
                                    {
                                        Name = Strings.Analyse,
                                        Image =
                                            Function.AdditionalResources.GetBitmap(
                                                Properties.ImageResourceNames.FilesFoldersLöschen_32),
                                        Description = Strings.Analyse
                                    };
                    QUALERIO.Function.Analyser.AnalyserFinishedWorking += Analyser_AnalyserFinishedWorking;
                }
                return _instance;
            }
        }

        private static void Analyser_AnalyserFinishedWorking(object sender, Function.Analyser.AnalyserFinishedEventArgs e)
        {
            // Instance already exists here, because the subscription is made while creating it.
            Instance.OnStopped();
        }
        #endregion

        #region Methods


        internal static void Start()
        {
            // The started event is raised before the parameters are read and the analysis begins.
            Instance.OnStarted();

            // Both "undeleted files" checks are off whenever AmIBlueCon returns true; otherwise
            // they follow the settings. The report folder is an empty string and no cleaning runs
            // after the analysis.
            Function.Analyser.AnalyserParameter parameter = new Function.Analyser.AnalyserParameter()
            {
                AnalyseForUndeletedInternetFiles = !Function.Helper.Helper.AmIBlueCon() && Function.SettingsClass.AnalyseForUndeletedInternetFiles,
                AnalyseForUndeletedWindowsAndAppFiles = !Function.Helper.Helper.AmIBlueCon() && Function.SettingsClass.AnalyseForUndeletedWindowsAndAppFiles,
                AnalyseSettingForUnsafeDeletedFiles = Function.SettingsClass.GetAnalyseSettingForUnsafeDeletedFiles(),
                AutomaticSaveReport = Services.SettingsClassGUI.AutomaticSaveReports,
                SaveReportFolder = string.Empty,
                DoCleanAfterAnalyse = false
            };

            Function.Analyser.StartAnalysis(parameter);
        }

        internal static void Stop()
        {
            // Stop does not call OnStopped itself; only the finished-event handler does.
            Function.Analyser.CancelAnalyzeProcess();
        }

        #endregion
    }
}
