/*
 * Modal dialog that shows a caption, one or two message texts, an icon, an optional "do not show
 * again" checkbox and up to three buttons, all configured from a QuestionParameter. Initialize
 * adjusts the form's minimum size to the text length and to whichever optional parts are hidden.
 * FormClosing cancels every close until a button click sets _closingAllowed, so only a button can
 * end the dialog. Each click first reports its DialogResult through MessageChannel.SendAnswer. The
 * checkbox's Tag carries the settings delegate, which FormClosing invokes with the checked state.
 */
namespace QUALERIO.Controls
{
    using System.Drawing;

    public class ThreeButtonMessageBox : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set to true only in the three button click handlers; while it is false, every closing
		/// attempt is cancelled.
		/// </summary>
		bool _closingAllowed;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Builds only the designer layout: no closing handler is attached and no parameter is
		/// applied.
		/// </summary>
		ThreeButtonMessageBox()
		{
			InitializeComponent();    
		}

		public ThreeButtonMessageBox(QUALERIO.Function.MessageChannel.QuestionParameter parameter)
		{
			InitializeComponent();

			// In the designer, stop after the layout so that no handler or parameter is applied.
			if (this.DesignMode)
				return;

			FormClosing += ThreeButtonMessageBox_FormClosing;

			Initialize(parameter);

			this.BringToFront();
		}

		private void ThreeButtonMessageBox_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// The delegate below still runs when this close is cancelled, so it is invoked on
			// every closing attempt, not just the final one.
			if (!_closingAllowed)
				e.Cancel = true;

