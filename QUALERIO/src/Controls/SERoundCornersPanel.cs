using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QUALERIO.Controls
{
    /// <summary>
    /// A panel with round corners
    /// </summary>
    [ToolboxBitmap(typeof(Panel))]
    public class SERoundCornersPanel : Panel
    {
        private int _radius;
        private bool _rectangleCornersOnBottom;
        private string _headerText;

        private Color _backColor = SystemColors.Window;
        private Color _backColorDisabled = SystemColors.Window;
        
        private Color _borderColor = SystemColors.WindowFrame;
        private Color _borderColorDisabled = SystemColors.WindowFrame;

        private BorderStyle _borderStyle = BorderStyle.None;
        private int _borderWidth = 1;

        /// <summary>
        /// Initializes a new instance of the <see cref="SERoundCornersPanel"/> class.
        /// </summary>
        public SERoundCornersPanel()
        {
            // Double buffering with all painting in the paint message avoids flicker. ResizeRedraw
            // repaints the whole rounded outline on every resize instead of only the newly exposed
            // strip.
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);
            // Must be set before the transparent base color below: WinForms throws when
            // Color.Transparent is assigned to a control without this style.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SuspendLayout();

            // The control itself stays transparent, so the parent shows through outside the
            // rounded path. The BackColor property below only fills inside the path.
            base.BackColor = Color.Transparent;

            BorderStyle = BorderStyle.None;

            ResumeLayout(false);
        }

        /// <summary>
        /// Gets or sets the color of the background.
        /// </summary>
        /// <value>The color of the back.</value>
        [Description("The Background Color of the Panel.")]
        [DefaultValue(typeof(Color), "Window")]
        [Category("Appearance")]
        public new Color BackColor
        {
            // Hides Control.BackColor. This value is painted into the path, never used as the
            // control's own background.
            get { return _backColor; }
            set
            {
                _backColor = value;

                // Only the designer repaints at once. At run time the new value appears with the
                // next paint of the panel.
                if (DesignMode)
                    Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the color of the background when the panel is disabled.
        /// </summary>
        /// <value>The color of the back when the panel is disabled.</value>
        [Description("The Background Color of the Panel if it disabled.")]
        [DefaultValue(typeof(Color), "Window")]
        [Category("Appearance")]
        public Color BackColorDisabled
        {
            get { return _backColorDisabled; }
            set
            {
                _backColorDisabled = value;

                if (DesignMode)
                    Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the style of the border.
        /// </summary>
        /// <value>The style of the border.</value>
        [Description("Der Borderstyle mit der Border gezeichnet wird")]
        [DefaultValue(typeof(BorderStyle), "None")]
        [Category("Appearance")]
        public BorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;

                if (DesignMode)
                {
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the border.
        /// </summary>
        /// <value>The color of the border.</value>
        [Description("Die Farbe des Panel Borders")]
        [DefaultValue(typeof(Color), "WindowFrame")]
        [Category("Appearance")]
        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;

                if (DesignMode)
                    Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the color of the border when the panel is disabled.
        /// </summary>
        /// <value>The color of the border when the panel is disabled.</value>
        [Description("Die Farbe des Panel Borders wenn es disabled ist.")]
        [DefaultValue(typeof(Color), "WindowFrame")]
        [Category("Appearance")]
        public Color BorderColorDisabled
        {
            get { return _borderColorDisabled; }
            set
            {
                _borderColorDisabled = value;

                if (DesignMode)
                    Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the width of the border.
        /// </summary>
        /// <value>The width of the border.</value>
        [Description("Die Breite des Panel Borders")]
        [DefaultValue(typeof(int), "1")]
        [Category("Appearance")]
        public int BorderWidth
        {
            get { return _borderWidth; }
            set
            {
                _borderWidth = value;

                if (DesignMode)
                    Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the radius used for the round corners.
        /// </summary>
        /// <value>The radius of the round corners.</value>
        [Description("Der Radius der gerundeten Ecken")]
        [DefaultValue(typeof(int), "0")]
        [Category("Appearance")]
        public int Radius
        {
            get { return _radius; }
            set
            {
                _radius = value;

                if (DesignMode)
                    Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether rectangular corners are used on the bottom of the panel.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if rectangular corners are used on the bottom of the panel; otherwise, <c>false</c>.
        /// </value>
        [Description("Rechteckige Ecken an der unteren Seite des Panels")]
        [DefaultValue(typeof(bool), "false")]
        [Category("Appearance")]
        public bool RectangleCornersOnBottom
        {
            get { return _rectangleCornersOnBottom; }
            set
            {
                _rectangleCornersOnBottom = value;

                if (DesignMode)
                    Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the header text.
        /// </summary>
        /// <value>The header text.</value>
        [Description("HeaderText")]
        [DefaultValue(typeof(string), "")]
        [Category("Appearance")]
        public string HeaderText
        {
            get { return _headerText; }
            set
            {
                _headerText = value;

                if (DesignMode)
                    Invalidate();
            }
        }

        /// <summary>
        /// Builds a new GraphicsPath on every call. The caller owns it and must dispose it.
        /// </summary>
        private GraphicsPath Path
        {
            get
            {
                var path = new GraphicsPath();

                if (BorderStyle == BorderStyle.Fixed3D)
                {
                    path.AddRectangle(ClientRectangle);
                }
                else
                {
                    var borderWidths = 0;
                    var r = ClientRectangle;

                    switch (_borderStyle)
                    {
                        case BorderStyle.FixedSingle:
                            // Insets the outline by half the pen width because DrawPath centers
                            // the pen on the path. BorderWidth 5 gives 5/2 = 2 (integer division);
                            // width 1 keeps an inset of 0.
                            if (_borderWidth > 1)
                                borderWidths = DoubleToInt(BorderWidth/2);
                            break;
                        case BorderStyle.Fixed3D:
                            break;
                        case BorderStyle.None:
                            break;
                    }

                    // With radius 0 the outline is a plain rectangle shrunk on every side. A
                    // 100x50 client area with inset 2 becomes (2,2) 96x46.
                    if (_radius == 0)
                    {
                        path.AddRectangle(
                            Rectangle.Inflate(r, -borderWidths, -borderWidths));
                    }
                    else
                    {
                        // w and h are the right and bottom edge coordinates, not sizes. Width 100
                        // with inset 2 gives w = 97; radius 8 gives d = 16, so the top right arc
                        // box starts at x = 81.
                        var w = r.Width - 1 - borderWidths;
                        var h = r.Height - 1 - borderWidths;
                        var d = _radius*2;

                        // Only the two top corners are rounded here; straight edges run down to the
                        // square bottom corners.
                        if (RectangleCornersOnBottom)
                        {
                            path.AddArc(w - d, borderWidths, d, d, 270, 90);
                            path.AddLine(w, h, borderWidths, h);
                            path.AddArc(borderWidths, borderWidths, d, d, 180, 90);
                        }
                        else
                        {
                            // Arcs run clockwise from the top right corner; each AddArc joins the
                            // previous arc with a straight edge, and CloseFigure adds the last
                            // edge back to the start.
                            path.AddArc(w - d, borderWidths, d, d, 270, 90);
                            path.AddArc(w - d, h - d, d, d, 0, 90);
                            path.AddArc(borderWidths, h - d, d, d, 90, 90);
                            path.AddArc(borderWidths, borderWidths, d, d, 180, 90);
                        }

                        path.CloseFigure();
                    }
                }
                return path;
            }
        }

        /// <summary>
        /// Background and border are both drawn here on top of the transparent base background, so
        /// nothing remains for OnPaint to fill.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            GraphicsPath path = Path;
            var rect = ClientRectangle;
            // LinearGradientBrush throws for a zero width or height, so an empty rectangle is
            // widened to 1 pixel.
            if (ClientRectangle.Width == 0)
                rect.Width++;
            if (ClientRectangle.Height == 0)
                rect.Height++;

            #region Draw Background
            // Start and end colors are equal, so the brush fills with one solid color. The
            // disabled color is used while Enabled is false.
            LinearGradientBrush gb = Enabled
                                         ? new LinearGradientBrush(rect, _backColor, _backColor,
                                                                   LinearGradientMode.Vertical)
                                         : new LinearGradientBrush(rect, _backColorDisabled, _backColorDisabled,
                                                                   LinearGradientMode.Vertical);
            e.Graphics.FillPath(gb, path);
            gb.Dispose();
            #endregion


            #region Draw Border

            Pen p;

            // Only FixedSingle draws a border. Fixed3D has no case here, so it is drawn without a
            // border.
            switch (_borderStyle)
            {
                case BorderStyle.FixedSingle:
                    // The full BorderWidth pen straddles the path; the half-width inset in Path
                    // keeps the outer half inside the client area.
                    p = Enabled ? new Pen(_borderColor, _borderWidth) : new Pen(_borderColorDisabled, _borderWidth);
                    e.Graphics.DrawPath(p, path);
                    p.Dispose();
                    break;
                case BorderStyle.None:
                    break;
            }
            #endregion
            gb.Dispose();
            // Path returned a new instance for this paint, so it is disposed here.
            path.Dispose();

        }

        /// <summary>
        /// Floors through decimal, e.g. 2.7 becomes 2 and -2.5 becomes -3.
        /// </summary>
        private static int DoubleToInt(Double value)
        {
            return Decimal.ToInt32(Decimal.Floor(Decimal.Parse(value.ToString())));
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Font = new Font("Tahoma", 8.25F);
            ResumeLayout(false);
        }
    }
}
