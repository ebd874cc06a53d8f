namespace QUALERIO.Function
{
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;

    public static class SeHelp
    {
        /// <summary>Opens the help file beside the program at the topic.</summary>
        public static void ShowHelp(int helpTopicId)
        {
            string helpFile = Path.Combine(Constants.ProgramFolder, Properties.Resources.HelpFileName);
            Help.ShowHelp(null, helpFile, HelpNavigator.TopicId, helpTopicId.ToString(CultureInfo.InvariantCulture));
        }
    }
}
