/*
 * Numeric keypad for one item type on one invoice. The load handler shows the type, its size and
 * the count saved so far, the keys build the entry, and OK writes the entry to the matching
 * InvoiceItem. Each database step opens its own DataModel, so between events the form keeps only
 * the invoice and the item type id. CountsUpdated is raised only after a successful save, just
 * before the form closes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common;
using Microsoft.EntityFrameworkCore;

namespace DrariRa
{
    /// <summary>
    /// Keys in the count of one item type and size; OK saves it on the invoice and raises
    /// CountsUpdated.
    /// </summary>
    public class CountCalculator : PageForm
    {
        public event EventHandler CountsUpdated;

        private Invoice invoice;
        private int inventoryItemTypeId;

        private Label SizeLabel;
        private Label EntryLabel;
        private FlowLayoutPanel KeyPanel;
        private Button OkButton;

        public CountCalculator(OperatorLogin operatorLogin, Invoice invoice, int inventoryItemTypeId)
        {
            this.invoice = invoice;
            this.inventoryItemTypeId = inventoryItemTypeId;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            SizeLabel = new Label();
            EntryLabel = new Label();
            KeyPanel = new FlowLayoutPanel();
            OkButton = new Button();
            SuspendLayout();

            SizeLabel.AutoSize = true;
            SizeLabel.Font = new Font("Franklin Gothic Medium", 30F, FontStyle.Regular, GraphicsUnit.Point, 0);
            SizeLabel.Location = new Point(146, 90);
            SizeLabel.Name = "SizeLabel";

            EntryLabel.BackColor = Color.White;
            EntryLabel.BorderStyle = BorderStyle.FixedSingle;
            EntryLabel.Font = new Font("Franklin Gothic Medium", 39.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            EntryLabel.Location = new Point(262, 150);
            EntryLabel.Name = "EntryLabel";
            EntryLabel.Size = new Size(500, 80);
            EntryLabel.TextAlign = ContentAlignment.MiddleRight;

            KeyPanel.Font = new Font("Franklin Gothic Medium", 30F, FontStyle.Bold, GraphicsUnit.Point, 0);
            KeyPanel.Location = new Point(262, 240);
            KeyPanel.Name = "KeyPanel";
            KeyPanel.Size = new Size(510, 520);
            foreach (string key in new[] { "7", "8", "9", "4", "5", "6", "1", "2", "3", "Clear", "0" })
            {
                Button keyButton = new Button();
                keyButton.Name = "Key" + key;
                keyButton.Size = new Size(160, 120);
                keyButton.Text = key;
                keyButton.Click += KeyButton_Click;
                KeyPanel.Controls.Add(keyButton);
            }

            OkButton.BackColor = Color.FromArgb(192, 255, 192);
            OkButton.Font = new Font("Franklin Gothic Medium", 20F, FontStyle.Bold, GraphicsUnit.Point, 0);
            OkButton.Location = new Point(812, 670);
            OkButton.Name = "OkButton";
            OkButton.Size = new Size(200, 86);
            OkButton.Text = "OK";
            OkButton.UseVisualStyleBackColor = false;
            OkButton.Click += OkButton_Click;

            Controls.Add(OkButton);
            Controls.Add(KeyPanel);
            Controls.Add(EntryLabel);
            Controls.Add(SizeLabel);
            InitializePage(null);
            Name = "CountCalculator";
            Text = "CountCalculator";
            Load += CountCalculator_Load;
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Returns null when nothing has yet been counted for this item type on the invoice, a case
        /// both the load handler and the OK handler rely on.
        /// </summary>
        private InvoiceItem FindInvoiceItem(DataModel db)
        {
            return db.InvoiceItems.FirstOrDefault(
                i => i.InvoiceId == invoice.InvoiceId && i.InventoryItemTypeId == inventoryItemTypeId);
        }

        #region Events

        private void CountCalculator_Load(object sender, EventArgs e)
        {
            using (var db = new DataModel())
            {
                // First throws when the id is missing. Include is needed because the size text is
                // read from the related InventoryItemTypeSize.
                var inventoryItemType = db.InventoryItemTypes.Include(i => i.InventoryItemTypeSize)
                    .First(i => i.InventoryItemTypeId == inventoryItemTypeId);
                var invoiceItem = FindInvoiceItem(db);
                LogoText.Text = inventoryItemType.ItemType;
                // For example, size "L" with 12 saved shows "L   # 12", and an item never counted
                // shows 0.
                SizeLabel.Text = string.Format("{0}   # {1}", inventoryItemType.InventoryItemTypeSize.Size, invoiceItem == null ? 0 : invoiceItem.ItemCount);
            }
        }

        private void KeyButton_Click(object sender, EventArgs e)
        {
            string key = ((Button)sender).Text;
            // Digits append, so pressing 1 then 2 gives "12"; Clear empties the entry.
            EntryLabel.Text = key == "Clear" ? string.Empty : EntryLabel.Text + key;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            int count;
            // An empty entry fails to parse, and so does one too large for an int, such as eleven
            // nines.
            if (!int.TryParse(EntryLabel.Text, out count))
            {
                MessageBox.Show("Key in the count first.");
                return;
            }

            using (var db = new DataModel())
            {
                // The existing row is reused when there is one, so pressing OK again overwrites
                // the count instead of adding a second row.
                var invoiceItem = FindInvoiceItem(db) ?? db.InvoiceItems.Add(new InvoiceItem
                {
                    InvoiceId = invoice.InvoiceId,
                    InventoryItemTypeId = inventoryItemTypeId
                }).Entity;
                invoiceItem.ItemCount = count;
                db.SaveChanges();
            }
            // Raised after SaveChanges, so a listener that rereads the database sees the new
            // count.
            if (CountsUpdated != null) CountsUpdated(this, EventArgs.Empty);
            Close();
        }

        #endregion
    }
}
