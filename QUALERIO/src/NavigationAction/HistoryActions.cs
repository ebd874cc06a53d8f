/*
 * Two singleton navigation entries, back and forward, that set no name, image, task or view type.
 * The shown code only creates each one once and registers it through the base constructor.
 */
namespace QUALERIO.NavigationAction
{
    internal class HistoryBack : NavigationBase
    {
        private static HistoryBack _instance;

        internal static HistoryBack Instance
        {
            get
            {
                if (_instance == null)
                {                    
                    // Created without any fields set; the base constructor adds it to
                    // AllNavigationActions.
                    _instance = new HistoryBack();
                }
                return _instance;
            }
        }
    }

    internal class HistoryForward : NavigationBase
    {
        private static HistoryForward _instance;

        internal static HistoryForward Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Created without any fields set; the base constructor adds it to
                    // AllNavigationActions.
                    _instance = new HistoryForward();
                }
                return _instance;
            }
        }
    }
}
