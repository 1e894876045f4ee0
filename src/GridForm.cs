/*
 * Base page with a grid and a hidden Save button. When no operator is logged in, its load handler
 * closes the form; otherwise it calls LoadRows, which subclasses override to fill the grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Common;

namespace DrariRa
{
    /// <summary>
    /// The page that the stations and the Administrator screens share: a grid whose rows are read
    /// when the form loads.
    /// </summary>
    public class GridForm : PageForm
    {
        protected OperatorLogin operatorLogin;

        protected DataGridView Grid;
        protected Button SaveButton;

        public GridForm(OperatorLogin operatorLogin, string title)
        {
            this.operatorLogin = operatorLogin;
            InitializeComponent(title);
        }

        /// <summary>
        /// Empty here, so a GridForm used directly shows no rows.
        /// </summary>
        protected virtual void LoadRows()
        {
        }

        private void InitializeComponent(string title)
        {
            Grid = new DataGridView();
            SaveButton = new Button();
            ((ISupportInitialize)Grid).BeginInit();
            SuspendLayout();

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

            Controls.Add(SaveButton);
            Controls.Add(Grid);
            InitializePage(title);
            Load += GridForm_Load;
            ((ISupportInitialize)Grid).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #region Events

        private void GridForm_Load(object sender, EventArgs e)
        {
            if (operatorLogin == null) Close();
            else LoadRows();
        }

        #endregion
    }
}
