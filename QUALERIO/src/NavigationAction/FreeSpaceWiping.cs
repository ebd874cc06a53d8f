/*
 * Singleton navigation entry for wiping free space. On first access it copies its name and
 * description from the FreeSpaceWipingTask singleton, binds that task as EngineTask, and sets
 * FreeSpaceWipingControl as the view type that NavigationBase creates on demand.
 */
namespace QUALERIO.NavigationAction
{
    #region Using Directives
    using QUALERIO.Controls;
    using QUALERIO.Function;
    using QUALERIO.Function.Task;
    using QUALERIO.Properties;
    #endregion
    internal class FreeSpaceWiping : NavigationBase
    {
        private static FreeSpaceWiping _instance;

        internal static FreeSpaceWiping Instance
        {
            get
            {
                // Created once; Name and Description are copied at this moment, and the base
                // constructor registers the instance in AllNavigationActions.
                if (_instance == null)
                {
                    _instance = new FreeSpaceWiping
                                    {
                                        Name = FreeSpaceWipingTask.Instance.Name,
                                        Description = FreeSpaceWipingTask.Instance.Description,
                                        Image =
                                            AdditionalResources.GetBitmap(
                                                ImageResourceNames.FreeSpaceDelete_32),
                                        NavigationControlType = typeof(FreeSpaceWipingControl),
                                        EngineTask = FreeSpaceWipingTask.Instance
                                    };
                }
                return _instance;
            }
        }
    }
}
