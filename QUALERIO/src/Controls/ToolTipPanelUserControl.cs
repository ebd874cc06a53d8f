/*
 * User control that shows a message on the system tooltip color, with a link that closes it.
 * Clicking the link only hides the control, so the owner can change the message with SetText and
 * show it again. The text constructor and SetText both write to the same label.
 */
namespace QUALERIO.Controls
{
	public class ToolTipPanelUserControl : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.LinkLabel lnkClose;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;

        #region Konstruktoren

        public ToolTipPanelUserControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Same as the parameterless constructor, but the label starts with the given text instead
		/// of the designer's.
		/// </summary>
		public ToolTipPanelUserControl(string text)
		{
			InitializeComponent();
			label1.Text = text;
		}

        #endregion Konstruktoren

        #region Methoden

		internal void SetText(string newText)
		{
			label1.Text = newText;
		}

		private void lnkClose_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Hiding keeps the control in its parent and keeps its text.
			this.Hide();
		}

        #endregion Methoden

        #region weitere Methoden

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			// The designer container is disposed only on an explicit Dispose, not from the
			// finalizer.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolTipPanelUserControl));
            this.lnkClose = new System.Windows.Forms.LinkLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lnkClose
            // 
            resources.ApplyResources(this.lnkClose, "lnkClose");
            this.lnkClose.Name = "lnkClose";
            this.lnkClose.TabStop = true;
            this.lnkClose.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkClose_LinkClicked);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Info;
            this.panel1.Controls.Add(this.lnkClose);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.Info;
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.SystemColors.InfoText;
            this.label1.Name = "label1";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Info;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Name = "ToolTipPanelUserControl";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

		}

        #endregion Vom Komponenten-Designer generierter Code

        #endregion weitere Methoden
	}
}
