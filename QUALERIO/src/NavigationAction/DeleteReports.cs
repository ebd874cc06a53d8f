/*
 * Singleton navigation entry for deleting reports. Its name, description and engine task come from
 * the DeleteReportsTask singleton, and no view type is set. DeleteReportsList passes a report
 * straight to that task.
 */
namespace QUALERIO.NavigationAction
{
    using QUALERIO.Function.Task;
    using QUALERIO.Function.Xml;
    using QUALERIO.Properties;

    internal class DeleteReports : NavigationBase
    {
        private static DeleteReports _instance;

        internal static DeleteReports Instance
        {
            get
            {
                // Created on first access; the base constructor registers it in
                // AllNavigationActions.
                if (_instance == null)
                {
                    _instance = new DeleteReports
                    {
                        Name = DeleteReportsTask.Instance.Name,
                        Image = Function.AdditionalResources.GetBitmap(ImageResourceNames.FilesFoldersLöschen_32),
                        Description = DeleteReportsTask.Instance.Description,
                        EngineTask = DeleteReportsTask.Instance
                    };
                }
                return _instance;
            }
        }

        internal static bool DeleteReportsList(XmlReportLite toDelete)
        {
            // Returns the task's result unchanged, without going through Instance.
            return DeleteReportsTask.Instance.DeleteReportList(toDelete);
        }
    }
}
