namespace QUALERIO.Controls
{

    partial class DiskEraseControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiskEraseControl));
            this.drivesUserControl1 = new QUALERIO.Controls.DrivesUserControl();
            this.seHeaderAndDescriptionUserControl1 = new QUALERIO.Controls.SEHeaderAndDescription();
            this.cmdRefresh = new System.Windows.Forms.Button();
            this.SplitButtonDropDown = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitBtnExecute = new QUALERIO.Controls.SESplitButton();
            this.btnAbort = new System.Windows.Forms.Button();
            this.btnExecute = new System.Windows.Forms.Button();
            this.SplitButtonDropDown.SuspendLayout();
            this.SuspendLayout();
            // 
            // drivesUserControl1
            // 
            resources.ApplyResources(this.drivesUserControl1, "drivesUserControl1");
            this.drivesUserControl1.IsDirty = false;
            this.drivesUserControl1.Name = "drivesUserControl1";
            this.drivesUserControl1.UsageMode = QUALERIO.Controls.DrivesUserControl.ControlUsageMode.DiskErase;
            // 
            // seHeaderAndDescriptionUserControl1
            // 
            resources.ApplyResources(this.seHeaderAndDescriptionUserControl1, "seHeaderAndDescriptionUserControl1");
            this.seHeaderAndDescriptionUserControl1.IsDirty = false;
            this.seHeaderAndDescriptionUserControl1.Name = "seHeaderAndDescriptionUserControl1";
            // 
            // cmdRefresh
            // 
            resources.ApplyResources(this.cmdRefresh, "cmdRefresh");
            this.cmdRefresh.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.cmdRefresh.Name = "cmdRefresh";
            this.cmdRefresh.UseVisualStyleBackColor = false;
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            // 
            // SplitButtonDropDown
            // 
            resources.ApplyResources(this.SplitButtonDropDown, "SplitButtonDropDown");
            this.SplitButtonDropDown.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem});
            this.SplitButtonDropDown.Name = "SplitButtonDropDown";
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            resources.ApplyResources(this.addToolStripMenuItem, "addToolStripMenuItem");
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // splitBtnExecute
            // 
            resources.ApplyResources(this.splitBtnExecute, "splitBtnExecute");
            this.splitBtnExecute.ContextMenuStrip = this.SplitButtonDropDown;
            this.splitBtnExecute.Name = "splitBtnExecute";
            this.splitBtnExecute.SplitMenuStrip = this.SplitButtonDropDown;
            this.splitBtnExecute.UseVisualStyleBackColor = true;
            this.splitBtnExecute.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // btnAbort
            // 
            resources.ApplyResources(this.btnAbort, "btnAbort");
            this.btnAbort.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.UseVisualStyleBackColor = false;
            this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
            // 
            // btnExecute
            // 
            resources.ApplyResources(this.btnExecute, "btnExecute");
            this.btnExecute.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnExecute.Name = "btnExecute";
            this.btnExecute.UseVisualStyleBackColor = false;
            this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // DiskEraseControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.btnExecute);
            this.Controls.Add(this.btnAbort);
            this.Controls.Add(this.splitBtnExecute);
            this.Controls.Add(this.cmdRefresh);
            this.Controls.Add(this.seHeaderAndDescriptionUserControl1);
            this.Controls.Add(this.drivesUserControl1);
            this.HelpTopicId = 4;
            this.Name = "DiskEraseControl";
            this.SplitButtonDropDown.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private QUALERIO.Controls.DrivesUserControl drivesUserControl1;
        private QUALERIO.Controls.SEHeaderAndDescription seHeaderAndDescriptionUserControl1;
        private System.Windows.Forms.Button cmdRefresh;
        private System.Windows.Forms.ContextMenuStrip SplitButtonDropDown;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private QUALERIO.Controls.SESplitButton splitBtnExecute;
        private System.Windows.Forms.Button btnAbort;
        private System.Windows.Forms.Button btnExecute;
    }
}
