using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common;
using Microsoft.EntityFrameworkCore;

namespace DrariRa
{
    /// <summary>An Administrator screen: an editable grid of one table's rows, Save and Close.</summary>
    public class EditForm<T> : GridForm where T : class
    {
        private BindingList<T> rows;
        private Button SaveButton;

        public EditForm(OperatorLogin operatorLogin, string title, params DataGridViewColumn[] columns)
            : base(operatorLogin, title)
        {
            SaveButton = new Button();
            SaveButton.BackColor = Color.FromArgb(192, 255, 192);
            SaveButton.Font = new Font("Franklin Gothic Medium", 20F, FontStyle.Bold, GraphicsUnit.Point, 0);
            SaveButton.Location = new Point(712, 670);
            SaveButton.Name = "SaveButton";
            SaveButton.Size = new Size(300, 86);
            SaveButton.Text = "Save";
            SaveButton.UseVisualStyleBackColor = false;
            SaveButton.Click += SaveButton_Click;
            Controls.Add(SaveButton);
            Grid.AutoGenerateColumns = false;
            Grid.Columns.AddRange(columns);
        }

        protected static DataGridViewColumn TextColumn(string property)
        {
            return new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = property };
        }

        /// <summary>A column that picks the row's foreign key from the rows of TItem, shown by displayMember.</summary>
        protected static DataGridViewColumn ListColumn<TItem>(string property, string header, string displayMember) where TItem : class
        {
            using (var db = new DataModel())
            {
                return new DataGridViewComboBoxColumn
                {
                    DataPropertyName = property,
                    HeaderText = header,
                    DataSource = db.Set<TItem>().ToList(),
                    DisplayMember = displayMember,
                    ValueMember = property
                };
            }
        }

        protected override void LoadRows()
        {
            using (var db = new DataModel())
            {
                Grid.DataSource = rows = new BindingList<T>(db.Set<T>().AsNoTracking().ToList());
            }
        }

        /// <summary>Writes every row, new and changed, in one transaction; false when the database refuses one.</summary>
        internal bool Save()
        {
            Grid.EndEdit();
            using (var db = new DataModel())
            {
                db.UpdateRange(rows);
                try
                {
                    db.SaveChanges();
                    return true;
                }
                catch (DbUpdateException)
                {
                    return false;
                }
            }
        }

        #region Events

        private void SaveButton_Click(object sender, EventArgs e)
        {
            if (!Save()) MessageBox.Show("A row is missing a required field, so nothing was saved.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion
    }
}
