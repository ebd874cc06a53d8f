/*
 * Shows an exception's details in a read-only text box beside an error image, with an OK button
 * that closes the dialog. Both constructors build the controls first and then hook Load, where the
 * window icon and the image are fetched, so those resources load only when the form is about to be
 * shown. The exception constructor fills the text box after InitializeComponent, since the box
 * does not exist before that call.
 */
using System;
using System.Windows.Forms;
using QUALERIO.Function;
using QUALERIO.Properties;

namespace QUALERIO.Controls
{
    public class ErrorForm : Form
    {
        #region Fields

        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TextBox txtErrorInfo;
        private System.Windows.Forms.Button cmdOk;
        /// <summary>
        /// Stays null, because InitializeComponent never creates a container, which is why Dispose
        /// checks for null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion Fields






        #region Constructors

        /// <summary>
        /// Leaves the details box empty, so only the icon and image are set at Load.
        /// </summary>
        public ErrorForm()
        {
            InitializeComponent();
            this.Load += new System.EventHandler(this.ErrorForm_Load);
        }

        void ErrorForm_Load(object sender, EventArgs e)
        {
            this.Icon = AdditionalResources.GetIcon(ImageResourceNames.IconStandBy);
            this.pictureBox1.Image = AdditionalResources.GetBitmap(ImageResourceNames.Error_24);
        }

        public ErrorForm(Exception ex)
        {
            InitializeComponent();
            this.Load += new System.EventHandler(this.ErrorForm_Load);
            // ToString gives the exception type, message and stack trace. A null exception throws
            // here.
            this.txtErrorInfo.Text = ex.ToString();

            // This puts the caret at the start so the text is not shown selected.
            this.txtErrorInfo.Select(0, 0);
        }

        #endregion Constructors

        #region Methods - Instance

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code

        /// <summary>
        /// cmdOk carries DialogResult.OK, so clicking it closes the form when it is shown with
        /// ShowDialog.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorForm));
            this.lblError = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.txtErrorInfo = new System.Windows.Forms.TextBox();
            this.cmdOk = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this.lblError, "lblError");
            this.lblError.Name = "lblError";
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            resources.ApplyResources(this.txtErrorInfo, "txtErrorInfo");
            this.txtErrorInfo.Name = "txtErrorInfo";
            this.txtErrorInfo.ReadOnly = true;
            resources.ApplyResources(this.cmdOk, "cmdOk");
            this.cmdOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.UseVisualStyleBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.txtErrorInfo);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblError);
            this.Name = "ErrorForm";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows Forms Designer generated code

        #endregion Methods - Instance
    }
}
