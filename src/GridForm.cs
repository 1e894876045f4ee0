using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Common;

namespace DrariRa
{
    /// <summary>
    /// The shape that the stations and the Administrator screens share: logo, title, Close and a
    /// grid whose rows are read when the form loads.
    /// </summary>
    public class GridForm : Form
    {
        protected OperatorLogin operatorLogin;

        private PictureBox ConsoleLogo;
        private Label LogoText;
        private Button CloseButton;
        protected DataGridView Grid;
        protected Button SaveButton;

        public GridForm(OperatorLogin operatorLogin, string title)
        {
            this.operatorLogin = operatorLogin;
            InitializeComponent();
            LogoText.Text = title;
        }

        protected virtual void LoadRows()
        {
        }

        private void InitializeComponent()
        {
            ConsoleLogo = new PictureBox();
            LogoText = new Label();
            CloseButton = new Button();
            Grid = new DataGridView();
            SaveButton = new Button();
            ((ISupportInitialize)ConsoleLogo).BeginInit();
            ((ISupportInitialize)Grid).BeginInit();
            SuspendLayout();

            ConsoleLogo.Image = Properties.Resources.PageLogo;
            ConsoleLogo.Location = new Point(12, 12);
            ConsoleLogo.Name = "ConsoleLogo";
            ConsoleLogo.Size = new Size(125, 125);
            ConsoleLogo.TabStop = false;

            LogoText.AutoSize = true;
            LogoText.Font = new Font("Franklin Gothic Medium", 60F, FontStyle.Regular, GraphicsUnit.Point, 0);
            LogoText.Location = new Point(143, 12);
            LogoText.Name = "LogoText";

            CloseButton.BackColor = Color.FromArgb(255, 224, 192);
            CloseButton.Font = new Font("Franklin Gothic Medium", 20F, FontStyle.Bold, GraphicsUnit.Point, 0);
            CloseButton.Location = new Point(912, 12);
            CloseButton.Name = "CloseButton";
            CloseButton.Size = new Size(100, 50);
            CloseButton.Text = "Close";
            CloseButton.UseVisualStyleBackColor = false;
            CloseButton.Click += CloseButton_Click;

            Grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            Grid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            Grid.Font = new Font("Franklin Gothic Medium", 20.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Grid.Location = new Point(12, 144);
            Grid.Name = "Grid";
            Grid.RowHeadersVisible = false;
            Grid.Size = new Size(1000, 520);

            // Only the Administrator screens show it.
            SaveButton.BackColor = Color.FromArgb(192, 255, 192);
            SaveButton.Font = new Font("Franklin Gothic Medium", 20F, FontStyle.Bold, GraphicsUnit.Point, 0);
            SaveButton.Location = new Point(712, 670);
            SaveButton.Name = "SaveButton";
            SaveButton.Size = new Size(300, 86);
            SaveButton.Text = "Save";
            SaveButton.UseVisualStyleBackColor = false;
            SaveButton.Visible = false;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1024, 768);
            Controls.Add(SaveButton);
            Controls.Add(Grid);
            Controls.Add(CloseButton);
            Controls.Add(LogoText);
            Controls.Add(ConsoleLogo);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            Load += GridForm_Load;
            ((ISupportInitialize)ConsoleLogo).EndInit();
            ((ISupportInitialize)Grid).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #region Events

        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void GridForm_Load(object sender, EventArgs e)
        {
            if (operatorLogin == null) Close();
            else LoadRows();
        }

        #endregion
    }
}
