/*
 * Hosts the options editor page: an AnalyzeOptions child plus OK and Abort buttons under a header.
 * The child's static IsDirtyChanged event sets this page's IsDirty. ApplyChanges and the OK button
 * both validate the child, save it and clear IsDirty, while Abort navigates back with HistoryBack
 * without saving. RefreshControl reloads the child and resets IsDirty.
 */
using System;
using System.Windows.Forms;

using System.Drawing;
using System.ComponentModel;

using QUALERIO.Function;
using QUALERIO.NavigationAction;

namespace QUALERIO.Controls
{
    public class AnalyserOptionsUserControl : QUALERIO.Controls.SEUserControl
    {
        /// <summary>
        /// Created in InitializeComponent, so every member that uses it relies on the constructor
        /// having run first.
        /// </summary>
        private AnalyzeOptions analyzeOptions;
        private SEHeaderAndDescription seHeaderAndDescriptionUserControl1;
        private System.Windows.Forms.Button cmdAbort;
        private System.Windows.Forms.Button cmdOk;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public AnalyserOptionsUserControl()
        {
            InitializeComponent();

            // IsDirtyChanged is static, so a change in any AnalyzeOptions instance marks this page
            // dirty, not only the child here. Dispose takes the handler off again.
            AnalyzeOptions.IsDirtyChanged += new EventHandler<EventArgs>(analyzeOptions_IsDirtyChanged);
            this.Load += new EventHandler(AnalyserOptionsUserControl_Load);
        }

        /// <summary>
        /// Load event on form
        /// </summary>
        private void AnalyserOptionsUserControl_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// call refresh on every sub-control after a refresh-call of our controller
        /// </summary>
        public override void RefreshControl()
        {
            analyzeOptions.RefreshControl();
            // Cleared after the reload, so an IsDirtyChanged raised while the child reloads does
            // not leave the page marked dirty.
            IsDirty = false;
        }

        /// <summary>
        /// apply changes called after an event has diffused and navigationcontroller
        /// is still clever enough to give SEUserControls a chance...
        /// </summary>
        public override bool ApplyChanges()
        {
            // Validation and Save run under the wait cursor; on success the cursor is set back to
            // Default before returning true.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // issue error if control is invalid
            if (!analyzeOptions.ValidateControl())
                return false;

            // Save Data
            analyzeOptions.Save();

            IsDirty = false;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            return true;
        }

        /// <summary>
        /// Dirty-mechanism for buttons
        /// </summary>
        private void cmdAbort_Click(object sender, EventArgs e)
        {
            // Leaves without validating or saving, and IsDirty is not cleared here.
            NavigationAction.Controller.ActionOnChanged(HistoryBack.Instance);
        }

        /// <summary>
        /// Dirty-mechanism for buttons
        /// </summary>
        private void cmdOk_Click(object sender, EventArgs e)
        {
            // issue error if control is invalid
            if (!analyzeOptions.ValidateControl())
                return;

            analyzeOptions.Save();
            // Cleared before navigating so the page is clean when HistoryBack runs; if validation
            // fails, the page stays open and nothing is saved.
            IsDirty = false;

            NavigationAction.Controller.ActionOnChanged(HistoryBack.Instance);
        }

        /// <summary>
        /// Dirty-mechanism for AnalyzeOption-Control
        /// </summary>
        private void analyzeOptions_IsDirtyChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Needed because the static event would otherwise keep a reference to this control
            // after it is disposed.
            if (disposing)
                AnalyzeOptions.IsDirtyChanged -= analyzeOptions_IsDirtyChanged;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Texts, sizes and positions come from the resource file through ApplyResources; the page
        /// and its child share help topic 12.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalyserOptionsUserControl));
            this.analyzeOptions = new AnalyzeOptions();
            this.seHeaderAndDescriptionUserControl1 = new SEHeaderAndDescription();
            this.cmdAbort = new System.Windows.Forms.Button();
            this.cmdOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // analyzeOptions
            // 
            this.analyzeOptions.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.analyzeOptions, "analyzeOptions");
            this.analyzeOptions.HelpTopicId = 12;
            this.analyzeOptions.IsDirty = false;
            this.analyzeOptions.Name = "analyzeOptions";
            // 
            // seHeaderAndDescriptionUserControl1
            // 
            resources.ApplyResources(this.seHeaderAndDescriptionUserControl1, "seHeaderAndDescriptionUserControl1");
            this.seHeaderAndDescriptionUserControl1.IsDirty = false;
            this.seHeaderAndDescriptionUserControl1.Name = "seHeaderAndDescriptionUserControl1";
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
            // AnalyserOptionsUserControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.seHeaderAndDescriptionUserControl1);
            this.Controls.Add(this.cmdAbort);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.analyzeOptions);
            this.HelpTopicId = 12;
            this.Name = "AnalyserOptionsUserControl";
            this.ResumeLayout(false);
        }
    }
}
