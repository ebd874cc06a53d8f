
namespace QUALERIO.Controls
{
    partial class Options
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Options));
            this.cmdAbort = new System.Windows.Forms.Button();
            this.cmdOk = new System.Windows.Forms.Button();
            this.lblDeleteFileFoldersAndProgrammsettings = new SELabelWithDivider();
            this.cmbSelectMethod = new SESelectMethod();
            this.lblReportOptions = new SELabelWithDivider();
            this.chkAutoSaveReports = new System.Windows.Forms.CheckBox();
            this.chkAnonymizeReports = new System.Windows.Forms.CheckBox();
            this.lblOtherOptions = new SELabelWithDivider();
            this.chkAutomaticClose = new System.Windows.Forms.CheckBox();
            this.lblFreeSpaceWiping = new SELabelWithDivider();
            this.chkFreeSpaceEraseClusterTips = new System.Windows.Forms.CheckBox();
            this.chkFreeSpaceMFTRecords = new System.Windows.Forms.CheckBox();
            this.chkFreeSpaceFreeSpace = new System.Windows.Forms.CheckBox();
            this.lblSelectStdMethod = new System.Windows.Forms.Label();
            this.seHeaderAndDescriptionUserControl1 = new SEHeaderAndDescription();
            this.chkShowLocationAndSignatureOnReport = new System.Windows.Forms.CheckBox();
            this.lblReportFolderPath = new System.Windows.Forms.Label();
            this.txtFolderPath = new System.Windows.Forms.TextBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.cmdBrowseFolder = new System.Windows.Forms.Button();
            this.chkMinimizedToTray = new System.Windows.Forms.CheckBox();
            this.chkLoadLastDeleteListAtStart = new System.Windows.Forms.CheckBox();
            this.pctInfoBoxAutoClose = new System.Windows.Forms.PictureBox();
            this.analyzeOptions = new AnalyzeOptions();
            this.pctBoxClusterTipIgnoreOnClean = new System.Windows.Forms.PictureBox();
            this.chkAutomaticCloseToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.chkFreeSpaceEraseClusterTipsToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.chkAutoCheckForUpdates = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctInfoBoxAutoClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctBoxClusterTipIgnoreOnClean)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdAbort
            // 
            resources.ApplyResources(this.cmdAbort, "cmdAbort");
            this.cmdAbort.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.cmdAbort.Name = "cmdAbort";
            this.cmdAbort.UseVisualStyleBackColor = false;
            this.cmdAbort.Click += new System.EventHandler(this.cmdAbort_Click);
            // 
            // cmdOk
            // 
            resources.ApplyResources(this.cmdOk, "cmdOk");
            this.cmdOk.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.UseVisualStyleBackColor = false;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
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
            // cmbSelectMethod
            // 
            resources.ApplyResources(this.cmbSelectMethod, "cmbSelectMethod");
            this.cmbSelectMethod.BackColor = System.Drawing.Color.Transparent;
            this.cmbSelectMethod.IsDirty = false;
            this.cmbSelectMethod.Name = "cmbSelectMethod";
            // 
            // lblReportOptions
            // 
            resources.ApplyResources(this.lblReportOptions, "lblReportOptions");
            this.lblReportOptions.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblReportOptions.LineColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblReportOptions.LineShadowColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblReportOptions.Name = "lblReportOptions";
            this.lblReportOptions.ShowLinkButton = false;
            this.lblReportOptions.ShowRightImageButton = false;
            // 
            // chkAutoSaveReports
            // 
            resources.ApplyResources(this.chkAutoSaveReports, "chkAutoSaveReports");
            this.chkAutoSaveReports.Name = "chkAutoSaveReports";
            this.chkAutoSaveReports.UseVisualStyleBackColor = true;
            this.chkAutoSaveReports.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkAnonymizeReports
            // 
            resources.ApplyResources(this.chkAnonymizeReports, "chkAnonymizeReports");
            this.chkAnonymizeReports.Name = "chkAnonymizeReports";
            this.chkAnonymizeReports.UseVisualStyleBackColor = true;
            this.chkAnonymizeReports.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // lblOtherOptions
            // 
            resources.ApplyResources(this.lblOtherOptions, "lblOtherOptions");
            this.lblOtherOptions.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblOtherOptions.LineColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblOtherOptions.LineShadowColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblOtherOptions.Name = "lblOtherOptions";
            this.lblOtherOptions.ShowLinkButton = false;
            this.lblOtherOptions.ShowRightImageButton = false;
            // 
            // chkAutomaticClose

            // 
            resources.ApplyResources(this.chkAutomaticClose, "chkAutomaticClose");
            this.chkAutomaticClose.Name = "chkAutomaticClose";
            this.chkAutomaticClose.UseVisualStyleBackColor = true;
            this.chkAutomaticClose.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // lblFreeSpaceWiping
            // 
            resources.ApplyResources(this.lblFreeSpaceWiping, "lblFreeSpaceWiping");
            this.lblFreeSpaceWiping.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblFreeSpaceWiping.LineColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblFreeSpaceWiping.LineShadowColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblFreeSpaceWiping.Name = "lblFreeSpaceWiping";
            this.lblFreeSpaceWiping.ShowLinkButton = false;
            this.lblFreeSpaceWiping.ShowRightImageButton = false;
            // 
            // chkFreeSpaceEraseClusterTips
            // 
            resources.ApplyResources(this.chkFreeSpaceEraseClusterTips, "chkFreeSpaceEraseClusterTips");
            this.chkFreeSpaceEraseClusterTips.Name = "chkFreeSpaceEraseClusterTips";
            this.chkFreeSpaceEraseClusterTips.UseVisualStyleBackColor = true;
            this.chkFreeSpaceEraseClusterTips.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkFreeSpaceMFTRecords
            // 
            resources.ApplyResources(this.chkFreeSpaceMFTRecords, "chkFreeSpaceMFTRecords");
            this.chkFreeSpaceMFTRecords.Name = "chkFreeSpaceMFTRecords";
            this.chkFreeSpaceMFTRecords.UseVisualStyleBackColor = true;
            this.chkFreeSpaceMFTRecords.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkFreeSpaceFreeSpace
            // 
            resources.ApplyResources(this.chkFreeSpaceFreeSpace, "chkFreeSpaceFreeSpace");
            this.chkFreeSpaceFreeSpace.Name = "chkFreeSpaceFreeSpace";
            this.chkFreeSpaceFreeSpace.UseVisualStyleBackColor = true;
            this.chkFreeSpaceFreeSpace.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // lblSelectStdMethod
            // 
            resources.ApplyResources(this.lblSelectStdMethod, "lblSelectStdMethod");
            this.lblSelectStdMethod.Name = "lblSelectStdMethod";
            // 
            // seHeaderAndDescriptionUserControl1
            // 
            resources.ApplyResources(this.seHeaderAndDescriptionUserControl1, "seHeaderAndDescriptionUserControl1");
            this.seHeaderAndDescriptionUserControl1.IsDirty = false;
            this.seHeaderAndDescriptionUserControl1.Name = "seHeaderAndDescriptionUserControl1";
            // 
            // chkShowLocationAndSignatureOnReport
            // 
            resources.ApplyResources(this.chkShowLocationAndSignatureOnReport, "chkShowLocationAndSignatureOnReport");
            this.chkShowLocationAndSignatureOnReport.Name = "chkShowLocationAndSignatureOnReport";
            this.chkShowLocationAndSignatureOnReport.UseVisualStyleBackColor = true;
            this.chkShowLocationAndSignatureOnReport.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // lblReportFolderPath
            // 
            resources.ApplyResources(this.lblReportFolderPath, "lblReportFolderPath");
            this.lblReportFolderPath.Name = "lblReportFolderPath";
            // 
            // txtFolderPath
            // 
            resources.ApplyResources(this.txtFolderPath, "txtFolderPath");
            this.txtFolderPath.Name = "txtFolderPath";
            this.txtFolderPath.TextChanged += new System.EventHandler(this.txtFolderPath_TextChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // cmdBrowseFolder
            // 
            resources.ApplyResources(this.cmdBrowseFolder, "cmdBrowseFolder");
            this.cmdBrowseFolder.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.cmdBrowseFolder.Name = "cmdBrowseFolder";
            this.cmdBrowseFolder.UseVisualStyleBackColor = false;
            this.cmdBrowseFolder.Click += new System.EventHandler(this.cmdBrowseFolder_Click);
            // 
            // chkMinimizedToTray
            // 
            resources.ApplyResources(this.chkMinimizedToTray, "chkMinimizedToTray");
            this.chkMinimizedToTray.Name = "chkMinimizedToTray";
            this.chkMinimizedToTray.UseVisualStyleBackColor = true;
            this.chkMinimizedToTray.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkLoadLastDeleteListAtStart
            // 
            resources.ApplyResources(this.chkLoadLastDeleteListAtStart, "chkLoadLastDeleteListAtStart");
            this.chkLoadLastDeleteListAtStart.Name = "chkLoadLastDeleteListAtStart";
            this.chkLoadLastDeleteListAtStart.UseVisualStyleBackColor = true;
            this.chkLoadLastDeleteListAtStart.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // pctInfoBoxAutoClose
            // 
            resources.ApplyResources(this.pctInfoBoxAutoClose, "pctInfoBoxAutoClose");
            this.pctInfoBoxAutoClose.Name = "pctInfoBoxAutoClose";
            this.pctInfoBoxAutoClose.TabStop = false;
            // 
            // analyzeOptions
            // 
            this.analyzeOptions.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.analyzeOptions, "analyzeOptions");
            this.analyzeOptions.HelpTopicId = 12;
            this.analyzeOptions.IsDirty = false;
            this.analyzeOptions.Name = "analyzeOptions";
            // 
            // pctBoxClusterTipIgnoreOnClean
            // 
            resources.ApplyResources(this.pctBoxClusterTipIgnoreOnClean, "pctBoxClusterTipIgnoreOnClean");
            this.pctBoxClusterTipIgnoreOnClean.Name = "pctBoxClusterTipIgnoreOnClean";
            this.pctBoxClusterTipIgnoreOnClean.TabStop = false;
            // 
            // chkAutomaticCloseToolTip
            // 
            this.chkAutomaticCloseToolTip.AutomaticDelay = 0;
            this.chkAutomaticCloseToolTip.AutoPopDelay = 0;
            this.chkAutomaticCloseToolTip.InitialDelay = 0;
            this.chkAutomaticCloseToolTip.ReshowDelay = 0;
            this.chkAutomaticCloseToolTip.UseAnimation = false;
            this.chkAutomaticCloseToolTip.UseFading = false;
            // 
            // chkFreeSpaceEraseClusterTipsToolTip
            // 
            this.chkFreeSpaceEraseClusterTipsToolTip.AutomaticDelay = 0;
            this.chkFreeSpaceEraseClusterTipsToolTip.AutoPopDelay = 0;
            this.chkFreeSpaceEraseClusterTipsToolTip.InitialDelay = 0;
            this.chkFreeSpaceEraseClusterTipsToolTip.ReshowDelay = 0;
            this.chkFreeSpaceEraseClusterTipsToolTip.UseAnimation = false;
            this.chkFreeSpaceEraseClusterTipsToolTip.UseFading = false;
            // 
            // chkAutoCheckForUpdates
            // 
            resources.ApplyResources(this.chkAutoCheckForUpdates, "chkAutoCheckForUpdates");
            this.chkAutoCheckForUpdates.Name = "chkAutoCheckForUpdates";
            this.chkAutoCheckForUpdates.UseVisualStyleBackColor = true;
            this.chkAutoCheckForUpdates.CheckedChanged += new System.EventHandler(this.chkAutoCheckForUpdates_CheckedChanged);
            // 
            // Options
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.chkAutoCheckForUpdates);
            this.Controls.Add(this.cmdAbort);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.pctBoxClusterTipIgnoreOnClean);
            this.Controls.Add(this.analyzeOptions);
            this.Controls.Add(this.pctInfoBoxAutoClose);
            this.Controls.Add(this.chkLoadLastDeleteListAtStart);
            this.Controls.Add(this.chkMinimizedToTray);
            this.Controls.Add(this.cmdBrowseFolder);
            this.Controls.Add(this.txtFolderPath);
            this.Controls.Add(this.lblReportFolderPath);
            this.Controls.Add(this.chkShowLocationAndSignatureOnReport);
            this.Controls.Add(this.seHeaderAndDescriptionUserControl1);
            this.Controls.Add(this.lblSelectStdMethod);
            this.Controls.Add(this.chkFreeSpaceFreeSpace);
            this.Controls.Add(this.chkFreeSpaceMFTRecords);
            this.Controls.Add(this.chkFreeSpaceEraseClusterTips);
            this.Controls.Add(this.lblFreeSpaceWiping);
            this.Controls.Add(this.chkAutomaticClose);
            this.Controls.Add(this.lblOtherOptions);
            this.Controls.Add(this.chkAnonymizeReports);
            this.Controls.Add(this.chkAutoSaveReports);
            this.Controls.Add(this.lblReportOptions);
            this.Controls.Add(this.cmbSelectMethod);
            this.Controls.Add(this.lblDeleteFileFoldersAndProgrammsettings);
            this.HelpTopicId = 8;
            this.Name = "Options";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctInfoBoxAutoClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctBoxClusterTipIgnoreOnClean)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button cmdAbort;
        private System.Windows.Forms.Button cmdOk;
        private SELabelWithDivider lblDeleteFileFoldersAndProgrammsettings;
        private SESelectMethod cmbSelectMethod;
        private SELabelWithDivider lblReportOptions;
        private System.Windows.Forms.CheckBox chkAutoSaveReports;
        private System.Windows.Forms.CheckBox chkAnonymizeReports;
        private SELabelWithDivider lblOtherOptions;
        private System.Windows.Forms.CheckBox chkAutomaticClose;
        private SELabelWithDivider lblFreeSpaceWiping;
        private System.Windows.Forms.CheckBox chkFreeSpaceEraseClusterTips;
        private System.Windows.Forms.CheckBox chkFreeSpaceMFTRecords;
        private System.Windows.Forms.CheckBox chkFreeSpaceFreeSpace;
        private System.Windows.Forms.Label lblSelectStdMethod;
        private SEHeaderAndDescription seHeaderAndDescriptionUserControl1;
        private System.Windows.Forms.CheckBox chkShowLocationAndSignatureOnReport;
        private System.Windows.Forms.Label lblReportFolderPath;
        private System.Windows.Forms.TextBox txtFolderPath;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Button cmdBrowseFolder;
        private System.Windows.Forms.CheckBox chkMinimizedToTray;
        private System.Windows.Forms.CheckBox chkLoadLastDeleteListAtStart;
        private System.Windows.Forms.PictureBox pctInfoBoxAutoClose;
        private System.Windows.Forms.ToolTip chkAutomaticCloseToolTip;
        private AnalyzeOptions analyzeOptions;
        private System.Windows.Forms.PictureBox pctBoxClusterTipIgnoreOnClean;
        private System.Windows.Forms.ToolTip chkFreeSpaceEraseClusterTipsToolTip;
        private System.Windows.Forms.CheckBox chkAutoCheckForUpdates;
    }
}
