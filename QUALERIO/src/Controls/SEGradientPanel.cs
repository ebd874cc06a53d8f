using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace QUALERIO.Controls
{
    /// <summary>
    /// Panel-Item mit Verlauf
    /// </summary>
    public class SEGradientPanel : Panel
    {
        /// <summary>
        /// Without ResizeRedraw the gradient would not be repainted for the new size when the panel
        /// is resized.
        /// </summary>
        public SEGradientPanel()
        {
            ResizeRedraw = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (gradientBrush != null)
                {
                    gradientBrush.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Der Anfang der Farbe
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(0)]
        [Description("Die Farbe mit der der Farbverlauf links beginnt")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ColorFromLeft
        {
            get { return _colorFromLeft; }
            set { _colorFromLeft = value; Invalidate(); }
        }

        /// <summary>
        /// Die Farbe mit der der Farbverlauf rechts aufhört
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(0)]
        [Description(" Die Farbe mit der der Farbverlauf rechts aufhört")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ColorFromRight
        {
            get { return _colorFromRight; }
            set { _colorFromRight = value; Invalidate(); }
        }

        #region private

        private Color _colorFromLeft;
        private Color _colorFromRight;

        private LinearGradientMode GradientFillStyle = LinearGradientMode.ForwardDiagonal;

        /// <summary>Brush für die Zeichenoperationen</summary>
        private Brush gradientBrush;
        
        #endregion



        /// <summary>
        /// A LinearGradientBrush cannot be built from a zero-width or zero-height rectangle, so
        /// painting is skipped in that case.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (this.ClientRectangle.Width == 0 || this.ClientRectangle.Height == 0)
            {
                return;
            }

                // A new brush is created for every paint and disposed straight away. The
                // gradientBrush field is therefore null outside painting, which is what Dispose
                // and GradientChanged check for.
                gradientBrush = new LinearGradientBrush(ClientRectangle, ColorFromLeft, ColorFromRight, GradientFillStyle);

                e.Graphics.FillRectangle(gradientBrush, ClientRectangle);
                gradientBrush.Dispose();
                gradientBrush = null;
        }

        /// <summary>
        /// Repaints the whole panel on scroll so the gradient is not drawn in shifted strips. The
        /// base handling still raises the Scroll event.
        /// </summary>
        protected override void OnScroll(ScrollEventArgs se)
        {
        	Invalidate();
        	base.OnScroll(se);
        }

        private void GradientChanged(object sender, EventArgs e)
        {
            if(gradientBrush != null)
            {
                gradientBrush.Dispose();
            }
            gradientBrush = null;
            Invalidate();
        }
    }
}
