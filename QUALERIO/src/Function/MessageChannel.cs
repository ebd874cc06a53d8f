namespace QUALERIO.Function
{
    using System;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>Raised when the engine asks the user a question.</summary>
    public delegate void QuestionEvent(object sender, MessageChannel.QuestionEventArgs e);

    /// <summary>
    /// How the engine, which runs on a worker thread, talks to the user: it raises a question or asks
    /// for a report path and waits until the window answers; and how the window pauses it.
    /// </summary>
    public static class MessageChannel
    {
        private static readonly ManualResetEvent ContinueEngine = new ManualResetEvent(true);
        private static readonly AutoResetEvent AnswerGiven = new AutoResetEvent(false);
        private static DialogResult _answer;

        public enum EIcon
        {
            None,
            Info,
            Warning,
            Question,
            Error
        }

        /// <summary>What a question shows: texts, up to three buttons and their results.</summary>
        public class QuestionParameter
        {
            public string Caption { get; set; }
            public string MessageText { get; set; }
            public string SecondMessageText { get; set; }
            public string ButtonLeftText { get; set; }
            public string ButtonMiddleText { get; set; }
            public string ButtonRightText { get; set; }
            public DialogResult ButtonLeftResult { get; set; }
            public DialogResult ButtonMiddleResult { get; set; }
            public DialogResult ButtonRightResult { get; set; }
            public EIcon MessageIcon { get; set; }
            public DialogResult DefaultDialogResult { get; set; }
            /// <summary>Stores the "don't show again" check box; null hides it.</summary>
            public SettingsClass.SetBoolSettingDelegate SetSettingAfterClose { get; set; }
            public bool UseLargeButtons { get; set; }
        }

        public class QuestionEventArgs : EventArgs
        {
            public QuestionEventArgs(QuestionParameter questionParameters)
            {
                QuestionParameters = questionParameters;
            }

            public QuestionParameter QuestionParameters { get; private set; }
        }

        public class PathNessaryEventArgs : EventArgs
        {
        }

        public static event QuestionEvent QuestionEvent;

        public static event EventHandler<PathNessaryEventArgs> PathNessaryEvent;

        /// <summary>The path the window chose; empty when the user cancelled.</summary>
        public static string PathResult { get; set; }

        /// <summary>Set by the window once PathResult holds its answer.</summary>
        public static EventWaitHandle WaitHandle { get; } = new AutoResetEvent(false);

        /// <summary>The window's answer to the open question.</summary>
        public static void SendAnswer(DialogResult answer)
        {
            _answer = answer;
            AnswerGiven.Set();
        }

        public static void SendPauseEngine()
        {
            ContinueEngine.Reset();
        }

        public static void SendContinueEngine()
        {
            ContinueEngine.Set();
        }

        /// <summary>The window's thread; the engine sets it when it starts a run.</summary>
        internal static SynchronizationContext UiContext { get; set; }

        /// <summary>Runs the action on the window's thread and returns when it is done.</summary>
        internal static void OnUiThread(Action action)
        {
            if (UiContext != null && SynchronizationContext.Current != UiContext)
                UiContext.Send(state => action(), null);
            else
                action();
        }

        /// <summary>The engine calls this between steps; it returns once the window lets it go on.</summary>
        internal static void WaitWhilePaused()
        {
            ContinueEngine.WaitOne();
        }

        /// <summary>Asks the window and waits for its answer; Cancel when no window listens.</summary>
        internal static DialogResult AskQuestion(QuestionParameter question)
        {
            QuestionEvent handler = QuestionEvent;
            if (handler == null) return DialogResult.Cancel;
            AnswerGiven.Reset();
            _answer = DialogResult.Cancel;
            OnUiThread(() => handler(null, new QuestionEventArgs(question)));
            AnswerGiven.WaitOne();
            return _answer;
        }

        /// <summary>Asks the window for a report path and waits; empty when none was chosen.</summary>
        internal static string AskForPath()
        {
            EventHandler<PathNessaryEventArgs> handler = PathNessaryEvent;
            if (handler == null) return string.Empty;
            PathResult = string.Empty;
            WaitHandle.Reset();
            OnUiThread(() => handler(null, new PathNessaryEventArgs()));
            WaitHandle.WaitOne();
            return PathResult;
        }
    }
}
