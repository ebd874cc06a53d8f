/*
 * Shows a drop-down of erase methods with a help link for the chosen one. On Load the list is
 * bound to MethodClass.CreateDataSource(). Each selection change stores that method's help id in
 * the link's Tag and, outside loading, raises the static SelectedMethodChanged. Clicking the link
 * passes the id to SeHelp.ShowHelp.
 */
using System;
using System.Windows.Forms;
using QUALERIO.Function;
using static QUALERIO.Function.Constants;
using static QUALERIO.Function.NativeMethods;
using QUALERIO.Services;

namespace QUALERIO.Controls
{
    public class SESelectMethod : SEUserControl
    {
        #region "Events"

        /// <summary>
        /// Static, so subscribers hear changes from every instance, and the sender tells which
        /// instance it was.
        /// </summary>
        public static event EventHandler<EventArgs> SelectedMethodChanged;

        #endregion

        /// <summary>
        /// True only while Load binds the list, so the selection changes that binding causes raise
        /// no event.
        /// </summary>
        private bool _isLoading;
        private ComboBox cmbMethod;
        private LinkLabel lnkMethodHelp;
        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        #region "Public methods"

        /// <summary>
        /// Unboxes SelectedValue, so this needs a bound list with a selection and throws when no
        /// value is selected.
        /// </summary>
        public ESafeEraseMethode SelectedMethod => (ESafeEraseMethode)cmbMethod.SelectedValue;

        public void SetMethod(ESafeEraseMethode method)
        {
            // A changed selection raises SelectedIndexChanged and so SelectedMethodChanged,
            // because no load is running here.
            cmbMethod.SelectedValue = method;
        }

        #endregion

        public SESelectMethod()
        {
            InitializeComponent();

            if (DesignMode)
                return;
            Load += SESelectMethodUserControl_Load;
        }

        private void cmbMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbMethod.SelectedValue is ESafeEraseMethode)
            {
                // Refreshed even while loading, so the link works for the first bound item.
                lnkMethodHelp.Tag = Constants.MethodHelpIds[(ESafeEraseMethode)cmbMethod.SelectedValue];

                if (_isLoading)
                    return;
                SelectedMethodChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void lnkMethodHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Tag stays null until a method has been selected.
            if (lnkMethodHelp.Tag == null)
                return;
            SeHelp.ShowHelp((int)lnkMethodHelp.Tag);
        }

        private void SESelectMethodUserControl_Load(object sender, EventArgs e)
        {
            _isLoading = true;
            // Set before DataSource so the binding reads the display text and the value from these
            // members.
            cmbMethod.DisplayMember = "MethodDisplayname";
            cmbMethod.ValueMember = "MethodValuename";
            cmbMethod.DataSource = MethodClass.CreateDataSource();
            _isLoading = false;
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SESelectMethod));
            this.cmbMethod = new System.Windows.Forms.ComboBox();
            this.lnkMethodHelp = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // cmbMethod
            // 
            this.cmbMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMethod.FormattingEnabled = true;
            resources.ApplyResources(this.cmbMethod, "cmbMethod");
            this.cmbMethod.Name = "cmbMethod";
            this.cmbMethod.SelectedIndexChanged += new System.EventHandler(this.cmbMethod_SelectedIndexChanged);
            // 
            // lnkMethodHelp
            // 
            this.lnkMethodHelp.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            resources.ApplyResources(this.lnkMethodHelp, "lnkMethodHelp");
            this.lnkMethodHelp.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkMethodHelp.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.lnkMethodHelp.Name = "lnkMethodHelp";
            this.lnkMethodHelp.TabStop = true;
            this.lnkMethodHelp.UseCompatibleTextRendering = true;
            this.lnkMethodHelp.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            this.lnkMethodHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkMethodHelp_LinkClicked);
            // 
            // SESelectMethod
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lnkMethodHelp);
            this.Controls.Add(this.cmbMethod);
            this.Name = "SESelectMethod";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
