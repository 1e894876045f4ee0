/*
 * Builds the frame shared by the console's pages: a borderless 1024 by 768 form, centred on
 * screen, with a logo picture, a large title label and a Close button. A subclass adds its own
 * controls first and then calls InitializePage with its title. LogoText is kept as a field so
 * subclasses can read or change the title after setup.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DrariRa
{
    /// <summary>
    /// The page that the added screens share: a borderless form with logo, title and Close.
    /// </summary>
    public class PageForm : Form
    {
        /// <summary>
        /// Assigned only in InitializePage, so it stays null until a subclass calls that method.
        /// </summary>
        protected Label LogoText;

        /// <summary>
        /// Called by the page's InitializeComponent after it has added its own controls.
        /// </summary>
        protected void InitializePage(string title)
        {
            PictureBox ConsoleLogo = new PictureBox();
            Button CloseButton = new Button();
            LogoText = new Label();

            ConsoleLogo.Image = Properties.Resources.PageLogo;
            ConsoleLogo.Location = new Point(12, 12);
            ConsoleLogo.Name = "ConsoleLogo";
            ConsoleLogo.Size = new Size(125, 125);
            ConsoleLogo.TabStop = false;

            LogoText.AutoSize = true;
            LogoText.Font = new Font("Franklin Gothic Medium", 60F, FontStyle.Regular, GraphicsUnit.Point, 0);
            LogoText.Location = new Point(143, 12);
            LogoText.Name = "LogoText";
            LogoText.Text = title;

            CloseButton.BackColor = Color.FromArgb(255, 224, 192);
            CloseButton.Font = new Font("Franklin Gothic Medium", 20F, FontStyle.Bold, GraphicsUnit.Point, 0);
            // The button is 100 wide at x 912, so its right edge is at 1012. That leaves the same
            // 12-pixel margin inside the 1024-wide client area as the logo keeps on the left.
            CloseButton.Location = new Point(912, 12);
            CloseButton.Name = "CloseButton";
            CloseButton.Size = new Size(100, 50);
            CloseButton.Text = "Close";
            CloseButton.UseVisualStyleBackColor = false;
            CloseButton.Click += CloseButton_Click;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1024, 768);
            Controls.Add(LogoText);
            Controls.Add(CloseButton);
            Controls.Add(ConsoleLogo);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
