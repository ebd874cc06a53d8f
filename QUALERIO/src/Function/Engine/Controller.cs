/*
 * Runs erase tasks on a background thread named "Engine" and reports their progress. Start puts a
 * copy of the task list into a Run, stores the caller's SynchronizationContext and starts the
 * thread. Run.Execute first collects every task's work items, so the totals are known before any
 * work begins. It then works through tasks and items in order, and each item calls back
 * BlockWritten as blocks are written. The worker keeps one mutable EngineProgress and posts a copy
 * of it each time it sends, while the static _run stays set from Start until Finish has stored the
 * report and is about to raise EngineFinished.
 */
namespace QUALERIO.Function.Engine
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using QUALERIO.Function.Reports;
    using QUALERIO.Function.Task;
    using QUALERIO.Function.Xml;
    using static QUALERIO.Function.NativeMethods;

    /// <summary>
    /// Runs the queued tasks on a worker thread: every object of every task is overwritten with the
    /// method's passes and removed (or only counted, when simulating), and a report is kept. Its
    /// events are raised on the thread that called Start.
    /// </summary>
    public static class Controller
    {
        public class EngineProgressEventArgs : EventArgs
        {
            public EngineProgressEventArgs(EngineProgress progress)
            {
                Progress = progress;
            }

            public EngineProgress Progress { get; private set; }

            /// <summary>One snapshot of a run, as the progress page shows it.</summary>
            public class EngineProgress
            {
                public string CurrentObject { get; internal set; }
                public string CurrentStatus { get; internal set; }
                public string CurrentStatusParallelProcessing { get; internal set; }
                public string CurrentTaskName { get; internal set; }
                public string Pass { get; internal set; }
                public string ItemCount { get; internal set; }
                public string DataAmount { get; internal set; }
                public string TimeLeft { get; internal set; }
                public string TaskCount { get; internal set; }
                public int ProgressInPercent { get; internal set; }
                /// <summary>The disk a status row belongs to; -1 for none.</summary>
                public int DiskId { get; internal set; } = -1;
                public string DataGridStatusMessage { get; internal set; }
                public string DataGridLogMessage { get; internal set; }
                /// <summary>True when the next log message starts a new row.</summary>
                public bool DataGridNextRowIsNewRow { get; internal set; }
                public bool Result { get; internal set; } = true;
                public bool TaskExecutionFinished { get; internal set; }
                public int ErrorCount { get; internal set; }
                public BaseTask Task { get; internal set; }

                /// <summary>
                /// A shallow copy: the strings and numbers are separate, but Task still refers to
                /// the same task object. Send and Finish post only such copies, because the worker
                /// keeps changing the original after posting.
                /// </summary>
                internal EngineProgress Copy()
                {
                    return (EngineProgress)MemberwiseClone();
                }
            }
        }

        public static event EventHandler<EngineProgressEventArgs> EngineProgressMessage;

        public static event EventHandler<EngineProgressEventArgs> EngineFinished;

        private static Run _run;
        private static EngineReport _lastReport;

        public static bool IsBusy
        {
            // _run is set in Start and set back to null by Finish, so this and AllTaksFinished
            // always give opposite answers.
            get { return _run != null; }
        }

        public static bool AllTaksFinished
        {
            get { return _run == null; }
        }

        /// <summary>Starts a run; reportPath, when given, is where an automatically saved report goes.</summary>
        public static void Start(Collection<BaseTask> actions, ESafeEraseMethode method, bool isAutoClean, bool onlyAnalyze, bool automaticSaveReports, string reportPath)
        {
            // SynchronizationContext.Current is captured on the calling thread; when it is null,
            // as on a thread without a UI loop, Raise runs handlers directly on the engine thread
            // instead.
            _run = new Run(actions.ToList(), new TMethod(method), onlyAnalyze, automaticSaveReports, reportPath, SynchronizationContext.Current);
            MessageChannel.UiContext = _run.Context;
            // _run is assigned before the thread starts, so IsBusy is already true when Start
            // returns.
            new Thread(_run.Execute) { IsBackground = true, Name = "Engine" }.Start();
        }

        /// <summary>
        /// Stops the run: at once when stopImmediately (an object may stay partly overwritten), else
        /// after the object being erased.
        /// </summary>
        public static void CancelOperation(bool stopImmediately)
        {
            // The run is read into a local because Finish can set _run to null on the worker
            // thread between the check and the writes.
            Run run = _run;
            if (run == null) return;
            // CancelImmediately is written before Cancelled, so by the time the worker sees
            // Cancelled it also sees the right CancelImmediately for the check passed to
            // item.Execute.
            run.CancelImmediately = stopImmediately;
            run.Cancelled = true;
        }

        /// <summary>Saves the last run's report; an empty path asks the user for one. Throws when it was not saved.</summary>
        public static void SaveReport(string path)
        {
            if (_lastReport == null) throw new InvalidOperationException("There is no report to save.");
            // A path that is still empty after asking ends in OperationCanceledException, so
            // callers can tell a dismissed prompt from a failed save.
            if (string.IsNullOrEmpty(path)) path = MessageChannel.AskForPath();
            if (string.IsNullOrEmpty(path)) throw new OperationCanceledException("No report path was chosen.");
            _lastReport.Save(path);
        }

        /// <summary>
        /// Where a report is saved automatically: the reports folder, with the date in its name and a
        /// number added when a report of the same second is there already.
        /// </summary>
        internal static string GetAutomaticReportPath()
        {
            string name = Path.Combine(SettingsClass.ReportsFolder, string.Format(QUALERIO.Strings.ReportWithDate, DateTime.Now.ToString(QUALERIO.Strings.DateFormatForFileName, CultureInfo.CurrentCulture)));
            string path = name + ".html";
            // Finds the first free name: if "name.html" exists it tries "name_2.html", then
            // "name_3.html", and so on.
            for (int number = 2; File.Exists(path); number++)
                path = string.Format(CultureInfo.InvariantCulture, "{0}_{1}.html", name, number);
            return path;
        }

        private static void Raise(Run run, EventHandler<EngineProgressEventArgs> handler, EngineProgressEventArgs.EngineProgress progress)
        {
            // The handler is read when Raise is called, but the null check runs only when the
            // posted callback executes.
            SendOrPostCallback raise = state => handler?.Invoke(null, new EngineProgressEventArgs(progress));
            // Post queues the callback and returns at once, so the worker never waits for the UI.
            if (run.Context != null) run.Context.Post(raise, null);
            else raise(null);
        }

        /// <summary>One run of the engine.</summary>
        private class Run
        {
            private readonly List<BaseTask> _tasks;
            private readonly TMethod _method;
            private readonly bool _onlyAnalyze;
            private readonly bool _automaticSaveReports;
            private readonly string _reportPath;
            /// <summary>
            /// The worker's working snapshot, updated field by field and never handed out directly.
            /// </summary>
            private readonly EngineProgressEventArgs.EngineProgress _progress = new EngineProgressEventArgs.EngineProgress();
            /// <summary>
            /// Runs from the start of Execute; GetTimeLeft scales its elapsed time.
            /// </summary>
            private readonly Stopwatch _clock = new Stopwatch();
            /// <summary>
            /// Time since the last progress message, used by Send to throttle block messages.
            /// </summary>
            private readonly Stopwatch _lastMessage = new Stopwatch();
            /// <summary>
            /// Units drive the percentage and time left, bytes the data amount, item counts the
            /// item text.
            /// </summary>
            private long _totalUnits;
            private long _doneUnits;
            private long _totalBytes;
            private long _doneBytes;
            private int _itemCount;
            private int _itemsDone;

            internal Run(List<BaseTask> tasks, TMethod method, bool onlyAnalyze, bool automaticSaveReports, string reportPath, SynchronizationContext context)
            {
                _tasks = tasks;
                _method = method;
                _onlyAnalyze = onlyAnalyze;
                _automaticSaveReports = automaticSaveReports;
                _reportPath = reportPath;
                Context = context;
            }

            internal SynchronizationContext Context { get; private set; }
            /// <summary>
            /// Both flags are volatile because CancelOperation writes them on another thread while
            /// the worker reads them.
            /// </summary>
            internal volatile bool Cancelled;
            internal volatile bool CancelImmediately;

            internal void Execute()
            {
                var report = new EngineReport(_method, _onlyAnalyze);
                try
                {
                    _clock.Start();
                    _lastMessage.Start();
                    // All items are collected before the first one is processed, so the totals
                    // below cover the whole run from the first message on.
                    var work = _tasks.Select(task => new KeyValuePair<BaseTask, List<WorkItem>>(task, WorkItem.Collect(task))).ToList();
                    foreach (var entry in work)
                        foreach (WorkItem item in entry.Value)
                        {
                            _totalUnits += item.Units(_method.Passes.Count);
                            _totalBytes += item.Size;
                            _itemCount++;
                        }

                    // A normal cancel is checked between tasks here and between items in
                    // ExecuteTask, so the current object is finished first.
                    for (int i = 0; i < work.Count && !Cancelled; i++)
                        ExecuteTask(work[i].Key, work[i].Value, i, work.Count, report);
                }
                catch (Exception ex)
                {
                    // Any exception that is not caught for a single item ends the whole run here
                    // and is written into the report.
                    LogClass.LogException(ex);
                    report.Failed(ex.Message);
                }
                // Finish is outside the try, so it runs after a failure too and clears _run.
                Finish(report);
            }

            private void ExecuteTask(BaseTask task, List<WorkItem> items, int index, int count, EngineReport report)
            {
                string taskName = task.NameWithProgram;
                report.BeginTask(taskName);
                _progress.Task = task;
                _progress.CurrentTaskName = taskName;
                _progress.TaskCount = string.Format(CultureInfo.CurrentCulture, Strings.XOfY, index + 1, count);
                _progress.TaskExecutionFinished = false;
                _progress.Result = true;
                _progress.DataGridStatusMessage = taskName;
                // The status row is sent once and then cleared, so later item messages do not
                // repeat it.
                Send(true);
                _progress.DataGridStatusMessage = null;

                bool taskResult = true;
                foreach (WorkItem item in items)
                {
                    if (Cancelled) break;
                    // &= on bools does not short-circuit, so ExecuteItem still runs for every item
                    // after an earlier failure.
                    taskResult &= ExecuteItem(task, item, report);
                }

                _progress.TaskExecutionFinished = true;
                _progress.Result = taskResult && !Cancelled;
                // Cancellation wins over errors: a cancelled task is reported as cancelled even if
                // some items also failed.
                _progress.DataGridStatusMessage = taskName + ": " + (Cancelled ? QUALERIO.Strings.CancelledByUser : taskResult ? QUALERIO.Strings.Successful : Strings.FinishedWithErrors);
                _progress.DataGridLogMessage = null;
                Send(true);
                _progress.DataGridStatusMessage = null;
            }

            private bool ExecuteItem(BaseTask task, WorkItem item, EngineReport report)
            {
                _progress.CurrentObject = item.DisplayName;
                _progress.CurrentStatus = _onlyAnalyze ? Strings.Simulating : Strings.Overwriting;
                _progress.CurrentStatusParallelProcessing = _progress.CurrentStatus + " " + item.DisplayName;
                _progress.DataGridLogMessage = item.DisplayName;
                _progress.DataGridNextRowIsNewRow = false;
                _progress.Result = true;
                Send(true);

                // Remembered so the item's progress can be set to its exact share afterwards,
                // whatever BlockWritten added.
                long unitsBefore = _doneUnits;
                string message = null;
                bool done;
                try
                {
                    // Only an immediate cancel reaches into an item; the lambda stays false for a
                    // normal cancel.
                    done = item.Execute(_method, _onlyAnalyze, BlockWritten, () => Cancelled && CancelImmediately);
                    // A false result with no exception is treated as a user cancel.
                    if (!done) message = QUALERIO.Strings.CancelledByUser;
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is NotSupportedException || ex is InvalidOperationException)
                {
                    LogClass.LogException(ex);
                    done = false;
                    message = ex.Message;
                }

                // Whatever the item did not use of its share still counts, so the bar reaches 100 %.
                _doneUnits = unitsBefore + item.Units(_method.Passes.Count);
                _doneBytes += item.Size;
                _itemsDone++;
                // Cancelled items count as errors too, since done is false for them.
                if (!done) _progress.ErrorCount++;
                report.AddObject(item.DisplayName, item.Size, message, item.IsSubObject);

                _progress.Result = done;
                _progress.DataGridLogMessage = item.DisplayName + " - " + (done ? (_onlyAnalyze ? Strings.Simulated : Strings.Erased) : message);
                _progress.DataGridNextRowIsNewRow = true;
                Send(true);
                return done;
            }

            private void BlockWritten(int pass, long bytes)
            {
                // pass is passed through only for the display; units are added from bytes whatever
                // the pass.
                _doneUnits += bytes;
                _progress.Pass = string.Format(CultureInfo.CurrentCulture, Strings.XOfY, pass, _method.Passes.Count);
                Send(false);
            }

            /// <summary>Sends the progress; block messages at most ten times a second.</summary>
            private void Send(bool always)
            {
                // Calls with always set skip the throttle, and every send restarts the timer, so a
                // block message comes at most every 100 ms after any message.
                if (!always && _lastMessage.ElapsedMilliseconds < 100) return;
                _lastMessage.Restart();
                // A run with no units shows 100. Otherwise integer division gives, for example,
                // 250 done of 1000 as 25, and Math.Min keeps it at or below 100.
                _progress.ProgressInPercent = _totalUnits == 0 ? 100 : (int)Math.Min(100, _doneUnits * 100 / _totalUnits);
                _progress.ItemCount = string.Format(CultureInfo.CurrentCulture, Strings.XOfY, _itemsDone, _itemCount);
                _progress.DataAmount = string.Format(CultureInfo.CurrentCulture, Strings.XOfY, Helper.Helper.GetReadableFileSize(_doneBytes), Helper.Helper.GetReadableFileSize(_totalBytes));
                _progress.TimeLeft = GetTimeLeft();
                Raise(this, EngineProgressMessage, _progress.Copy());
            }

            private string GetTimeLeft()
            {
                if (_doneUnits == 0 || _totalUnits == 0) return string.Empty;
                // Assumes the remaining units go at the average speed so far: 30 s elapsed with
                // 250 of 1000 units done gives 30 × 750 / 250 = 90 s, shown as "00:01:30".
                double seconds = _clock.Elapsed.TotalSeconds * (_totalUnits - _doneUnits) / _doneUnits;
                return TimeSpan.FromSeconds(Math.Round(seconds)).ToString("c", CultureInfo.InvariantCulture);
            }

            private void Finish(EngineReport report)
            {
                report.End(Cancelled);
                // The report is stored before the automatic save, so SaveReport can still save it
                // when that save fails.
                _lastReport = report;
                if (_automaticSaveReports)
                {
                    try
                    {
                        // An explicit reportPath wins; otherwise a new name is made in the reports
                        // folder.
                        report.Save(string.IsNullOrEmpty(_reportPath) ? GetAutomaticReportPath() : _reportPath);
                    }
                    catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                    {
                        LogClass.LogException(ex);
                    }
                }
                // Selections are cleared after every real run, cancelled or failed ones included,
                // but kept after a simulation.
                if (!_onlyAnalyze)
                {
                    // What was erased is gone, so the pages start empty again.
                    foreach (BaseTask task in _tasks)
                        task.UserSelectedFileSystemObjects.Clear();
                }

                var finished = _progress.Copy();
                // The finished message shows the method name where the pass count was and the
                // number of items done instead of "x of y".
                finished.Pass = _method.Name;
                finished.ItemCount = _itemsDone.ToString(CultureInfo.CurrentCulture);
                finished.DataAmount = Helper.Helper.GetReadableFileSize(_doneBytes);
                finished.ProgressInPercent = 100;
                // Cleared before EngineFinished is posted, so its handlers already see IsBusy
                // false and can start another run.
                _run = null;
                Raise(this, EngineFinished, finished);
            }
        }
    }
}
