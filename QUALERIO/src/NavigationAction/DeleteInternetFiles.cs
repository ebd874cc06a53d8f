/*
 * Singleton navigation entry for deleting internet files. On first access it copies its name and
 * description from the DeleteInternetFilesTask singleton, binds that task as EngineTask, and sets
 * DeleteInternetFilesControl as the view type that NavigationBase instantiates on demand.
 */
namespace QUALERIO.NavigationAction
{
    #region Using Directive
    using QUALERIO.Controls;
    using QUALERIO.Function;
    using QUALERIO.Function.Task;
    using QUALERIO.Properties;
    #endregion

    internal class DeleteInternetFiles : NavigationBase
    {
        private static DeleteInternetFiles _instance;

        public static DeleteInternetFiles Instance
        {
            get
            {
                // Name and Description are copied once, so later changes on the task do not reach
                // this entry. The base constructor registers the instance in AllNavigationActions.
                if (_instance == null)
                {
                    _instance = new DeleteInternetFiles
                                    {
                                        Name = DeleteInternetFilesTask.Instance.Name,
                                        Description = DeleteInternetFilesTask.Instance.Description,
                                        Image =
                                            AdditionalResources.GetBitmap(ImageResourceNames.InternetFilesDelete_32),
                                        NavigationControlType = typeof(DeleteInternetFilesControl),
                                        EngineTask = DeleteInternetFilesTask.Instance
                                    };
                }
                return _instance;
            }
        }

    }
}
