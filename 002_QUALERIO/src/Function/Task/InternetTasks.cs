namespace QUALERIO.Function.Task
{
    /// <summary>The data of the installed browsers, as ChildTasks grouped by browser.</summary>
    public class DeleteInternetFilesTask : BaseTask
    {
        private static DeleteInternetFilesTask _instance;

        public static DeleteInternetFilesTask Instance
        {
            get { return _instance ?? (_instance = new DeleteInternetFilesTask()); }
        }

        public override bool Enabled
        {
            get { return ChildTasks.Count > 0; }
        }

        public override string ReasonForNotAvailible
        {
            get { return Enabled ? string.Empty : Strings.NoBrowserFound; }
        }
    }
}
