/*
 * Singleton navigation entry for deleting Windows and application files. On first access it copies
 * its name and description from the DeleteWindowsAndAppFilesTask singleton, binds that task as
 * EngineTask, and uses DeleteWindowsAndAppFilesControl as its view type. Its image is the same one
 * used by the temporary-files entry.
 */
namespace QUALERIO.NavigationAction
{
    #region Using Directives
    using QUALERIO.Controls;    
    using QUALERIO.Function;
    using QUALERIO.Function.Task;
    using QUALERIO.Properties;
    #endregion
    internal class DeleteWindowsAndAppFiles : NavigationBase
    {
        private static DeleteWindowsAndAppFiles _instance;

        #region Propertys
        internal static DeleteWindowsAndAppFiles Instance
        {
            get
            {
                // Created once; the copied Name and Description do not follow later changes on the
                // task, and the base constructor registers the instance.
                if (_instance == null)
                {
                    _instance = new DeleteWindowsAndAppFiles
                                    {
                                        Name = DeleteWindowsAndAppFilesTask.Instance.Name,
                                        Description = DeleteWindowsAndAppFilesTask.Instance.Description,
                                        Image =
                                            AdditionalResources.GetBitmap(ImageResourceNames.WinTempDelete_32),
                                        NavigationControlType = typeof(DeleteWindowsAndAppFilesControl),
                                        EngineTask = DeleteWindowsAndAppFilesTask.Instance
                                    };
                }
                return _instance;
            }
        }
        #endregion
    }
}
