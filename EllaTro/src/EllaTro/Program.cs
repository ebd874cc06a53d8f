/*
 * Converts every file in a source directory, read as an XML report, into an HTML file in a target
 * directory. For each file, the text is run through an XSLT stylesheet built from resources, with
 * its placeholder tokens replaced by localized strings, to produce the HTML body. The same text is
 * also deserialized into XmlReport to produce leading HTML comments carrying the status, a fixed
 * analyse flag and the action names. Those comments are written before the HTML into a UTF-16
 * file. A failure on one file is printed and the loop moves on to the next.
 */
using System;
using System.IO;
using System.Globalization;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.Xsl;
using QUALERIO.Xml;
using EllaTro.Properties;
using System.Threading;
using System.Xml;
using System.Web;

namespace EllaTro
{
    class Program
    {     
        internal static string MetaDataStatusVariable = "$Status";
        internal static string MetaDataTasksVariable = "$Tasks";
        internal static string MetaDataAnalyseVariable = "$IsAnalyse";
        
        static void Main(string[] args)
        {
            // Exactly three arguments are expected: a culture name, a source directory and a
            // target directory. Any other count exits without output.
            if (args.Length == 3)
            {
                // The UI culture is set before any report is built, so culture-dependent lookups
                // made later in the run use it.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(args[0]);
                string pathSource = args[1];
                string pathTarget = args[2];

                Console.WriteLine("Language: " + args[0]);
                Console.WriteLine("Source: " + pathSource + Environment.NewLine);
                Console.WriteLine("Target: " + pathTarget + Environment.NewLine);

                // A missing source directory ends the run silently, while a missing target
                // directory is created.
                if (!Directory.Exists(pathSource)) return;
                if (!Directory.Exists(pathTarget)) Directory.CreateDirectory(pathTarget);

                // Only top-level files are taken, with no extension filter, so a non-XML file
                // fails inside the try and is reported.
                foreach (var fileToConvert in Directory.GetFiles(pathSource))
                {
                    Console.WriteLine(fileToConvert);
                    try
                    {
                        // Each file is read twice, once for the XSLT transform and once for
                        // deserialization in GetHtmlMetaData.
                        string html = GetHtmlFromXml(GetContentsOfFile(fileToConvert));
                        string meta = GetHtmlMetaData(GetContentsOfFile(fileToConvert));

                        string filename = Path.GetFileNameWithoutExtension(fileToConvert);
                        // The output keeps the source file name with an .html extension, so
                        // "a.xml" becomes "a.html", and an existing file is overwritten.
                        SaveReportStringAsFileToDisk(Path.Combine(pathTarget, filename + ".html"), html, meta);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message + Environment.NewLine);
                    }
                }
            }
        }

        private static string GetHtmlMetaData(string xmlString)
        {
            var report = StringToXmlReport(xmlString);
            var res = new StringBuilder();
            using (var sw = new StringWriter(res))
            {
                WriteMetaData(sw, report);
            }
            return res.ToString();
        } 
        
        private static void WriteMetaData(TextWriter sw, XmlReport report)
        {
            // Concatenating the enum gives its member name with no separator, for example "<!--
            // $StatusError -->".
            string status = "<!-- " + MetaDataStatusVariable + report.Status + " -->";
            sw.WriteLine(status);
            
            string isAnalyse = "<!-- " + MetaDataAnalyseVariable + "false -->";
            sw.WriteLine(isAnalyse);

            // With actions named A and B this yields "<!-- $TasksA,B-->". A null action array
            // yields "<!-- $Tasks-->".
            string tasks = "<!-- " + MetaDataTasksVariable;
            if(report.XmlReportAction != null)
            {
                foreach (XmlReportAction action in report.XmlReportAction)
                {
                    tasks += action.Name + ",";
                }
                // TrimEnd drops the trailing separator, and with it any commas the last name
                // itself ends with.
                tasks = tasks.TrimEnd(',');                
            }
            tasks += "-->";
            sw.WriteLine(tasks);
        }

