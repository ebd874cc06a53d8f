/*
 * Edits the analysis options as a page of checkboxes backed by SettingsClass. RefreshControl
 * copies the stored settings into the boxes while _isLoading is set, so the CheckedChanged
 * handlers it triggers update Enabled states without marking the page dirty. After loading, each
 * user click goes through SetDirty, which sets IsDirty and raises the static IsDirtyChanged for
 * the hosting page. ValidateControl demands at least one main option. Save then writes every
 * checkbox back, turning the report-limit box into a stored limit, and the hosting page calls
 * ValidateControl before Save.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using QUALERIO.Function;
using QUALERIO.Function.Helper;

namespace QUALERIO.Controls
{
    public class AnalyzeOptions : QUALERIO.Controls.SEUserControl
    {
        /// <summary>
        /// Report limit used when the cut option is on. A stored limit of -1 means no limit.
        /// </summary>
        private const int _cutNumberOfUneraseFiles = 10000;
        /// <summary>
        /// True while RefreshControl sets checkboxes from code. SetDirty ignores the CheckedChanged
        /// events this raises.
        /// </summary>
        private bool _isLoading;

        private SELabelWithDivider lblDeleteFileFoldersAndProgrammsettings;
        private System.Windows.Forms.CheckBox chkAnalyzeForUndeletedWindowsFiles;
        private System.Windows.Forms.CheckBox chkScanForUndeletedInternetFiles;
        private System.Windows.Forms.CheckBox chkAnalyzeForUnsafeDeletedFiles;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.ToolTip chkAutomaticCloseToolTip;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.CheckBox chkScanForPasswordAndFormularFiles;
        private System.Windows.Forms.CheckBox chkCutReportOn10000UndeletedFiles;
        private System.Windows.Forms.CheckBox chkSearchFavorites;

        /// <summary>
        /// Static, so one subscription hears every instance. A subscriber stays referenced until it
        /// removes its handler.
        /// </summary>
        public static event EventHandler<EventArgs> IsDirtyChanged;

        private System.ComponentModel.IContainer components = null;

        public AnalyzeOptions()
        {
            InitializeComponent();

            if (DesignMode) return;
        }

        public override void RefreshControl()
        {
            _isLoading = true;

            // Drops any error left by an earlier failed ValidateControl, so a reload starts
            // without the error icon.
            errorProvider1.SetError(chkAnalyzeForUndeletedWindowsFiles, string.Empty);

            chkScanForPasswordAndFormularFiles.Checked = SettingsClass.AnalysePasswordAndFormularFiles;
            chkSearchFavorites.Checked = SettingsClass.AnalyseBrowserFavorites;  

            chkAnalyzeForUndeletedWindowsFiles.Checked = SettingsClass.AnalyseForUndeletedWindowsAndAppFiles;
            chkScanForUndeletedInternetFiles.Checked = SettingsClass.AnalyseForUndeletedInternetFiles;
            // The unsafe-deleted setting is a flag set. The Analyse flag drives Checked, and the
            // IsAvailable flag drives Enabled.
            chkAnalyzeForUnsafeDeletedFiles.Checked = (SettingsClass.GetAnalyseSettingForUnsafeDeletedFiles() & SettingsClass.UsnJournal.Analyse) == SettingsClass.UsnJournal.Analyse;
            // Example: if the flags hold IsAvailable but not Analyse, the box is enabled and
            // unchecked. If IsAvailable is missing, the box is disabled whatever Analyse says.
            chkAnalyzeForUnsafeDeletedFiles.Enabled = (SettingsClass.GetAnalyseSettingForUnsafeDeletedFiles() & SettingsClass.UsnJournal.IsAvailable) == SettingsClass.UsnJournal.IsAvailable;
            // Checked for any stored value other than -1 that is at most 10000. For example, 5000
            // is checked, while 20000 and -1 are unchecked.
            chkCutReportOn10000UndeletedFiles.Checked = SettingsClass.MaxNumberOfFoundUneraserFilesPerDriveSavedInReport != -1 && !(SettingsClass.MaxNumberOfFoundUneraserFilesPerDriveSavedInReport > _cutNumberOfUneraseFiles);

            // Called directly because assigning Checked raises CheckedChanged only when the value
            // changes. Without these calls the dependent Enabled states could be stale. With
            // internet traces off, the password and favourites boxes are cleared even if their
            // settings were true.
            chkScanForUndeletedInternetFiles_CheckedChanged(null, EventArgs.Empty);
            // Sets the cut-report box's Enabled from the unsafe-deleted Checked value loaded just
            // above.
            chkAnalyzeForUnsafeDeletedFiles_CheckedChanged(null, EventArgs.Empty);
            // Must come after the Enabled assignment above, since it reads that result.
            lblWarning.Visible = !chkAnalyzeForUnsafeDeletedFiles.Enabled;
            // The warning shows whenever the unsafe-deleted option is unavailable. Its text is
            // replaced only for users who are not administrators.
            if (!Helper.IsAnAdministrator) lblWarning.Text = Function.Strings.TaskOnlyEnabledForAdmins;

            // Runs while _isLoading is still true, so anything it sets cannot mark the page dirty.
            base.RefreshControl();

            // From here on, user clicks reach SetDirty and mark the page dirty.
            _isLoading = false;
        }

        /// <summary>
        /// Checked keeps a stored limit of at most 10000, so 500 stays 500, and replaces -1 or a
        /// larger limit with 10000. Unchecked turns a limit of at most 10000 into -1, while a
        /// larger one, such as 20000, is kept and still reads as unchecked.
        /// </summary>
        private void SaveMaxNumberOfFoundUneraserFilesPerDriveSavedInReport()
        {
            if (chkCutReportOn10000UndeletedFiles.Checked)
            {
                // The -1 test is needed because -1 is not greater than 10000 and would otherwise
                // be kept as "no limit" while the box says checked.
                if (SettingsClass.MaxNumberOfFoundUneraserFilesPerDriveSavedInReport == -1 || SettingsClass.MaxNumberOfFoundUneraserFilesPerDriveSavedInReport > _cutNumberOfUneraseFiles)
                {
                    SettingsClass.MaxNumberOfFoundUneraserFilesPerDriveSavedInReport = _cutNumberOfUneraseFiles;
                }
            }
            else if (!chkCutReportOn10000UndeletedFiles.Checked)
            {
                // Boundary case: a stored 10000 becomes -1 when unchecked, but is kept when
                // checked.
                if (SettingsClass.MaxNumberOfFoundUneraserFilesPerDriveSavedInReport <= _cutNumberOfUneraseFiles)
                {
                    SettingsClass.MaxNumberOfFoundUneraserFilesPerDriveSavedInReport = -1;
                }
            }
        }

        /// <summary>
        /// Writes the checkboxes as they stand and does no validation itself. The hosting page
        /// calls ValidateControl first.
        /// </summary>
        public void Save()
        {
            // to start a new analysis with OptionHasChanged
            if (IsDirty)
            {
                // This must run before IsDirty is cleared at the end of Save.
                SettingsClass.LastAnalysisState = (int)Analyser.AnalyserState.OptionHasChanged;
            }

            SettingsClass.AnalyseForUndeletedWindowsAndAppFiles = chkAnalyzeForUndeletedWindowsFiles.Checked;
            SettingsClass.AnalyseForUndeletedInternetFiles = chkScanForUndeletedInternetFiles.Checked;
            // A disabled unsafe-deleted box still holds the value loaded by RefreshControl, so
            // that value is written back unchanged.
            SettingsClass.SetAnalyseSettingForUnsafeDeletedFiles(chkAnalyzeForUnsafeDeletedFiles.Checked);
            SettingsClass.AnalysePasswordAndFormularFiles = chkScanForPasswordAndFormularFiles.Checked;
            SettingsClass.AnalyseBrowserFavorites = chkSearchFavorites.Checked;
            // Reads the stored limit before possibly overwriting it, so it must follow no other
            // write to that setting.
            SaveMaxNumberOfFoundUneraserFilesPerDriveSavedInReport();
            // Clears only this control's flag; the hosting page clears its own IsDirty after
            // calling Save.
            IsDirty = false;
        }

        /// <summary>
        /// Returns false and shows the error icon when the check fails. Nothing is written to the
        /// settings here.
        /// </summary>
        public bool ValidateControl()
        {
            // clear errorprovider
            errorProvider1.SetError(chkAnalyzeForUndeletedWindowsFiles, string.Empty);

            // Only these three top-level options count toward "at least one option". The error is
            // always attached to the first checkbox.
            if (!chkAnalyzeForUndeletedWindowsFiles.Checked && !chkAnalyzeForUnsafeDeletedFiles.Checked && !chkScanForUndeletedInternetFiles.Checked)
            {
                // The error stays visible until the next ValidateControl or RefreshControl clears
                // it.
                errorProvider1.SetError(chkAnalyzeForUndeletedWindowsFiles, Strings.AtLeastOneOptionHasToBeSet);
                return false;
            }

            return true;
        }

        private void chkScanForUndeletedInternetFiles_CheckedChanged(object sender, EventArgs e)
        {
            // During RefreshControl this handler is called with a null sender; _isLoading makes
            // SetDirty do nothing then.
            SetDirty();

            if (chkScanForUndeletedInternetFiles.Checked)
            {
                chkScanForPasswordAndFormularFiles.Enabled = true;
                chkSearchFavorites.Enabled = true;
            }
            else
            {
                // The child options are cleared as well as disabled, so this page never saves them
                // on while internet traces are off.
                chkScanForPasswordAndFormularFiles.Enabled = false;
                // Setting Checked to false raises that box's own CheckedChanged when it was true,
                // so SetDirty can run several times for one click.
                chkScanForPasswordAndFormularFiles.Checked = false;
                chkSearchFavorites.Enabled = false;
                chkSearchFavorites.Checked = false;
            }
        }

        private void chkAnalyzeForUnsafeDeletedFiles_CheckedChanged(object sender, EventArgs e)
        {
            // Called directly from RefreshControl as well, so the cut-report Enabled state matches
            // the loaded value.
            SetDirty();
            // Only Enabled follows the unsafe-deleted option. The checked state is kept and still
            // saved.
            chkCutReportOn10000UndeletedFiles.Enabled = chkAnalyzeForUnsafeDeletedFiles.Checked;
        }

        /// <summary>
        /// This handler and the other single-line CheckedChanged handlers below only forward to
        /// SetDirty.
        /// </summary>
        private void chkScanForPasswordAndFormularFiles_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void chkAnalyzeForUndeletedWindowsFiles_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void chkCutReportOn10000UndeletedFiles_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// The single point where a checkbox change becomes a dirty page: IsDirty is set on this
        /// control and listeners to the static event are told.
        /// </summary>
        private void SetDirty()
        {
            // The guard lets RefreshControl assign Checked freely without reporting a change.
            if (_isLoading == false)
            {
                IsDirty = true;
                // The static event is raised on every change, not only the first.
                if (IsDirtyChanged != null)
                    IsDirtyChanged(this, EventArgs.Empty);
            }
        }

        private void chkSearchFavorites_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// Only the designer components are freed here. This class raises IsDirtyChanged but never
        /// subscribes to it, so it has nothing to remove.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Hooks every checkbox's CheckedChanged to its handler. The ErrorProvider and ToolTip are
        /// created in the components container so that Dispose frees them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalyzeOptions));
            this.lblDeleteFileFoldersAndProgrammsettings = new SELabelWithDivider();
            this.chkAnalyzeForUndeletedWindowsFiles = new System.Windows.Forms.CheckBox();
            this.chkScanForUndeletedInternetFiles = new System.Windows.Forms.CheckBox();
            this.chkAnalyzeForUnsafeDeletedFiles = new System.Windows.Forms.CheckBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.lblWarning = new System.Windows.Forms.Label();
            this.chkScanForPasswordAndFormularFiles = new System.Windows.Forms.CheckBox();
            this.chkCutReportOn10000UndeletedFiles = new System.Windows.Forms.CheckBox();
            this.chkSearchFavorites = new System.Windows.Forms.CheckBox();
            this.chkAutomaticCloseToolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDeleteFileFoldersAndProgrammsettings
            // 
            resources.ApplyResources(this.lblDeleteFileFoldersAndProgrammsettings, "lblDeleteFileFoldersAndProgrammsettings");
            this.lblDeleteFileFoldersAndProgrammsettings.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblDeleteFileFoldersAndProgrammsettings.LineColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblDeleteFileFoldersAndProgrammsettings.LineShadowColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblDeleteFileFoldersAndProgrammsettings.Name = "lblDeleteFileFoldersAndProgrammsettings";
            this.lblDeleteFileFoldersAndProgrammsettings.ShowLinkButton = false;
            this.lblDeleteFileFoldersAndProgrammsettings.ShowRightImageButton = false;
            // 
            // chkAnalyzeForUndeletedWindowsFiles
            // 
            resources.ApplyResources(this.chkAnalyzeForUndeletedWindowsFiles, "chkAnalyzeForUndeletedWindowsFiles");
            this.chkAnalyzeForUndeletedWindowsFiles.Name = "chkAnalyzeForUndeletedWindowsFiles";
            this.chkAnalyzeForUndeletedWindowsFiles.UseVisualStyleBackColor = true;
            this.chkAnalyzeForUndeletedWindowsFiles.CheckedChanged += new System.EventHandler(this.chkAnalyzeForUndeletedWindowsFiles_CheckedChanged);
            // 
            // chkScanForUndeletedInternetFiles
            // 
            resources.ApplyResources(this.chkScanForUndeletedInternetFiles, "chkScanForUndeletedInternetFiles");
            this.chkScanForUndeletedInternetFiles.Name = "chkScanForUndeletedInternetFiles";
            this.chkScanForUndeletedInternetFiles.UseVisualStyleBackColor = true;
            this.chkScanForUndeletedInternetFiles.CheckedChanged += new System.EventHandler(this.chkScanForUndeletedInternetFiles_CheckedChanged);
            // 
            // chkAnalyzeForUnsafeDeletedFiles
            // 
            resources.ApplyResources(this.chkAnalyzeForUnsafeDeletedFiles, "chkAnalyzeForUnsafeDeletedFiles");
            this.chkAnalyzeForUnsafeDeletedFiles.Name = "chkAnalyzeForUnsafeDeletedFiles";
            this.chkAnalyzeForUnsafeDeletedFiles.UseVisualStyleBackColor = true;
            this.chkAnalyzeForUnsafeDeletedFiles.CheckedChanged += new System.EventHandler(this.chkAnalyzeForUnsafeDeletedFiles_CheckedChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // lblWarning
            // 
            resources.ApplyResources(this.lblWarning, "lblWarning");
            this.lblWarning.Name = "lblWarning";
            // 
            // chkScanForPasswordAndFormularFiles
            // 
            resources.ApplyResources(this.chkScanForPasswordAndFormularFiles, "chkScanForPasswordAndFormularFiles");
            this.chkScanForPasswordAndFormularFiles.Name = "chkScanForPasswordAndFormularFiles";
            this.chkScanForPasswordAndFormularFiles.UseVisualStyleBackColor = true;
            this.chkScanForPasswordAndFormularFiles.CheckedChanged += new System.EventHandler(this.chkScanForPasswordAndFormularFiles_CheckedChanged);
            // 
            // chkCutReportOn10000UndeletedFiles
            // 
            resources.ApplyResources(this.chkCutReportOn10000UndeletedFiles, "chkCutReportOn10000UndeletedFiles");
            this.chkCutReportOn10000UndeletedFiles.Name = "chkCutReportOn10000UndeletedFiles";
            this.chkCutReportOn10000UndeletedFiles.UseVisualStyleBackColor = true;
            this.chkCutReportOn10000UndeletedFiles.CheckedChanged += new System.EventHandler(this.chkCutReportOn10000UndeletedFiles_CheckedChanged);
            // 
            // chkSearchFavorites
            // 
            resources.ApplyResources(this.chkSearchFavorites, "chkSearchFavorites");
            this.chkSearchFavorites.Name = "chkSearchFavorites";
            this.chkSearchFavorites.UseVisualStyleBackColor = true;
            this.chkSearchFavorites.CheckedChanged += new System.EventHandler(this.chkSearchFavorites_CheckedChanged);
            // 
            // chkAutomaticCloseToolTip
            // 
            this.chkAutomaticCloseToolTip.AutomaticDelay = 0;
            this.chkAutomaticCloseToolTip.AutoPopDelay = 5000;
            this.chkAutomaticCloseToolTip.InitialDelay = 0;
            this.chkAutomaticCloseToolTip.ReshowDelay = 0;
            // 
            // AnalyzeOptions
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.chkSearchFavorites);
            this.Controls.Add(this.chkCutReportOn10000UndeletedFiles);
            this.Controls.Add(this.chkScanForPasswordAndFormularFiles);
            this.Controls.Add(this.lblWarning);
            this.Controls.Add(this.chkAnalyzeForUnsafeDeletedFiles);
            this.Controls.Add(this.chkScanForUndeletedInternetFiles);
            this.Controls.Add(this.chkAnalyzeForUndeletedWindowsFiles);
            this.Controls.Add(this.lblDeleteFileFoldersAndProgrammsettings);
            this.HelpTopicId = 12;
            this.Name = "AnalyzeOptions";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
