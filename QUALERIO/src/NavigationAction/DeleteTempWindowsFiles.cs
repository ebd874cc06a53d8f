/*
 * Singleton navigation entry for deleting temporary Windows files. On first access it takes its
 * name, description and engine task from the DeleteTempWindowsFilesTask singleton. Unlike most
 * entries, it sets no view type.
 */
namespace QUALERIO.NavigationAction
{
    #region Using Directives
    using QUALERIO.Function;
    using QUALERIO.Function.Task;
    using QUALERIO.Properties;
    #endregion

    internal class DeleteTempWindowsFiles : NavigationBase
    {
        private static DeleteTempWindowsFiles _instance;

        #region Propertys

        internal static DeleteTempWindowsFiles Instance
        {
            get
            {
                // Created once; Name and Description are copied from the task at this moment, and
                // the base constructor registers the instance in AllNavigationActions.
                if (_instance == null)
                {
                    _instance = new DeleteTempWindowsFiles
                                    {
                                        Name = DeleteTempWindowsFilesTask.Instance.Name,
                                        Description = DeleteTempWindowsFilesTask.Instance.Description,
                                        Image = AdditionalResources.GetBitmap(ImageResourceNames.WinTempDelete_32),
                                        EngineTask = DeleteTempWindowsFilesTask.Instance
                                    };
                }
                return _instance;
            }
        }
        #endregion
    }
}
