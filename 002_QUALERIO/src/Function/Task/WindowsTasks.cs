namespace QUALERIO.Function.Task
{
    /// <summary>The eight Windows and application areas, as ChildTasks of one task.</summary>
    public class DeleteWindowsAndAppFilesTask : BaseTask
    {
        private static DeleteWindowsAndAppFilesTask _instance;

        public static DeleteWindowsAndAppFilesTask Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DeleteWindowsAndAppFilesTask();
                    _instance.ChildTasks.AddRange(new BaseTask[]
                    {
                        DeleteLastOpenedFilesTask.Instance, DeletePicturePreviewCacheTask.Instance,
                        DeleteTempWindowsFilesTask.Instance, DeleteRecyclerTask.Instance,
                        DeleteAdobeFlashTask.Instance, DeleteDumpsTask.Instance,
                        DeleteCheckDiskFilesTask.Instance, DeleteFTPAccountsTask.Instance
                    });
                }
                return _instance;
            }
        }
    }

    public class DeleteLastOpenedFilesTask : BaseTask
    {
        private static DeleteLastOpenedFilesTask _instance;

        public static DeleteLastOpenedFilesTask Instance
        {
            get { return _instance ?? (_instance = new DeleteLastOpenedFilesTask()); }
        }
    }

    public class DeletePicturePreviewCacheTask : BaseTask
    {
        private static DeletePicturePreviewCacheTask _instance;

        public static DeletePicturePreviewCacheTask Instance
        {
            get { return _instance ?? (_instance = new DeletePicturePreviewCacheTask()); }
        }
    }

    public class DeleteTempWindowsFilesTask : BaseTask
    {
        private static DeleteTempWindowsFilesTask _instance;

        public static DeleteTempWindowsFilesTask Instance
        {
            get { return _instance ?? (_instance = new DeleteTempWindowsFilesTask()); }
        }
    }

    public class DeleteRecyclerTask : BaseTask
    {
        private static DeleteRecyclerTask _instance;

        public static DeleteRecyclerTask Instance
        {
            get { return _instance ?? (_instance = new DeleteRecyclerTask()); }
        }
    }

    public class DeleteAdobeFlashTask : BaseTask
    {
        private static DeleteAdobeFlashTask _instance;

        public static DeleteAdobeFlashTask Instance
        {
            get { return _instance ?? (_instance = new DeleteAdobeFlashTask()); }
        }
    }

    public class DeleteDumpsTask : BaseTask
    {
        private static DeleteDumpsTask _instance;

        public static DeleteDumpsTask Instance
        {
            get { return _instance ?? (_instance = new DeleteDumpsTask()); }
        }
    }

    public class DeleteCheckDiskFilesTask : BaseTask
    {
        private static DeleteCheckDiskFilesTask _instance;

        public static DeleteCheckDiskFilesTask Instance
        {
            get { return _instance ?? (_instance = new DeleteCheckDiskFilesTask()); }
        }
    }

    public class DeleteFTPAccountsTask : BaseTask
    {
        private static DeleteFTPAccountsTask _instance;

        public static DeleteFTPAccountsTask Instance
        {
            get { return _instance ?? (_instance = new DeleteFTPAccountsTask()); }
        }
    }
}
