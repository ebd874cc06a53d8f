/*
 * Drives the Options page to check two cases. In the first, OK saves the edited settings, returns
 * to the start menu and shows the saved values again on the next visit. In the second, OK with a
 * folder that does not exist is refused, and Abort then leaves the old values in place. Check
 * boxes are flipped from their current settings, so each change shows whatever state earlier tests
 * left.
 */
using System.IO;
using System.Windows.Forms;
using QUALERIO.Controls;
using QUALERIO.Function;
using QUALERIO.NavigationAction;
using QUALERIO.Services;
using Xunit;

namespace QUALERIO.Tests
{
    public class OptionsTests
    {
        [Fact]
        public void Options_SavesItsSettingsAndShowsThemAgain()
        {
            // The folder is created if missing, so it is a valid path for OK to accept as the
            // reports folder.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "OptionsTests")).FullName;
            var page = (Options)GuiHost.Navigate(ShowOptions.Instance);
            // Negating the current values guarantees the saved values differ from the old ones.
            bool anonymize = !SettingsClass.AnonymizeReports;
            bool tray = !SettingsClassGUI.MinimizedToTray;
            GuiHost.Run(() =>
            {
                GuiHost.Field<CheckBox>(page, "chkAnonymizeReports").Checked = anonymize;
                GuiHost.Field<CheckBox>(page, "chkMinimizedToTray").Checked = tray;
                GuiHost.Field<TextBox>(page, "txtFolderPath").Text = folder;
            });

            GuiHost.Click(page, "cmdOk");

            // A successful OK returns the window to the start menu.
            Assert.Same(ShowStartMenu.Instance, NavigationHistory.CurrentAction);
            Assert.Equal(anonymize, SettingsClass.AnonymizeReports);
            Assert.Equal(tray, SettingsClassGUI.MinimizedToTray);
            Assert.Equal(folder, SettingsClass.ReportsFolder);
            // The same page object is read after navigating back, so Options must reuse that
            // control and refill it from the saved settings.
            GuiHost.Navigate(ShowOptions.Instance);
            Assert.Equal(anonymize, GuiHost.Run(() => GuiHost.Field<CheckBox>(page, "chkAnonymizeReports").Checked));
            Assert.Equal(folder, GuiHost.Run(() => GuiHost.Field<TextBox>(page, "txtFolderPath").Text));
        }

        [Fact]
        public void Options_RefusesAMissingFolderAndCancelKeepsTheOldValues()
        {
            string before = SettingsClass.ReportsFolder;
            bool anonymize = SettingsClass.AnonymizeReports;
            var page = (Options)GuiHost.Navigate(ShowOptions.Instance);
            GuiHost.Run(() =>
            {
                // This subfolder is never created, so the path is invalid.
                GuiHost.Field<TextBox>(page, "txtFolderPath").Text = Path.Combine(Path.GetTempPath(), "OptionsTests", "missing");
                GuiHost.Field<CheckBox>(page, "chkAnonymizeReports").Checked = !anonymize;
            });

            GuiHost.Click(page, "cmdOk");

            // The refusal keeps the window on Options, sets the error text on the folder box and
            // leaves the reports folder unchanged.
            Assert.Same(ShowOptions.Instance, NavigationHistory.CurrentAction);
            Assert.Equal(QUALERIO.Strings.PleaseEnterAValidFolder, GuiHost.Run(() => GuiHost.Field<ErrorProvider>(page, "errorProvider1").GetError(GuiHost.Field<TextBox>(page, "txtFolderPath"))));
            Assert.Equal(before, SettingsClass.ReportsFolder);

            // Abort returns to the start menu, and the anonymize setting keeps its old value even
            // though its box was flipped.
            GuiHost.Click(page, "cmdAbort");

            Assert.Same(ShowStartMenu.Instance, NavigationHistory.CurrentAction);
            Assert.Equal(anonymize, SettingsClass.AnonymizeReports);
        }
    }
}
