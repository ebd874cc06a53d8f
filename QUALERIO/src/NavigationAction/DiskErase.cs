/*
 * Singleton navigation entry for erasing a disk. On first access it copies its name and
 * description from the DiskEraseTask singleton, binds that task as EngineTask, and sets
 * DiskEraseControl as the view type that NavigationBase creates on demand.
 */
namespace QUALERIO.NavigationAction
{
    #region Using Directives
    using QUALERIO.Controls;    
    using QUALERIO.Function;
    using QUALERIO.Function.Task;
    using QUALERIO.Properties;
    #endregion

    internal class DiskErase : NavigationBase
    {
        private static DiskErase _instance;

        internal static DiskErase Instance
        {
            get
            {
                // Created once; the base constructor registers the instance in
                // AllNavigationActions.
                if (_instance == null)
                {
                    _instance = new DiskErase
                                    {
                                        Name = DiskEraseTask.Instance.Name,
                                        Description = DiskEraseTask.Instance.Description,
                                        Image = AdditionalResources.GetBitmap(ImageResourceNames.HDDelete_32),
                                        NavigationControlType = typeof(DiskEraseControl),
                                        EngineTask = DiskEraseTask.Instance
                                    };
                }
                return _instance;
            }

        }
    }
}
