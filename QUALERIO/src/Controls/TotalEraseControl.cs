/*
 * Provides the settings page for the total-erase action. The user may choose a rooted .txt report
 * path or keep the gray default placeholder, decide whether to include external drives, and then
 * queue and start the task. ApplyChanges checks the path and writes it to the engine task of the
 * shared TotalErase instance, storing an empty string when the placeholder is kept. The execute
 * button calls ApplyChanges first and goes on only when it succeeds. The Enter, Leave and browse
 * handlers keep the placeholder and its gray colour in step, and checking the external-drives box
 * locks the path back to the default.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using QUALERIO.Function;
using QUALERIO.Function.Task;
using QUALERIO.Function.Xml;
using QUALERIO.NavigationAction;

namespace QUALERIO.Controls
{
    public class TotalEraseControl : SEUserControl
    {
        public TotalEraseControl()
        {
            this.InitializeComponent();

            this.Load += this.TotalEraseActionUserControl_Load;
        }

        /// <summary>
        /// Checks the report path and, if it is valid, stores it on the engine task. On an invalid
        /// path it puts an error-provider message next to the text box and returns false, leaving
        /// the task's stored path as it was. The placeholder text skips the checks and is stored as
        /// an empty string.
        /// </summary>
        public override bool ApplyChanges()
        {
            // Clears the error from an earlier call, so a now-valid entry does not keep showing
            // the old message.
            this.errorProvider1.SetError(this.txtReportPathForTotalErase, null);

            if (!this.txtReportPathForTotalErase.Text.Equals(Strings.StdTotalEraseReportName))
            {
                try
                {
                    // The comparison is exact and case-sensitive, so "C:\r\report.txt" passes but
                    // "report.TXT" or a name with no extension is rejected.
                    if (!Path.GetExtension(this.txtReportPathForTotalErase.Text).Equals(".txt"))
                    {
                        this.errorProvider1.SetError(this.txtReportPathForTotalErase, Strings.FileExtensionMustBeTXT);
                        return false;
                    }

                    // A relative name such as "report.txt" has the right extension but is rejected
                    // here because it has no drive or root.
                    if (!Path.IsPathRooted(this.txtReportPathForTotalErase.Text))
                    {
                        this.errorProvider1.SetError(this.txtReportPathForTotalErase, Strings.PleaseProvideAValidPath);
                        return false;
                    }
                }
                catch (Exception)
                {
                    // Path methods can throw on malformed input such as illegal characters, and
                    // any such exception is reported with the same invalid-path message.
                    this.errorProvider1.SetError(this.txtReportPathForTotalErase, Strings.PleaseProvideAValidPath);
                    return false;
                }
            }

            // An empty string on the task means no custom path; any other value is the checked,
            // rooted .txt path.
            TotalErase.Instance.EngineTask.TargetPathForTotalEraseReport = this.txtReportPathForTotalErase.Text.Equals(Strings.StdTotalEraseReportName)
                                                                                     ? string.Empty
                                                                                     : this.txtReportPathForTotalErase.Text;

            return true;
        }

        public override string StatusString
        {
            get
            {
                // This case is checked first, so an unavailable task shows its reason in bold even
                // if it is also queued.
                if (!TotalEraseTask.Instance.Enabled)
                {
                    // The bold flag is set as a side effect of reading this property, so it always
                    // matches the string returned last.
                    this._statusStringIsBold = true;
                    return TotalErase.Instance.EngineTask.ReasonForNotAvailible;
                }

                if (TasksToExecute.MarkedForExecution.Contains(TotalEraseTask.Instance))
                {
                    this._statusStringIsBold = true;
                    // The count is fixed at one because there is a single total-erase task, which
                    // is either queued or not.
                    return string.Format(CultureInfo.CurrentCulture, "1 {0}", Strings.ObjectSelected);
                }

                this._statusStringIsBold = false;
                return string.Empty;
            }
        }

        private void cmdExecuteNow_Click(object sender, EventArgs e)
        {
            if (this.ApplyChanges())
            {
                XmlFileSystemObject.SecureDeletionCheckResult result = TotalErase.Instance.EngineTask.CanBeSecurelyDeleted;

                // A failed check only shows its message as a warning; the option and queue steps
                // below still run.
                if (!result.CheckResult)
                    MessageBox.Show(result.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // The value is written to the underlying TotalEraseTask before queuing, so the
                // queued task carries the checkbox state at the time of the click.
                TotalErase.Instance.AlsoDeleteExternalDrives = this.chkAlsoDeleteExternalDrives.Checked;

                // Only a queued task is run; a task that is not available was refused.
                if (TasksToExecute.Add(TotalErase.Instance.EngineTask))
                    Controller.ActionOnChanged(ExecuteTasks.Instance);
            }
        }

        private void TotalEraseActionUserControl_Load(object sender, EventArgs e)
        {
            this.seHeaderAndDescriptionUserControl1.DescriptionText = TotalErase.Instance.Description;
            this.seHeaderAndDescriptionUserControl1.NameText = TotalErase.Instance.Name;

            this.pctReport.Image = AdditionalResources.GetBitmap(Properties.ImageResourceNames.ReportsManage_32);

            // The text box shows the placeholder on each load, whatever path is currently stored
            // on the task.
            this.ResetReportFolderToDefault();
        }

        private void ResetReportFolderToDefault()
        {
            // The placeholder text also serves as the "no custom path" marker that ApplyChanges
            // and the focus handlers compare against.
            this.txtReportPathForTotalErase.Text = Strings.StdTotalEraseReportName;
            // Gray marks the placeholder; SwitchReportNameTextBoxToCorrectColor and the Enter
            // handler set the normal text colour for real input.
            this.txtReportPathForTotalErase.ForeColor = System.Drawing.Color.Gray;
        }

        private void cmdBrowseFolder_Click(object sender, EventArgs e)
        {
            // Proposes a date-stamped .txt file name, built from the localized name pattern and
            // date format.
            var objSaveFileDialog = new SaveFileDialog
                                        {
                                            Filter = string.Format("{0}|*.txt", Strings.TextFile),
                                            Title = Strings.SaveReport,
                                            FileName = string.Format(Strings.TotalEraseReportWithDate, DateTime.Now.ToString(Strings.DateFormatForFileName)),
                                            ShowHelp = Function.Helper.Helper.AmIValnoLio(),
                                            InitialDirectory = "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}",
                                        };

            DialogResult objDialogResult = objSaveFileDialog.ShowDialog();

            // A cancelled dialog leaves the current text, placeholder or custom path, unchanged.
            if (objSaveFileDialog.FileName != string.Empty && objDialogResult == DialogResult.OK)
            {
                this.txtReportPathForTotalErase.Text = objSaveFileDialog.FileName;
            }
            objSaveFileDialog.Dispose();

            // Applies the colour rule again: a chosen path gets the normal text colour, while an
            // unchanged placeholder stays gray.
            this.SwitchReportNameTextBoxToCorrectColor();
        }

        private void btnAbort_Click(object sender, EventArgs e)
        {
            // Leaves this page for the start menu without calling ApplyChanges, so edits made here
            // are not stored on the task.
            Controller.ActionOnChanged(ShowStartMenu.Instance);
        }

        private void SwitchReportNameTextBoxToCorrectColor()
        {
            if (this.txtReportPathForTotalErase.Text.Equals(Strings.StdTotalEraseReportName))
            {
                this.ResetReportFolderToDefault();
            }
            else
            {
                this.txtReportPathForTotalErase.ForeColor = System.Drawing.SystemColors.WindowText;
            }
        }

        private void chkAlsoDeleteExternalDrives_CheckedChanged(object sender, EventArgs e)
        {
            // While external drives are included, the report path cannot be typed or browsed.
            this.cmdBrowseFolder.Enabled = !this.chkAlsoDeleteExternalDrives.Checked;
            this.txtReportPathForTotalErase.Enabled = !this.chkAlsoDeleteExternalDrives.Checked;

            // Disabling the box also resets it to the placeholder, so the next ApplyChanges stores
            // an empty report path instead of a custom one.
            if (!this.txtReportPathForTotalErase.Enabled)
            {
                this.ResetReportFolderToDefault();
            }
        }

        private void txtReportPathForTotalErase_Enter(object sender, EventArgs e)
        {
            // Clears the placeholder on focus so the user types into an empty box; a custom path
            // is left as it is.
            if (this.txtReportPathForTotalErase.Text.Equals(Strings.StdTotalEraseReportName))
            {
                this.txtReportPathForTotalErase.Text = string.Empty;
                this.txtReportPathForTotalErase.ForeColor = System.Drawing.SystemColors.WindowText;
            }
        }

        private void txtReportPathForTotalErase_Leave(object sender, EventArgs e)
        {
            // An emptied box goes back to the gray placeholder, which ApplyChanges treats as no
            // custom path rather than rejecting it as invalid.
            if (string.IsNullOrEmpty(this.txtReportPathForTotalErase.Text))
            {
                this.ResetReportFolderToDefault();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TotalEraseControl));
            this.lblTotalEraseInfo = new System.Windows.Forms.Label();
            this.cmdExecuteNow = new System.Windows.Forms.Button();
            this.seHeaderAndDescriptionUserControl1 = new QUALERIO.Controls.SEHeaderAndDescription();
            this.lblReportPathForTotalEraseInfo = new System.Windows.Forms.Label();
            this.txtReportPathForTotalErase = new System.Windows.Forms.TextBox();
            this.lblReportPathForTotalErase = new System.Windows.Forms.Label();
            this.cmdBrowseFolder = new System.Windows.Forms.Button();
            this.pctReport = new System.Windows.Forms.PictureBox();
            this.btnAbort = new System.Windows.Forms.Button();
            this.chkAlsoDeleteExternalDrives = new System.Windows.Forms.CheckBox();
            this.lblAlsoDeleteExternalDrives = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pctReport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTotalEraseInfo
            // 
            resources.ApplyResources(this.lblTotalEraseInfo, "lblTotalEraseInfo");
            this.lblTotalEraseInfo.Name = "lblTotalEraseInfo";
            this.lblTotalEraseInfo.UseMnemonic = false;
            // 
            // cmdExecuteNow
            // 
            resources.ApplyResources(this.cmdExecuteNow, "cmdExecuteNow");
            this.cmdExecuteNow.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.cmdExecuteNow.Name = "cmdExecuteNow";
            this.cmdExecuteNow.UseVisualStyleBackColor = false;
            this.cmdExecuteNow.Click += new System.EventHandler(this.cmdExecuteNow_Click);
            // 
            // seHeaderAndDescriptionUserControl1
            // 
            resources.ApplyResources(this.seHeaderAndDescriptionUserControl1, "seHeaderAndDescriptionUserControl1");
            this.seHeaderAndDescriptionUserControl1.IsDirty = false;
            this.seHeaderAndDescriptionUserControl1.Name = "seHeaderAndDescriptionUserControl1";
            // 
            // lblReportPathForTotalEraseInfo
            // 
            resources.ApplyResources(this.lblReportPathForTotalEraseInfo, "lblReportPathForTotalEraseInfo");
            this.lblReportPathForTotalEraseInfo.Name = "lblReportPathForTotalEraseInfo";
            // 
            // txtReportPathForTotalErase
            // 
            this.txtReportPathForTotalErase.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.txtReportPathForTotalErase, "txtReportPathForTotalErase");
            this.txtReportPathForTotalErase.Name = "txtReportPathForTotalErase";
            this.txtReportPathForTotalErase.Enter += new System.EventHandler(this.txtReportPathForTotalErase_Enter);
            this.txtReportPathForTotalErase.Leave += new System.EventHandler(this.txtReportPathForTotalErase_Leave);
            // 
            // lblReportPathForTotalErase
            // 
            resources.ApplyResources(this.lblReportPathForTotalErase, "lblReportPathForTotalErase");
            this.lblReportPathForTotalErase.Name = "lblReportPathForTotalErase";
            // 
            // cmdBrowseFolder
            // 
            resources.ApplyResources(this.cmdBrowseFolder, "cmdBrowseFolder");
            this.cmdBrowseFolder.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.cmdBrowseFolder.Name = "cmdBrowseFolder";
            this.cmdBrowseFolder.UseVisualStyleBackColor = false;
            this.cmdBrowseFolder.Click += new System.EventHandler(this.cmdBrowseFolder_Click);
            // 
            // pctReport
            // 
            resources.ApplyResources(this.pctReport, "pctReport");
            this.pctReport.Name = "pctReport";
            this.pctReport.TabStop = false;
            // 
            // btnAbort
            // 
            resources.ApplyResources(this.btnAbort, "btnAbort");
            this.btnAbort.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.UseVisualStyleBackColor = false;
            this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
            // 
            // chkAlsoDeleteExternalDrives
            // 
            resources.ApplyResources(this.chkAlsoDeleteExternalDrives, "chkAlsoDeleteExternalDrives");
            this.chkAlsoDeleteExternalDrives.Name = "chkAlsoDeleteExternalDrives";
            this.chkAlsoDeleteExternalDrives.UseVisualStyleBackColor = true;
            this.chkAlsoDeleteExternalDrives.CheckedChanged += new System.EventHandler(this.chkAlsoDeleteExternalDrives_CheckedChanged);
            // 
            // lblAlsoDeleteExternalDrives
            // 
            resources.ApplyResources(this.lblAlsoDeleteExternalDrives, "lblAlsoDeleteExternalDrives");
            this.lblAlsoDeleteExternalDrives.Name = "lblAlsoDeleteExternalDrives";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // TotalEraseControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblAlsoDeleteExternalDrives);
            this.Controls.Add(this.chkAlsoDeleteExternalDrives);
            this.Controls.Add(this.btnAbort);
            this.Controls.Add(this.pctReport);
            this.Controls.Add(this.cmdBrowseFolder);
            this.Controls.Add(this.lblReportPathForTotalErase);
            this.Controls.Add(this.txtReportPathForTotalErase);
            this.Controls.Add(this.lblReportPathForTotalEraseInfo);
            this.Controls.Add(this.seHeaderAndDescriptionUserControl1);
            this.Controls.Add(this.cmdExecuteNow);
            this.Controls.Add(this.lblTotalEraseInfo);
            this.HelpTopicId = 10;
            this.Name = "TotalEraseControl";
            ((System.ComponentModel.ISupportInitialize)(this.pctReport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblTotalEraseInfo;
        private System.Windows.Forms.Button cmdExecuteNow;
        private SEHeaderAndDescription seHeaderAndDescriptionUserControl1;
        private System.Windows.Forms.Label lblReportPathForTotalEraseInfo;
        private System.Windows.Forms.TextBox txtReportPathForTotalErase;
        private System.Windows.Forms.Label lblReportPathForTotalErase;
        private System.Windows.Forms.Button cmdBrowseFolder;
        private System.Windows.Forms.PictureBox pctReport;
        private System.Windows.Forms.Button btnAbort;
        private System.Windows.Forms.CheckBox chkAlsoDeleteExternalDrives;
        private System.Windows.Forms.Label lblAlsoDeleteExternalDrives;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components = null;
        #endregion
    }
}