			// execute the setting-delegate, if it is set and the checkbox is visible
			if (chkDoNotShowAgainSetting.Visible && (chkDoNotShowAgainSetting.Tag != null))
			{
				((QUALERIO.Function.SettingsClass.SetBoolSettingDelegate)chkDoNotShowAgainSetting.Tag).Invoke(chkDoNotShowAgainSetting.Checked);
			}
		}

		/// <summary>
		/// Order matters: hiding the second label measures its gap from lblInfo after lblInfo may
		/// have grown, and hiding the checkbox measures its gap from lblSecondInfotext even when
		/// that label is hidden. Whenever a part is removed, MaximumSize is set equal to
		/// MinimumSize, which fixes the height. MessageText must not be null because its Length is
		/// read.
		/// </summary>
		protected void Initialize(QUALERIO.Function.MessageChannel.QuestionParameter parameter)
		{
			this.Text = parameter.Caption;

			// increase the height of the MessageBox or the length
			if (parameter.MessageText.Length < 115)
			{
				// Fewer than 115 characters shrinks the minimum size by 180 wide and 50 high; more
				// than 500 grows both the form and lblInfo by 50 high; lengths from 115 to 500
				// keep the designer size.
				this.MinimumSize = new System.Drawing.Size(this.MinimumSize.Width - 180, this.MinimumSize.Height - 50);
			}
			else if (parameter.MessageText.Length > 500)
			{
				this.MinimumSize = new System.Drawing.Size(this.MinimumSize.Width, this.MinimumSize.Height + 50);
				lblInfo.Size = new System.Drawing.Size(lblInfo.Size.Width, lblInfo.Size.Height + 50);
			}

			lblInfo.Text = parameter.MessageText;
			// remove the second info-label if its not needed
			if (string.IsNullOrEmpty(parameter.SecondMessageText))
			{
				lblSecondInfotext.Visible = false;
				// The height removed is the label's height plus the gap between lblInfo's bottom
				// and the label's top. For example, a 30-pixel label at Y 100 below an lblInfo
				// ending at 80 removes 30 + 20 = 50 pixels.
				this.MinimumSize = new Size(this.MinimumSize.Width, this.MinimumSize.Height - lblSecondInfotext.Size.Height - (lblSecondInfotext.Location.Y - (lblInfo.Location.Y + lblInfo.Size.Height)));
				this.MaximumSize = this.MinimumSize;
			}
			else
			{
				lblSecondInfotext.Visible = true;
				lblSecondInfotext.Text = parameter.SecondMessageText;
			}

			// remove the setting-checkbox if it is not needed
			if (parameter.SetSettingAfterClose != null)
			{
				chkDoNotShowAgainSetting.Visible = true;
				chkDoNotShowAgainSetting.Tag = parameter.SetSettingAfterClose;
			}
			else
			{
				chkDoNotShowAgainSetting.Visible = false;
				// Same calculation as for the second label, with the gap measured from
				// lblSecondInfotext's bottom.
				this.MinimumSize = new Size(this.MinimumSize.Width, this.MinimumSize.Height - chkDoNotShowAgainSetting.Size.Height - (chkDoNotShowAgainSetting.Location.Y - (lblSecondInfotext.Location.Y + lblSecondInfotext.Size.Height)));
				this.MaximumSize = this.MinimumSize;
			}

			// Buttons with empty text or DialogResult.None are hidden; the buttons that remain
			// keep their designer positions.
			SetButton(btnRight, parameter.ButtonRightText, parameter.ButtonRightResult);
			SetButton(btnMiddle, parameter.ButtonMiddleText, parameter.ButtonMiddleResult);
			SetButton(btnLeft, parameter.ButtonLeftText, parameter.ButtonLeftResult);

			// Any other icon value leaves whatever image the designer resources gave pctInfo.
			if (parameter.MessageIcon == QUALERIO.Function.MessageChannel.EIcon.Info)
			{
				pctInfo.Image = QUALERIO.Function.AdditionalResources.GetBitmap(Properties.ImageResourceNames.Info_32);
			}
			else if (parameter.MessageIcon == QUALERIO.Function.MessageChannel.EIcon.Warning)
			{
				pctInfo.Image = QUALERIO.Function.AdditionalResources.GetBitmap(Properties.ImageResourceNames.Warning_32);
			}
			else if (parameter.MessageIcon == QUALERIO.Function.MessageChannel.EIcon.Question)
			{
				pctInfo.Image = QUALERIO.Function.AdditionalResources.GetBitmap(Properties.ImageResourceNames.Help_32);
			}
			else if (parameter.MessageIcon == QUALERIO.Function.MessageChannel.EIcon.Error)
			{
				pctInfo.Image = QUALERIO.Function.AdditionalResources.GetBitmap(Properties.ImageResourceNames.Error_32);
			}

			// Each button grows by half its width and moves left by its own half-width plus the
			// half-widths of the buttons to its right. This keeps the right edge and the gaps
			// unchanged. All offsets use the old widths, so the moves must come before the
			// resizing. For example, three 80-pixel buttons move 40, 80 and 120 pixels left and
			// each become 120 wide.
			if (parameter.UseLargeButtons == true)
            {                
                btnRight.Location = new Point(btnRight.Location.X - btnRight.Size.Width / 2, btnRight.Location.Y);
				btnMiddle.Location = new Point(btnMiddle.Location.X - btnMiddle.Size.Width / 2 - btnRight.Size.Width / 2, btnMiddle.Location.Y);
				btnLeft.Location = new Point(btnLeft.Location.X - btnLeft.Size.Width / 2 - btnMiddle.Size.Width / 2 - btnRight.Size.Width / 2, btnLeft.Location.Y);

				btnRight.Size = new Size(btnRight.Size.Width + btnRight.Size.Width / 2, btnRight.Height);
				btnMiddle.Size = new Size(btnMiddle.Size.Width + btnMiddle.Size.Width / 2, btnMiddle.Height);
                btnLeft.Size = new Size(btnLeft.Size.Width + btnLeft.Size.Width / 2, btnLeft.Height);
            }
		}

		/// <summary>
		/// A button counts as unused when it has empty text or DialogResult.None; it is then hidden
		/// and its designer text and result stay as they are.
		/// </summary>
		private static void SetButton(System.Windows.Forms.Button button, string buttonText, System.Windows.Forms.DialogResult buttonResult)
		{
			if (string.IsNullOrEmpty(buttonText) || buttonResult.Equals(System.Windows.Forms.DialogResult.None))
            {
                button.Visible = false;
            }
			else
            {
                button.Text = buttonText;
                button.DialogResult = buttonResult;
            }
		}

		private void btnLeft_Click(object sender, System.EventArgs e)
		{
			// Must be set before DialogResult is assigned, so the close that this assignment
			// triggers is not cancelled; the answer is sent before the form closes.
			_closingAllowed = true;
			QUALERIO.Function.MessageChannel.SendAnswer(btnLeft.DialogResult);
			// Mono raises FormClosing when the button sets DialogResult, before this handler
			// allows it; setting it again here ends the dialog on every platform.
			DialogResult = btnLeft.DialogResult;
		}

		private void btnMiddle_Click(object sender, System.EventArgs e)
		{
			// Same sequence as the left button: allow the close, send the answer, then end the
			// dialog.
			_closingAllowed = true;
			QUALERIO.Function.MessageChannel.SendAnswer(btnMiddle.DialogResult);
			// Mono raises FormClosing when the button sets DialogResult, before this handler
			// allows it; setting it again here ends the dialog on every platform.
			DialogResult = btnMiddle.DialogResult;
		}

		private void btnRight_Click(object sender, System.EventArgs e)
		{
			// Same sequence as the left button: allow the close, send the answer, then end the
			// dialog.
			_closingAllowed = true;
			QUALERIO.Function.MessageChannel.SendAnswer(btnRight.DialogResult);
			// Mono raises FormClosing when the button sets DialogResult, before this handler
			// allows it; setting it again here ends the dialog on every platform.
			DialogResult = btnRight.DialogResult;
		}

		protected override void Dispose(bool disposing)
		{
			// The designer container is disposed only on an explicit Dispose; the base class then
			// releases the form itself.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ThreeButtonMessageBox));
            this.lblInfo = new System.Windows.Forms.Label();
            this.pctInfo = new System.Windows.Forms.PictureBox();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.btnLeft = new System.Windows.Forms.Button();
            this.btnMiddle = new System.Windows.Forms.Button();
            this.btnRight = new System.Windows.Forms.Button();
            this.lblSecondInfotext = new System.Windows.Forms.Label();
            this.chkDoNotShowAgainSetting = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pctInfo)).BeginInit();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            resources.ApplyResources(this.lblInfo, "lblInfo");
            this.lblInfo.Name = "lblInfo";
            // 
            // pctInfo
            // 
            resources.ApplyResources(this.pctInfo, "pctInfo");
            this.pctInfo.Name = "pctInfo";
            this.pctInfo.TabStop = false;
            // 
            // buttonPanel
            // 
            this.buttonPanel.BackColor = System.Drawing.SystemColors.Control;
            this.buttonPanel.Controls.Add(this.btnLeft);
            this.buttonPanel.Controls.Add(this.btnMiddle);
            this.buttonPanel.Controls.Add(this.btnRight);
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.Name = "buttonPanel";
            // 
            // btnLeft
            // 
            resources.ApplyResources(this.btnLeft, "btnLeft");
            this.btnLeft.BackColor = System.Drawing.SystemColors.Control;
            this.btnLeft.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.UseVisualStyleBackColor = false;
            this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
            // 
            // btnMiddle
            // 
            resources.ApplyResources(this.btnMiddle, "btnMiddle");
            this.btnMiddle.BackColor = System.Drawing.SystemColors.Control;
            this.btnMiddle.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnMiddle.Name = "btnMiddle";
            this.btnMiddle.UseVisualStyleBackColor = false;
            this.btnMiddle.Click += new System.EventHandler(this.btnMiddle_Click);
            // 
            // btnRight
            // 
            resources.ApplyResources(this.btnRight, "btnRight");
            this.btnRight.BackColor = System.Drawing.SystemColors.Control;
            this.btnRight.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnRight.Name = "btnRight";
            this.btnRight.UseVisualStyleBackColor = false;
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
            // 
            // lblSecondInfotext
            // 
            resources.ApplyResources(this.lblSecondInfotext, "lblSecondInfotext");
            this.lblSecondInfotext.Name = "lblSecondInfotext";
            // 
            // chkDoNotShowAgainSetting
            // 
            resources.ApplyResources(this.chkDoNotShowAgainSetting, "chkDoNotShowAgainSetting");
            this.chkDoNotShowAgainSetting.Name = "chkDoNotShowAgainSetting";
            this.chkDoNotShowAgainSetting.UseVisualStyleBackColor = true;
            // 
            // $this
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.chkDoNotShowAgainSetting);
            this.Controls.Add(this.lblSecondInfotext);
            this.Controls.Add(this.buttonPanel);
            this.Controls.Add(this.pctInfo);
            this.Controls.Add(this.lblInfo);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ThreeButtonMessageBox";
            ((System.ComponentModel.ISupportInitialize)(this.pctInfo)).EndInit();
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.PictureBox pctInfo;
		private System.Windows.Forms.Panel buttonPanel;
		private System.Windows.Forms.Button btnLeft;
		private System.Windows.Forms.Button btnMiddle;
		private System.Windows.Forms.Button btnRight;
		private System.Windows.Forms.Label lblSecondInfotext;
		/// <summary>
		/// When visible, its Tag holds the SetBoolSettingDelegate that FormClosing casts and
		/// invokes.
		/// </summary>
		private System.Windows.Forms.CheckBox chkDoNotShowAgainSetting;
	}
}
