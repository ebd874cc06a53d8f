namespace QUALERIO.Controls
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Delete files and folders action user control.
    /// </summary>
    public partial class DeleteFilesFoldersControl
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
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleteFilesFoldersControl));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gridFiles = new System.Windows.Forms.DataGridView();
            this.colImage = new System.Windows.Forms.DataGridViewImageColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmdAddFolder = new System.Windows.Forms.Button();
            this.cmdAddFile = new System.Windows.Forms.Button();
            this.cmdClearlist = new System.Windows.Forms.Button();
            this.cmdDeleteFile = new System.Windows.Forms.Button();
            this.btnAbort = new System.Windows.Forms.Button();
            this.splitBtnExecute = new SESplitButton();
            this.SplitButtonDropDown = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnExecute = new System.Windows.Forms.Button();
            this.ActionDescription = new SEHeaderAndDescription();
            ((System.ComponentModel.ISupportInitialize)(this.gridFiles)).BeginInit();
            this.SplitButtonDropDown.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridFiles
            // 
            this.gridFiles.AllowDrop = true;
            this.gridFiles.AllowUserToAddRows = false;
            this.gridFiles.AllowUserToDeleteRows = false;
            this.gridFiles.AllowUserToResizeRows = false;
            resources.ApplyResources(this.gridFiles, "gridFiles");
            this.gridFiles.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridFiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridFiles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colImage,
            this.colName,
            this.colSize,
            this.colType,
            this.colPath});
            this.gridFiles.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.gridFiles.Name = "gridFiles";
            this.gridFiles.RowHeadersVisible = false;
            this.gridFiles.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gridFiles.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridFiles.ShowCellErrors = false;
            this.gridFiles.ShowCellToolTips = false;
            this.gridFiles.ShowEditingIcon = false;
            this.gridFiles.ShowRowErrors = false;
            this.gridFiles.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.gridFiles_RowsAdded);
            this.gridFiles.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.gridFiles_RowsRemoved);
            this.gridFiles.SelectionChanged += new System.EventHandler(this.gridFiles_SelectionChanged);
            this.gridFiles.DragDrop += new System.Windows.Forms.DragEventHandler(this.gridFiles_DragDrop);
            this.gridFiles.DragEnter += new System.Windows.Forms.DragEventHandler(this.gridFiles_DragEnter);
            // 
            // colImage
            // 
            resources.ApplyResources(this.colImage, "colImage");
            this.colImage.Name = "colImage";
            this.colImage.ReadOnly = true;
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            // 
            // colSize
            // 
            resources.ApplyResources(this.colSize, "colSize");
            this.colSize.Name = "colSize";
            this.colSize.ReadOnly = true;
            // 
            // colType
            // 
            this.colType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.colType.DefaultCellStyle = dataGridViewCellStyle1;
            this.colType.FillWeight = 50F;
            resources.ApplyResources(this.colType, "colType");
            this.colType.Name = "colType";
            this.colType.ReadOnly = true;
            // 
            // colPath
            // 
            this.colPath.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colPath, "colPath");
            this.colPath.Name = "colPath";
            this.colPath.ReadOnly = true;
            // 
            // cmdAddFolder
            // 
            resources.ApplyResources(this.cmdAddFolder, "cmdAddFolder");
            this.cmdAddFolder.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.cmdAddFolder.Name = "cmdAddFolder";
            this.toolTip1.SetToolTip(this.cmdAddFolder, resources.GetString("cmdAddFolder.ToolTip"));
            this.cmdAddFolder.UseVisualStyleBackColor = false;
            this.cmdAddFolder.Click += new System.EventHandler(this.cmdAddFolder_Click);
            // 
            // cmdAddFile
            // 
            resources.ApplyResources(this.cmdAddFile, "cmdAddFile");
            this.cmdAddFile.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.cmdAddFile.Name = "cmdAddFile";
            this.toolTip1.SetToolTip(this.cmdAddFile, resources.GetString("cmdAddFile.ToolTip"));
            this.cmdAddFile.UseVisualStyleBackColor = false;
            this.cmdAddFile.Click += new System.EventHandler(this.cmdAddFile_Click);
            // 
            // cmdClearlist
            // 
            resources.ApplyResources(this.cmdClearlist, "cmdClearlist");
            this.cmdClearlist.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.cmdClearlist.Name = "cmdClearlist";
            this.toolTip1.SetToolTip(this.cmdClearlist, resources.GetString("cmdClearlist.ToolTip"));
            this.cmdClearlist.UseVisualStyleBackColor = false;
            this.cmdClearlist.Click += new System.EventHandler(this.cmdClearlist_Click);
            // 
            // cmdDeleteFile
            // 
            resources.ApplyResources(this.cmdDeleteFile, "cmdDeleteFile");
            this.cmdDeleteFile.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.cmdDeleteFile.Name = "cmdDeleteFile";
            this.toolTip1.SetToolTip(this.cmdDeleteFile, resources.GetString("cmdDeleteFile.ToolTip"));
            this.cmdDeleteFile.UseVisualStyleBackColor = false;
            this.cmdDeleteFile.Click += new System.EventHandler(this.cmdDeleteFile_Click);
            // 
            // btnAbort
            // 
            resources.ApplyResources(this.btnAbort, "btnAbort");
            this.btnAbort.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnAbort.Name = "btnAbort";
            this.toolTip1.SetToolTip(this.btnAbort, resources.GetString("btnAbort.ToolTip"));
            this.btnAbort.UseVisualStyleBackColor = false;
            this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
            // 
            // splitBtnExecute
            // 
            resources.ApplyResources(this.splitBtnExecute, "splitBtnExecute");
            this.splitBtnExecute.ContextMenuStrip = this.SplitButtonDropDown;
            this.splitBtnExecute.Name = "splitBtnExecute";
            this.splitBtnExecute.SplitMenuStrip = this.SplitButtonDropDown;
            this.toolTip1.SetToolTip(this.splitBtnExecute, resources.GetString("splitBtnExecute.ToolTip"));
            this.splitBtnExecute.UseVisualStyleBackColor = true;
            this.splitBtnExecute.Click += new System.EventHandler(this.btnExecute_Click);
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
            // btnExecute
            // 
            resources.ApplyResources(this.btnExecute, "btnExecute");
            this.btnExecute.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnExecute.Name = "btnExecute";
            this.toolTip1.SetToolTip(this.btnExecute, resources.GetString("btnExecute.ToolTip"));
            this.btnExecute.UseVisualStyleBackColor = false;
            this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // ActionDescription
            // 
            resources.ApplyResources(this.ActionDescription, "ActionDescription");
            this.ActionDescription.IsDirty = false;
            this.ActionDescription.Name = "ActionDescription";
            // 
            // DeleteFilesFoldersControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.btnExecute);
            this.Controls.Add(this.btnAbort);
            this.Controls.Add(this.splitBtnExecute);
            this.Controls.Add(this.cmdDeleteFile);
            this.Controls.Add(this.ActionDescription);
            this.Controls.Add(this.cmdClearlist);
            this.Controls.Add(this.cmdAddFolder);
            this.Controls.Add(this.cmdAddFile);
            this.Controls.Add(this.gridFiles);
            this.HelpTopicId = 2;
            this.Name = "DeleteFilesFoldersControl";
            this.Load += new System.EventHandler(this.DeleteFilesFoldersActionUserControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridFiles)).EndInit();
            this.SplitButtonDropDown.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DataGridView gridFiles;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button cmdAddFile;
        private System.Windows.Forms.Button cmdAddFolder;
        private System.Windows.Forms.Button cmdClearlist;
        private SEHeaderAndDescription ActionDescription;
        private DataGridViewImageColumn colImage;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colSize;
        private DataGridViewTextBoxColumn colType;
        private DataGridViewTextBoxColumn colPath;
        private Button cmdDeleteFile;
        private ContextMenuStrip SplitButtonDropDown;
        private ToolStripMenuItem addToolStripMenuItem;
        private SESplitButton splitBtnExecute;
        private Button btnAbort;
        private Button btnExecute;
     }
}
