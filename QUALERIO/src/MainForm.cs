/*
 * Runs the main window: a menu, a content panel that shows the control of whichever navigation
 * action the controller reports, and a tray icon that mirrors running work. The constructor wires
 * static events for navigation start and stop, questions, save-path requests and action changes,
 * and it prepares a background drive scan. Load starts that scan, wires the menu links and handles
 * leftover report folders. Shown turns drawing back on, may check for updates and checks
 * registration. Closing goes through TerminateFormSave, which uses _terminateForm to put off
 * shutdown until the scan completes, and TerminateForm saves the window size and exits.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using QUALERIO.Controls;
using QUALERIO.Function;
using QUALERIO.Function.Helper;
using QUALERIO.NavigationAction;
using QUALERIO.Services;
using NativeMethods = QUALERIO.Function.NativeMethods;

namespace QUALERIO
{
    public class MainForm : Form
    {
        /// <summary>
        /// Replaced by a new thread on each ActionStarted and aborted on ActionStopped, so it is
        /// null until the first action starts.
        /// </summary>
        private Thread _threadNotifyIconBlink;

        /// <summary>
        /// Static, so every instance shares it. It is created in the constructor, started in
        /// MainForm_Load and polled through IsBusy by TerminateFormSave.
        /// </summary>
        private static BackgroundWorker _bgGetDrivesAndRegion;

        /// <summary>
        /// Set when a close arrives while the drive scan is busy. The completed handler reads it to
        /// finish shutdown, FormClosing reads it to keep the form open, and the blink thread reads
        /// it to stop.
        /// </summary>
        private bool _terminateForm;

        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.Panel panelMainControls;
        private QUALERIO.Controls.SEMainMenu seMainMenuUserControl;
        private System.Windows.Forms.Panel PanelMainContent;
        private QUALERIO.Controls.Start start1;
        private QUALERIO.Controls.SEUpdateProgrammInfoMenu seUpdateProgrammInfoMenu1;
        private QUALERIO.Controls.SEMainMenuLinkItem btnAbout;
        private QUALERIO.Controls.SEMainMenuLinkItem btnUpdate;
        private QUALERIO.Controls.SEMainMenuLinkItem btnRegisterNow;

        /// <summary>
        /// The false call in the constructor and the true call in MainForm_Shown both pass this
        /// handle, so the menu does not draw between those two calls.
        /// </summary>
        private IntPtr _eventPtr = IntPtr.Zero;
        public MainForm()
        {
            LogClass.WriteToLog("Init MainForm started");
            InitializeComponent();
            // In the designer, none of the events, tray menu or worker are set up.
            if (DesignMode) return;

            Shown += MainForm_Shown;

            Text = Constants.ProductName;
            
            var contextMenu = new TrayIconContextMenuStrip();
            notifyIcon.ContextMenuStrip = contextMenu;
            Icon = AdditionalResources.GetIcon(Properties.ImageResourceNames.IconStandBy);
           
            // Drawing of the menu is switched off before InitMenu fills it and stays off until the
            // form is shown.
            Services.NativeMethods.SetRedraw(false, seMainMenuUserControl, ref _eventPtr);
            seMainMenuUserControl.InitMenu();
            contextMenu.ShowFormRequested += contextMenu_ShowFormRequested;
            contextMenu.CancelRequested += contextMenu_CancelRequested;
            // These are static events, so the handlers stay attached for as long as the process
            // runs.
            NavigationBase.NavigationActionStarted += Action_ActionStarted;
            NavigationBase.NavigationActionStopped += Action_ActionStopped;
            MessageChannel.QuestionEvent += QuestionEvent_Occurred;
            MessageChannel.PathNessaryEvent += PathNessaryEvent_Occurred;
            Controller.ActionChanged += Action_ActionChanged;
            // NavigationControl is set before the action is announced because Action_ActionChanged
            // reads it from the sender, and that handler is attached on the line above.
            ShowStartMenu.Instance.NavigationControl = start1;
            Controller.ActionOnChanged(ShowStartMenu.Instance);
            // CancelAsync, used by TerminateFormSave, throws unless WorkerSupportsCancellation is
            // true.
            _bgGetDrivesAndRegion = new BackgroundWorker {WorkerSupportsCancellation = true};
            _bgGetDrivesAndRegion.DoWork += BgGetDrivesAndRegion_DoWork;
            _bgGetDrivesAndRegion.RunWorkerCompleted += BgGetDrivesAndRegion_RunWorkerCompleted;
            LogClass.WriteToLog("Init MainForm end");
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Pending messages, such as painting of the newly shown window, are processed before
            // menu drawing resumes.
            Application.DoEvents();

            Services.NativeMethods.SetRedraw(true, seMainMenuUserControl, ref _eventPtr);
            Thread.Sleep(200);


            // The update check runs only when the setting asks for it and AmIBlueCon returns
            // false.
            if (SettingsClass.StartLiveUpdateOnStart && ! Helper.AmIBlueCon())
            {
                NativeMethods.CheckForUpdates((int)CheckForUpdatesType.DoWork);
            }

            LogClass.WriteToLog("check registration");
            // A failed check goes through TerminateFormSave, so shutdown can wait for the drive
            // scan that Load started.
            if (! ProgramInitAndShutdown.CheckRegistration())
            {
                TerminateFormSave();
            }
            else
                StartAfterRegistration();
        }

        /// <summary>What follows a passed registration check: the Register now link, and the analysis /analyse asks for.</summary>
        private void StartAfterRegistration()
        {
            InitBtnRegisterNow();
            start1.AnalyseOnStart();
        }

        /// <summary>
        /// Cycles through four tray icons at 500 ms each, which makes one full cycle every two
        /// seconds, until _terminateForm is set or the thread is aborted. An exception is logged
        /// only when GUI logging is on, and the loop carries on afterwards. The object parameter
        /// lets the method serve as a ParameterizedThreadStart, and Start() with no argument passes
        /// null.
        /// </summary>
        private void NotifyIconBlink(object o)
        {
            while (true)
            {
                try
                {
                    notifyIcon.Icon = AdditionalResources.GetIcon(Properties.ImageResourceNames.se_tray_01);
                    Thread.Sleep(500);
                    // The flag is checked after every sleep, so a pending shutdown stops the
                    // blinking within about 500 ms.
                    if (_terminateForm) return;
                    notifyIcon.Icon = AdditionalResources.GetIcon(Properties.ImageResourceNames.se_tray_02);
                    Thread.Sleep(500);
                    if (_terminateForm) return;
                    notifyIcon.Icon = AdditionalResources.GetIcon(Properties.ImageResourceNames.se_tray_03);
                    Thread.Sleep(500);
                    if (_terminateForm) return;
                    notifyIcon.Icon = AdditionalResources.GetIcon(Properties.ImageResourceNames.se_tray_04);
                    Thread.Sleep(500);
                    if (_terminateForm) return;
                }
                catch (Exception ex)
                {
                    if (LogClass.GuiLoggingEnabled)
                    {
                        LogClass.LogException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Depends on ActionStarted having run first, because _threadNotifyIconBlink is null before
        /// that. The standby icon is set after the abort, so it replaces whichever frame the blink
        /// thread set last.
        /// </summary>
        private void Action_ActionStopped(object sender, EventArgs e)
        {
            EnabledControls(true);

            _threadNotifyIconBlink.Abort();
            notifyIcon.Icon = AdditionalResources.GetIcon(Properties.ImageResourceNames.IconStandBy);
                
        }

        /// <summary>
        /// The menu links stay disabled while an action runs. The blink thread is a background
        /// thread, so it does not keep the process alive on exit.
        /// </summary>
        private void Action_ActionStarted(object sender, EventArgs e)
        {
            EnabledControls(false);

            _threadNotifyIconBlink = new Thread(NotifyIconBlink)
                {
                    Priority = ThreadPriority.Lowest,
                    IsBackground = true
                };
            _threadNotifyIconBlink.Start();
        }

        /// <summary>
        /// btnUpdate is left alone when AmIBlueCon returns true, so there it keeps the disabled
        /// state that Load gives it.
        /// </summary>
        private void EnabledControls(bool value)
        {
           
            btnAbout.Enabled = value;
            if (! Helper.AmIBlueCon()) btnUpdate.Enabled = value;
        }


        private void contextMenu_CancelRequested(object sender, EventArgs e)
        {
            ShowForm();
            NavigationHistory.CurrentAction.StopTaskProcessing(false); //with pause

        }

        private void contextMenu_ShowFormRequested(object sender, EventArgs e)
        {
            ShowForm();
        }

        /// <summary>
        /// Makes controlToShow the only child of the content panel. Drawing is switched off around
        /// Clear and Add, so the panel is not painted empty between them. Clear only removes the
        /// previous control; it is not disposed. ptrTemp is local because this off/on pair is
        /// complete within the method.
        /// </summary>
        private void ShowSelectedItem(SEUserControl controlToShow)
        {
            controlToShow.Dock = DockStyle.Fill;

  
            IntPtr ptrTemp = IntPtr.Zero;
            Services.NativeMethods.SetRedraw(false, PanelMainContent, ref ptrTemp);
            PanelMainContent.Controls.Clear();
            PanelMainContent.Controls.Add(controlToShow);

            // Runs while drawing is still off, so the refreshed state appears in a single repaint.
            controlToShow.RefreshControl();


            Services.NativeMethods.SetRedraw(true, PanelMainContent, ref ptrTemp);
            controlToShow.Focus();
            
        }

        /// <summary>
        /// sender must be a NavigationBase, or the cast throws. The info menu with the About,
        /// Update and Register links is visible only while the Start control is shown.
        /// </summary>
        private void Action_ActionChanged(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            var currentAction = (NavigationBase)sender;

            seUpdateProgrammInfoMenu1.Visible = currentAction.NavigationControl is Start;

            ShowSelectedItem(currentAction.NavigationControl);

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Closing is guarded in two stages: running tasks first, and then the drive scan through
        /// TerminateFormSave.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //programm is aborted
            if (e.Cancel)
                return;

            // While tasks are still running, the close is refused and processing is stopped with
            // cancel. The form stays open until the user closes it again. While the drive scan
            // runs, the form stays open until its end closes it.
            if (!Function.Engine.Controller.AllTaksFinished)
            {
                NavigationHistory.CurrentAction.StopTaskProcessing(true); //  Canceled
                e.Cancel = true;
            }
            else
            {
                // Example: with the scan busy, TerminateFormSave sets _terminateForm to true, so
                // the close is cancelled and RunWorkerCompleted later calls TerminateForm. With
                // the scan idle, TerminateForm calls Application.Exit and the flag stays false, so
                // the close goes ahead.
                TerminateFormSave();
                e.Cancel = _terminateForm;
            }
            
        }

        /// <summary>
        /// Shuts down at once, or defers to BgGetDrivesAndRegion_RunWorkerCompleted while the scan
        /// runs. Only the scan's completion handler finishes a deferred shutdown.
        /// </summary>
        private void TerminateFormSave()
        {
            if (_bgGetDrivesAndRegion.IsBusy)
            {
                Cursor = Cursors.WaitCursor;
                _terminateForm = true;
                _bgGetDrivesAndRegion.CancelAsync();
            }
            else
            {
                TerminateForm();
            }
        }

        private void TerminateForm()
        {
            // The tray icon is hidden before the exit, so it does not stay in the notification
            // area.
            notifyIcon.Visible = false;

            NativeMethods.EAL.DeinitEal();

            // When maximized or minimized, Size is not the normal size, so RestoreBounds is saved
            // instead. That way the next start restores a normal window.
            SettingsClassGUI.MainFormSize = (WindowState == FormWindowState.Normal) ? Size : RestoreBounds.Size;
            // The maximized flag is stored apart from the size, which holds the normal-state
            // bounds in both cases.
            SettingsClassGUI.MainFormMaximized = (WindowState == FormWindowState.Maximized);

            // Mono's Application.Exit raises FormClosing again and has no guard against being
            // called from it, so the handler is taken off before.
            FormClosing -= MainForm_FormClosing;
            Application.Exit();
        }

        /// <summary>
        /// Expects the content panel to hold at least one child that is an SEUserControl, which
        /// ShowSelectedItem keeps true. Otherwise the index or the cast throws.
        /// </summary>
        public void MainForm_HelpRequested(object sender, EventArgs hlpevent)
        {
            SeHelp.ShowHelp(((SEUserControl)PanelMainContent.Controls[0]).HelpTopicId);
        }

        /// <summary>
        /// Runs before Shown, so the drive scan is already running when the registration check may
        /// ask to terminate.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            if (DesignMode) return;
            // init
            InitBtnRegisterNow();


            btnUpdate.LinkButtonImage = AdditionalResources.GetBitmap(Properties.ImageResourceNames.Update_24_with_Glow);
            // When AmIBlueCon returns true, no click or select handlers are attached, so the link
            // does nothing.
            if (! Helper.AmIBlueCon())
            {
                btnUpdate.Clicked += btnUpdate_Clicked;
                btnUpdate.MenuItemSelected += btnUpdate_ButtonSelected;
            }

            btnAbout.LinkButtonImage = AdditionalResources.GetBitmap(Properties.ImageResourceNames.About_24_with_Glow);
            btnAbout.MenuItemSelected += btnAbout_ButtonSelected;
            btnAbout.Clicked += btnAbout_Clicked;

            // Only the size is restored here. The stored maximized flag is not applied in this
            // method.
            Size = SettingsClassGUI.MainFormSize;
           
            Function.Engine.Controller.EngineProgressMessage += Controller_EngineProgressMessage;
            Function.Engine.Controller.EngineFinished += Controller_EngineFinished;

            SetTrayIconDefaultText();
            // The scan's completion is what finishes a close that arrives while it is still
            // running.
            _bgGetDrivesAndRegion.RunWorkerAsync();

            // LoadLastDeleteList
            if (SettingsClass.EnableDeleteLists && SettingsClassGUI.LoadLastDeleteListAtStart)
            {
                Cursor.Current = Cursors.WaitCursor;
                ActionDeleteLists.LoadActionFromDeleteList(ActionDeleteListsType.LoadLastList);
                Cursor = Cursors.Default;
            }

            // Runs only for administrators, and only when the legacy folder holds at least one
            // file at its top level.
            if (Helper.IsAnAdministrator && SE4ReportsExits())
            {
                // The folder is deleted whatever the answer. Answering No removes the old reports
                // without converting them, and Yes converts them first and then deletes them.
                if (ShouldConvertAndOrOnlyDeleteOldReports())
                    ConvertSE4Reports();
                DeleteSE4Reports();
            }

            // Clicks are not wired for BlueCon above, and the button is also shown disabled.
            if (Helper.AmIBlueCon()) btnUpdate.Enabled = false;
        }

        private static bool SE4ReportsExits()
        {
            // Existence is checked first because Directory.GetFiles throws
            // DirectoryNotFoundException for a missing folder. Only top-level files count, so a
            // folder that holds only subfolders is ignored.
            return Directory.Exists(GetSE4ReportFolder()) && Directory.GetFiles(GetSE4ReportFolder()).Length > 0;
        }

        private static string GetSE4ReportFolder()
        {
            // Built by concatenation, which is why the fixed part starts with a backslash.
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                @"\Sample Vendor\Sample Eraser\4.0\Reports";
        }

        /// <summary>
        /// Starts the converter from the executable's folder with three quoted arguments: language,
        /// source folder and target reports folder. Any failure, including a missing executable, is
        /// swallowed, and the caller then deletes the source folder anyway.
        /// </summary>
        private static void ConvertSE4Reports()
        {
            try
            {
                var process = new Process
                {                    
                    StartInfo =
                    {
                        FileName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), Properties.Resources.EllaTroExecutableName),
                        Arguments = @"""" + SettingsClass.Language + @""" """ + GetSE4ReportFolder() + @""" """ + SettingsClass.ReportsFolder + @"""",
                        UseShellExecute = false,
                        RedirectStandardOutput = true
                    }
                };
                using (process)
                {
                    process.Start();
                    // The converter's output is read, so a full pipe cannot stall it.
                    process.StandardOutput.ReadToEnd();
                    // Blocks the UI thread until the converter exits, so the deletion that follows
                    // never overlaps the conversion.
                    process.WaitForExit();
                }
            }
            catch
            {
                // ignored
            }
        }

        private static bool ShouldConvertAndOrOnlyDeleteOldReports()
        {
            return MessageBox.Show(Strings.ConvertSE4Reports, Strings.ConvertSE4ReportsCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// Recursive, so subfolders go too. Exceptions are not caught here and reach MainForm_Load.
        /// </summary>
        private static void DeleteSE4Reports()
        {
            Directory.Delete(GetSE4ReportFolder(), true);
        }

        /// <summary>
        /// Example: task "Pass 1" at 45 yields "Pass 1 45%". The name is tested only after
        /// formatting, and a task named "-" leaves the tray text unchanged. Cutting to 62
        /// characters keeps the text under the length that NotifyIcon.Text accepts.
        /// </summary>
        private void Controller_EngineProgressMessage(object sender, Function.Engine.Controller.EngineProgressEventArgs e)
        {
            var s = $"{e.Progress.CurrentTaskName} {e.Progress.ProgressInPercent}%";

            if (e.Progress.CurrentTaskName.Equals("-")) return;

            if (s.Length > 62) s = s.Substring(0, 62);

            notifyIcon.Text = s;
        }

        private void Controller_EngineFinished(object sender, Function.Engine.Controller.EngineProgressEventArgs e)
        {
            SetTrayIconDefaultText();
        }

        /// <summary>
        /// Product name and file version, cut to 62 characters for the same tray-text limit.
        /// </summary>
        private void SetTrayIconDefaultText()
        {
            string s = Constants.ProductNameForDoubleMnemonicLabels + @" " + Constants.AssemblyFileVersion;

            if (s.Length > 62) s = s.Substring(0, 62);
                                
            notifyIcon.Text = s;
        }

        /// <summary>
        /// Minimizing hides the window into the tray only when the setting is on. Maximizing resets
        /// the tray text to its default.
        /// </summary>
        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized && SettingsClassGUI.MinimizedToTray)
            {
                notifyIcon.Visible = true;
                Hide();
            }
            if (WindowState == FormWindowState.Maximized)
            {
                SetTrayIconDefaultText();
            }
        }

        private void notifyIcon_MouseDoubleClick(object sender,MouseEventArgs e)
        {
            ShowForm();
        }

        /// <summary>
        /// Runs on a thread-pool thread, and DoWork never checks CancellationPending. The boolean
        /// arguments are passed as they stand.
        /// </summary>
        private static void BgGetDrivesAndRegion_DoWork(object sender, DoWorkEventArgs e)
        {
            NativeMethods.GetDrivesAndRegions(true, true, false, false);
        }

        /// <summary>
        /// Raised on the UI thread that created the worker, so TerminateForm can touch controls
        /// here.
        /// </summary>
        private void BgGetDrivesAndRegion_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_terminateForm)
                TerminateForm();
        }

        /// <summary>
        /// SizeChanged is reattached only after the window state has been restored, so the restore
        /// cannot send the window back to the tray.
        /// </summary>
        private void ShowForm()
        {
            notifyIcon.Visible = false;

            // Under Mono, Show raises SizeChanged while the window is still minimized, and the
            // handler would hide it into the tray again.
            SizeChanged -= MainForm_SizeChanged;
            Show();

            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }
            SizeChanged += MainForm_SizeChanged;
            Activate();
        }


        /// <summary>
        /// Either way the dialog is modal. Invoke is synchronous, so a raising thread waits until
        /// the dialog closes.
        /// </summary>
        private void QuestionEvent_Occurred(object sender, MessageChannel.QuestionEventArgs e)
        {
            if (InvokeRequired)
            {
                //this is required since the worker called from the navi instance, but the navi instance was
                //called from the UI thread so the functions between navi instance and functionality class
                //were called from the UI thread, so even if we are inside our BW inside navi instance it is 
                //the main thread, call invoke and do ui work!
                MethodInvoker mi = delegate()
                {
                    using (var newTbmb = new ThreeButtonMessageBox(e.QuestionParameters))
                        newTbmb.ShowDialog();
                };
                Invoke(mi);
            }
            else
            {
                using (var newTbmb = new ThreeButtonMessageBox(e.QuestionParameters))
                    newTbmb.ShowDialog();
            }
        }

        /// <summary>
        /// Runs on whichever thread raises the event, with no Invoke. PathResult is cleared first,
        /// so a cancelled dialog leaves it empty.
        /// </summary>
        private static void PathNessaryEvent_Occurred(object sender, MessageChannel.PathNessaryEventArgs e)
        {
            MessageChannel.PathResult = string.Empty;

            var saveDlg = new SaveFileDialog
            {
                Filter = $@"{Strings.HTMLFile}|*.html",
                Title = Strings.SaveReport,
                FileName = string.Format(Strings.ReportWithDate, DateTime.Now.ToString(Strings.DateFormatForFileName)),
                ShowHelp = Helper.AmIBlueCon()
            };

            var result = saveDlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                MessageChannel.PathResult = saveDlg.FileName;
            }

            // Signalled last, so a thread waiting on the handle reads PathResult only after its
            // final value is set.
            MessageChannel.WaitHandle.Set();
        }

        /// <summary>
        /// Each of the three Selected handlers unselects the other two links, so at most one link
        /// shows as selected.
        /// </summary>
        private void btnUpdate_ButtonSelected(object sender,EventArgs e)
        {
            btnAbout.UnSelect();
            btnRegisterNow.UnSelect();
        }
        private void btnUpdate_Clicked(object sender,Controls.SEMainMenuItem.MainMenuItemClickedEventArgs e)
        {

            Cursor = Cursors.WaitCursor;

            // A false return from the update check is shown as an error box.
            if (!NativeMethods.CheckForUpdates((int)CheckForUpdatesType.CaptionWithoutProgressWindow))
            {
                MessageBox.Show(Strings.UpdateFailed, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
           
            Cursor = Cursors.Default;
        }
        
        private void btnAbout_ButtonSelected(object sender, EventArgs e)
        {
            btnUpdate.UnSelect();
            btnRegisterNow.UnSelect();
        }
        private static void btnAbout_Clicked(object sender,Controls.SEMainMenuItem.MainMenuItemClickedEventArgs e)
        {
            if (!NativeMethods.ShowAbout())
            {
                MessageBox.Show(Strings.AboutFailed, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Handlers are detached first, so repeated calls do not stack them, and detaching a
        /// handler that is not attached does nothing. The Visible checks make the info-menu resize
        /// happen once per change between trial and full. Example: width 100 and right margin 5
        /// give changeValue 90. Showing the link widens the menu by 90 and moves it 90 left, so its
        /// right edge stays in place, and hiding it reverses both.
        /// </summary>
        private void InitBtnRegisterNow()
        {
            btnRegisterNow.MenuItemSelected -= btnRegisterNow_ButtonSelected;
            btnRegisterNow.Clicked -= btnRegisterNow_Clicked;

            Constants.RegistrationData_Changed -= RegistrationData_Changed;

            int changeValue;

            // Only trial data shows the link and listens for registration changes. Full data
            // removes both.
            if (Constants.RegistrationData.pbIsTrial)
            {
                btnRegisterNow.LinkButtonImage = AdditionalResources.GetBitmap(Properties.ImageResourceNames.RegisterNow_24_with_Glow);
                btnRegisterNow.MenuItemSelected += btnRegisterNow_ButtonSelected;
                btnRegisterNow.Clicked += btnRegisterNow_Clicked;

                Constants.RegistrationData_Changed += RegistrationData_Changed;

                if (!btnRegisterNow.Visible)
                {
                    btnRegisterNow.Visible = true;
                    // Problem User-Control 
                    changeValue = btnRegisterNow.Size.Width - ( 2 * btnRegisterNow.Margin.Right);
                    seUpdateProgrammInfoMenu1.Size = new Size(seUpdateProgrammInfoMenu1.Size.Width + changeValue, seUpdateProgrammInfoMenu1.Size.Height);
                    seUpdateProgrammInfoMenu1.Location = new Point(seUpdateProgrammInfoMenu1.Location.X - changeValue, seUpdateProgrammInfoMenu1.Location.Y);

                    seUpdateProgrammInfoMenu1.Refresh();
                }
            }
            else
            {
                if (btnRegisterNow.Visible)
                {
                    btnRegisterNow.Visible = false;
                    // Problem User-Control 
                    changeValue = btnRegisterNow.Size.Width - (2 * btnRegisterNow.Margin.Right);
                    seUpdateProgrammInfoMenu1.Size = new Size(seUpdateProgrammInfoMenu1.Size.Width - changeValue, seUpdateProgrammInfoMenu1.Size.Height);
                    seUpdateProgrammInfoMenu1.Location = new Point(seUpdateProgrammInfoMenu1.Location.X + changeValue, seUpdateProgrammInfoMenu1.Location.Y);

                    seUpdateProgrammInfoMenu1.Refresh();
                }
            }
        }

        private void btnRegisterNow_ButtonSelected(object sender, EventArgs e)
        {
            btnUpdate.UnSelect();
            btnAbout.UnSelect();
        }
        /// <summary>
        /// Non-administrators get a warning and nothing else. The change handler is detached while
        /// the first result is assigned and reattached before the second, so only the second
        /// assignment can reach RegistrationData_Changed.
        /// </summary>
        private void btnRegisterNow_Clicked(object sender, Controls.SEMainMenuItem.MainMenuItemClickedEventArgs e)
        {
            if (!Helper.IsAnAdministrator)
            {
                MessageBox.Show(Strings.ProgrammRegistrationOnlyWithAdminRights, Constants.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Cursor = Cursors.WaitCursor;

            Constants.RegistrationData_Changed -= RegistrationData_Changed;
            Constants.RegistrationData = NativeMethods.CheckForRegistration(false, false);
            Constants.RegistrationData_Changed += RegistrationData_Changed;
            Constants.RegistrationData = NativeMethods.CheckForRegistration(true, false);

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Re-runs InitBtnRegisterNow so the link and the menu width follow the new trial state.
        /// </summary>
        private void RegistrationData_Changed(object sender, EventArgs e)
        {
            InitBtnRegisterNow();
        }


        #region MS_Generated
        
        /// <summary>
        /// Owns notifyIcon, which is disposed with the form through Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree. Most layout comes from resources through ApplyResources. start1
        /// is the content panel's first child, and the FormClosing, Load, SizeChanged and
        /// HelpRequested handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            notifyIcon = new System.Windows.Forms.NotifyIcon(components);
            panelMainControls = new System.Windows.Forms.Panel();
            seUpdateProgrammInfoMenu1 = new QUALERIO.Controls.SEUpdateProgrammInfoMenu();
            btnAbout = new QUALERIO.Controls.SEMainMenuLinkItem();
            btnUpdate = new QUALERIO.Controls.SEMainMenuLinkItem();
            btnRegisterNow = new QUALERIO.Controls.SEMainMenuLinkItem();
            seMainMenuUserControl = new QUALERIO.Controls.SEMainMenu();
            PanelMainContent = new System.Windows.Forms.Panel();
            start1 = new QUALERIO.Controls.Start();
            panelMainControls.SuspendLayout();
            seUpdateProgrammInfoMenu1.SuspendLayout();
            PanelMainContent.SuspendLayout();
            SuspendLayout();
            // 
            // notifyIcon
            // 
            resources.ApplyResources(notifyIcon, "notifyIcon");
            notifyIcon.MouseDoubleClick += notifyIcon_MouseDoubleClick;
            // 
            // panelMainControls
            // 
            panelMainControls.BackColor = System.Drawing.SystemColors.Window;
            panelMainControls.Controls.Add(seUpdateProgrammInfoMenu1);
            panelMainControls.Controls.Add(seMainMenuUserControl);
            panelMainControls.Controls.Add(PanelMainContent);
            resources.ApplyResources(panelMainControls, "panelMainControls");
            panelMainControls.Name = "panelMainControls";
            // 
            // seUpdateProgrammInfoMenu1
            // 
            resources.ApplyResources(seUpdateProgrammInfoMenu1, "seUpdateProgrammInfoMenu1");
            seUpdateProgrammInfoMenu1.BackColor = System.Drawing.Color.Transparent;
            seUpdateProgrammInfoMenu1.Controls.Add(btnAbout);
            seUpdateProgrammInfoMenu1.Controls.Add(btnUpdate);
            seUpdateProgrammInfoMenu1.Controls.Add(btnRegisterNow);
            seUpdateProgrammInfoMenu1.Name = "seUpdateProgrammInfoMenu1";
            // 
            // btnAbout
            // 
            resources.ApplyResources(btnAbout, "btnAbout");
            btnAbout.BackColor = System.Drawing.Color.Transparent;
            btnAbout.Cursor = System.Windows.Forms.Cursors.Hand;
            btnAbout.ActiveLinkColor = System.Drawing.SystemColors.ActiveCaption;
            btnAbout.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
            btnAbout.LinkColor = System.Drawing.SystemColors.HotTrack;
            btnAbout.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            btnAbout.Name = "btnAbout";
            btnAbout.SpaceBetweenIconAndText = 0;
            // 
            // btnUpdate
            // 
            resources.ApplyResources(btnUpdate, "btnUpdate");
            btnUpdate.BackColor = System.Drawing.Color.Transparent;
            btnUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
            btnUpdate.ActiveLinkColor = System.Drawing.SystemColors.ActiveCaption;
            btnUpdate.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
            btnUpdate.LinkColor = System.Drawing.SystemColors.HotTrack;
            btnUpdate.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            btnUpdate.Name = "btnUpdate";
            btnUpdate.SpaceBetweenIconAndText = 0;
            // 
            // btnRegisterNow
            // 
            btnRegisterNow.BackColor = System.Drawing.Color.Transparent;
            btnRegisterNow.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(btnRegisterNow, "btnRegisterNow");
            btnRegisterNow.ActiveLinkColor = System.Drawing.SystemColors.ActiveCaption;
            btnRegisterNow.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
            btnRegisterNow.LinkColor = System.Drawing.SystemColors.HotTrack;
            btnRegisterNow.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            btnRegisterNow.Name = "btnRegisterNow";
            btnRegisterNow.SpaceBetweenIconAndText = 0;
            // 
            // seMainMenuUserControl
            // 
            seMainMenuUserControl.BackColor = System.Drawing.SystemColors.Window;
            seMainMenuUserControl.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(seMainMenuUserControl, "seMainMenuUserControl");
            seMainMenuUserControl.ForeColor = System.Drawing.SystemColors.Window;
            seMainMenuUserControl.Name = "seMainMenuUserControl";
            // 
            // PanelMainContent
            // 
            resources.ApplyResources(PanelMainContent, "PanelMainContent");
            PanelMainContent.Controls.Add(start1);
            PanelMainContent.Name = "PanelMainContent";
            // 
            // start1
            // 
            resources.ApplyResources(start1, "start1");
            start1.HelpTopicId = 1;
            start1.IsDirty = false;
            start1.Name = "start1";
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Window;
            Controls.Add(panelMainControls);
            Name = "MainForm";
            FormClosing += MainForm_FormClosing;
            Load += MainForm_Load;
            SizeChanged += MainForm_SizeChanged;
            HelpRequested += MainForm_HelpRequested;
            panelMainControls.ResumeLayout(false);
            seUpdateProgrammInfoMenu1.ResumeLayout(false);
            PanelMainContent.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
