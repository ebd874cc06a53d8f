/*
 * Singleton navigation entries whose only configured field is the view type: task execution,
 * analyser options, options, reports and the start page. ExecuteTasks also keeps a Finish flag. It
 * is cleared on start and on OnChange, and set on stop, so it records whether the last run has
 * ended.
 */
namespace QUALERIO.NavigationAction
{
    #region Using Directives

    using QUALERIO.Controls;

    #endregion Using Directives

    internal class ExecuteTasks : NavigationBase
    {
        private static ExecuteTasks _instance;
        /// <summary>
        /// True only after OnStopped; OnStarted and OnChange reset it to false.
        /// </summary>
        internal bool Finish = false;
        #region Properties

        internal static ExecuteTasks Instance
        {
            get
            {
                // Created once; the base constructor registers the instance in
                // AllNavigationActions.
                if (_instance != null) return _instance;
                else
                {
                    _instance = new ExecuteTasks
                                    {                                        
                                        NavigationControlType = typeof(ExecuteAction)
                                    };
                    return _instance;
                }
            }
        }
        #endregion
        internal override void OnStarted()
        {
            base.OnStarted();
            // The base call raises NavigationActionStarted first, so its handlers still see the
            // previous value of Finish.
            Finish = false;
        }
        internal override void OnStopped()
        {
            base.OnStopped();
            // Set after the stopped event is raised, so the event's handlers still read the
            // previous value.
            Finish = true;
        }
        internal override void OnChange()
        {
            // Resets the flag without raising any event.
            Finish = false;
        }
    }

    internal class ShowAnalyserOptions : NavigationBase
    {
        private static ShowAnalyserOptions _instance;

        internal static ShowAnalyserOptions Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Created once with only a view type; the base constructor registers it.
                    _instance = new ShowAnalyserOptions
                                    {
                                        NavigationControlType = typeof(AnalyserOptionsUserControl)
                                    };
                }
                return _instance;
            }
        }
    }

    internal class ShowOptions : NavigationBase
    {
        private static ShowOptions _instance;

        internal static ShowOptions Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Created once with only a view type; the base constructor registers it.
                    _instance = new ShowOptions
                                    {
                                        NavigationControlType = typeof(Options)
                                    };
                }
                return _instance;
            }
        }
    }

    internal class ShowReportMenu : NavigationBase
    {
        private static ShowReportMenu _instance;

        internal static ShowReportMenu Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Created once with only a view type; the base constructor registers it.
                    _instance = new ShowReportMenu
                                    {
                                        NavigationControlType = typeof(Reports)
                                    };
                }
                return _instance;
            }
        }
    }

    internal class ShowStartMenu : NavigationBase
    {
        private static ShowStartMenu _instance;

        #region Properties

        public static ShowStartMenu Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Created once with only a view type; the base constructor registers it.
                    _instance = new ShowStartMenu
                                    {
                                        NavigationControlType = typeof(Start)
                                    };
                }
                return _instance;
            }
        }



        #endregion Properties
    }
}
