/*
 * A Label that paints a two-pixel divider (line plus shadow line) across the space its text leaves
 * free, and can host three child controls: an image left of the text, a link right after the text
 * and a clickable image at the right end. Property setters mostly store a value and invalidate;
 * all positioning of the children and the line happens in PaintLine on each paint, so layout
 * follows the current text, font, padding and size. A click on the link or the right image is
 * forwarded as one of the two internal events, the image click first flipping the stored button
 * state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QUALERIO.Properties;

namespace QUALERIO.Controls
{
    [System.ComponentModel.ToolboxItem(true)]
    [ToolboxBitmap(typeof(SELabelWithDivider))]
    public class SELabelWithDivider : Label
    {
        /// <summary>
        /// Both picture boxes and the link become child controls only outside design time; in the
        /// designer the constructor returns before adding them.
        /// </summary>
        private PictureBox _pctBoxRight = new PictureBox();
        private PictureBox _pctBoxLeft = new PictureBox();
        private LinkLabel _lnkButton;
        private Color _LineColor = SystemColors.ControlDark;
        private Color _LineShadowColor = SystemColors.ControlLightLight;
        /// <summary>
        /// Written by the RightButtonActivated setter and flipped by a click on the right image;
        /// the click handler reports its new value.
        /// </summary>
        private RightButtonState _rightButtonState;
        private bool _showLinkButton;
        private bool _showRightImageButton;
        internal enum RightButtonState
        {
            RightButtonDeactivated,
            RightButtonActivated
        }

        public SELabelWithDivider()
        { 
            _pctBoxRight.Click += pctBoxRight_Click;
            _lnkButton = new LinkLabel
            {
                LinkBehavior = LinkBehavior.HoverUnderline,
                UseCompatibleTextRendering = true,
                Text = Strings.SelectAllLink,
                AutoSize = true
            };
            _lnkButton.LinkClicked += lnkSelectAll_LinkClicked;
            _lnkButton.LinkColor = Color.FromArgb(255, 0, 102, 204);
            _lnkButton.VisitedLinkColor = _lnkButton.LinkColor;
            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime)
                return;
            
            // The right box is sized to its bitmap once here; later image swaps in
            // RightButtonActivated keep this size.
            _pctBoxRight.Image = Function.AdditionalResources.GetBitmap(ImageResourceNames.MenuCollapseArrowOpen);
            _pctBoxRight.Width = _pctBoxRight.Image.Size.Width;
            _pctBoxRight.Height = _pctBoxRight.Image.Size.Height;
            // With no image set yet this only hides the left box and moves it off to the top,
            // leaving Padding unchanged.
            LabelImage = null;
            Controls.Add(_pctBoxLeft);
            Controls.Add(_pctBoxRight);
            Controls.Add(_lnkButton);
        }

        internal event EventHandler<RightButtonStateChangedEventArgs> RightButtonStateChanged;
        internal class RightButtonStateChangedEventArgs : EventArgs
        {
            private readonly RightButtonState _newState;

            internal RightButtonStateChangedEventArgs(RightButtonState newState)
            {
                _newState = newState;
            }

            internal RightButtonState NewButtonState
            {
                get { return _newState; }
            }
        }

        internal event EventHandler<EventArgs> LinkButtonClicked;

        internal RightButtonState RightButtonActivated
        {
            set
            {
                // Deactivated shows the close arrow, Activated the open arrow; the field is
                // updated after the image is chosen.
                _pctBoxRight.Image = value == RightButtonState.RightButtonDeactivated
                    ? Function.AdditionalResources.GetBitmap(ImageResourceNames.MenuCollapseArrowClose)
                    : Function.AdditionalResources.GetBitmap(ImageResourceNames.MenuCollapseArrowOpen);
                _rightButtonState = value;
            }
        }

        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Soll der Zuklappen button angezeigt werden?")]
        public bool ShowRightImageButton
        {
            get { return _showRightImageButton; }
            set
            {
                // Showing the button starts it in the Deactivated state (close arrow), hiding it
                // stores Activated.
                if (value)
                    RightButtonActivated = RightButtonState.RightButtonDeactivated;
                else
                    RightButtonActivated = RightButtonState.RightButtonActivated;
                _showRightImageButton = value;
                Invalidate();
            }

        }

        internal string LinkButtonText
        {
            get
            {
                return _lnkButton.Text;
            }
            set
            {
                _lnkButton.Text = value;
                Invalidate();
            }
        }

        public bool ShowLinkButton
        {
            get
            {
                return _showLinkButton;
            }
            set
            {
                 _showLinkButton = value;
                Invalidate();
            }
        }

        internal Image LabelImage
        {
            get
            {
                return _pctBoxLeft.Image;
            }

            set
            {
                if (value != null)
                {
                    _pctBoxLeft.Visible = true;
                    _pctBoxLeft.Image = value;
                    _pctBoxLeft.Left = 0;
                    _pctBoxLeft.Top = 0;
                    _pctBoxLeft.Width = _pctBoxLeft.Image.Size.Width;
                    _pctBoxLeft.Height = _pctBoxLeft.Image.Size.Height;
                    // Padding.Left grows by the image width, so the text and, in PaintLine, the
                    // link and line start after the image; setting a second image without clearing
                    // adds its width again.
                    Padding = new Padding(Padding.Left + _pctBoxLeft.Width, Padding.Top, Padding.Right, Padding.Bottom);
                }
                else
                {
                    // Undoes the shift from the non-null branch, using the box width while it
                    // still matches the image that was set; without an image there is no shift.
                    if (_pctBoxLeft.Image != null)
                        Padding = new Padding(Padding.Left - _pctBoxLeft.Width, Padding.Top, Padding.Right, Padding.Bottom);
                    _pctBoxLeft.Image = null;
                    _pctBoxLeft.Visible = false;
                    // A negative Top puts the box above the control's visible area.
                    _pctBoxLeft.Top = -100;
                }
                Invalidate();
            }
        }

        [System.ComponentModel.DefaultValue(typeof(SystemColors), "ControlDark")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("The Color of the devider. ")]
        public Color LineColor
        {
            get { return _LineColor; }
            set
            {
                _LineColor = value;
                if (DesignMode)
                    Invalidate();
            }
        }

        [System.ComponentModel.DefaultValue(typeof(SystemColors), "ControlLightLight")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("The Color of the devider shadow.")]
        public Color LineShadowColor
        {
            get { return _LineShadowColor; }
            set
            {
                _LineShadowColor = value;
                if (DesignMode)
                    Invalidate();
            }
        }

        /// <summary>
        /// The line is drawn before base painting, so the label text is painted over it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            PaintLine(e.Graphics);
            base.OnPaint(e);
        }

        protected void PaintLine(Graphics g)
        {
            // The measured text size drives both the horizontal start of the line and, for top
            // alignments, its vertical position.
            var labelSize = g.MeasureString(Text, Font);
            var xStart = Padding.Left;
           
            _lnkButton.Visible = _showLinkButton;
            // Padding.Left already includes any left image width, so the link sits directly after
            // the text.
            _lnkButton.Left = xStart + (int)labelSize.Width;
            _lnkButton.Top = 0;
            _lnkButton.Invalidate();
            // Example: Padding.Left 4, text width 80, link width 50 gives xStart = 4 + 80 + 50 + 4
            // = 138; without the link it is 4 + 80 + 4 = 88, so Padding.Left is applied once
            // before and once after the text.
            if (_showLinkButton)
                xStart += (int)labelSize.Width + _lnkButton.Width + Padding.Left;
            else
                xStart += (int)labelSize.Width + Padding.Left;
            var xEnd = Width;
            // Top alignments keep this value: text height 13 gives yCenter 6 after truncation.
            var yCenter = (int)labelSize.Height / 2;
            switch (TextAlign)
            {
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    yCenter = Height/2;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    // The cast binds before the division: Height 30, text height 13 gives 30 - 6 -
                    // 2 = 22.
                    yCenter = Height - (int) labelSize.Height/2 - 2;
                    break;
            }
            if (ShowRightImageButton)
            {
                // Example: Width 300, image width 10 puts the box at x 274 and ends the line at
                // 268, six pixels before the box; the box's Top is 5 above the line.
                xEnd -= _pctBoxRight.Image.Width + 16;
                _pctBoxRight.Left = xEnd;
                _pctBoxRight.Top = yCenter - 5;
                xEnd -= 6;
                _pctBoxRight.Invalidate();
            }
            else
            {
                // Hidden by moving it above the control rather than by Visible, so it keeps its
                // place in Controls.
                _pctBoxRight.Top = - 100;
            }
            _pctBoxLeft.Invalidate();
            // Each pen is created per paint and disposed right after its single line; the shadow
            // line runs one pixel below the main line.
            using (var myPen = new Pen(_LineColor))
                g.DrawLine(myPen, xStart, yCenter, xEnd, yCenter);
            using (var myPen = new Pen(_LineShadowColor))
                g.DrawLine(myPen, xStart, yCenter + 1, xEnd, yCenter + 1);
        }

        private void lnkSelectAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (LinkButtonClicked != null)
            {
                // Raised only when at least one handler is attached; the arguments carry no data.
                LinkButtonClicked(this, new EventArgs());
            }
        }

        private void pctBoxRight_Click(object sender, EventArgs e)
        {
            // The click only flips the stored state and repaints; the arrow image is changed only
            // through RightButtonActivated.
            if (_rightButtonState == RightButtonState.RightButtonDeactivated)
                _rightButtonState = RightButtonState.RightButtonActivated;
            else
                _rightButtonState = RightButtonState.RightButtonDeactivated;
            Invalidate();
            if (RightButtonStateChanged != null)
            {
                // Handlers receive the state as it is after the flip.
                RightButtonStateChanged(this, new RightButtonStateChangedEventArgs(_rightButtonState));
            }
        }
    }
}
