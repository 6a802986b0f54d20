/*
 * Builds a fixed-size About dialog in code from the assembly attributes, read once from
 * ApplicationAssembly.Attributes. The icon fills a left column, and four one-line labels and a
 * read-only description box sit to its right. A single OK button closes the dialog.
 */
using System.Drawing;
using System.Windows.Forms;
using torneTec.ZalmeRa.ARConverter.Properties;

namespace torneTec.ZalmeRa.ARConverter
{
    /// <summary>
    /// The About box: shows the application icon and the assembly's title, product, version,
    /// copyright, company and description.
    /// </summary>
    public class AboutBoxDialog : Form
    {
        #region Constructor

        public AboutBoxDialog()
        {
            var attributes = ApplicationAssembly.Attributes;
            Text = string.Format("About {0}", attributes.Title);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 250);

            // Zoom scales the icon to fit the 120 by 190 box and keeps its aspect ratio.
            var logo = new PictureBox
            {
                Image = Resources.ARConverterIcon,
                SizeMode = PictureBoxSizeMode.Zoom,
                Bounds = new Rectangle(10, 10, 120, 190)
            };

            // The labels sit 26 pixels apart, at tops 10, 36, 62 and 88, so the description box
            // can start below them at 114.
            var labelProduct = CreateLabel(attributes.Product, 10);
            var labelVersion = CreateLabel(string.Format("Version {0}", attributes.Version), 36);
            var labelCopyright = CreateLabel(attributes.Copyright, 62);
            var labelCompany = CreateLabel(attributes.Company, 88);

            // A scrollable read-only box lets a long description be read without enlarging the
            // fixed dialog; TabStop false keeps focus off it.
            var textDescription = new TextBox
            {
                Text = attributes.Description,
                Multiline = true,
                ReadOnly = true,
                TabStop = false,
                ScrollBars = ScrollBars.Vertical,
                Bounds = new Rectangle(140, 114, 270, 86)
            };

            var okButton = new Button
            {
                Text = "OK",
                DialogResult = DialogResult.OK,
                Bounds = new Rectangle(335, 212, 75, 25)
            };
            // The OK button is both accept and cancel button, so Enter and Escape close the dialog
            // with result OK, as a click does.
            AcceptButton = okButton;
            CancelButton = okButton;

            Controls.AddRange(new Control[] { logo, labelProduct, labelVersion, labelCopyright, labelCompany, textDescription, okButton });
        }

        #endregion

        #region Implementation

        private static Label CreateLabel(string text, int top)
        {
            // AutoEllipsis cuts text longer than the 270-pixel width with an ellipsis instead of
            // wrapping it under the next label.
            return new Label { Text = text, AutoEllipsis = true, Bounds = new Rectangle(140, top, 270, 20) };
        }

        #endregion
    }
}
