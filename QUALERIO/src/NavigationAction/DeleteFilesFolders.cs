/*
 * Singleton navigation entry for deleting files and folders. On first access it copies its name
 * and description from the DeleteFilesFoldersTask singleton, binds that task as EngineTask, and
 * sets DeleteFilesFoldersControl as the view that NavigationBase creates on demand.
 */
namespace QUALERIO.NavigationAction
{
    #region Using Directive
    using QUALERIO.Controls;
    using QUALERIO.Function;
    using QUALERIO.Function.Task;
    using QUALERIO.Properties;
    #endregion

    internal class DeleteFilesFolders : NavigationBase
    {
        private static DeleteFilesFolders _instance;

        #region Properties
        public static DeleteFilesFolders Instance
        {
            get
            {
                // Name and Description are copied once, so later changes on the task do not reach
                // this entry. The base constructor registers the new instance in
                // AllNavigationActions.
                if (_instance == null)
                {
                    _instance = new DeleteFilesFolders
                                    {
                                        Name = DeleteFilesFoldersTask.Instance.Name,
                                        Description = DeleteFilesFoldersTask.Instance.Description,
                                        Image = AdditionalResources.GetBitmap(ImageResourceNames.FilesFoldersLöschen_32),
                                        NavigationControlType = typeof(DeleteFilesFoldersControl),
                                        EngineTask = DeleteFilesFoldersTask.Instance
                                    };
                }
                return _instance;
            }
        }
        #endregion
    }
}
