/*
 * Generic editor for the table of T. The constructor adds the columns and shows Save, LoadRows
 * fills one grid row per entity, and Save copies every row back into an entity and writes them
 * all. Columns are bound by reflection through DataPropertyName, and a list column's Tag
 * dictionary translates between stored keys and the text shown in the combo. Each row's Tag holds
 * its entity, so loaded rows are updated and rows typed into the grid get a new T.
 */
using System;
using System.Collections.Generic;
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

        /// <summary>
        /// A column that picks the row's foreign key from the rows of TItem by their displayMember;
        /// its Tag maps each key to that text.
        /// </summary>
        protected static DataGridViewColumn ListColumn<TItem>(string property, string header, string displayMember) where TItem : class
        {
            using (var db = new DataModel())
            {
                // Key and text are both read by reflection; for example, OperatorRoleId 2 maps to
                // that role's RoleName. ToDictionary throws on a duplicate key, and ToList reads
                // the rows before the context is disposed.
                var items = db.Set<TItem>().ToList().ToDictionary(i => typeof(TItem).GetProperty(property).GetValue(i), i => typeof(TItem).GetProperty(displayMember).GetValue(i));
                var column = new DataGridViewComboBoxColumn { DataPropertyName = property, HeaderText = header, Tag = items };
                // The combo offers the display texts, so its cells hold text rather than keys.
                column.Items.AddRange(items.Values.ToArray());
                return column;
            }
        }

        protected override void LoadRows()
        {
            using (var db = new DataModel())
            {
                // AsNoTracking, because the entities outlive this context and are attached to
                // another one in Save.
                foreach (var entity in db.Set<T>().AsNoTracking().ToList())
                {
                    var values = Grid.Columns.Cast<DataGridViewColumn>().Select(c =>
                    {
                        var value = typeof(T).GetProperty(c.DataPropertyName).GetValue(entity);
                        var items = c.Tag as Dictionary<object, object>;
                        // A list column shows the text for the stored key; a key missing from the
                        // dictionary throws KeyNotFoundException.
                        return items == null ? value : items[value];
                    });
                    // Rows.Add returns the new row's index, which is used to store the entity in
                    // that row's Tag.
                    Grid.Rows[Grid.Rows.Add(values.ToArray())].Tag = entity;
                }
            }
        }

        /// <summary>Writes every row, new and changed, in one transaction; false when the database refuses one.</summary>
        internal bool Save()
        {
            // EndEdit commits the cell still being edited, so its value is included below.
            Grid.EndEdit();
            var entities = Grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r =>
            {
                // A row the user typed in has no Tag, so a new T is made for it.
                var entity = (T)r.Tag ?? new T();
                foreach (DataGridViewCell cell in r.Cells)
                {
                    var items = cell.OwningColumn.Tag as Dictionary<object, object>;
                    // Reverses the list mapping from text back to key. Text that matches no entry
                    // yields the default pair, whose key is null.
                    var value = items == null ? cell.Value : items.FirstOrDefault(i => Equals(i.Value, cell.Value)).Key;
                    typeof(T).GetProperty(cell.OwningColumn.DataPropertyName).SetValue(entity, value);
                }
                // Storing the entity in Tag makes a later Save update this row instead of creating
                // it again.
                return (T)(r.Tag = entity);
            }).ToList();
            using (var db = new DataModel())
            {
                // UpdateRange tracks entities with a set key as modified and those with an unset
                // generated key as added, so loaded rows become updates and new rows become
                // inserts.
                db.UpdateRange(entities);
                try
                {
                    db.SaveChanges();
                    return true;
                }
                catch (DbUpdateException)
                {
                    // Any DbUpdateException is reported as false, and the caller shows the
                    // message.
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
