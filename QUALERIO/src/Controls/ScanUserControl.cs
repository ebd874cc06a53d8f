/*
 * Shows the state of the last file analysis and lets the user start, stop and follow a new one.
 * The constructor subscribes to static analyser and navigation events. A start click swaps in a
 * progress layout and calls AnalyserScan.Start. Progress events then fill the bar and labels, and
 * the finished event restores the idle layout and calls SwitchToState. SwitchToState lets
 * CalcTimeDependentAnalyserState raise the state by the age of the last analysis, lets
 * SwitchToCorrectScheme pick images and border colour, then sets status, hint, clean button and
 * report link. Load and a return to the start menu redraw the same view from the persisted
 * last-analysis settings.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.ComponentModel.Com2Interop;
using QUALERIO.Function;
using QUALERIO.Function.Helper;
using QUALERIO.Function.Xml;
using QUALERIO.NavigationAction;
using C1.Win.C1FlexGrid;
using QUALERIO.Properties;

using Controller = QUALERIO.NavigationAction.Controller;

namespace QUALERIO.Controls
{
	/// <summary>
	/// Combines a barometer picture, a coloured beam and a bordered content panel whose images,
	/// colours and texts all follow the current analyser state.
	/// </summary>
	public class ScanUserControl : SEUserControl
	{
		/// <summary>
		/// Static, so every instance shares one lock; it keeps two progress reports from
		/// interleaving their bar and label updates.
		/// </summary>
		private static readonly object LockObj = new object();

		private Label lblStatusText;
		private Button btnDoAnalyze;
		private ProgressBar progressBar1;
		private Label lblCurrentObject;
		private ToolTip toolTip;
		private Button btnClean;
	    private Button btnStop;
	    private PictureBox pctBarometer;
        private PictureBox pctOptions;
	    private SERoundCornersPanel panelContent;
	    private PictureBox pctBeam;
	    private LinkLabel lblPWDeleteOn;
        private LinkLabel lblHint;
	    private LinkLabel lblAdditionalError;
	    private PictureBox pctErrorImage;
	    private ToolTipPanelUserControl toolTipPanelUserControl1;

        /// <summary>
        /// Called after the report viewer closes, in lblHint_LinkClicked.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "SetProcessWorkingSetSize",
            SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool SetProcessWorkingSetSize(IntPtr pProcess, int dwMinimumWorkingSetSize,
            int dwMaximumWorkingSetSize);

        /// <summary>
        /// Returns the pseudo-handle of the current process, which needs no closing.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "GetCurrentProcess", SetLastError = true,
            CallingConvention = CallingConvention.StdCall)]
        internal static extern IntPtr GetCurrentProcess();

		private System.ComponentModel.IContainer components = null;

		public ScanUserControl()
		{
			InitializeComponent();
			// Designer instances stop here and do not subscribe to the static analyser and
			// navigation events.
			if (this.DesignMode) return;

		    // The stop button only appears while a scan runs: btnDoAnalyze_Click shows it and the
		    // finished handler hides it again.
		    btnStop.Visible = false;
			this.Load += new EventHandler(this.ScanUserControl_Load);

		    // These are static events, so they hold a reference to this control while the handlers
		    // stay attached.
		    Controller.ActionChanged += Action_ActionChanged;
            QUALERIO.Function.Analyser.AnalyserReportingProgress += Analyser_AnalyserReportingProgress;
            QUALERIO.Function.Analyser.AnalyserFinishedWorking += Analyser_AnalyserFinishedWorking;

		    // Under this condition the options picture and the password link start hidden.
		    if (Helper.AmIBlueCon())
		    {
                this.pctOptions.Visible = false;
                this.lblPWDeleteOn.Visible = false;
		    }
        }

		private void btnDoAnalyze_Click(object sender, EventArgs e)
		{
		    // Switches to the running layout first, hiding the start button and disabling options,
		    // so no second run or options change can begin from this view mid-scan.
		    lblStatusText.Text = Strings.AnalyseInProgress;
		    toolTipPanelUserControl1.Visible = false;
			btnDoAnalyze.Visible = false;
            pctOptions.Enabled = false;
            btnClean.Visible = false;
		    lblPWDeleteOn.Visible = false;
		    lblPWDeleteOn.Enabled = false;
		    pctBarometer.Visible = false;

		    // The hint moves left onto the hidden barometer's spot and stretches down to the top
		    // of the progress bar.
		    lblHint.Location = new Point(pctBarometer.Location.X, lblHint.Location.Y);
		    lblHint.Size = new Size(lblHint.Size.Width, progressBar1.Location.Y - lblHint.Location.Y);
		    lblHint.Text = string.Empty;
		    // An empty link area keeps the cleared hint from showing any leftover clickable part,
		    // such as the report link.
		    lblHint.LinkArea = new LinkArea(0, 0);
		    pctBeam.BackgroundImage = AdditionalResources.GetBitmap(ImageResourceNames.Balken_DoAnalyse);
		    // Refresh repaints the panel at once, so the grey border shows before the scan starts.
		    panelContent.BorderColor = Color.FromArgb(169, 169, 169);
		    panelContent.Refresh();
		    pctBeam.BackgroundImageLayout = ImageLayout.Stretch;
		    progressBar1.Visible = true;
		    btnStop.Visible = true;
		    btnStop.Enabled = true;

            lblAdditionalError.Visible = false;
            pctErrorImage.Visible = false;
		    // Started last, once the layout is ready; progress and finish arrive through the
		    // static analyser events subscribed in the constructor.
		    AnalyserScan.Start();
		}

		private void Analyser_AnalyserReportingProgress(object sender, Function.Analyser.AnalyserProgressEventArgs e)
		{
			lock (LockObj)
			{
				// Values above 100 are capped before reaching the bar, and the capped value is
				// written back into the event args.
				if (e.ProgressInPercent > 100) e.ProgressInPercent = 100;
				progressBar1.Value = e.ProgressInPercent;

				// Reports without scan details only move the bar.
				if (e.ScanProgress != null)
				{
					// An empty object text leaves the label blank instead of formatting
					// Strings.Object with nothing.
					lblCurrentObject.Text = string.IsNullOrEmpty(e.ScanProgress.CurrentObjectText ) ? string.Empty : string.Format(Strings.Object, e.ScanProgress.CurrentObjectText);
                    lblHint.Text = e.ScanProgress.CurrentTaskText;
                    // The task text replaces the hint, so the link area is cleared to keep it off
                    // unrelated text.
                    lblHint.LinkArea = new LinkArea(0, 0);
				    lblStatusText.Text = string.Format("{0}...", e.ScanProgress.CurrentCaption);
				}
			}
		}

		private void Analyser_AnalyserFinishedWorking(object sender, Function.Analyser.AnalyserFinishedEventArgs e)
		{
			// Restores the idle layout, undoing what btnDoAnalyze_Click changed.
			progressBar1.Visible = false;
			lblCurrentObject.Text = string.Empty;
			lblStatusText.Text = string.Empty;

		    // The hint returns to the right of the barometer with a 6 pixel gap, e.g. barometer X
		    // 10 and width 60 give X 76; its height stops one error-label height above the start
		    // button.
		    lblHint.Location = new Point(pctBarometer.Location.X + pctBarometer.Size.Width + 6, lblHint.Location.Y);
		    lblHint.Size = new Size(lblHint.Size.Width, (btnDoAnalyze.Location.Y - lblHint.Location.Y) - lblAdditionalError.Height);

			btnClean.Visible = true;
            btnDoAnalyze.Visible = true;
		    btnStop.Visible = false;
            pctOptions.Enabled = true;
		    pctBarometer.Visible = true;
		    // The password link is shown, and clickable, only when
		    // SettingsClass.AnalyseForUndeletedInternetFiles is true.
		    lblPWDeleteOn.Visible = SettingsClass.AnalyseForUndeletedInternetFiles;
		    lblPWDeleteOn.Enabled = lblPWDeleteOn.Visible;

			// Resets the wait cursor set by btnStop_Click.
			this.Cursor = Cursors.Default;

			// The result goes through the same age check as stored results; that check reads the
			// date from SettingsClass.LastAnalysisDateTime, not from the result.
			SwitchToState(e.Result.State, e.Result.ResultDisplayString, e.Result.AdditionalErrorMessage);
		}

        private void Action_ActionChanged(object sender, EventArgs e)
        {
            // Only a return to the start menu refreshes this view; every other navigation action
            // is ignored.
            if (!(sender is ShowStartMenu)) return;

            toolTipPanelUserControl1.Visible = false;

			// Redraws from the persisted last-analysis values, so state, hint and report link
			// reflect what was saved while other views were shown.
			SwitchToState((Analyser.AnalyserState)SettingsClass.LastAnalysisState, SettingsClass.LastAnalysisResultString, SettingsClass.LastAnalysisAdditionalErrorMessage);

		    lblPWDeleteOn.Visible = SettingsClass.AnalyseForUndeletedInternetFiles;
		    lblPWDeleteOn.Enabled = lblPWDeleteOn.Visible;
            // Both text and tooltip follow SettingsClass.AnalysePasswordAndFormularFiles.
            lblPWDeleteOn.Text = SettingsClass.AnalysePasswordAndFormularFiles ? Strings.PasswordIncluded : Strings.PasswordExcluded;
            toolTip.SetToolTip(lblPWDeleteOn, SettingsClass.AnalysePasswordAndFormularFiles ? Strings.PasswordIncludedTooltip : Strings.PasswordExcludedTooltip);
        }

		private void ScanUserControl_Load(object sender, EventArgs e)
		{
			if (this.DesignMode) return;

		    toolTipPanelUserControl1.Visible = false;

            lblCurrentObject.Visible = false;
            pctOptions.Image = AdditionalResources.GetBitmap(ImageResourceNames.Analyseoptionen_16);
		    progressBar1.Visible = false;

			// Same redraw as on return to the start menu; Load sets the password link text but not
			// its tooltip.
			SwitchToState((Analyser.AnalyserState) SettingsClass.LastAnalysisState,
				SettingsClass.LastAnalysisResultString,
				SettingsClass.LastAnalysisAdditionalErrorMessage);

		    lblPWDeleteOn.Visible = SettingsClass.AnalyseForUndeletedInternetFiles;
		    lblPWDeleteOn.Enabled = lblPWDeleteOn.Visible;
            lblPWDeleteOn.Text = SettingsClass.AnalysePasswordAndFormularFiles ? Strings.PasswordIncluded : Strings.PasswordExcluded;

            // Warning icon shown beside lblAdditionalError when SwitchToState finds an additional
            // error message.
            pctErrorImage.Image = AdditionalResources.GetBitmap(ImageResourceNames.Warning_16);
		}

		/// <summary>The analysis /analyse asks for; the main window starts it once the registration check has passed.</summary>
		internal void AnalyseOnStart()
		{
			// Reuses the start button's handler, which ignores sender and arguments, so null is
			// passed.
			if (Constants.CommandLineArgs.DoAnalyseOnStart) btnDoAnalyze_Click(null, EventArgs.Empty);
		}

		private void SwitchToState(Analyser.AnalyserState newAnalyserState, string additionalResultMessage, string additionalErrorMessage)
		{
		    Analyser.AnalyserState newAnalyzerState;
		    string newStatusString, newHintText;
			// The age check may raise the state and replace status and hint texts; everything
			// below uses its output, not the arguments.
			CalcTimeDependentAnalyserState(newAnalyserState, additionalResultMessage, out newAnalyzerState, out newStatusString, out newHintText);
		    SwitchToCorrectScheme(newAnalyzerState);

			// Set first, then overwritten below for states with fixed status texts.
			lblStatusText.Text = newStatusString;

			// Warning levels and any other non-explicit states land here; clean button, hint and
			// error indicator depend on the result.
			if (newAnalyzerState != Analyser.AnalyserState.NotRunning && newAnalyzerState != Analyser.AnalyserState.UserAbort &&
				newAnalyzerState != Analyser.AnalyserState.CompleteSuccessful && newAnalyzerState != Analyser.AnalyserState.OptionHasChanged &&
				newAnalyzerState != Analyser.AnalyserState.NotCleanedSinceLastAnalyze)
			{
                // Clean is offered only when the delete list file exists and the age check did not
                // ask for a new analysis; past the WarningLevelZero threshold the hint is
                // PleaseDoStartAnalyse and the button stays hidden.
                if (File.Exists(Constants.PathToCleanDeleteListFile) && !newHintText.Equals(Strings.PleaseDoStartAnalyse)) btnClean.Visible = true;
			    else btnClean.Visible = false;

                lblHint.Text = newHintText;

                // The error link and its icon are shown together, only for a non-empty message.
                lblAdditionalError.Visible = !string.IsNullOrEmpty(additionalErrorMessage);
                pctErrorImage.Visible = lblAdditionalError.Visible;
			}
			else
			{
                // The explicit states never offer cleaning or an additional error.
                btnClean.Visible = false;
                lblAdditionalError.Visible = false;
                pctErrorImage.Visible = lblAdditionalError.Visible;

                if (newAnalyzerState == Analyser.AnalyserState.NotRunning)
			    {
			        lblStatusText.Text = Strings.NoAnalysisHasTakenPlace;
			        lblHint.Text = Strings.PleaseDoStartAnalyse;
			    }
			    else if (newAnalyzerState == Analyser.AnalyserState.UserAbort)
			    {
			        lblHint.Text = Strings.AnalyseWasAborted;
                }
			    else if (newAnalyzerState == Analyser.AnalyserState.OptionHasChanged)
			    {
			        lblStatusText.Text = Strings.AnalyseOptionsHasChanged;
			        lblHint.Text = Strings.PleaseDoStartAnalyse;
			    }
			    else if (newAnalyzerState == Analyser.AnalyserState.NotCleanedSinceLastAnalyze)
			    {
			        lblStatusText.Text = Strings.SafeEraseSinceLastAnalysis;
			        lblHint.Text = Strings.PleaseDoStartAnalyse;
			    }
			    else if (newAnalyzerState == Analyser.AnalyserState.NotRunning)
			    {
			        lblHint.Text = Strings.AnalysisDescription;
			    }
			    else if (newAnalyzerState == Analyser.AnalyserState.CompleteSuccessful)
			    {
			        lblHint.Text = Strings.AnalyseHaveNoFoundFiles;
			    }
			    else
			    {
			        lblHint.Text = Strings.EndsWithErrors;
			    }
			}

            // A report link is appended for every state except those asking for a new analysis,
            // provided the report file exists.
            if (File.Exists(SettingsClass.LastAnalysisReportPath) && newAnalyzerState != Analyser.AnalyserState.NotRunning &&
                newAnalyzerState != Analyser.AnalyserState.OptionHasChanged && newAnalyzerState != Analyser.AnalyserState.NotCleanedSinceLastAnalyze)
			{
                int oldHintLength = lblHint.Text.Length;
                lblHint.Text = lblHint.Text + string.Format(" {0}", Strings.ShowReport);
				// The link starts after the added space: a 10-character hint gives link start 11,
				// with the length of Strings.ShowReport.
				lblHint.LinkArea = new LinkArea(oldHintLength + 1, Strings.ShowReport.Length);
			}
			else lblHint.LinkArea = new LinkArea(0, 0);

		    // Passing true repaints child controls too, so the new images and border show.
		    this.Invalidate(true);
		}

		//rechnet die Analyzer-Status je nach Abstand zum letzten Analyzelauf um
        private static void CalcTimeDependentAnalyserState(Analyser.AnalyserState analyzerState, string statusString,
			out Analyser.AnalyserState newAnalyzerState, out string newStatusString, out string newHintText)
		{
			// Defaults pass state and status through unchanged and assume found files in the hint;
			// later steps only replace these.
			newAnalyzerState = analyzerState;
			newStatusString = statusString;
			newHintText = Strings.AnalyseHaveFoundFiles;

			// These four states are explicit choices and are shown as they are, whatever the age
			// of the last analysis.
			if ((newAnalyzerState == Analyser.AnalyserState.OptionHasChanged) ||
			    (newAnalyzerState == Analyser.AnalyserState.NotCleanedSinceLastAnalyze) ||
                (newAnalyzerState == Analyser.AnalyserState.UserAbort) ||
			    (newAnalyzerState == Analyser.AnalyserState.NotRunning))
			{
				return; //ändern auf UserAbort Optionsänderung oder Analyzerliste wurde nicht bereinigt --> ausdrücklicher Statuswechsel
			}

		    DateTime analyzeDateTime;
            try
            {
                // A date that cannot be converted leaves the defaults untouched.
                analyzeDateTime = Convert.ToDateTime(SettingsClass.LastAnalysisDateTime);
            }
            catch (Exception)
            {
                return; 
            }

			// Only whole days count: period.Days truncates, so 6 days 23 hours is 6.
			TimeSpan period = DateTime.Now - analyzeDateTime;

			AnalyserStatusLimits newLimit = Analyser.GetAnalyzerStatusLimit();

			// Without limits the state falls back to NotRunning, which SwitchToState shows as no
			// analysis plus a prompt to start one.
			if (newLimit == null)
			{
				newAnalyzerState = Analyser.AnalyserState.NotRunning; //Anzeige will aber auch nichts (weil ungülitige XML-Datei), neuen Analyzerlauf starten
				return; 
			}

			// Status and hint change once the age passes the lowest threshold; the comparison is
			// strict, so an age equal to a threshold does not count.
			if (period.Days > newLimit.WarningLevelZero.TimeThreshold)
			{
				newStatusString = string.Format(Strings.LastAnalyzeItsMoreThanXDaysLeft, period.Days);
                newHintText = Strings.PleaseDoStartAnalyse;
			}

			// Each check can only raise the state, comparing integer values, so it relies on the
			// warning levels being ordered upward; with thresholds of 7 and 14 days, 10 days gives
			// at least WarningLevelZero and 15 days at least WarningLevelOne.
			if (period.Days > newLimit.WarningLevelZero.TimeThreshold)
			{
				if ((int)newAnalyzerState < (int)Analyser.AnalyserState.WarningLevelZero) newAnalyzerState = Analyser.AnalyserState.WarningLevelZero;
			}

			if (period.Days > newLimit.WarningLevelOne.TimeThreshold)
			{
				if ((int)newAnalyzerState < (int)Analyser.AnalyserState.WarningLevelOne) newAnalyzerState = Analyser.AnalyserState.WarningLevelOne;
			}

			if (period.Days > newLimit.WarningLevelTwo.TimeThreshold)
			{
				if ((int)newAnalyzerState < (int)Analyser.AnalyserState.WarningLevelTwo) newAnalyzerState = Analyser.AnalyserState.WarningLevelTwo;
			}

			if (period.Days > newLimit.WarningLevelThree.TimeThreshold)
			{
				if ((int)newAnalyzerState < (int)Analyser.AnalyserState.WarningLevelThree) newAnalyzerState = Analyser.AnalyserState.WarningLevelThree;
			}
		}

		private void SwitchToCorrectScheme(Analyser.AnalyserState newAnalyserState)
		{
			// The images run one level ahead of the state name: CompleteSuccessful uses the
			// level-zero images and WarningLevelThree the level-four ones. A state matching no
			// branch keeps the previous images and colour.
			if (newAnalyserState == Analyser.AnalyserState.NotRunning ||
				newAnalyserState == Analyser.AnalyserState.UserAbort ||
				newAnalyserState == Analyser.AnalyserState.NotCleanedSinceLastAnalyze ||
				newAnalyserState == Analyser.AnalyserState.OptionHasChanged)
			{
                // The four explicit states share the no-analysis images.
                pctBarometer.Image = AdditionalResources.GetBitmap(ImageResourceNames.Barometer_NoAnalyse);
                pctBeam.BackgroundImage = AdditionalResources.GetBitmap(ImageResourceNames.Balken_NoAnalyse);
			    panelContent.BorderColor = Color.FromArgb(163, 162, 70);
			}

			if (newAnalyserState == Analyser.AnalyserState.CompleteSuccessful)
			{
                pctBarometer.Image = AdditionalResources.GetBitmap(ImageResourceNames.Barometer_WarningLevelZero);
                pctBeam.BackgroundImage = AdditionalResources.GetBitmap(ImageResourceNames.Balken_WarningLevelZero);
			    panelContent.BorderColor = Color.FromArgb(95, 194, 70);
            }

			if (newAnalyserState == Analyser.AnalyserState.WarningLevelZero)
			{
                pctBarometer.Image = AdditionalResources.GetBitmap(ImageResourceNames.Barometer_WarningLevelOne);
                pctBeam.BackgroundImage = AdditionalResources.GetBitmap(ImageResourceNames.Balken_WarningLevelOne);
			    panelContent.BorderColor = Color.FromArgb(134, 174, 70);
            }

			if (newAnalyserState == Analyser.AnalyserState.WarningLevelOne)
			{
                pctBarometer.Image = AdditionalResources.GetBitmap(ImageResourceNames.Barometer_WarningLevelTwo);
                pctBeam.BackgroundImage = AdditionalResources.GetBitmap(ImageResourceNames.Balken_WarningLevelTwo);
			    panelContent.BorderColor = Color.FromArgb(163, 162, 70);
            }

			if (newAnalyserState == Analyser.AnalyserState.WarningLevelTwo)
			{
                pctBarometer.Image = AdditionalResources.GetBitmap(ImageResourceNames.Barometer_WarningLevelThree);
                pctBeam.BackgroundImage = AdditionalResources.GetBitmap(ImageResourceNames.Balken_WarningLevelThree);
			    panelContent.BorderColor = Color.FromArgb(194, 149, 70);
            }

			if (newAnalyserState == Analyser.AnalyserState.WarningLevelThree)
			{
                pctBarometer.Image = AdditionalResources.GetBitmap(ImageResourceNames.Barometer_WarningLevelFour);
                pctBeam.BackgroundImage = AdditionalResources.GetBitmap(ImageResourceNames.Balken_WarningLevelFour);
			    panelContent.BorderColor = Color.FromArgb(194, 84, 70);
            }
		}

	    /// <summary>
	    /// Options open through the navigation controller, as LblPwDeleteOn_LinkClicked does too.
	    /// </summary>
	    private void pctOptions_Click(object sender, EventArgs e)
	    {
            //Analyse Einstellungen
            Controller.ActionOnChanged(ShowAnalyserOptions.Instance);
	    }

	    private void pctOptions_MouseEnter(object sender, EventArgs e)
	    {
            // The hand cursor marks the options picture as clickable; MouseLeave restores the
            // default.
            this.Cursor = Cursors.Hand;
	    }

	    private void pctOptions_MouseLeave(object sender, EventArgs e)
	    {
            this.Cursor = Cursors.Default;
        }

	    private void btnClean_Click(object sender, EventArgs e)
	    {
	        // The wait cursor covers the synchronous load of the delete list.
	        Cursor.Current = Cursors.WaitCursor;
	        // Loads actions from the delete list with the FilesOnly type; the count check below
	        // reads TasksToExecute afterwards.
	        ActionDeleteLists.LoadActionFromDeleteList(ActionDeleteListsType.FilesOnly);
	        Cursor.Current = Cursors.Default;

	        // With nothing to execute, no navigation happens.
	        if (TasksToExecute.Count == 0) return;

            // Marked as automatically created before the execute view is shown.
            TasksToExecute.IsAutomaticCreatedCollection = true;
            Controller.ActionOnChanged(ExecuteTasks.Instance);
	        SEMethodChooser.SEMethodChooser_Reload();
        }

	    private void btnStop_Click(object sender, EventArgs e)
	    {
	        // The cursor stays busy until the finished handler resets it; disabling the button
	        // keeps Stop from being requested twice.
	        this.Cursor = Cursors.WaitCursor;
	        btnStop.Enabled = false;
	        AnalyserScan.Stop();
	    }

	    private void lblHint_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	    {
	        // A missing report makes the click remove the report link from the hint.
	        if (!File.Exists(SettingsClass.LastAnalysisReportPath))
	        {
	            MessageBox.Show(Strings.AnalyseReportNotFound, Strings.AnalyseReportNotFoundCaption, MessageBoxButtons.OK,
	                MessageBoxIcon.Error);
	            lblHint.LinkArea = new LinkArea(0, 0);
                // Trims the ShowReport text appended by SwitchToState, only when it is found after
                // the start of the hint.
                if (lblHint.Text.IndexOf(Strings.ShowReport, StringComparison.Ordinal) > 0) lblHint.Text = lblHint.Text.Substring(0, lblHint.Text.Length - Strings.ShowReport.Length);
	            return;
	        }

	        IntPtr pHandle = GetCurrentProcess();

	        try
	        {
                // Opened modally; a failure is retried once with a new viewer, and only a second
                // failure is logged and shown as a warning.
                using (ReportView reportView = new ReportView(SettingsClass.LastAnalysisReportPath, true))
                    reportView.ShowDialog();
            }
            catch (Exception)
            {
	            try
	            {
                    using (ReportView reportView = new ReportView(SettingsClass.LastAnalysisReportPath, true))
                        reportView.ShowDialog();
                }
                catch (Exception ex)
                {
			    LogClass.LogException(ex);
			    MessageBox.Show(Strings.ReportNotAvailible, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
	            }
	        }

            // Reached on every path after the viewer closes or fails; -1 for both sizes asks
            // Windows to trim the process working set.
            SetProcessWorkingSetSize(pHandle, -1, -1);

        }

	    private void LblPwDeleteOn_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	    {
            //Analyse Einstellungen
	        Controller.ActionOnChanged(ShowAnalyserOptions.Instance);
	    }

	    private void lblAdditionalError_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	    {
	        // Shows the persisted error message, not the one passed to SwitchToState; BringToFront
	        // lifts the panel above its siblings in panelContent.
	        toolTipPanelUserControl1.SetText(SettingsClass.LastAnalysisAdditionalErrorMessage);
	        toolTipPanelUserControl1.Visible = true;
            toolTipPanelUserControl1.BringToFront();
	    }

		protected override void Dispose( bool disposing )
		{
			// The container, which owns the tooltip, is released only on explicit disposal; the
			// base class disposes the child controls.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanUserControl));
			this.btnDoAnalyze = new System.Windows.Forms.Button();
			this.pctBarometer = new System.Windows.Forms.PictureBox();
			this.btnStop = new System.Windows.Forms.Button();
			this.btnClean = new System.Windows.Forms.Button();
			this.lblCurrentObject = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.lblStatusText = new System.Windows.Forms.Label();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.pctOptions = new System.Windows.Forms.PictureBox();
			this.pctErrorImage = new System.Windows.Forms.PictureBox();
			this.lblPWDeleteOn = new System.Windows.Forms.LinkLabel();
			this.panelContent = new QUALERIO.Controls.SERoundCornersPanel();
			this.toolTipPanelUserControl1 = new QUALERIO.Controls.ToolTipPanelUserControl();
			this.lblAdditionalError = new System.Windows.Forms.LinkLabel();
			this.lblHint = new System.Windows.Forms.LinkLabel();
			this.pctBeam = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pctBarometer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pctOptions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pctErrorImage)).BeginInit();
			this.panelContent.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pctBeam)).BeginInit();
			this.SuspendLayout();
			// 
			// btnDoAnalyze
			// 
			resources.ApplyResources(this.btnDoAnalyze, "btnDoAnalyze");
			this.btnDoAnalyze.BackColor = System.Drawing.SystemColors.Control;
			this.btnDoAnalyze.Name = "btnDoAnalyze";
			this.btnDoAnalyze.UseVisualStyleBackColor = false;
			this.btnDoAnalyze.Click += new System.EventHandler(this.btnDoAnalyze_Click);
			// 
			// pctBarometer
			// 
			resources.ApplyResources(this.pctBarometer, "pctBarometer");
			this.pctBarometer.Name = "pctBarometer";
			this.pctBarometer.TabStop = false;
			// 
			// btnStop
			// 
			resources.ApplyResources(this.btnStop, "btnStop");
			this.btnStop.BackColor = System.Drawing.SystemColors.Control;
			this.btnStop.Name = "btnStop";
			this.btnStop.UseVisualStyleBackColor = false;
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// btnClean
			// 
			resources.ApplyResources(this.btnClean, "btnClean");
			this.btnClean.BackColor = System.Drawing.SystemColors.Control;
			this.btnClean.Name = "btnClean";
			this.btnClean.UseVisualStyleBackColor = false;
			this.btnClean.Click += new System.EventHandler(this.btnClean_Click);
			// 
			// lblCurrentObject
			// 
			resources.ApplyResources(this.lblCurrentObject, "lblCurrentObject");
			this.lblCurrentObject.Name = "lblCurrentObject";
			// 
			// progressBar1
			// 
			resources.ApplyResources(this.progressBar1, "progressBar1");
			this.progressBar1.Name = "progressBar1";
			// 
			// lblStatusText
			// 
			resources.ApplyResources(this.lblStatusText, "lblStatusText");
			this.lblStatusText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblStatusText.Name = "lblStatusText";
			// 
			// pctOptions
			// 
			resources.ApplyResources(this.pctOptions, "pctOptions");
			this.pctOptions.Name = "pctOptions";
			this.pctOptions.TabStop = false;
			this.toolTip.SetToolTip(this.pctOptions, resources.GetString("pctOptions.ToolTip"));
			this.pctOptions.Click += new System.EventHandler(this.pctOptions_Click);
			this.pctOptions.MouseEnter += new System.EventHandler(this.pctOptions_MouseEnter);
			this.pctOptions.MouseLeave += new System.EventHandler(this.pctOptions_MouseLeave);
			// 
			// pctErrorImage
			// 
			resources.ApplyResources(this.pctErrorImage, "pctErrorImage");
			this.pctErrorImage.Name = "pctErrorImage";
			this.pctErrorImage.TabStop = false;
			this.toolTip.SetToolTip(this.pctErrorImage, resources.GetString("pctErrorImage.ToolTip"));
			// 
			// lblPWDeleteOn
			// 
			this.lblPWDeleteOn.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
			resources.ApplyResources(this.lblPWDeleteOn, "lblPWDeleteOn");
			this.lblPWDeleteOn.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lblPWDeleteOn.LinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblPWDeleteOn.Name = "lblPWDeleteOn";
			this.lblPWDeleteOn.TabStop = true;
			this.lblPWDeleteOn.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblPWDeleteOn.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblPwDeleteOn_LinkClicked);
			// 
			// panelContent
			// 
			resources.ApplyResources(this.panelContent, "panelContent");
			this.panelContent.BorderColor = System.Drawing.SystemColors.ActiveCaption;
			this.panelContent.BorderColorDisabled = System.Drawing.SystemColors.ActiveCaption;
			this.panelContent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelContent.BorderWidth = 0;
			this.panelContent.Controls.Add(this.toolTipPanelUserControl1);
			this.panelContent.Controls.Add(this.pctErrorImage);
			this.panelContent.Controls.Add(this.lblAdditionalError);
			this.panelContent.Controls.Add(this.lblHint);
			this.panelContent.Controls.Add(this.lblPWDeleteOn);
			this.panelContent.Controls.Add(this.btnDoAnalyze);
			this.panelContent.Controls.Add(this.btnClean);
			this.panelContent.Controls.Add(this.lblStatusText);
			this.panelContent.Controls.Add(this.pctBarometer);
			this.panelContent.Controls.Add(this.pctOptions);
			this.panelContent.Controls.Add(this.btnStop);
			this.panelContent.Controls.Add(this.lblCurrentObject);
			this.panelContent.Controls.Add(this.progressBar1);
			this.panelContent.HeaderText = null;
			this.panelContent.Name = "panelContent";
			this.panelContent.Radius = 1;
			// 
			// toolTipPanelUserControl1
			// 
			this.toolTipPanelUserControl1.BackColor = System.Drawing.SystemColors.Info;
			this.toolTipPanelUserControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.toolTipPanelUserControl1, "toolTipPanelUserControl1");
			this.toolTipPanelUserControl1.Name = "toolTipPanelUserControl1";
			// 
			// lblAdditionalError
			// 
			resources.ApplyResources(this.lblAdditionalError, "lblAdditionalError");
			this.lblAdditionalError.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lblAdditionalError.LinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblAdditionalError.Name = "lblAdditionalError";
			this.lblAdditionalError.TabStop = true;
			this.lblAdditionalError.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblAdditionalError_LinkClicked);
			// 
			// lblHint
			// 
			this.lblHint.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
			resources.ApplyResources(this.lblHint, "lblHint");
			this.lblHint.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblHint.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblHint.LinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblHint.Name = "lblHint";
			this.lblHint.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblHint.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblHint_LinkClicked);
			// 
			// pctBeam
			// 
			resources.ApplyResources(this.pctBeam, "pctBeam");
			this.pctBeam.Name = "pctBeam";
			this.pctBeam.TabStop = false;
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.pctBeam);
			this.Controls.Add(this.panelContent);
			this.Name = "ScanUserControl";
			((System.ComponentModel.ISupportInitialize)(this.pctBarometer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pctOptions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pctErrorImage)).EndInit();
			this.panelContent.ResumeLayout(false);
			this.panelContent.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pctBeam)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
