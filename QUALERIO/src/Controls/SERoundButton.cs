/*
 * Custom-painted circular control. OnPaint fills an ellipse the size of the control with
 * backgroundColor, draws a black 4-pixel outline inset by 2 pixels, and writes Text in 10-point
 * Tahoma.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QUALERIO.Controls
{
    public class SERoundButton: SEUserControl
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (Pen p = new Pen(Color.Black, 4))
            using (Font f = new Font("Tahoma", 10))
            using (SolidBrush fillBrush = new SolidBrush(backgroundColor))
            using (SolidBrush textBrush = new SolidBrush(Color.Black))
            {
                g.FillEllipse(fillBrush, 0, 0, this.Width, this.Height);
                g.DrawEllipse(p, 2, 2, this.Width - 4, this.Height - 4);
                // The text starts 4 pixels from the left, 10 pixels above the vertical middle. For
                // example, a control 40 pixels high draws it at y = 10.
                g.DrawString(this.Text, f, textBrush, 4, this.Height/2 - 10 );
            }
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Font = new System.Drawing.Font("Tahoma", 8.25f);
            this.Name = "SERoundButton";
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Read on every paint. A new value shows when the control next repaints.
        /// </summary>
        public Color backgroundColor = Color.Silver;
    }
}
