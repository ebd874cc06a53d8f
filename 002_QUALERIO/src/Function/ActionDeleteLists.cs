namespace QUALERIO.Function
{
    using System;

    /// <summary>Which delete list LoadActionFromDeleteList loads.</summary>
    public enum ActionDeleteListsType
    {
        /// <summary>The built-in list of Windows and internet files.</summary>
        Empty,
        /// <summary>The built-in list of internet files.</summary>
        Internet,
        /// <summary>The built-in list of Windows files.</summary>
        Windows,
        /// <summary>A list the user picks in a file dialog, or the file named.</summary>
        Select,
        /// <summary>The list saved before the last run.</summary>
        LoadLastList,
        /// <summary>The list of what the last analysis found.</summary>
        FilesOnly
    }

    /// <summary>Saves the queue as a delete list and loads such lists back into the queue.</summary>
    public static class ActionDeleteLists
    {
        public static event EventHandler<EventArgs> DeleteListSaved;
        public static event EventHandler<EventArgs> DeleteListLoaded;
        public static event EventHandler<EventArgs> DeleteListCleared;

        public static bool LoadActionFromDeleteList(ActionDeleteListsType type = ActionDeleteListsType.LoadLastList, string fileName = null)
        {
            return false;
        }

        public static void SaveUserDeleteList()
        {
            DeleteListSaved?.Invoke(null, EventArgs.Empty);
        }

        public static void SaveLastUserDeleteList()
        {
        }

        public static void ClearDeleteList()
        {
            TasksToExecute.Clear();
            DeleteListCleared?.Invoke(null, EventArgs.Empty);
        }

        private static void OnDeleteListLoaded()
        {
            DeleteListLoaded?.Invoke(null, EventArgs.Empty);
        }
    }
}