        public static XmlReport StringToXmlReport(string xmlString)
        {
            StringReader sr = null;
            XmlTextReader xtr = null;
            try
            {
                var serializer = new XmlSerializer(typeof(XmlReport));
                sr = new StringReader(xmlString);
                xtr = new XmlTextReader(sr);
                // With no resolver, external DTDs and entities referenced by the input are not
                // fetched.
                xtr.XmlResolver = null;
                return (XmlReport)serializer.Deserialize(xtr);
            }
            finally
            {
                // The finally block closes both readers even when deserialization throws.
                if (sr != null) sr.Close();
                if (xtr != null) xtr.Close();
            }
        }

        public static void SaveReportStringAsFileToDisk(string fileName, string dataString, string metaData)
        {
            using (TextWriter tw = new StreamWriter(fileName, false, Encoding.Unicode))
            {
                tw.Write(metaData);
                tw.Write(dataString);
            }
        }

        public static string GetContentsOfFile(string pathToReadFrom)
        {
            string stringRepresentationOfFile;

            using (TextReader reader = new StreamReader(pathToReadFrom, Encoding.Default))
            {
                stringRepresentationOfFile = reader.ReadToEnd();
                reader.Close();
            }

            return stringRepresentationOfFile;
        }

        public static string GetHtmlFromXml(string xmlContent)
        {
            // Only this exact attribute text is removed, which leaves the elements in no namespace
            // for the stylesheet's matching.
            xmlContent = xmlContent.Replace("xmlns=\"http://www.reportvendor.example/\"", string.Empty);
            var xslt = new XslCompiledTransform();
            var res = new StringBuilder();
            
            using (StringReader sr = new StringReader(ReportXsl))
            using (XmlReader xrs = XmlReader.Create(sr))
            using (StringReader sri = new StringReader(xmlContent))
            using (XmlReader xmlReader = XmlReader.Create(sri))
            {
                xslt.Load(xrs);
                // The writer takes the stylesheet's own output settings, such as method and
                // indentation.
                XmlWriter xw = XmlWriter.Create(res, xslt.OutputSettings);
                xslt.Transform(xmlReader, xw);
                xw.Close();
                xmlReader.Close();
                xrs.Close();
                sri.Dispose();
            }

            return res.ToString();
        }

        protected static string ReportXsl
        {
            get
            {
                // The stylesheet is rebuilt on every access. Each placeholder is replaced by its
                // HTML-encoded value, so characters such as < or & in a localized string cannot
                // break the XSL markup.
                string xsl = Resources.ReportXSL;

                foreach (var item in ReportVariables.Keys)
                {
                    xsl = xsl.Replace(item, HttpUtility.HtmlEncode(ReportVariables[item]));
                }

                return xsl;
            }
        }

        /// <summary>
        /// A new dictionary is built on each access. The keys must stay distinct, because Add
        /// throws on a duplicate.
        /// </summary>
        public static Dictionary<string, string> ReportVariables
        {
            get
            {
                Dictionary<string, string> dict = new Dictionary<string, string>();
                dict.Add("$VAR:(DELETEMETHOD)", ReportStrings.DeleteMethod);
                dict.Add("$VAR:(ENDTIME)", ReportStrings.End);
                dict.Add("$VAR:(STARTTIME)", ReportStrings.Start);
                dict.Add("$VAR:(ERRORCOUNT)", ReportStrings.ErrorCount);
                dict.Add("$VAR:(STATUS)", ReportStrings.Status);
                dict.Add("$VAR:(TOTALOBJECTS)", ReportStrings.TotalObjects);
                dict.Add("$VAR:(USERNAME)", ReportStrings.Username);
                dict.Add("$VAR:(PRODUCTVERSION)", ReportStrings.ProductVersion);
                dict.Add("$VAR:(NAME)", ReportStrings.Name);
                dict.Add("$VAR:(SIZE)", ReportStrings.Size);
                dict.Add("$VAR:(TIME)", ReportStrings.Time);
                dict.Add("$VAR:(COMPUTERNAME)", ReportStrings.ComputerName);
                dict.Add("$VAR:(PATHTOIMAGES)", string.Format(CultureInfo.CurrentCulture ,"file://{0}", (Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), Resources.PathToReportPics))));
                // The date uses the current culture's short format at the moment the stylesheet is
                // built.
                dict.Add("$VAR:(CURRENTDATE)", DateTime.Now.ToShortDateString());
                dict.Add("$VAR:(LOCATION)", ReportStrings.Location);
                dict.Add("$VAR:(SIGNATURE)", ReportStrings.Signature);
                return dict;
            }
        }
    }
}
