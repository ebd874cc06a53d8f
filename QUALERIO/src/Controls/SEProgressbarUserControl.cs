namespace QUALERIO.Controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>A progress bar in BarColor that can show a text, such as "45%", in its middle.</summary>
    public class SEProgressbarUserControl : SEUserControl
    {
        private int _value;
        private string _textToShow;

        public SEProgressbarUserControl()
        {
            // Avoids flicker, since every Value or TextToShow change repaints.
            DoubleBuffered = true;
            Maximum = 100;
            ShowText = true;
            BarColor = SystemColors.Highlight;
            Size = new Size(300, 20);
        }

        public int Minimum { get; set; }

        public int Maximum { get; set; }

        public int Step { get; set; }

        public ProgressBarStyle Style { get; set; }

        public bool ShowText { get; set; }

        public Color BarColor { get; set; }

        public int Value
        {
            get { return _value; }
            set
            {
                // Clamped against the current Minimum and Maximum. Changing them later does not
                // re-clamp a stored value.
                _value = Math.Max(Minimum, Math.Min(Maximum, value));
                Invalidate();
            }
        }

        public string TextToShow
        {
            get { return _textToShow; }
            set
            {
                _textToShow = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // DrawRectangle covers width + 1 pixels, so one less keeps the outline inside the
            // control.
            Rectangle bounds = new Rectangle(0, 0, Width - 1, Height - 1);
            int range = Maximum - Minimum;
            // Fills the area inside the border. The long cast avoids int overflow, and an empty
            // range fills nothing instead of dividing by zero. Example: Width 300 gives 298 inner
            // pixels, so 45 of 0..100 fills 298 * 45 / 100 = 134.
            int filled = range <= 0 ? 0 : (int)((long)(bounds.Width - 1) * (_value - Minimum) / range);
            using (var brush = new SolidBrush(BarColor))
                e.Graphics.FillRectangle(brush, 1, 1, filled, bounds.Height - 1);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds);
            if (ShowText && !string.IsNullOrEmpty(_textToShow))
                TextRenderer.DrawText(e.Graphics, _textToShow, Font, bounds, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
