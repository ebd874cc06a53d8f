namespace QUALERIO.NavigationAction
{
    using System;

    /// <summary>
    /// Switches the page the main window shows and keeps the navigation history: first
    /// RequestActionChanged with the page being left as sender, then ActionChanged with the new
    /// action as sender. HistoryBack and HistoryForward move through the history instead of adding
    /// to it.
    /// </summary>
    internal static class Controller
    {
        internal class ActionChangedEventArgs : EventArgs
        {
            internal ActionChangedEventArgs(NavigationBase newAction)
            {
                NewAction = newAction;
            }

            internal NavigationBase NewAction { get; private set; }
        }

        internal static event EventHandler<ActionChangedEventArgs> RequestActionChanged;

        internal static event EventHandler<ActionChangedEventArgs> ActionChanged;

        internal static void ActionOnChanged(NavigationBase action)
        {
            NavigationBase leftAction = NavigationHistory.CurrentAction;

            // Back on the first entry or forward on the last one has nowhere to go.
            if (action is HistoryBack)
            {
                if (NavigationHistory.IsFirstItem) return;
                NavigationHistory.MoveBack();
            }
            else if (action is HistoryForward)
            {
                if (NavigationHistory.IsLastItem) return;
                NavigationHistory.MoveNext();
            }
            else if (action != leftAction)
            {
                // Opening the page already shown again is no new step of the history.
                NavigationHistory.AddItem(action);
            }

            NavigationBase newAction = NavigationHistory.CurrentAction;
            RequestActionChanged?.Invoke(leftAction, new ActionChangedEventArgs(newAction));
            newAction.OnChange();
            ActionChanged?.Invoke(newAction, new ActionChangedEventArgs(newAction));
        }
    }
}
