namespace QUALERIO.Controls
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>The title of a page in bold, with its description below.</summary>
    public class SEHeaderAndDescription : SEUserControl
    {
        private readonly Label _lblName;
        private readonly Label _lblDescription;

        public SEHeaderAndDescription()
        {
            // Without UseMnemonic, an "&" in a name would be hidden as an access-key marker.
            _lblName = new Label
            {
                Dock = DockStyle.Top,
                Height = 22,
                Font = new Font(Font.FontFamily, 11f, FontStyle.Bold),
                AutoEllipsis = true,
                UseMnemonic = false
            };
            _lblDescription = new Label { Dock = DockStyle.Fill, AutoEllipsis = true, UseMnemonic = false };
            // Docking runs from the last added control: the name claims the top 22 pixels, and the
            // description fills the rest.
            Controls.Add(_lblDescription);
            Controls.Add(_lblName);
            BackColor = SystemColors.Window;
            Size = new Size(680, 60);
        }

        public string NameText
        {
            get { return _lblName.Text; }
            set { _lblName.Text = value; }
        }

        public string DescriptionText
        {
            get { return _lblDescription.Text; }
            set { _lblDescription.Text = value; }
        }
    }
}
