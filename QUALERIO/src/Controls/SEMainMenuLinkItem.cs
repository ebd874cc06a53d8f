/*
 * Main-menu entry drawn as an icon in a picture box next to a link label. A click on the label
 * (left button only), on the icon or on the control itself first raises MenuItemSelected and then
 * Clicked with ActionToDo, but only while the Enabled flag is true. A 200 ms timer polls the
 * pointer and underlines the link while it is over the control. The color and text properties
 * forward to linkLabel1, and Enabled together with LinkButtonImage decides whether the icon is
 * shown dimmed through SetImageOpacity.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using QUALERIO.Function;
using QUALERIO.Function.Task;
using QUALERIO.Properties;
using QUALERIO.NavigationAction;

namespace QUALERIO.Controls
{
    using System.ComponentModel;

    /// <summary>
    /// Link item for the MainMenu
    /// </summary>
    public class SEMainMenuLinkItem : SEMainMenuItem
    {
        private PictureBox pictureBox1;
        private LinkLabel linkLabel1;
        private Timer timer1;
        private IContainer components = null;

        #region constructor/destructor

        /// <summary>
        /// Creates a new <c>MainMenuLinkItem</c>.
        /// </summary>
        public SEMainMenuLinkItem()
        {
            InitializeComponent();

            // The timer starts before its Tick handler is attached; the handler is in place by the
            // first tick.
            timer1.Enabled = true;
            timer1.Start();
            timer1.Tick += timer1_Tick;
            Click += SEMainMenuLinkItem_Click;
            pictureBox1.Click += pictureBox1_Click;

            // In the designer the constructor stops here, before the bitmap resource is loaded and
            // the icon is resized.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;

            pictureBox1.BackgroundImage = AdditionalResources.GetBitmap(ImageResourceNames.Error_32);

            // When the resource layout gives the icon another size, it is forced to 32 x 32, the
            // label moves right by 16 and down by 8, and the control grows by 16 in each
            // direction.
            if (pictureBox1.Size != (new Size(32, 32)))
            {
                pictureBox1.Size = new Size(32, 32);

                linkLabel1.Location = new Point(linkLabel1.Location.X + 16, linkLabel1.Location.Y + 8);
                Size = new Size(Size.Width + 16, Size.Height + 16);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Backing flag for the Enabled property below; items start enabled.
        /// </summary>
        private bool _enabled = true;

        /// <summary>
        /// Hides Control.Enabled, so the child controls stay live and the click handlers check this
        /// flag instead. The icon is shown at 40% opacity when disabled, but only for an image set
        /// through LinkButtonImage. The copy it replaces is disposed; the set image itself is kept.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                pictureBox1.Enabled = value;
                linkLabel1.Cursor = value ? Cursors.Hand : Cursors.Default;
                pictureBox1.Cursor = value ? Cursors.Hand : Cursors.Default;
                if (_linkButtonImage != null)
                {
                    Image oldImage = pictureBox1.BackgroundImage;
                    // An opacity of 1 still produces a full-strength copy, so the icon shown is
                    // never the stored image itself.
                    pictureBox1.BackgroundImage = SetImageOpacity(_linkButtonImage, value ? 1 : 0.4f);
                    if (oldImage != null && oldImage != _linkButtonImage) oldImage.Dispose();
                }
            }
        }

        /// <summary>
        /// Each color property stores its value and copies it to linkLabel1.
        /// </summary>
        private Color _activeLinkColor;

        /// <summary>
        /// Liefert oder setzt die Farbe des verlinkten Textes, wenn er gerade geklickt wird.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof (SystemColors), "Control")]
        [Description("Textfarbe wenn der Link geklickt wird")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ActiveLinkColor
        {
            get { return _activeLinkColor; }
            set
            {
                _activeLinkColor = value;
                linkLabel1.ActiveLinkColor = _activeLinkColor;
                Invalidate();
            }
        }

        private Color _disabledLinkColor;

        /// <summary>
        /// Liefert oder setzt die Textfarbe des verlinkten Textes, wenn er deaktiv ist.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof (SystemColors), "Window")]
        [Description("Textfarbe wenn der Link deaktiv ist")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color DisabledLinkColor
        {
            get { return _disabledLinkColor; }
            set
            {
                _disabledLinkColor = value;
                linkLabel1.DisabledLinkColor = _disabledLinkColor;
                Invalidate();
            }
        }

        private Color _linkColor;

        /// <summary>
        /// Liefert oder setzt die Textfarbe des verlinkten Textes.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof (SystemColors), "Window")]
        [Description("Die Textfarbe")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color LinkColor
        {
            get { return _linkColor; }
            set
            {
                _linkColor = value;
                linkLabel1.LinkColor = _linkColor;
                Invalidate();
            }
        }

        private Color _visitedLinkColor;

        /// <summary>
        /// Liefert oder setzt die Textfarbe des verlinkten Textes, wenn der Link schon besucht wurde.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof (SystemColors), "Window")]
        [Description("Die Textfarbe wenn der Link bereits besucht war")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color VisitedLinkColor
        {
            get { return _visitedLinkColor; }
            set
            {
                _visitedLinkColor = value;
                linkLabel1.VisitedLinkColor = _visitedLinkColor;
                Invalidate();
            }
        }

        private Image _linkButtonImage;

        /// <summary>
        /// Liefert oder setzt das kleine Button-Image.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(null)]
        [Description("Das Bild, welches neben dem Link button erscheinen soll")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Image LinkButtonImage
        {
            get { return _linkButtonImage; }
            set
            {
                // While enabled, or when the value is null, the image is shown as is; otherwise a
                // dimmed copy is shown.
                _linkButtonImage = value;
                // A disabled item shows the new image dimmed as well.
                pictureBox1.BackgroundImage = _enabled || _linkButtonImage == null ? _linkButtonImage : SetImageOpacity(_linkButtonImage, 0.4f);
                Invalidate();
            }
        }

        private int _spaceBetweenIconAndText;

        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Abstand zwischen Icon und Text")]
        public int SpaceBetweenIconAndText
        {
            get { return _spaceBetweenIconAndText; }
            set
            {
                _spaceBetweenIconAndText = value;
                // The label's X is the icon's left edge plus its width plus the gap: an icon at X
                // 4, 32 wide, with a gap of 6 puts the label at 42; Y is left unchanged. Later
                // icon moves do not move the label.
                linkLabel1.Location = new Point(pictureBox1.Location.X + pictureBox1.Size.Width + _spaceBetweenIconAndText, linkLabel1.Location.Y); 
            }
        }

        #endregion

        #region Methods

        /// <summary>
        ///  Makes a mage transparent
        /// </summary>
        /// <param name="image">The image affected by the opacity change</param>
        /// <param name="opacity">A decimal opaccity value</param>
        public Image SetImageOpacity(Image image, float opacity)
        {
            try
            {
                // A new bitmap of the same size, owned by the caller; the source image is only
                // read.
                var bmp = new Bitmap(image.Width, image.Height);

                using (Graphics g = Graphics.FromImage(bmp))
                {
                    var colormatrix = new ColorMatrix();

                    // Matrix33 scales alpha while the rest of the identity matrix leaves colors
                    // alone, so at 0.4 a pixel with alpha 255 ends up at 102.
                    colormatrix.Matrix33 = opacity;

                    using (var imgAttribute = new ImageAttributes())
                    {
                        imgAttribute.SetColorMatrix(colormatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

                        g.DrawImage(image, new Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, image.Width, image.Height,
                                    GraphicsUnit.Pixel, imgAttribute);
                    }
                }


                return bmp;
            }
            catch (Exception ex)
            {
                // On any failure the message is shown to the user and null is returned, which
                // callers assign to the picture box as no image.
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Liefert den Text des <c>LinkButton</c>s.
        /// </summary>
        [Localizable(true)]
        [Category("Appearance")]
        [DefaultValue(null)]
        [Description("Der Button Text")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string LinkButtonText
        {
            // Reads and writes the label's text directly; there is no separate field.
            get { return linkLabel1.Text; }
            set
            {
                linkLabel1.Text = value;
                Invalidate();
            }
        }

        #region event handling methods

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Right or middle clicks and clicks while disabled are ignored.
            if (e.Button == MouseButtons.Left && Enabled)
            {
                OnButtonSelected();
                OnClicked(ActionToDo);
            }
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // Same gating as the link, without a mouse-button check.
            if (Enabled)
            {
                OnButtonSelected();
                OnClicked(ActionToDo);
            }
        }

        private void SEMainMenuLinkItem_Click(object sender, EventArgs e)
        {
            if (Enabled)
            {
                OnButtonSelected();
                OnClicked(ActionToDo);
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // MousePosition is in screen coordinates, so it is converted before the bounds test;
            // the underline follows the pointer up to one 200 ms tick late and replaces the
            // designer's hover setting.
            Point p = PointToClient(MousePosition);
            linkLabel1.LinkBehavior = ClientRectangle.Contains(p) && Enabled ? LinkBehavior.AlwaysUnderline : LinkBehavior.NeverUnderline;
        }

        #endregion

        #endregion

        /// <summary>
        /// timer1 belongs to the components container, so disposing it here also stops the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Positions and sizes come from resources, all four link colors share one gray, and the
        /// timer interval is set to 200 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SEMainMenuLinkItem));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            // 
            // linkLabel1
            // 
            this.linkLabel1.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkLabel1.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.linkLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabel1.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.UseCompatibleTextRendering = true;
            this.linkLabel1.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // SEMainMenuLinkItem
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.pictureBox1);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "SEMainMenuLinkItem";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
