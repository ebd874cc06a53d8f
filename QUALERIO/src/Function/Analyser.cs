namespace QUALERIO.Function
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using QUALERIO.Function.Reports;
    using QUALERIO.Function.Task;
    using QUALERIO.Function.Xml;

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
            /// <summary>
            /// Stored as int in LastAnalysisState, so these numbers must not change.
            /// </summary>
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

        /// <summary>
        /// Volatile so the worker loop sees a cancel set on the UI thread.
        /// </summary>
        private static volatile bool _cancel;
        private static SynchronizationContext _context;

        /// <summary>
        /// Counts, on a worker thread, what the Windows and internet tasks would erase, as the
        /// options say; then saves the state, a report with $IsAnalyse true and the clean list of
        /// what was found.
        /// </summary>
        public static void StartAnalysis(AnalyserParameter parameter)
        {
            // Reset at every start, so a cancel made before starting is lost.
            _cancel = false;
            // Captured on the caller's thread. Without a context, both events run on the worker
            // thread.
            _context = SynchronizationContext.Current;
            // A background thread does not keep the process alive on exit.
            new Thread(() => Analyse(parameter)) { IsBackground = true, Name = "Analyser" }.Start();
        }

        public static void CancelAnalyzeProcess()
        {
            _cancel = true;
        }

        /// <summary>The tasks an analysis looks through, as the options say.</summary>
        internal static List<BaseTask> TasksToAnalyse(AnalyserParameter parameter)
        {
            var tasks = new List<BaseTask>();
            if (parameter.AnalyseForUndeletedWindowsAndAppFiles)
                tasks.AddRange(DeleteWindowsAndAppFilesTask.Instance.ChildTasks.Where(t => t.Enabled));
            if (parameter.AnalyseForUndeletedInternetFiles)
            {
                foreach (BrowserDataTask task in DeleteInternetFilesTask.Instance.ChildTasks.OfType<BrowserDataTask>())
                {
                    // Skips disabled browsers and unsupported versions. Passwords, form data and
                    // favorites are analysed only when their settings allow it.
                    if (!task.Enabled || !task.InstalledProgramMajorVersionIsSupported) continue;
                    if (task.Kind == BrowserDataKind.FormDataAndPasswords && !SettingsClass.AnalysePasswordAndFormularFiles) continue;
                    if (task.Kind == BrowserDataKind.Favorites && !SettingsClass.AnalyseBrowserFavorites) continue;
                    tasks.Add(task);
                }
            }
            return tasks;
        }

        private static void Analyse(AnalyserParameter parameter)
        {
            var result = new AnalyserResult { AdditionalErrorMessage = string.Empty };
            var report = new EngineReport(null, true);
            var found = new List<BaseTask>();
            int count = 0;
            long size = 0;
            try
            {
                List<BaseTask> tasks = TasksToAnalyse(parameter);
                int limit = SettingsClass.MaxNumberOfFoundUneraserFilesPerDriveSavedInReport;
                for (int i = 0; i < tasks.Count && !_cancel; i++)
                {
                    BaseTask task = tasks[i];
                    string taskName = task.NameWithProgram;
                    Raise(() => AnalyserReportingProgress?.Invoke(null, new AnalyserProgressEventArgs
                    {
                        ProgressInPercent = i * 100 / tasks.Count,
                        ScanProgress = new ScanProgressInfo { CurrentCaption = QUALERIO.Strings.Analyse, CurrentTaskText = taskName, CurrentObjectText = task.ProgramName ?? task.Name }
                    }));
                    List<XmlFileSystemObject> objects = task.PredefinedAndUserTargetObjects.ToList();
                    // Begun before the empty check, so every analysed task appears in the report,
                    // even with nothing found.
                    report.BeginTask(taskName);
                    if (objects.Count == 0) continue;
                    found.Add(task);
                    count += objects.Count;
                    size += objects.Sum(o => o.Size);
                    // A negative limit lists everything. For example, a limit of 100 with 250
                    // objects lists 100 and marks the task truncated, while count and size still
                    // include all 250.
                    foreach (XmlFileSystemObject fileSystemObject in objects.Take(limit < 0 ? int.MaxValue : limit))
                        report.AddObject(fileSystemObject.ObjectPath, fileSystemObject.Size, null, false);
                    if (limit >= 0 && objects.Count > limit) report.Truncated();
                }
                // Cancelling wins over findings. Any finding gives WarningLevelOne; none gives
                // CompleteSuccessful.
                result.State = _cancel ? AnalyserState.UserAbort : count > 0 ? AnalyserState.WarningLevelOne : AnalyserState.CompleteSuccessful;
                result.ResultDisplayString = _cancel ? QUALERIO.Strings.AnalysisWasAborted : count > 0
                    ? string.Format(CultureInfo.CurrentCulture, Strings.TracesFound, count, Helper.Helper.GetReadableFileSize(size))
                    : Strings.NoTracesFound;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                LogClass.LogException(ex);
                result.State = AnalyserState.Error;
                result.ResultDisplayString = QUALERIO.Strings.EndsWithErrors;
                result.AdditionalErrorMessage = ex.Message;
                report.Failed(ex.Message);
            }
            // Also runs after an error, so the state and the report are saved anyway.
            Finish(parameter, result, report, found);
        }

        /// <summary>Saves what the start page shows, the report and the clean list, then tells the window.</summary>
        private static void Finish(AnalyserParameter parameter, AnalyserResult result, EngineReport report, List<BaseTask> found)
        {
            report.End(_cancel);
            // Automatic saving uses the default automatic path, or its file name in the chosen
            // folder. Otherwise every analysis overwrites Analysis.html in program data.
            string reportPath = parameter.AutomaticSaveReport
                ? (string.IsNullOrEmpty(parameter.SaveReportFolder) ? Engine.Controller.GetAutomaticReportPath() : Path.Combine(parameter.SaveReportFolder, Path.GetFileName(Engine.Controller.GetAutomaticReportPath())))
                : Path.Combine(Constants.PathToProgramData, "Analysis.html");
            try
            {
                report.Save(reportPath);
                // After an abort the clean list is removed, so Clean never loads a partial result.
                if (result.State == AnalyserState.UserAbort) File.Delete(Constants.PathToCleanDeleteListFile);
                else WriteCleanList(found);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                LogClass.LogException(ex);
                // A failed save keeps the state and only adds the message.
                result.AdditionalErrorMessage = ex.Message;
            }
            SettingsClass.LastAnalysisState = (int)result.State;
            SettingsClass.LastAnalysisResultString = result.ResultDisplayString;
            SettingsClass.LastAnalysisAdditionalErrorMessage = result.AdditionalErrorMessage;
            // Stored even when saving the report failed.
            SettingsClass.LastAnalysisReportPath = reportPath;
            SettingsClass.LastAnalysisDateTime = DateTime.Now;
            // Raised last, so handlers read the settings that were just saved.
            Raise(() => AnalyserFinishedWorking?.Invoke(null, new AnalyserFinishedEventArgs(result)));
        }

        /// <summary>The delete list Clean loads: the tasks that found something; none when nothing was found.</summary>
        private static void WriteCleanList(List<BaseTask> found)
        {
            // File.Delete does not throw when the list file is already gone.
            if (found.Count == 0)
            {
                File.Delete(Constants.PathToCleanDeleteListFile);
                return;
            }
            ActionDeleteLists.Write(Constants.PathToCleanDeleteListFile, ActionDeleteLists.ListOf(found));
        }

        private static void Raise(Action raise)
        {
            // Post does not wait, so the worker goes on while the UI thread handles the event.
            if (_context != null) _context.Post(state => raise(), null);
            else raise();
        }

        /// <summary>The day thresholds of the warning levels; null when the limits file is unusable.</summary>
        public static AnalyserStatusLimits GetAnalyzerStatusLimit()
        {
            return AnalyserStatusLimits.Load();
        }
    }
}
