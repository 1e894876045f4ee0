using System;
using System.Linq;
using System.Windows.Forms;
using Common;
using Microsoft.EntityFrameworkCore;

namespace DrariRa
{
    /// <summary>An Administrator screen: an editable grid of one table's rows, Save and Close.</summary>
    public class EditForm<T> : GridForm where T : class, new()
    {
        public EditForm(OperatorLogin operatorLogin, string title, params DataGridViewColumn[] columns)
            : base(operatorLogin, title)
        {
            SaveButton.Visible = true;
            SaveButton.Click += SaveButton_Click;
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
                foreach (var entity in db.Set<T>().AsNoTracking().ToList())
                {
                    var values = Grid.Columns.Cast<DataGridViewColumn>().Select(c => typeof(T).GetProperty(c.DataPropertyName).GetValue(entity));
                    Grid.Rows[Grid.Rows.Add(values.ToArray())].Tag = entity;
                }
            }
        }

        /// <summary>Writes every row, new and changed, in one transaction; false when the database refuses one.</summary>
        internal bool Save()
        {
            Grid.EndEdit();
            var entities = Grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r =>
            {
                var entity = (T)r.Tag ?? new T();
                foreach (DataGridViewCell cell in r.Cells)
                {
                    typeof(T).GetProperty(cell.OwningColumn.DataPropertyName).SetValue(entity, cell.Value);
                }
                return (T)(r.Tag = entity);
            }).ToList();
            using (var db = new DataModel())
            {
                db.UpdateRange(entities);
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
