/*
 * Panel that paints a menu bar bitmap in its top-left corner and fills the strip to the right of
 * it with the system window color, so the bar stretches across any control width. The constructor
 * runs the designer setup first and then turns on buffered user painting. In design mode only the
 * base background is drawn.
 */
namespace QUALERIO.Controls
{
    using System.Drawing;
    using System.Windows.Forms;

	public class SEUpdateProgrammInfoMenu : System.Windows.Forms.Panel
	{
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        public SEUpdateProgrammInfoMenu()
        {
            this.InitializeComponent();

            // Double buffering, with all painting done in WM_PAINT, keeps the bitmap from
            // flickering. ResizeRedraw repaints the whole control on every resize, so the filled
            // strip follows the new Width.
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            if (this.DesignMode) return;

            // The bitmap returned here is disposed at the end of this block, together with the
            // brush.
            using (Bitmap image = QUALERIO.Function.AdditionalResources.GetBitmap(Properties.ImageResourceNames.MenuBar))
            using (System.Drawing.SolidBrush br = new System.Drawing.SolidBrush(System.Drawing.SystemColors.Window))
            {
                e.Graphics.DrawImage(image, 0, 0, image.Width, image.Height);
                // The fill starts where the image ends and uses the image's height, not the
                // control's. For example, a control 394 pixels wide with a 120-pixel bitmap fills
                // 274 pixels.
                e.Graphics.FillRectangle(br, image.Width, 0, (this.Width - image.Width), image.Height);
            }

        }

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
			this.SuspendLayout();
			// 
			// SEUpdateProgrammInfoMenu
			// 
            this.BackColor = System.Drawing.Color.Transparent;
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "SEUpdateProgrammInfoMenu";
			this.Size = new System.Drawing.Size(394, 27);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
