/*
 * Tests the EllaTro report converter by calling its non-public Program.Main through reflection
 * with a culture, a source folder and a target folder. Reports are written into the source folder
 * with XmlSerializer, and the .html pages it produces are read back as UTF-16 through
 * Encoding.Unicode. Each instance uses a fresh folder under the temp path, which Dispose removes.
 * The assembly attribute turns off parallel test runs for the whole test assembly, so tests that
 * change static state, such as the swapped resource manager, never overlap.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Xml.Serialization;
using EllaTro;
using QUALERIO.Xml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QUALERIO.Tests
{
    public class EllaTroTests : IDisposable
    {
        /// <summary>
        /// Only the source folder is created; the target is left for the converter to create, which
        /// the missing-source test depends on.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EllaTroTests_" + Guid.NewGuid().ToString("N"));

        private string Source { get { return Path.Combine(_folder, "src"); } }
        private string Target { get { return Path.Combine(_folder, "out"); } }

        public EllaTroTests()
        {
            Directory.CreateDirectory(Source);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private static void RunConverter(params string[] args)
        {
            // Main is found by type name in XmlReport's assembly; its single string[] parameter is
            // why args is wrapped in an object array.
            typeof(XmlReport).Assembly.GetType("EllaTro.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic)
                .Invoke(null, new object[] { args });
        }

        private void WriteReport(string name, XmlReport report)
        {
            using (var writer = new StreamWriter(Path.Combine(Source, name)))
                new XmlSerializer(typeof(XmlReport)).Serialize(writer, report);
        }

        private string ReadPage(string name)
        {
            return File.ReadAllText(Path.Combine(Target, name), Encoding.Unicode);
        }

        private static XmlReport ReportWithTwoActions()
        {
            // Two actions, the first with two objects, one of which carries an error message; with
            // Warning status and the signature shown, the page should report 2 objects and 1
            // error.
            return new XmlReport
            {
                ProductName = "Eraser", ProductVersion = "4.0", Username = "alice", ComputerName = "PC1",
                DeleteMethod = "Gutmann", Status = XmlReportStatus.Warning, ShowLocationAndSignature = true,
                XmlReportAction = new[]
                {
                    new XmlReportAction { Name = "Files", XmlReportDeletedObject = new[]
                    {
                        new XmlReportDeletedObject { ObjectName = "a.txt", ObjectSize = "12 KB" },
                        new XmlReportDeletedObject { ObjectName = "b.txt", AdditionalMessage = "Access denied" }
                    } },
                    new XmlReportAction { Name = "Recycle bin" }
                }
            };
        }

        [Fact]
        public void Main_ConvertsEachReportAndSkipsABrokenFile()
        {
            WriteReport("two.xml", ReportWithTwoActions());
            WriteReport("none.xml", new XmlReport { Username = "bob", Status = XmlReportStatus.Success });
            // broken.xml is not XML; plain.xml is XML, yet per the assertion below neither one
            // yields a page.
            File.WriteAllText(Path.Combine(Source, "broken.xml"), "not xml");
            File.WriteAllText(Path.Combine(Source, "plain.xml"), "<XmlReport><Username>bob</Username><Status>Success</Status></XmlReport>");

            RunConverter("en-US", Source, Target);

            // Only the two serialized reports become pages, each named after its source file.
            Assert.Equal(new[] { "none.html", "two.html" }, Directory.GetFiles(Target).Select(Path.GetFileName).OrderBy(n => n));
            string page = ReadPage("two.html");
            Assert.Contains("<h2>Files</h2>", page);
            Assert.Contains("<h2>Recycle bin</h2>", page);
            Assert.Contains("<td class=\"Name\">b.txt</td>", page);
            Assert.Contains("Access denied", page);
            Assert.Contains("<th>User name</th>", page);
            Assert.Contains("<th>Signature</th>", page);
            // \s* allows any whitespace between the header cell and its value.
            Assert.Matches(@"<th>Total objects</th>\s*<td>2</td>", page);
            Assert.Matches(@"<th>Errors</th>\s*<td>1</td>", page);
            // No unresolved $VAR:( placeholder is left in the page.
            Assert.DoesNotContain("$VAR:(", page);
            Assert.DoesNotContain("<th>Signature</th>", ReadPage("none.html"));
        }

        [Fact]
        public void Main_WritesTheMetadataCommentsFirst()
        {
            WriteReport("two.xml", ReportWithTwoActions());
            WriteReport("none.xml", new XmlReport { Status = XmlReportStatus.Aborted });

            RunConverter("en-US", Source, Target);

            // Three comment lines come before <html>: the status, the analysis flag and the action
            // names joined by commas; the expected text uses the platform newline.
            Assert.StartsWith("<!-- $StatusWarning -->\r\n<!-- $IsAnalysefalse -->\r\n<!-- $TasksFiles,Recycle bin-->\r\n<html>".Replace("\r\n", Environment.NewLine), ReadPage("two.html"));
            // A report without actions gives an empty task list in the third line.
            Assert.StartsWith("<!-- $StatusAborted -->\r\n<!-- $IsAnalysefalse -->\r\n<!-- $Tasks-->\r\n".Replace("\r\n", Environment.NewLine), ReadPage("none.html"));
        }

        [Fact]
        public void Main_WithMissingSourceFolder_CreatesNothing()
        {
            RunConverter("en-US", Path.Combine(_folder, "missing"), Target);

            // Without a source folder, no target folder is created.
            Assert.False(Directory.Exists(Target));
        }

        /// <summary>
        /// Gives markup for the Name label and returns every other key unchanged.
        /// </summary>
        private class MarkupLabels : ResourceManager
        {
            public override string GetString(string name, CultureInfo culture)
            {
                return name == "Name" ? "<b>Name & size</b>" : name;
            }
        }

        [Fact]
        public void Main_EncodesLabelsWithMarkupCharacters()
        {
            // The converter's labels come from the static resourceMan field; it is set to the
            // markup manager, then reset to null in finally.
            FieldInfo labels = typeof(XmlReport).Assembly.GetType("EllaTro.ReportStrings")
                .GetField("resourceMan", BindingFlags.Static | BindingFlags.NonPublic);
            WriteReport("two.xml", ReportWithTwoActions());
            labels.SetValue(null, new MarkupLabels());
            try
            {
                RunConverter("en-US", Source, Target);
            }
            finally
            {
                labels.SetValue(null, null);
            }

            string page = ReadPage("two.html");
            // The label appears HTML-encoded, and no raw <b> tag appears anywhere in the page.
            Assert.Contains("<th>&lt;b&gt;Name &amp; size&lt;/b&gt;</th>", page);
            Assert.DoesNotContain("<b>", page);
        }
    }
}
