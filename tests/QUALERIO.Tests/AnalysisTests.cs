/*
 * Drives the start page's analysis panel through its real controls and checks what it shows,
 * stores and queues. The first test plants a temporary file and a crash dump, analyses, opens the
 * report from the hint, cleans through the execute view and analyses again. The second ages a
 * stored analysis state through a private method reached by reflection, then changes an analysis
 * option. The third loads status limits from files that can't be used. Controls are found by field
 * name and touched only inside GuiHost.Run, and waits poll until the engine and navigation are
 * idle.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QUALERIO.Controls;
using QUALERIO.Function;
using QUALERIO.Function.Task;
using QUALERIO.Function.Xml;
using QUALERIO.NavigationAction;
using Xunit;
using EngineController = QUALERIO.Function.Engine.Controller;

namespace QUALERIO.Tests
{
    public class AnalysisTests
    {
        /// <summary>
        /// Fetched anew each time because the execute view replaces the start menu in the main
        /// content after a clean.
        /// </summary>
        private static ScanUserControl Panel()
        {
            return GuiHost.Field<ScanUserControl>(GuiHost.Navigate(ShowStartMenu.Instance), "scanUserControl1");
        }

        private static void Analyse(ScanUserControl panel)
        {
            GuiHost.Run(() => GuiHost.Field<Button>(panel, "btnDoAnalyze").PerformClick());
            // The analyse button is hidden while the analysis runs, so the wait ends once it shows
            // again and no navigation action is left.
            GuiHost.WaitFor(() => GuiHost.Field<Button>(panel, "btnDoAnalyze").Visible && !NavigationBase.NavigationActionInProgress, 60);
        }

        private static string Status(ScanUserControl panel)
        {
            return GuiHost.Run(() => GuiHost.Field<Label>(panel, "lblStatusText").Text);
        }

        [Fact]
        public void Analysis_FindsTracesAndCleanErasesThem()
        {
            // Two files of 1024 bytes each, one under Temp and one under CrashDumps; the clean
            // later queues exactly the two tasks for these places.
            string temp = Path.Combine(AreaTask.LocalAppData, "Temp", "analysis.tmp");
            string dump = Path.Combine(AreaTask.LocalAppData, "CrashDumps", "analysis.dmp");
            foreach (string file in new[] { temp, dump })
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllBytes(file, new byte[1024]);
            }
            ScanUserControl panel = Panel();

            Analyse(panel);

            // Two traces of 1024 bytes give 2048 bytes, shown as "2.00 KB", and finding traces
            // stores WarningLevelOne as the last state.
            Assert.Equal(string.Format(Function.Strings.TracesFound, 2, "2.00 KB"), Status(panel));
            Assert.Equal((int)Analyser.AnalyserState.WarningLevelOne, SettingsClass.LastAnalysisState);
            XmlReportLite report = XmlReportLite.ReadReport(SettingsClass.LastAnalysisReportPath);
            Assert.True(report.IsAnalyse);
            // The link handler is posted with BeginInvoke, which returns at once, so the report
            // dialog it opens can then be answered; its text must name the dump file.
            GuiHost.Run(() => GuiHost.MainForm.BeginInvoke((MethodInvoker)(() => GuiHost.Call(panel, "lblHint_LinkClicked", null, new LinkLabelLinkClickedEventArgs(null)))));
            Assert.Contains(dump, GuiHost.AnswerDialog(DialogResult.OK));

            Assert.True(GuiHost.Run(() => GuiHost.Field<Button>(panel, "btnClean").Visible));
            GuiHost.Run(() => GuiHost.Field<Button>(panel, "btnClean").PerformClick());
            // Both sides are sorted by name, so the queue's own order doesn't matter.
            Assert.Equal(new BaseTask[] { DeleteTempWindowsFilesTask.Instance, DeleteDumpsTask.Instance }.OrderBy(t => t.Name), TasksToExecute.MarkedForExecution.OrderBy(t => t.Name));
            var execute = (ExecuteAction)GuiHost.Run(() => GuiHost.Field<Panel>(GuiHost.MainForm, "PanelMainContent").Controls[0]);
            GuiHost.Run(() => GuiHost.Field<Button>(execute, "btnExecute").PerformClick());
            GuiHost.WaitFor(() => EngineController.AllTaksFinished && TasksToExecute.Count == 0, 60);
            Assert.False(File.Exists(temp) || File.Exists(dump));

            panel = Panel();
            // Right after the clean, a fresh panel reports an erase since the last analysis
            // instead of the old trace count.
            Assert.Equal(QUALERIO.Strings.SafeEraseSinceLastAnalysis, Status(panel));
            Analyse(panel);
            Assert.Equal(Function.Strings.NoTracesFound, Status(panel));
            Assert.Equal(QUALERIO.Strings.AnalyseHaveNoFoundFiles + " " + QUALERIO.Strings.ShowReport, GuiHost.Run(() => GuiHost.Field<LinkLabel>(panel, "lblHint").Text));
            // An analysis that finds nothing leaves no clean delete list file behind.
            Assert.False(File.Exists(Constants.PathToCleanDeleteListFile));
        }

        [Fact]
        public void State_AgesByTheLimitsAndShowsChangedOptions()
        {
            // The private static method takes five arguments; Invoke writes out or ref values back
            // into the arguments array, which is why the aged state is read from arguments[2].
            MethodInfo age = typeof(ScanUserControl).GetMethod("CalcTimeDependentAnalyserState", BindingFlags.Static | BindingFlags.NonPublic);
            Func<Analyser.AnalyserState, int, Analyser.AnalyserState> aged = (state, days) =>
            {
                // The extra hour puts the analysis just past the given number of whole days, so 7
                // tests the last day within the first limit and 8 the first day beyond it.
                SettingsClass.LastAnalysisDateTime = DateTime.Now.AddDays(-days).AddHours(-1);
                object[] arguments = { state, "result", null, null, null };
                age.Invoke(null, arguments);
                return (Analyser.AnalyserState)arguments[2];
            };

            // Worked limits: 7 days keeps CompleteSuccessful, 8 gives WarningLevelZero, 31 turns
            // WarningLevelOne into WarningLevelTwo, 61 gives WarningLevelThree, and
            // OptionHasChanged is kept however old.
            Assert.Equal(Analyser.AnalyserState.CompleteSuccessful, aged(Analyser.AnalyserState.CompleteSuccessful, 7));
            Assert.Equal(Analyser.AnalyserState.WarningLevelZero, aged(Analyser.AnalyserState.CompleteSuccessful, 8));
            Assert.Equal(Analyser.AnalyserState.WarningLevelTwo, aged(Analyser.AnalyserState.WarningLevelOne, 31));
            Assert.Equal(Analyser.AnalyserState.WarningLevelThree, aged(Analyser.AnalyserState.CompleteSuccessful, 61));
            Assert.Equal(Analyser.AnalyserState.OptionHasChanged, aged(Analyser.AnalyserState.OptionHasChanged, 61));

            // Changed analysis options mark the last analysis as outdated.
            var options = (AnalyserOptionsUserControl)GuiHost.Navigate(ShowAnalyserOptions.Instance);
            GuiHost.Run(() =>
            {
                CheckBox favorites = GuiHost.Field<CheckBox>(GuiHost.Field<AnalyzeOptions>(options, "analyzeOptions"), "chkSearchFavorites");
                // Flipped rather than set, so the option changes whatever its current value is.
                favorites.Checked = !favorites.Checked;
                GuiHost.Field<Button>(options, "cmdOk").PerformClick();
            });
            Assert.Equal((int)Analyser.AnalyserState.OptionHasChanged, SettingsClass.LastAnalysisState);
            Assert.Equal(QUALERIO.Strings.AnalyseOptionsHasChanged, Status(Panel()));
        }

        [Fact]
        public void StatusLimits_AreNullWhenTheFileIsUnusable()
        {
            string file = Path.GetTempFileName();
            try
            {
                // Both a missing file and one whose XML root is never closed make Load return
                // null.
                Assert.Null(AnalyserStatusLimits.Load(Path.Combine(Path.GetTempPath(), "missing.xml")));
                File.WriteAllText(file, "<AnalyserStatusLimits><WarningLevelZero TimeThreshold=\"7\"/>");
                Assert.Null(AnalyserStatusLimits.Load(file));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
