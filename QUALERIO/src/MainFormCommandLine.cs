/*
 * Runs the command-line main window, which mostly lives in the tray and hosts one ExecuteAction
 * control that carries out a run. On first showing, it checks for updates and registration, and
 * only then shows itself and starts any preset method. Static navigation and engine events drive
 * the tray icon, which animates while an action runs and shows progress in its tooltip. A close
 * while tasks remain asks the control to stop and cancels the close. The close that finally
 * succeeds shuts the program down, passing the window's size and maximized state.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using QUALERIO.Controls;
using QUALERIO.Function;
using QUALERIO.Function.Engine;
using QUALERIO.NavigationAction;
using QUALERIO.Services;
using Controller = QUALERIO.Function.Engine.Controller;

namespace QUALERIO
{
    public sealed class MainFormCommandLine : Form
    {

        #region Fields

        /// <summary>
        /// Set from StopAction's result on the first close attempt during a run. While it is true
        /// and tasks remain, further close attempts are cancelled without asking to stop again.
        /// </summary>
        private bool _closeRequested;

        /// <summary>
        /// Animation thread for the tray icon. A new thread replaces it each time an action starts.
        /// </summary>
        private Thread _threadNotifyIconBlink;

        private QUALERIO.Controls.ExecuteAction executeActionUserControl;

        private System.Windows.Forms.NotifyIcon notifyIcon;

        private System.ComponentModel.IContainer components = null;

        #endregion Fields

        #region Constructors

        public MainFormCommandLine()
		{
            InitializeComponent();//!NEVER REMOVE <-- !
            if (DesignMode) return;//!NEVER REMOVE <-- !

            this.Shown += this.MainFormCommandLine_Shown;

            // The menu's two events let the tray reopen the window or cancel the current run.
            TrayIconContextMenuStrip contextMenu = new TrayIconContextMenuStrip();
            contextMenu.ShowFormRequested += this.contextMenu_ShowFormRequested;
            contextMenu.CancelRequested += this.contextMenu_CancelRequested;

            this.notifyIcon.ContextMenuStrip = contextMenu;

            SplashForm.StatusText = Strings.Initializing;
            this.FormClosing += this.MainFormCommandLine_FormClosing;
            // These are static events, so the form hears about actions started anywhere in the
            // program.
            NavigationBase.NavigationActionStarted += this.Action_ActionStarted;
            NavigationBase.NavigationActionStopped += this.Action_ActionStopped;

            // Both this close request and, after registration, the run's end lead to the same
            // handler, which closes the form only in silent mode.
            QUALERIO.Controls.ExecuteActionProgress.CloseRequest += this.ExecuteActionUserControl_CloseRequested;
            // Questions and save-path requests from the message channel are answered with dialogs
            // on this form's side.
            MessageChannel.QuestionEvent += new QuestionEvent(QuestionEvent_occurred);
			MessageChannel.PathNessaryEvent += new EventHandler<MessageChannel.PathNessaryEventArgs>(PathNessaryEvent_occurred);



			QUALERIO.Services.NativeMethods.SwitchToThisWindow(this.Handle, true);
			this.BringToFront();
		}

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Cycles four tray frames at 500 ms each, a two-second loop. It has no exit of its own and
        /// stops only through Action_ActionStopped.
        /// </summary>
        private void NotifyIconBlink(object o)
        {
            while (true)
            {
                notifyIcon.Icon = QUALERIO.Function.AdditionalResources.GetIcon(QUALERIO.Properties.ImageResourceNames.se_tray_01);
                Thread.Sleep(500);
                notifyIcon.Icon = QUALERIO.Function.AdditionalResources.GetIcon(QUALERIO.Properties.ImageResourceNames.se_tray_02);
                Thread.Sleep(500);
                notifyIcon.Icon = QUALERIO.Function.AdditionalResources.GetIcon(QUALERIO.Properties.ImageResourceNames.se_tray_03);
                Thread.Sleep(500);
                notifyIcon.Icon = QUALERIO.Function.AdditionalResources.GetIcon(QUALERIO.Properties.ImageResourceNames.se_tray_04);
                Thread.Sleep(500);
            }
        }

        void Action_ActionStopped(object sender, System.EventArgs e)
        {
            // Once the animation stops, the stand-by icon replaces whichever frame was showing
            // last.
            _threadNotifyIconBlink.Abort();
            notifyIcon.Icon = QUALERIO.Function.AdditionalResources.GetIcon(QUALERIO.Properties.ImageResourceNames.IconStandBy);
        }

        void Action_ActionStarted(object sender, EventArgs e)
        {
            // As a background thread, it does not keep the process alive if the program exits
            // while it runs.
            _threadNotifyIconBlink = new Thread(NotifyIconBlink) { Priority = ThreadPriority.Lowest, IsBackground = true };
            _threadNotifyIconBlink.Start();
        }

        void MainFormCommandLine_Shown(object sender, EventArgs e)
        {
            this.CheckForUpdate();

            // When registration fails, the program is de-initialised and ShowForm never runs, so
            // no preset run starts.
            if (!ProgramInitAndShutdown.CheckRegistration())
            {
                ProgramInitAndShutdown.DeInitProgramm();
                return;
            }

            this.StartAfterRegistration();
        }

        /// <summary>What follows a passed registration check: the window, and the run of a preset method.</summary>
        private void StartAfterRegistration()
        {
            this.ShowForm();

            QUALERIO.Function.LogClass.WriteToLog("add ExecuteActionUserControl_CloseRequested");
            // Subscribed only after registration, so a finished run can close the form in silent
            // mode. FormClosing removes this subscription again.
            this.executeActionUserControl.ExecutionFinished += this.ExecuteActionUserControl_CloseRequested;

            // A preset method starts the run, once the registration check has passed.
            if (Constants.QuickMethod != null)
            {
                this.executeActionUserControl.SetMethodAndStartProgress();
            }
        }

        private void CheckForUpdate()
        {
            if (SettingsClass.StartLiveUpdateOnStart)
            {
                    QUALERIO.Function.NativeMethods.CheckForUpdates(72);
            }
        }

        private void contextMenu_CancelRequested(object sender, EventArgs e)
        {
            // The window is shown before the stop request, so the run stays visible while it
            // stops.
            this.ShowForm();
            this.executeActionUserControl.StopAction(true);
        }

        private void contextMenu_ShowFormRequested(object sender, EventArgs e)
        {
            this.ShowForm();
        }

        private void MainFormCommandLine_FormClosing(object sender, FormClosingEventArgs e)
        {
            LogClass.WriteToLog("MainFormCommandLine_FormClosing start");

            if (e.Cancel)
            {
                LogClass.WriteToLog("MainFormCommandLine_FormClosing return");
              return;// must be at first condition in this method
            }

            LogClass.WriteToLog("if (Controller.AllTaksFinished == false && _closeRequested)");
            // Trace: the first close during a run finds _closeRequested false, so the next branch
            // calls StopAction and cancels. If StopAction returned true, a second close before the
            // tasks end lands here and is simply cancelled.
            if (Controller.AllTaksFinished == false && _closeRequested)
            {
                e.Cancel = true;
                LogClass.WriteToLog("MainFormCommandLine_FormClosing e.Cancel = true;");
                return;
            }

            LogClass.WriteToLog("if (Controller.AllTaksFinished == false && !_closeRequested)");
            if (Controller.AllTaksFinished == false && !_closeRequested)
            {
                LogClass.WriteToLog("Stopping action");
                // The close is cancelled either way. The window stays open until a later close
                // finds all tasks finished.
                _closeRequested = this.executeActionUserControl.StopAction(true);
                e.Cancel = true;
            }
            else
            {
                LogClass.WriteToLog("notifyIcon.Visible = false;");
                this.notifyIcon.Visible = false;

                LogClass.WriteToLog("executeActionUserControl.ExecutionFinished -= ExecuteActionUserControl_CloseRequested;");
                this.executeActionUserControl.ExecutionFinished -= this.ExecuteActionUserControl_CloseRequested;
                LogClass.WriteToLog("ProgramInitAndShutdown.DeInitProgramm");
                // Mono's Application.Exit raises FormClosing again, with no guard against this call.
                this.FormClosing -= this.MainFormCommandLine_FormClosing;
                // When the window is minimized or maximized, RestoreBounds supplies its
                // normal-state size, and the bool records the maximized state separately.
                ProgramInitAndShutdown.DeInitProgramm((WindowState == FormWindowState.Normal ? this.Size : this.RestoreBounds.Size), (this.WindowState == FormWindowState.Maximized));
            }
            LogClass.WriteToLog("MainFormCommandLine_FormClosing end");
            
        }

        private void MainFormCommandLine_Load(object sender, EventArgs e)
        {
          
            this.Icon = AdditionalResources.GetIcon(QUALERIO.Properties.ImageResourceNames.IconStandBy);
            this.executeActionUserControl.RefreshControl();
            this.Text = string.Format("{0} {1}", Constants.ProductName, Constants.AssemblyFileVersion);

            QUALERIO.Services.NativeMethods.SwitchToThisWindow(this.Handle, true);

            // Engine events are attached on Load, so the tooltip follows progress from then on.
            Controller.EngineProgressMessage += Controller_EngineProgressMessage;
            Controller.EngineFinished += Controller_EngineFinished;
            SetTrayIconDefaultText();
        }

        private void Controller_EngineProgressMessage(object sender, QUALERIO.Function.Engine.Controller.EngineProgressEventArgs e)
        {
            // Example: a task "Scan" at 40 gives "Scan 40%". A task named "-" returns before the
            // assignment and leaves the tooltip as it was.
            string notifyIconText = String.Format("{0} {1}%", e.Progress.CurrentTaskName, e.Progress.ProgressInPercent);
            if (e.Progress.CurrentTaskName.Equals("-")) return;
            // Cutting the text at 62 characters keeps it within the 63-character limit that
            // NotifyIcon.Text accepts.
            if (notifyIconText.Length > 62) notifyIconText = notifyIconText.Substring(0, 62);
            notifyIcon.Text = notifyIconText;
        }

        private void Controller_EngineFinished(object sender, QUALERIO.Function.Engine.Controller.EngineProgressEventArgs e)
        {
            SetTrayIconDefaultText();
        }

        private void ExecuteActionUserControl_CloseRequested(object sender, EventArgs e)
        {
            LogClass.WriteToLog("ExecuteActionUserControl_CloseRequested start");
            // Outside silent mode, the window stays open after the run ends.
            if (QUALERIO.Function.Constants.CommandLineArgs.StartInSilentMode)
            {
                LogClass.WriteToLog("Close start");
                Close();
                LogClass.WriteToLog("Close end");
            }
            LogClass.WriteToLog("ExecuteActionUserControl_CloseRequested end");
        }

        private void ShowForm()
        {
           
            // The tray icon and the window are shown in turn. This method hides the icon, and
            // SizeChanged shows it again when the form is minimized to the tray.
            this.notifyIcon.Visible = false;
            Show();
            this.WindowState = FormWindowState.Normal;
            this.Activate();
        }

        private void SetTrayIconDefaultText()
        {
            string notifyIconText = String.Format("{0} {1}", Constants.ProductNameForDoubleMnemonicLabels, Constants.AssemblyFileVersion);
            if (notifyIconText.Length > 62) notifyIconText = notifyIconText.Substring(0, 62);
            notifyIcon.Text = notifyIconText;
        }
        private void MainFormCommandLine_SizeChanged(object sender, EventArgs e)
        {
            // Minimizing only hides the form when the MinimizedToTray setting is on; otherwise it
            // stays in the taskbar with the tray icon hidden.
            if (this.WindowState == FormWindowState.Minimized && SettingsClassGUI.MinimizedToTray)
            {
                this.notifyIcon.Visible = true;
                this.Hide();
            }

            if (this.WindowState == FormWindowState.Maximized) SetTrayIconDefaultText();
        }

        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ShowForm();
        }

        private static void QuestionEvent_occurred(object sender, QUALERIO.Function.MessageChannel.QuestionEventArgs e)
        {
                // Each question blocks in a modal dialog, which is disposed once it has been
                // answered.
                using (ThreeButtonMessageBox messageBox = new ThreeButtonMessageBox(e.QuestionParameters))
                    messageBox.ShowDialog();
        }

        private static void PathNessaryEvent_occurred(object sender, QUALERIO.Function.MessageChannel.PathNessaryEventArgs e)
        {
            // Clearing the result first means a cancelled dialog leaves an empty path as the
            // answer.
            MessageChannel.PathResult = string.Empty;
            SaveFileDialog sfd = new SaveFileDialog
            {
                Filter = string.Format("{0}|*.html", Strings.HTMLFile),
                Title = Strings.SaveReport,
                FileName = string.Format(Strings.ReportWithDate, DateTime.Now.ToString(Strings.DateFormatForFileName)),
                ShowHelp = QUALERIO.Function.Helper.Helper.AmIValnoLio()
            };

            DialogResult dr = sfd.ShowDialog();
            if (dr == DialogResult.OK) MessageChannel.PathResult = sfd.FileName;

            // Set only after PathResult is written, so anything waiting on the handle reads the
            // final value, whether empty or chosen.
            MessageChannel.WaitHandle.Set();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tray icon is created inside components, so Dispose releases it. Load, SizeChanged
        /// and the icon's double-click handler are wired here rather than in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFormCommandLine));
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.executeActionUserControl = new QUALERIO.Controls.ExecuteAction();
            this.SuspendLayout();
            resources.ApplyResources(this.notifyIcon, "notifyIcon");
            this.notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDoubleClick);
            this.executeActionUserControl.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.executeActionUserControl, "executeActionUserControl");
            this.executeActionUserControl.HelpTopicId = 6;
            this.executeActionUserControl.IsDirty = false;
            this.executeActionUserControl.Name = "executeActionUserControl";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.executeActionUserControl);
            this.Name = "MainFormCommandLine";
            this.Load += new System.EventHandler(this.MainFormCommandLine_Load);
            this.SizeChanged += new System.EventHandler(this.MainFormCommandLine_SizeChanged);
            this.ResumeLayout(false);
        }

        #endregion Methods
    }
}
