namespace QUALERIO.Function
{
    using System;
    using System.Collections.ObjectModel;
    using QUALERIO.Function.Task;

    /// <summary>The queue of tasks the next run executes, in the order they were queued.</summary>
    public static class TasksToExecute
    {
        private static readonly Collection<BaseTask> Tasks = new Collection<BaseTask>();

        /// <summary>Raised whenever a task is added or removed.</summary>
        public static event EventHandler<EventArgs> Changed;

        public static Collection<BaseTask> MarkedForExecution
        {
            get { return Tasks; }
        }

        public static int Count
        {
            get { return Tasks.Count; }
        }

        /// <summary>True while the queue was filled by the analysis's Clean rather than by the user.</summary>
        public static bool IsAutomaticCreatedCollection { get; set; }

        /// <summary>Queues a task once; a task that is not enabled is refused.</summary>
        public static bool Add(BaseTask task)
        {
            if (task == null || !task.Enabled) return false;
            if (!Tasks.Contains(task)) Tasks.Add(task);
            OnChanged();
            return true;
        }

        public static void Remove(BaseTask task)
        {
            if (Tasks.Remove(task)) OnChanged();
        }

        public static void Clear()
        {
            Tasks.Clear();
            IsAutomaticCreatedCollection = false;
            OnChanged();
        }

        private static void OnChanged()
        {
            Changed?.Invoke(null, EventArgs.Empty);
        }
    }
}
