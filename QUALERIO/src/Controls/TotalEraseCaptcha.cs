/*
 * Shows a random six-character code and enables Continue only once the text box holds exactly that
 * code. The constructor runs InitializeComponent first, then hooks TextChanged, builds the code,
 * shows it and sets Continue's starting state. Every text change rechecks the match. Pressing
 * Enter on a match sets DialogResult to OK, as Continue does, and Abort sets it to Abort.
 */
namespace QUALERIO.Controls {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    public class TotalEraseCaptcha : Form {
        private IContainer components = null;
        private Label lblCaptcha, lblCaptchaText, lblInfo;
        private PictureBox pictureBox1;
        private Panel panel1;
        private TextBox txtCaptcha;
        private Button cmdAbort;
        private Button cmdContinue;
        /// <summary>
        /// Assigned only in the constructor; SetEnableCaptchaButton compares the typed text against
        /// it.
        /// </summary>
        private readonly string _captcha = string.Empty;

        public TotalEraseCaptcha() {
            this.InitializeComponent();
            txtCaptcha.TextChanged += this.txtCaptcha_TextChanged;
            Random rand = new Random();
            // The upper bound is exclusive, so the digits range from 1000 to 9998.
            _captcha = rand.Next(1000, 9999).ToString();
            string randLetter = RandomString(2);
            // Letters go in at index 1, then at index 3 of the lengthened string: 4821 with "QK"
            // gives 4Q821, then 4Q8K21.
            _captcha = _captcha.Insert(1, randLetter.Substring(0, 1));
            _captcha = _captcha.Insert(3, randLetter.Substring(1, 1));
            this.lblCaptchaText.Text = _captcha;
            // Sets Continue's state before any typing, so it starts disabled unless the box's
            // initial text already matches.
            this.SetEnableCaptchaButton();
            this.pictureBox1.Image =
                Function.AdditionalResources.GetBitmap(Properties.ImageResourceNames.ComputerDelete_32);
        }

        private static string RandomString(int size) {
            StringBuilder builder = new StringBuilder();
            Random random = new Random();
            for (int i = 0; i < size; i++) {
                // 65 plus less than 26, floored, gives 65 to 90, which is 'A' to 'Z'.
                char ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * random.NextDouble() + 65)));
                builder.Append(ch);
            }

            return builder.ToString().ToUpper();
        }

        private void SetEnableCaptchaButton() {
            // The comparison is ordinal and case-sensitive, so typing the letters in lower case
            // keeps Continue disabled.
            this.cmdContinue.Enabled = (!string.IsNullOrEmpty(_captcha)) && this.txtCaptcha.Text.Equals(_captcha);
        }

        /// <summary>
        /// Wired in InitializeComponent, unlike TextChanged, which the constructor hooks.
        /// </summary>
        private void txtCaptcha_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return) {
                // Enter closes the dialog with OK only once the typed code matches.
                if (this.cmdContinue.Enabled) {
                    this.DialogResult = DialogResult.OK;
                }
            }
        }

        private void txtCaptcha_TextChanged(object sender, EventArgs e) {
            this.SetEnableCaptchaButton();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Texts, sizes and positions come from the form's resources through ApplyResources. Each
        /// button carries its own DialogResult, so clicking it sets the form's result without any
        /// handler.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TotalEraseCaptcha));
            this.pictureBox1 = new PictureBox();
            this.lblInfo = new Label();
            this.lblCaptcha = new Label();
            this.lblCaptchaText = new Label();
            this.txtCaptcha = new TextBox();
            this.panel1 = new Panel();
            this.cmdAbort = new Button();
            this.cmdContinue = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            resources.ApplyResources(this.lblInfo, "lblInfo");
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.UseMnemonic = false;
            resources.ApplyResources(this.lblCaptcha, "lblCaptcha");
            this.lblCaptcha.Name = "lblCaptcha";
            resources.ApplyResources(this.lblCaptchaText, "lblCaptchaText");
            this.lblCaptchaText.Name = "lblCaptchaText";
            resources.ApplyResources(this.txtCaptcha, "txtCaptcha");
            this.txtCaptcha.Name = "txtCaptcha";
            this.txtCaptcha.KeyDown += this.txtCaptcha_KeyDown;
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.cmdAbort);
            this.panel1.Controls.Add(this.cmdContinue);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            resources.ApplyResources(this.cmdAbort, "cmdAbort");
            this.cmdAbort.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.cmdAbort.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.cmdAbort.Name = "cmdAbort";
            this.cmdAbort.UseVisualStyleBackColor = false;
            resources.ApplyResources(this.cmdContinue, "cmdContinue");
            this.cmdContinue.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.cmdContinue.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdContinue.Name = "cmdContinue";
            this.cmdContinue.UseVisualStyleBackColor = false;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.txtCaptcha);
            this.Controls.Add(this.lblCaptchaText);
            this.Controls.Add(this.lblCaptcha);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TotalEraseCaptcha";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
