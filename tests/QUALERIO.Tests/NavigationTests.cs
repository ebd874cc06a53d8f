/*
 * Checks navigation on the shared main window in three ways: that each listed page can be shown,
 * that back and forward history behaves, and that a page change raises a request naming the page
 * being left. The history test runs wholly on the window thread in a single Run call and calls
 * Controller directly. It clears the history before it starts and again at its end. Both event
 * tests remove their handlers in finally blocks, so later tests don't keep recording.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using QUALERIO.Controls;
using QUALERIO.Function;
using QUALERIO.NavigationAction;
using QUALERIO.Services;
using Xunit;

namespace QUALERIO.Tests
{
    public class NavigationTests
    {
        [Fact]
        public void MainForm_ShowsEveryPage()
        {
            // The start menu is listed last, so the window is left on it.
            NavigationBase[] pages =
            {
                DeleteFilesFolders.Instance, DeleteWindowsAndAppFiles.Instance, DeleteInternetFiles.Instance,
                FreeSpaceWiping.Instance, DiskErase.Instance, TotalErase.Instance, ExecuteTasks.Instance,
                ShowOptions.Instance, ShowReportMenu.Instance, ShowAnalyserOptions.Instance, ShowStartMenu.Instance
            };
            foreach (NavigationBase page in pages)
            {
                Control shown = GuiHost.Navigate(page);

                // Navigate returns the single control in the content panel, and that control must
                // be the page's own instance.
                Assert.Same(page.NavigationControl, shown);
                Assert.True(GuiHost.Run(() => shown.Visible));
            }
        }

        [Fact]
        public void History_GoesBackAndForwardAndIsCleared()
        {
            GuiHost.Run(History_GoesBackAndForwardAndIsCleared_OnWindowThread);
        }

        private static void History_GoesBackAndForwardAndIsCleared_OnWindowThread()
        {
            var shown = new List<NavigationBase>();
            // Each ActionChanged event appends the page it brings in.
            System.EventHandler<Controller.ActionChangedEventArgs> record = (sender, e) => shown.Add(e.NewAction);
            NavigationHistory.ClearHistory();
            Controller.ActionChanged += record;
            try
            {
                Controller.ActionOnChanged(ShowStartMenu.Instance);
                Controller.ActionOnChanged(ShowOptions.Instance);
                Controller.ActionOnChanged(ShowReportMenu.Instance);
                Controller.ActionOnChanged(HistoryBack.Instance);
                Controller.ActionOnChanged(HistoryBack.Instance);
                // Trace: Start, Options, Reports, then back to Options and back to Start. This
                // third back raises no event, so the recorded list ends with forward to Options
                // after six entries.
                Controller.ActionOnChanged(HistoryBack.Instance); // nothing before the first page
                Controller.ActionOnChanged(HistoryForward.Instance);
                Assert.Equal(new NavigationBase[] { ShowStartMenu.Instance, ShowOptions.Instance, ShowReportMenu.Instance, ShowOptions.Instance, ShowStartMenu.Instance, ShowOptions.Instance }, shown);

                // A new page after going back drops the pages ahead of it.
                Controller.ActionOnChanged(ShowAnalyserOptions.Instance);
                // The history was on Options, so the new page cuts off Reports ahead of it and is
                // now last; forward therefore stays on it.
                Assert.True(NavigationHistory.IsLastItem);
                Controller.ActionOnChanged(HistoryForward.Instance);
                Assert.Same(ShowAnalyserOptions.Instance, NavigationHistory.CurrentAction);

                // After clearing there is no current action, and an empty history counts as both
                // first and last.
                NavigationHistory.ClearHistory();
                Assert.Null(NavigationHistory.CurrentAction);
                Assert.True(NavigationHistory.IsFirstItem && NavigationHistory.IsLastItem);
            }
            finally
            {
                Controller.ActionChanged -= record;
            }
        }

        [Fact]
        public void History_RequestActionChangedNamesThePageLeft()
        {
            NavigationBase left = null, requested = null;
            // The sender is the page being left, and e.NewAction is the page requested.
            System.EventHandler<Controller.ActionChangedEventArgs> record = (sender, e) => { left = (NavigationBase)sender; requested = e.NewAction; };
            // Options is shown before subscribing, so it is the page the next navigation leaves.
            GuiHost.Navigate(ShowOptions.Instance);
            Controller.RequestActionChanged += record;
            try
            {
                GuiHost.Navigate(ShowReportMenu.Instance);
            }
            finally
            {
                Controller.RequestActionChanged -= record;
            }
            Assert.Same(ShowOptions.Instance, left);
            Assert.Same(ShowReportMenu.Instance, requested);
        }
    }
}
