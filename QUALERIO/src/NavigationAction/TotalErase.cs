/*
 * Supplies the single, lazily created navigation entry for the total-erase action. It copies its
 * name and description from TotalEraseTask.Instance and names TotalEraseControl as its page. Its
 * AlsoDeleteExternalDrives option is not stored here but is read from and written to the shared
 * engine task.
 */
namespace QUALERIO.NavigationAction
{
    using QUALERIO.Controls;
    using QUALERIO.Function;
    using QUALERIO.Function.Task;
    using QUALERIO.Properties;

    internal class TotalErase : NavigationBase
    {
        private static TotalErase _instance;

        internal static TotalErase Instance
        {
            get
            {
                // The entry is created on first access, and later calls return the same object, so
                // every caller of Instance shares one entry and its EngineTask.
                if (_instance == null)
                {
                    _instance = new TotalErase
                                    {
                                        Name = TotalEraseTask.Instance.Name,
                                        Description = TotalEraseTask.Instance.Description,
                                        Image = AdditionalResources.GetBitmap(ImageResourceNames.ComputerDelete_32),
                                        NavigationControlType = typeof(TotalEraseControl),
                                        EngineTask = TotalEraseTask.Instance
                                    };
                }

                return _instance;
            }
        }

        public bool AlsoDeleteExternalDrives
        {
            get
            {
                // The cast holds because Instance assigns TotalEraseTask.Instance as EngineTask;
                // note that both accessors go through the static _instance, not through this
                // object.
                TotalEraseTask totalEraseInstance = (TotalEraseTask)_instance.EngineTask;
                return totalEraseInstance.AlsoDeleteExternalDrives;
            }

            set
            {
                TotalEraseTask totalEraseInstance = (TotalEraseTask)_instance.EngineTask;
                totalEraseInstance.AlsoDeleteExternalDrives = value;
            }
        }
    }
}
