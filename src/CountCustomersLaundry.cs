/*
 * Counting page for one customer. On load it finds that customer's Collected workload, or closes
 * when there is none, and adds one button per distinct item type name. Each button opens a
 * CountLaundryType for that workload and name. Done moves the workload to BaggedWeighted and
 * prints a count ticket built from the counted items. The workload field, set on load, is the
 * state the buttons and Done share.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common;
using Microsoft.PointOfService;

namespace DrariRa
{
    /// <summary>
    /// The laundry count of a customer's collected workload: one button per item type opens its
    /// sizes, and Done marks the workload bagged and weighted and prints the count ticket.
    /// </summary>
    public class CountCustomersLaundry : PageForm
    {
        private PosPrinter posPrinter;
        private OperatorLogin operatorLogin;
        private int customerId;
        private Workload workload;

        private Label SubtitleLabel;
        private FlowLayoutPanel ItemTypePanel;
        private Button DoneButton;

        public CountCustomersLaundry(PosPrinter posPrinter, OperatorLogin operatorLogin, int customerId)
        {
            this.posPrinter = posPrinter;
            this.operatorLogin = operatorLogin;
            this.customerId = customerId;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            SubtitleLabel = new Label();
            ItemTypePanel = new FlowLayoutPanel();
            DoneButton = new Button();
            SuspendLayout();

            SubtitleLabel.AutoSize = true;
            SubtitleLabel.Font = new Font("Franklin Gothic Medium", 20.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            SubtitleLabel.Location = new Point(154, 103);
            SubtitleLabel.Name = "SubtitleLabel";
            SubtitleLabel.Text = "Laundry Count";

            ItemTypePanel.Font = new Font("Franklin Gothic Medium", 15.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ItemTypePanel.Location = new Point(6, 200);
            ItemTypePanel.Name = "ItemTypePanel";
            ItemTypePanel.Size = new Size(1012, 460);

            DoneButton.BackColor = Color.FromArgb(192, 255, 192);
            DoneButton.Font = new Font("Franklin Gothic Medium", 20F, FontStyle.Bold, GraphicsUnit.Point, 0);
            DoneButton.Location = new Point(712, 670);
            DoneButton.Name = "DoneButton";
            DoneButton.Size = new Size(300, 86);
            DoneButton.Text = "Done";
            DoneButton.UseVisualStyleBackColor = false;
            DoneButton.Click += DoneButton_Click;

            Controls.Add(DoneButton);
            Controls.Add(ItemTypePanel);
            Controls.Add(SubtitleLabel);
            InitializePage("Customer Name");
            Name = "CountCustomersLaundry";
            Text = "CountCustomersLaundry";
            Load += CountCustomersLaundry_Load;
            ResumeLayout(false);
            PerformLayout();
        }

        #region Events

        private void CountCustomersLaundry_Load(object sender, EventArgs e)
        {
            using (var db = new DataModel())
            {
                // When the customer has several Collected workloads, FirstOrDefault takes one of
                // them, and no ordering decides which.
                workload = db.Workloads.FirstOrDefault(
                    w => w.CustomerId == customerId && w.WorkloadStatusId == (int)WorkflowStatusEnum.Collected);
                if (workload == null)
                {
                    MessageBox.Show("This customer has no collected laundry to count.");
                    Close();
                    // Returning after Close keeps the rest of the handler from using the null
                    // workload.
                    return;
                }

                // The header shows the customer's name, which Done later prints from LogoText.
                LogoText.Text = db.Customers.Find(customerId).Name;
                // Distinct merges a type that exists in several sizes, so a name listed in S and M
                // still gets a single button.
                foreach (var itemType in db.InventoryItemTypes.Select(i => i.ItemType).Distinct().OrderBy(t => t).ToList())
                {
                    Button button = new Button();
                    button.BackColor = Color.FromArgb(78, 77, 74);
                    button.ForeColor = Color.White;
                    button.Size = new Size(320, 150);
                    button.Name = itemType;
                    button.Text = itemType;
                    button.Click += ItemTypeButton_Click;
                    ItemTypePanel.Controls.Add(button);
                }
            }
        }

        private void ItemTypeButton_Click(object sender, EventArgs e)
        {
            // The button's text is the item type name handed to the next page.
            new CountLaundryType(operatorLogin, workload, ((Button)sender).Text).Show();
        }

        private void DoneButton_Click(object sender, EventArgs e)
        {
            using (var db = new DataModel())
            {
                // The workload was read by a context that is now disposed, so it is attached to
                // this one first; the status change is then tracked and saved.
                db.Attach(workload);
                workload.WorkloadStatusId = (int)WorkflowStatusEnum.BaggedWeighted;
                db.SaveChanges();
                var header = new[] { "Count", LogoText.Text, "Workload " + workload.WorkloadId };
                // The ticket is the header followed by the lines StationForm.CountLines makes from
                // the items counted for this workload, read after the save.
                StationForm.Print(posPrinter, header.Concat(StationForm.CountLines(StationForm.CountedItems(db, workload.WorkloadId))));
            }
            Close();
        }

        #endregion
    }
}
