namespace QUALERIO.Function.Xml
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>Outcome of a run as a report states it.</summary>
    public enum XmlReportStatus
    {
        Ok,
        Attention,
        TakeUpsNotWritten,
        Error
    }

    /// <summary>
    /// The head of a report page: the three metadata comments that open every report, written by the
    /// engine and by the converter, e.g. "&lt;!-- $StatusOk --&gt;", "&lt;!-- $IsAnalysefalse --&gt;",
    /// "&lt;!-- $TasksFiles,Recycle bin--&gt;". The marker and its value have no separator.
    /// </summary>
    public class XmlReportLite
    {
        public string FileName { get; private set; }

        public bool IsAnalyse { get; private set; }

        /// <summary>A status that is none of the known names reads as a value outside the enum.</summary>
        public XmlReportStatus ReportStatus { get; private set; }

        public IEnumerable<string> XmlReportTasks { get; private set; }

        public DateTime CreationDate { get; private set; }

        /// <summary>Every report page in SettingsClass.ReportsFolder, newest first.</summary>
        public static IEnumerable<XmlReportLite> GetAllReports()
        {
            var reports = new List<XmlReportLite>();
            string folder = SettingsClass.ReportsFolder;
            if (!Directory.Exists(folder)) return reports;

            foreach (string file in Directory.GetFiles(folder, "*.html"))
            {
                XmlReportLite report = ReadReport(file);
                if (report != null) reports.Add(report);
            }
            reports.Sort((a, b) => b.CreationDate.CompareTo(a.CreationDate));
            return reports;
        }

        /// <summary>Reads the head of one page; null when it is not a report.</summary>
        internal static XmlReportLite ReadReport(string file)
        {
            var report = new XmlReportLite { FileName = file, CreationDate = File.GetLastWriteTime(file), ReportStatus = (XmlReportStatus)(-1) };
            bool isReport = false;
            // Pages are written as UTF-16 with a byte order mark; the reader follows the mark.
            using (var reader = new StreamReader(file, Encoding.Unicode, true))
            {
                for (int i = 0; i < 3; i++)
                {
                    string value = GetMetaDataValue(reader.ReadLine());
                    if (value == null) continue;
                    if (value.StartsWith(EllaTro.Program.MetaDataStatusVariable, StringComparison.Ordinal))
                    {
                        XmlReportStatus status;
                        QUALERIO.Xml.XmlReportStatus converterStatus;
                        string statusName = value.Substring(EllaTro.Program.MetaDataStatusVariable.Length);
                        if (Enum.TryParse(statusName, out status) && Enum.IsDefined(typeof(XmlReportStatus), status))
                            report.ReportStatus = status;
                        // Pages of converted old reports carry the converter's names.
                        else if (Enum.TryParse(statusName, out converterStatus) && Enum.IsDefined(typeof(QUALERIO.Xml.XmlReportStatus), converterStatus))
                            report.ReportStatus = Reports.EngineReport.GuiStatus(converterStatus);
                        isReport = true;
                    }
                    else if (value.StartsWith(EllaTro.Program.MetaDataAnalyseVariable, StringComparison.Ordinal))
                    {
                        bool isAnalyse;
                        bool.TryParse(value.Substring(EllaTro.Program.MetaDataAnalyseVariable.Length), out isAnalyse);
                        report.IsAnalyse = isAnalyse;
                    }
                    else if (value.StartsWith(EllaTro.Program.MetaDataTasksVariable, StringComparison.Ordinal))
                    {
                        string tasks = value.Substring(EllaTro.Program.MetaDataTasksVariable.Length);
                        report.XmlReportTasks = tasks.Length == 0 ? new string[0] : tasks.Split(',');
                    }
                }
            }
            return isReport ? report : null;
        }

        /// <summary>"&lt;!-- $StatusOk --&gt;" gives "$StatusOk"; anything else null.</summary>
        private static string GetMetaDataValue(string line)
        {
            if (line == null) return null;
            line = line.Trim();
            if (!line.StartsWith("<!--", StringComparison.Ordinal) || !line.EndsWith("-->", StringComparison.Ordinal)) return null;
            return line.Substring(4, line.Length - 7).Trim();
        }

        /// <summary>The three comments that open a report page.</summary>
        internal static string GetMetaData(XmlReportStatus status, bool isAnalyse, IEnumerable<string> taskNames)
        {
            var sb = new StringBuilder();
            sb.AppendLine("<!-- " + EllaTro.Program.MetaDataStatusVariable + status + " -->");
            sb.AppendLine("<!-- " + EllaTro.Program.MetaDataAnalyseVariable + (isAnalyse ? "true" : "false") + " -->");
            sb.AppendLine("<!-- " + EllaTro.Program.MetaDataTasksVariable + string.Join(",", taskNames) + "-->");
            return sb.ToString();
        }
    }
}
