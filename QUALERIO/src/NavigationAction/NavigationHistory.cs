namespace QUALERIO.NavigationAction
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary> This class stores all user actions in the GUI </summary>
    internal static class NavigationHistory
    {
        #region Vars

        /// <summary> Holds all seleceted navigation-actions in a list. </summary>
        private static readonly Collection<int> History = new Collection<int>();

        /// <summary> Holds the index of the currently selected navigation-action history-item </summary>
        private static int _currentSelectedHistoryItemIndex; 

        #endregion

        /// <summary> Raised, when history is cleared </summary>
        internal static event EventHandler<EventArgs> NavigationHistoryCleared;

        /// <summary> Invokes the <see cref="NavigationHistoryCleared"/> event. </summary>
        private static void InvokeNavigationHistoryCleared(EventArgs e)
        {
            #pragma warning disable CC0031 // Check for null before calling a delegate
            // Copying the delegate first means a handler removed between the check and the call is
            // not invoked on null.
            var handler = NavigationHistoryCleared;
            if (handler != null) handler(null, e);
            #pragma warning restore CC0031 // Check for null before calling a delegate
        }

        /// <summary> 
        /// Gets the current action (the one the user is looking at right now). Returns NULL if no history-entries exist.
        /// </summary>
        internal static NavigationBase CurrentAction
        {
            get
            {
                try
                {
                    // Stores hash codes and resolves them through AllNavigationActions, so an
                    // action's hash must stay stable while it is in the history.
                    return NavigationBase.AllNavigationActions[History[_currentSelectedHistoryItemIndex]];
                }
                catch (ArgumentOutOfRangeException)
                {
                    return null;
                }
            }
        }

        /// <summary> Clears the history. After call of this method, the history-property "IsLast" and "IsFirst" returns true </summary>
        internal static void ClearHistory()
        {
            History.Clear();
            // After clearing, index 0 with no items makes both IsFirstItem and IsLastItem true.
            _currentSelectedHistoryItemIndex = 0;
            InvokeNavigationHistoryCleared(new EventArgs());
        }

        /// <summary> Returns true when selected history-entry is the first item of the history </summary>
        public static bool IsFirstItem
        {
            get
            {
                return _currentSelectedHistoryItemIndex == 0;
            }
        }

        /// <summary> Returns true when selected history-entry is the last item of the history </summary>
        public static bool IsLastItem
        {
            get
            {
                if (History.Count == 0) return true;
                else return _currentSelectedHistoryItemIndex == (History.Count - 1);
            }
        }

        /// <summary>
        /// Adds a new history-item to the end of the history. Removes all follow-up elements when this method is not called
        /// when the last history-item is selected.
        /// </summary>
        /// <param name="item"></param>
        public static void AddItem(NavigationBase item)
        {
            // Only trims when the user has moved back; for example with 5 entries and index 2,
            // entries 3 and 4 are removed before adding.
            if (_currentSelectedHistoryItemIndex + 1 != History.Count
                     && History.Count != 0)
            {
                for (int i = History.Count - 1; i > -1; i--)
                {
                    // Removes from the end until the count is index + 1, so the selected entry and
                    // those before it survive.
                    if (History.Count - 1 > _currentSelectedHistoryItemIndex) History.RemoveAt(i);
                }
            }

            // The new entry becomes the selected one; the index is set to the count before the
            // add.
            _currentSelectedHistoryItemIndex = History.Count;
            History.Add(item.GetHashCode());
        }

        /// <summary> Moves one entry back - does nothong when "IsFirstItem" is true </summary>
        public static void MoveBack()
        {
            // Guarding on IsFirstItem keeps the index from going below zero.
            if (IsFirstItem) { return; }

            _currentSelectedHistoryItemIndex--;
        }

        /// <summary> Moves one entry forward - does nothong when "IsLastItem" is true </summary>
        public static void MoveNext()
        {
            // On an empty history IsLastItem is true, so the index cannot move past the end.
            if (IsLastItem) { return; }

            _currentSelectedHistoryItemIndex++;
        }
    }
}
