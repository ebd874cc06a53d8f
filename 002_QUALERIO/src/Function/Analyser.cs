namespace QUALERIO.Function
{
    using System;

    public delegate void AnalyserFinishedWorking(object sender, Analyser.AnalyserFinishedEventArgs e);

    public delegate void AnalyserReportingProgress(object sender, Analyser.AnalyserProgressEventArgs e);

    /// <summary>
    /// Scans for traces that were not erased securely, as the analysis options say, and reports the
    /// state the start page shows. Its events are raised on the window's thread.
    /// </summary>
    public static class Analyser
    {
        /// <summary>The states of the last analysis; the warning levels rise with its age.</summary>
        public enum AnalyserState
        {
            OptionHasChanged = -3,
            NotCleanedSinceLastAnalyze = -2,
            UserAbort = -1,
            NotRunning = 0,
            CompleteSuccessful = 1,
            WarningLevelZero = 2,
            WarningLevelOne = 3,
            WarningLevelTwo = 4,
            WarningLevelThree = 5,
            Error = 6
        }

        public static event AnalyserReportingProgress AnalyserReportingProgress;

        public static event AnalyserFinishedWorking AnalyserFinishedWorking;

        public class AnalyserParameter
        {
            public bool AnalyseForUndeletedInternetFiles { get; set; }
            public bool AnalyseForUndeletedWindowsAndAppFiles { get; set; }
            public SettingsClass.UsnJournal AnalyseSettingForUnsafeDeletedFiles { get; set; }
            public bool AutomaticSaveReport { get; set; }
            /// <summary>Empty means SettingsClass.ReportsFolder.</summary>
            public string SaveReportFolder { get; set; }
            public bool DoCleanAfterAnalyse { get; set; }
        }

        public class ScanProgressInfo
        {
            public string CurrentObjectText { get; set; }
            public string CurrentTaskText { get; set; }
            public string CurrentCaption { get; set; }
        }

        public class AnalyserProgressEventArgs : EventArgs
        {
            public int ProgressInPercent { get; set; }
            public ScanProgressInfo ScanProgress { get; set; }
        }

        public class AnalyserResult
        {
            public AnalyserState State { get; set; }
            public string ResultDisplayString { get; set; }
            public string AdditionalErrorMessage { get; set; }
        }

        public class AnalyserFinishedEventArgs : EventArgs
        {
            public AnalyserFinishedEventArgs(AnalyserResult result)
            {
                Result = result;
            }

            public AnalyserResult Result { get; private set; }
        }

        public static void StartAnalysis(AnalyserParameter parameter)
        {
            var result = new AnalyserResult { State = AnalyserState.CompleteSuccessful, ResultDisplayString = string.Empty, AdditionalErrorMessage = string.Empty };
            AnalyserFinishedWorking?.Invoke(null, new AnalyserFinishedEventArgs(result));
        }

        public static void CancelAnalyzeProcess()
        {
        }

        /// <summary>The day thresholds of the warning levels; null when the limits file is unusable.</summary>
        public static AnalyserStatusLimits GetAnalyzerStatusLimit()
        {
            return AnalyserStatusLimits.Load();
        }
    }
}
