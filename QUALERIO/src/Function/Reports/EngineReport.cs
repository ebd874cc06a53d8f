/*
 * Collects the outcome of one erase or analysis run and writes it as a report page. BeginTask
 * opens an action and AddObject queues objects; the next BeginTask, or End, moves the queued
 * objects into the open action. Failed and Truncated mark the run. End fixes the status, status
 * text and end time. Save serialises the report, builds the metadata from the GUI status and the
 * action names, and hands both to the converter's save. End must run before Save, because only End
 * copies the actions into the report and sets its status.
 */
namespace QUALERIO.Function.Reports
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;
    using EllaTro;
    using QUALERIO.Function.Helper;
    using QUALERIO.Function.Xml;
    using QUALERIO.Xml;
    using ReportStatus = QUALERIO.Xml.XmlReportStatus;

    /// <summary>
    /// The report of a run, kept in the converter's report classes (EllaTro.XmlReport) and saved as the
    /// converter saves old reports: the three metadata comments, then the page its stylesheet makes.
    /// </summary>
    internal class EngineReport
    {
        /// <summary>
        /// The converter's report object: its header fields are filled here, and its actions,
        /// status and end time by End.
        /// </summary>
        private readonly XmlReport _report;
        /// <summary>
        /// Passed into the metadata so that a saved report can tell an analysis from an erase.
        /// </summary>
        private readonly bool _isAnalyse;
        private readonly List<XmlReportAction> _actions = new List<XmlReportAction>();
        private readonly List<XmlReportDeletedObject> _objects = new List<XmlReportDeletedObject>();
        /// <summary>
        /// Counts the objects added with an error message. A run with any such object, and no
        /// failure or cancel, ends as Warning.
        /// </summary>
        private int _errorCount;
        private bool _failed;
        private bool _truncated;

        internal EngineReport(TMethod method, bool isAnalyse)
        {
            _isAnalyse = isAnalyse;
            // The setting is read once, here, so for the whole report both names are either real
            // or replaced by the anonymised text.
            bool anonymize = SettingsClass.AnonymizeReports;
            _report = new XmlReport
            {
                ProductName = Constants.ProductName,
                ProductVersion = Constants.AssemblyFileVersion,
                Username = anonymize ? Strings.Anonymized : Environment.UserName,
                ComputerName = anonymize ? Strings.Anonymized : Environment.MachineName,
                DeleteMethod = method == null ? null : method.Name,
                DeleteMethodBriefDescription = method == null ? null : method.Cycles,
                StartTime = DateTime.Now.ToString(CultureInfo.CurrentCulture),
                ShowLocationAndSignature = SettingsClass.ShowLocationAndSignatureOnReports
            };
        }

        /// <summary>Ok, Attention (errors or cancelled), TakeUpsNotWritten (entries left out) or Error.</summary>
        internal Xml.XmlReportStatus Status
        {
            // Truncation changes only a run that would otherwise be Ok: a Success run with entries
            // left out reads TakeUpsNotWritten. Warning, Aborted and Error keep the mapping of
            // GuiStatus.
            get { return _truncated && _report.Status == ReportStatus.Success ? Xml.XmlReportStatus.TakeUpsNotWritten : GuiStatus(_report.Status); }
        }

        /// <summary>The converter's status as the GUI names it: Success Ok, Error Error, the rest Attention.</summary>
        internal static Xml.XmlReportStatus GuiStatus(ReportStatus status)
        {
            // Only Error and Success have a GUI value of their own; Warning, Aborted and any other
            // status fall to Attention.
            switch (status)
            {
                case ReportStatus.Error: return Xml.XmlReportStatus.Error;
                case ReportStatus.Success: return Xml.XmlReportStatus.Ok;
                default: return Xml.XmlReportStatus.Attention;
            }
        }

        internal void BeginTask(string name)
        {
            // Closing first hands the objects added since the previous BeginTask to the previous
            // action, so objects land under the action that was open when they were added.
            CloseTask();
            _actions.Add(new XmlReportAction { Name = name });
        }

        internal void AddObject(string name, long size, string errorMessage, bool isSubObject)
        {
            // A null or empty message counts as no error.
            if (!string.IsNullOrEmpty(errorMessage)) _errorCount++;
            _objects.Add(new XmlReportDeletedObject
            {
                ObjectName = name,
                ObjectSize = Helper.GetReadableFileSize(size),
                ObjectTime = DateTime.Now.ToString(CultureInfo.CurrentCulture),
                AdditionalMessage = errorMessage,
                IsSubAction = isSubObject
            });
        }

        /// <summary>Notes that entries were left out of the report, e.g. past a size limit.</summary>
        internal void Truncated()
        {
            _truncated = true;
        }

        internal void Failed(string message)
        {
            _failed = true;
            _report.StatusString = message;
        }

        internal void End(bool cancelled)
        {
            CloseTask();
            _report.XmlReportAction = _actions.ToArray();
            _report.EndTime = DateTime.Now.ToString(CultureInfo.CurrentCulture);
            // A failure outranks a cancel, and a cancel outranks errors. For example, a cancelled
            // run with 3 error objects ends Aborted, not Warning.
            _report.Status = _failed ? ReportStatus.Error : cancelled ? ReportStatus.Aborted : _errorCount > 0 ? ReportStatus.Warning : ReportStatus.Success;
            // After Failed, the status text keeps the message passed to Failed.
            if (!_failed)
                _report.StatusString = cancelled ? QUALERIO.Strings.CancelledByUser : _errorCount > 0 ? Strings.FinishedWithErrors : QUALERIO.Strings.Successful;
        }

        internal void Save(string fileName)
        {
            string xml;
            using (var writer = new StringWriter(CultureInfo.InvariantCulture))
            {
                // Serialised through an invariant-culture writer, so the XML text does not depend
                // on the user's locale.
                new XmlSerializer(typeof(XmlReport)).Serialize(writer, _report);
                xml = writer.ToString();
            }
            // The metadata uses Status, so it carries TakeUpsNotWritten where the serialised
            // report still says Success.
            string metaData = XmlReportLite.GetMetaData(Status, _isAnalyse, _actions.Select(a => a.Name));
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            EllaTro.Program.SaveReportStringAsFileToDisk(fileName, EllaTro.Program.GetHtmlFromXml(xml), metaData);
        }

        private void CloseTask()
        {
            // Only an action with no object list yet takes the queued objects. The queue is
            // emptied either way, so objects added before any BeginTask are not kept.
            if (_actions.Count > 0 && _actions[_actions.Count - 1].XmlReportDeletedObject == null)
                _actions[_actions.Count - 1].XmlReportDeletedObject = _objects.ToArray();
            _objects.Clear();
        }
    }
}
