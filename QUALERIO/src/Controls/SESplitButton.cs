namespace QUALERIO.Controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A button with an arrow part on its right: a click on the arrow opens SplitMenuStrip below the
    /// button, a click elsewhere is an ordinary Click. Without menu items there is no arrow part.
    /// </summary>
    public class SESplitButton : Button
    {
        private const int SplitWidth = 18;
        private bool _mouseDownOnSplit;

        public ContextMenuStrip SplitMenuStrip { get; set; }

        private bool HasSplit
        {
            get { return SplitMenuStrip != null && SplitMenuStrip.Items.Count > 0; }
        }

        private bool IsOnSplit(Point location)
        {
            return HasSplit && location.X >= Width - SplitWidth;
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            _mouseDownOnSplit = mevent.Button == MouseButtons.Left && IsOnSplit(mevent.Location);
            base.OnMouseDown(mevent);
        }

        protected override void OnClick(EventArgs e)
        {
            if (_mouseDownOnSplit)
            {
                _mouseDownOnSplit = false;
                SplitMenuStrip.Show(this, new Point(0, Height));
                return;
            }
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (!HasSplit) return;
            int x = Width - SplitWidth;
            using (var pen = new Pen(SystemColors.ControlDark))
                pevent.Graphics.DrawLine(pen, x, 4, x, Height - 5);
            int middle = x + SplitWidth / 2, top = Height / 2 - 2;
            Brush brush = Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText;
            pevent.Graphics.FillPolygon(brush, new[] { new Point(middle - 4, top), new Point(middle + 4, top), new Point(middle, top + 4) });
        }
    }
}
