/*
 * Shows, for one workload and one item type, a button for each distinct size, with the count
 * already stored on the workload's invoice. When the operator, workload and item type are all
 * present, Load runs LoadCounts, which names each button after its InventoryItemTypeId. A click
 * makes sure an invoice exists through GenerateInvoiceFromWorkloadCounts and opens CountCalculator
 * for that item type. When CountCalculator raises CountsUpdated, LoadCounts rebuilds the buttons
 * so the counts shown stay current.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common;

#endregion

namespace DrariRa
{
    public class CountLaundryType : Form
    {
        private Label ItemTypeLabel;
        private Label CustomerNameLabel;
        private Button CloseButton;
        private PictureBox ConsoleLogo;
        private IContainer components = null;

        /// <summary>
        /// These three are set only by the constructor, and every load and click reads them.
        /// </summary>
        private OperatorLogin operatorLogin;
        private Workload workload;
        private string itemType;

        public CountLaundryType(OperatorLogin operatorLogin, Workload workload, string itemType)
        {
            this.operatorLogin = operatorLogin;
            this.workload = workload;
            this.itemType = itemType;

            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ItemTypeLabel = new Label();
            this.CustomerNameLabel = new Label();
            this.CloseButton = new Button();
            this.ConsoleLogo = new PictureBox();
            ((ISupportInitialize)(this.ConsoleLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // ItemTypeLabel
            // 
            this.ItemTypeLabel.AutoSize = true;
            this.ItemTypeLabel.Font = new Font("Franklin Gothic Medium", 30F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ItemTypeLabel.Location = new Point(146, 90);
            this.ItemTypeLabel.Name = "ItemTypeLabel";
            this.ItemTypeLabel.Size = new Size(128, 47);
            this.ItemTypeLabel.TabIndex = 25;
            this.ItemTypeLabel.Text = "label2";
            // 
            // CustomerNameLabel
            // 
            this.CustomerNameLabel.AutoSize = true;
            this.CustomerNameLabel.Font = new Font("Franklin Gothic Medium", 39.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.CustomerNameLabel.Location = new Point(143, 12);
            this.CustomerNameLabel.Name = "CustomerNameLabel";
            this.CustomerNameLabel.Size = new Size(171, 66);
            this.CustomerNameLabel.TabIndex = 24;
            this.CustomerNameLabel.Text = "label1";
            // 
            // CloseButton
            // 
            this.CloseButton.BackColor = Color.FromArgb(255, 224, 192);
            this.CloseButton.Font = new Font("Franklin Gothic Medium", 20F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.CloseButton.Location = new Point(912, 12);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new Size(100, 50);
            this.CloseButton.TabIndex = 23;
            this.CloseButton.Text = "Close";
            this.CloseButton.UseVisualStyleBackColor = false;
            this.CloseButton.Click += new EventHandler(this.CloseButton_Click);
            // 
            // ConsoleLogo
            // 
            this.ConsoleLogo.Image = Properties.Resources.PageLogo;
            this.ConsoleLogo.Location = new Point(12, 12);
            this.ConsoleLogo.Name = "ConsoleLogo";
            this.ConsoleLogo.Size = new Size(125, 125);
            this.ConsoleLogo.TabIndex = 22;
            this.ConsoleLogo.TabStop = false;
            // 
            // CountLaundryType
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1024, 768);
            this.Controls.Add(this.ItemTypeLabel);
            this.Controls.Add(this.CustomerNameLabel);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.ConsoleLogo);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "CountLaundryType";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "CountLaundryType";
            this.Load += new EventHandler(this.CountLaundryType_Load);
            ((ISupportInitialize)(this.ConsoleLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Events

        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CountLaundryType_Load(object sender, EventArgs e)
        {
            // If any input is missing, the form stays open with the designer's placeholder labels
            // and no count buttons.
            if (operatorLogin == null || workload == null || 
                String.IsNullOrEmpty(itemType)) return;

            LoadCounts();
        }

        private void LoadCounts()
        {
            //clear existing
            int id;
            // Count buttons are named with their InventoryItemTypeId, so any button whose name
            // parses as an integer is one built by an earlier load and is removed before
            // rebuilding, and disposed. The list is copied first because Controls cannot be changed
            // while it is enumerated.
            foreach (Control button in this.Controls.Cast<Control>().ToList())
                if (button is Button && 
                    Int32.TryParse(button.Name, out id))
                {
                    Controls.Remove(button);
                    button.Dispose();
                }
            
            // One font object is shared by every count button built in this pass.
            Font counterFont = new Font("Franklin Gothic Medium", 
                15.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            using (var db = new DataModel())
            {
                var customer = db.Customers.Where(
                    c => c.CustomerId == workload.CustomerId).FirstOrDefault();
                CustomerNameLabel.Text = customer.Name;
                ItemTypeLabel.Text = itemType;

                // A workload may have no invoice yet; in that case every size shows 0 and stays
                // red.
                var invoice = db.Invoices.Where(
                    i => i.WorkloadId == workload.WorkloadId).FirstOrDefault();

                //iterate item types.
                var uniqueSizes = db.InventoryItemTypes.Where(
                    i => i.ItemType == itemType).Select(
                    i => i.InventoryItemTypeSize.Size).Distinct().ToList();

                // These values lay the buttons out in rows of three, each row 200 pixels below the
                // one before.
                int left = 6;
                int buttonWidth = 330;
                int buttonHeight = 150;
                int top = 200;

                foreach (string item in uniqueSizes)
                {
                    // With 330-wide buttons and a 10 gap, lefts run 6, 346, 686, 1026, so three
                    // buttons fit on a row before wrapping to the next row, 200 lower.
                    if (left > 800)
                    {
                        left = 6;
                        top += 200;
                    }

                    Button button = new Button();
                    button.Font = counterFont;
                    button.Left = left;
                    button.Top = top;
                    button.Width = buttonWidth;
                    button.Height = buttonHeight;
                    button.BackColor = Color.Red;
                    button.ForeColor = Color.White;
                    button.TextAlign = ContentAlignment.MiddleCenter;
                    button.Click += new EventHandler(button_Click);

                    int itemCount = 0;

                    //try and get inventoryitemtype
                    var inventoryItemType = db.InventoryItemTypes.Where(
                        q => q.ItemType == itemType && 
                        q.InventoryItemTypeSize.Size == item).FirstOrDefault();

                    //check if there are any existing counts
                    if (invoice != null)
                    {
                        // A stored count exists only when the invoice has a line for this item
                        // type, and that line turns the button green.
                        var ii = db.InvoiceItems.Where(
                            q => q.InvoiceId == invoice.InvoiceId &&
                                q.InventoryItemTypeId == inventoryItemType.InventoryItemTypeId).FirstOrDefault();
                        if (ii != null)
                        {
                            itemCount = ii.ItemCount;
                            
                            //change colour if already have counts
                            button.BackColor = Color.Green;
                        }
                    }

                    // The id is stored as the button's name, and both the clearing step above and
                    // button_Click parse it back.
                    button.Name = inventoryItemType.InventoryItemTypeId.ToString();
                    // For a size "M" with 4 counted, the text reads "M", then a blank line, then
                    // "# 4".
                    button.Text = String.Format("{0}\n\n# {1}", item, itemCount);
                    Controls.Add(button);

                    left += button.Width + 10;
                }
            }
        }
        
        private void button_Click(object sender, EventArgs e)
        {
            using (var db = new DataModel())
            {
                // The invoice comes from the workload's counts under this operator. If no invoice
                // comes back, the click opens nothing.
                var invoice = db.GenerateInvoiceFromWorkloadCounts(
                    this.workload.WorkloadId, 
                    this.operatorLogin.OperatorLoginId).FirstOrDefault();

                if (invoice == null) return;
                
                Button button = (Button)sender;

                CountCalculator countCalculator = 
                    new CountCalculator(operatorLogin, invoice, Int32.Parse(button.Name));
                // Each click opens a new calculator with its own subscription, and each
                // CountsUpdated event redraws this form's counts.
                countCalculator.CountsUpdated +=
                    new EventHandler(countCalculator_CountsUpdated);
                countCalculator.Show();
            }
        }

        private void countCalculator_CountsUpdated(object sender, EventArgs e)
        {
            // The rebuild first removes the old id-named buttons, so repeated updates do not stack
            // buttons.
            LoadCounts();
        }
        #endregion
    }
}
