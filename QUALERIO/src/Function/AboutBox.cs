namespace QUALERIO.Function
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>The About box: product, installed edition, version, copyright, support address and web page.</summary>
    internal class AboutBox : Form
    {
        public AboutBox()
        {
            // Built in code. The auto-sizing panel and form grow to fit the longest line.
            Text = string.Format(Strings.AboutCaption, Constants.ProductName);
            Icon = AdditionalResources.GetIcon(Properties.ImageResourceNames.IconStandBy);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            var lines = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(12) };
            var product = new Label { AutoSize = true, Text = Constants.ProductNameForDoubleMnemonicLabels + " " + EditionName() };
            product.Font = new Font(product.Font, FontStyle.Bold);
            lines.Controls.Add(product);
            foreach (string line in new[] { string.Format(Strings.AboutVersion, Constants.AssemblyFileVersion), AdditionalResources.CopyrightString, AdditionalResources.SupportEmail, AdditionalResources.WebPageLink })
                lines.Controls.Add(new Label { AutoSize = true, Text = line, UseMnemonic = false });
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            lines.Controls.Add(ok);
            Controls.Add(lines);
            AcceptButton = ok;
            // OK is both accept and cancel button, so Enter and Esc both close with OK.
            CancelButton = ok;
        }

        /// <summary>The installed edition as the splash picks its picture: 1 Professional, 3 Workstation, else Server.</summary>
        private static string EditionName()
        {
            switch (NativeMethods.GetInstalledProductEdition())
            {
                case 1u:
                    return AdditionalResources.ProfessionalEdition;
                case 3u:
                    return AdditionalResources.WorkstationEdition;
                default:
                    return AdditionalResources.ServerEdition;
            }
        }
    }
}
