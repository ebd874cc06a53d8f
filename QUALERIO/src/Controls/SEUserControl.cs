/*
 * Base class for the application's pages. Derived controls override ApplyChanges, StopAction and
 * RefreshControl, whose defaults succeed or do nothing, and they report their state through
 * IsDirty, StatusString, CheckState and HelpTopicId.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using QUALERIO.Function;

namespace QUALERIO.Controls
{
    public class SEUserControl : UserControl
    {
        internal event EventHandler<EventArgs> ExecutionFinished;

        protected void InvokeExecutionFinished(EventArgs e)
        {
            // Logs before and after raising ExecutionFinished, with this control as the sender;
            // with no subscribers, only the two log lines are written.
            LogClass.WriteToLog("InvokeExecutionFinished start");
            if (ExecutionFinished != null)
                ExecutionFinished(this, e);
            LogClass.WriteToLog("InvokeExecutionFinished end");
        }

        /// <summary>
        /// Hides the inherited DesignMode: it is true whenever the current process name contains
        /// "devenv", matched case-sensitively.
        /// </summary>
        public new bool DesignMode => !(Process.GetCurrentProcess().ProcessName.IndexOf("devenv", StringComparison.Ordinal) == -1);

        /// <summary>
        /// Set by derived classes and returned by StatusString; it is null until one of them
        /// assigns it.
        /// </summary>
        protected string _statusString;
        protected bool _statusStringIsBold;

        private System.ComponentModel.IContainer components = null;

        public SEUserControl()
        {
            InitializeComponent();
        }

        [Description("Die TopicId für die Hilfe")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(0)]
        [Category("Appearance")]
        public int HelpTopicId { get; set; }


        public virtual bool StopAction(bool closeAfterStop)
        {
            return true;
        }

        public virtual bool ApplyChanges()
        {
            return true;
        }

        public virtual string StatusString => _statusString;

        public virtual CheckState CheckState => CheckState.Unchecked;

        public bool StatusStringIsBold => _statusStringIsBold;


        /// <summary>
        /// A plain flag with no change notification; derived pages set and clear it themselves.
        /// </summary>
        public bool IsDirty { get; set; }

        public virtual void RefreshControl()
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
