/*
 * Lets an operator confirm a customer's bags, either by scanning bag barcodes or by tapping
 * on-screen buttons, and then move on to counting that customer's laundry. The caller sets
 * customerId, and optionally bagReferenceId, before the form loads. On load, the form closes if no
 * operator login was given; otherwise LoadCustomer shows the customer's name and one button per
 * listed bag. Scans and button clicks both go through AcceptBag, and each bag it accepts is shown
 * green. A timer keeps the barcode box focused until Continue opens CountCustomersLaundry for the
 * same printer, operator and customer.
 */
#region Namespaces

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common;
using Microsoft.PointOfService;

#endregion

namespace DrariRa
{
    public class CountCustomerBagsForm : Form
    {
        /// <summary>
        /// Not used by this form itself; it is handed on to CountCustomersLaundry when Continue is
        /// clicked.
        /// </summary>
        private PosPrinter posPrinter;
        /// <summary>
        /// Its OperatorLoginId goes into every AcceptCustomerBag call, and a null login makes the
        /// form close on load.
        /// </summary>
        private OperatorLogin operatorLogin;
        private PictureBox ConsoleLogo;
        private Button CloseButton;
        private Label LogoText;
        private Label SubtitleLabel;
        private TextBox BarcodeBox;
        private Button ContinueButton;
        /// <summary>
        /// While enabled, this ticks every 2500 ms and moves focus back to BarcodeBox, so scanned
        /// keystrokes land there even after a button was tapped.
        /// </summary>
        private Timer FocusTimer;
        private Label ScanBarcodeLabel;
        private IContainer components = null;

        /// <summary>
        /// Zero means no customer, and LoadCustomer then draws no bag buttons, so this must be set
        /// before the form loads.
        /// </summary>
        public int customerId { get; set; }
        /// <summary>
        /// Holds the bag id from the latest scan; LoadCustomer tries to accept the bag with this id
        /// as it builds the buttons.
        /// </summary>
        public int bagReferenceId { get; set; }

        public CountCustomerBagsForm(PosPrinter posPrinter, OperatorLogin operatorLogin)
        {
            this.posPrinter = posPrinter;
            this.operatorLogin = operatorLogin;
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
            this.components = new Container();
            this.ConsoleLogo = new PictureBox();
            this.CloseButton = new Button();
            this.LogoText = new Label();
            this.SubtitleLabel = new Label();
            this.BarcodeBox = new TextBox();
            this.ContinueButton = new Button();
            this.FocusTimer = new Timer(this.components);
            this.ScanBarcodeLabel = new Label();
            ((ISupportInitialize)(this.ConsoleLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // ConsoleLogo
            // 
            this.ConsoleLogo.Image = Properties.Resources.PageLogo;
            this.ConsoleLogo.Location = new Point(12, 12);
            this.ConsoleLogo.Name = "ConsoleLogo";
            this.ConsoleLogo.Size = new Size(125, 125);
            this.ConsoleLogo.TabIndex = 8;
            this.ConsoleLogo.TabStop = false;
            // 
            // CloseButton
            // 
            this.CloseButton.BackColor = Color.FromArgb(255, 224, 192);
            this.CloseButton.Font = new Font("Franklin Gothic Medium", 20F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.CloseButton.Location = new Point(912, 12);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new Size(100, 50);
            this.CloseButton.TabIndex = 13;
            this.CloseButton.Text = "Close";
            this.CloseButton.UseVisualStyleBackColor = false;
            this.CloseButton.Click += new EventHandler(this.CloseButton_Click);
            // 
            // LogoText
            // 
            this.LogoText.AutoSize = true;
            this.LogoText.Font = new Font("Franklin Gothic Medium", 60F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.LogoText.Location = new Point(143, 12);
            this.LogoText.Name = "LogoText";
            this.LogoText.Size = new Size(602, 101);
            this.LogoText.TabIndex = 14;
            this.LogoText.Text = "Customer Name";
            // 
            // SubtitleLabel
            // 
            this.SubtitleLabel.AutoSize = true;
            this.SubtitleLabel.Font = new Font("Franklin Gothic Medium", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.SubtitleLabel.Location = new Point(154, 103);
            this.SubtitleLabel.Name = "SubtitleLabel";
            this.SubtitleLabel.Size = new Size(159, 34);
            this.SubtitleLabel.TabIndex = 16;
            this.SubtitleLabel.Text = "Bag Counter";
            // 
            // BarcodeBox
            // 
            this.BarcodeBox.Font = new Font("Franklin Gothic Medium", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.BarcodeBox.Location = new Point(862, 100);
            this.BarcodeBox.Name = "BarcodeBox";
            this.BarcodeBox.Size = new Size(150, 38);
            this.BarcodeBox.TabIndex = 17;
            this.BarcodeBox.KeyDown += new KeyEventHandler(this.BarcodeBox_KeyDown);
            // 
            // ContinueButton
            // 
            this.ContinueButton.BackColor = Color.FromArgb(192, 255, 192);
            this.ContinueButton.Font = new Font("Franklin Gothic Medium", 20F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.ContinueButton.Location = new Point(712, 670);
            this.ContinueButton.Name = "ContinueButton";
            this.ContinueButton.Size = new Size(300, 86);
            this.ContinueButton.TabIndex = 30;
            this.ContinueButton.Text = "Continue";
            this.ContinueButton.UseVisualStyleBackColor = false;
            this.ContinueButton.Click += new EventHandler(this.ContinueButton_Click);
            // 
            // FocusTimer
            // 
            this.FocusTimer.Enabled = true;
            this.FocusTimer.Interval = 2500;
            this.FocusTimer.Tick += new EventHandler(this.FocusTimer_Tick);
            // 
            // ScanBarcodeLabel
            // 
            this.ScanBarcodeLabel.AutoSize = true;
            this.ScanBarcodeLabel.Font = new Font("Franklin Gothic Medium", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ScanBarcodeLabel.Location = new Point(929, 80);
            this.ScanBarcodeLabel.Name = "ScanBarcodeLabel";
            this.ScanBarcodeLabel.Size = new Size(83, 17);
            this.ScanBarcodeLabel.TabIndex = 39;
            this.ScanBarcodeLabel.Text = "Scan barcode";
            // 
            // CountCustomerBagsForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1024, 768);
            this.Controls.Add(this.ScanBarcodeLabel);
            this.Controls.Add(this.ContinueButton);
            this.Controls.Add(this.BarcodeBox);
            this.Controls.Add(this.SubtitleLabel);
            this.Controls.Add(this.LogoText);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.ConsoleLogo);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "CountCustomerBagsForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "CountCustomerForm";
            this.Load += new EventHandler(this.CountCustomerBagsForm_Load);
            ((ISupportInitialize)(this.ConsoleLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
        #region Helper Functions

        /// <summary>
        /// Bag ids are barcodes less 2000000, so a scan of 2000042 gives 42, and a barcode below
        /// the offset gives zero or a negative id.
        /// </summary>
        private int GetBagReferenceFromBarcode(int barcode)
        {
            return barcode - 2000000;
        }

        /// <summary>
        /// Finds the bag for a scanned barcode and copies its customer's id and name onto the form.
        /// It returns false, leaving customerId unchanged, when no bag has that id, but
        /// bagReferenceId is overwritten either way.
        /// </summary>
        public bool GetCustomerIdFromBagReferenceId(int barcode)
        {
            bagReferenceId = GetBagReferenceFromBarcode(barcode);

            //check it's valid
            using (var db = new DataModel())
            {
                var customerBag = db.CustomerWorkloadBags.FirstOrDefault(
                    c => c.WorkloadBagId == bagReferenceId);
                if (customerBag == null) return false;

                this.customerId = customerBag.CustomerLogin.CustomerId;
                LogoText.Text = customerBag.CustomerLogin.Customer.Name;
                return true;
            }
        }

        #endregion

        #region Events

        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CountCustomerBagsForm_Load(object sender, EventArgs e)
        {
            // Every acceptance needs the operator's id, so without a login the form shuts at once.
            if (operatorLogin == null)
                Close();
            else
            {
                ActiveControl = BarcodeBox;
                LoadCustomer();
            }
        }

        public void LoadCustomer()
        {
            // With no customer chosen, the form shows only its designer controls and the default
            // heading.
            if (customerId == 0) return;

            using (var db = new DataModel())
            {
                LogoText.Text = 
                    db.Customers.FirstOrDefault(
                    c => c.CustomerId == customerId).Name;

                // Only bags whose OperatorLoginId equals 1 get a button, and a customer with none
                // of them gets no buttons.
                var bags = db.CustomerWorkloadBags.Where(
                    s => s.CustomerLogin.CustomerId == this.customerId &&
                        s.OperatorLoginId == 1).ToList();

                if (bags.Count == 0) return;

                // The buttons share the 1024-pixel width. With 3 bags, width is 1024/4 = 256 and
                // spacing is 256/4 = 64, so the lefts are 64, 384 and 704, and the last button
                // ends at 960.
                int width = 1024 / (bags.Count + 1);
                int spacing = width / (bags.Count + 1);
                int left = spacing;
                foreach (CustomerWorkloadBag customerBag in bags)
                {
                    Button acceptButton = new Button();
                    acceptButton.Height = 200;
                    acceptButton.Top = 200;
                    acceptButton.Width = width;
                    acceptButton.Left = left;
                    acceptButton.Font = 
                        new Font("Franklin Gothic Medium", 20.25F, 
                            FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                    acceptButton.Text = customerBag.UniqueReference;
                    acceptButton.ForeColor = Color.White;
                    acceptButton.BackColor = Color.Red;

                    //they scanned this bit, set green          
                    if (customerBag.WorkloadBagId == bagReferenceId)
                    {
                        // The bag that was scanned before the form loaded is accepted here, so
                        // that scan is recorded without a tap; if it is refused, the button stays
                        // red.
                        if (AcceptBag(customerBag.UniqueReference))
                            acceptButton.BackColor = Color.Green;
                        else
                            acceptButton.BackColor = Color.Red;
                    }

                    // Enabled is read before the check below, so a bag with OperatorLoginId above
                    // 1 stays clickable but shows green, and acceptButton_Click then ignores it.
                    acceptButton.Enabled = acceptButton.BackColor == Color.Red;
                    if (customerBag.OperatorLoginId > 1) // processed
                        acceptButton.BackColor = Color.Green; 
                    acceptButton.Click += 
                        new EventHandler(acceptButton_Click);

                    Controls.Add(acceptButton);
                    left += width + spacing;
                }
            }
        }

        private void acceptButton_Click(object sender, EventArgs e)
        {
            Button acceptButton = (Button)sender;
            // A green button was already accepted, so a second tap does nothing. Otherwise its
            // text, which is the bag's UniqueReference, is sent to AcceptBag.
            if (acceptButton.BackColor == Color.Green) return;

            if (AcceptBag(acceptButton.Text))
            {
                acceptButton.BackColor = Color.Green;
                acceptButton.ForeColor = Color.White;
                acceptButton.Enabled = false;
            }
        }

        private bool AcceptBag(string uniqueReference)
        {
            using (var db = new DataModel())
            {
                // The database call gets the customer, the bag reference and the operator. Any
                // returned row counts as acceptance, and an empty result counts as refusal.
                var bag = db.AcceptCustomerBag(
                    this.customerId, uniqueReference, 
                    operatorLogin.OperatorLoginId).FirstOrDefault();
                    
                return bag != null;
            }
        }

        private void BarcodeBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return starts a lookup, so the text collects key by key until then.
            if (e.KeyCode != Keys.Return) return;

            //get barcode
            int barcode;
            if (!Int32.TryParse(BarcodeBox.Text, out barcode))
            {
                MessageBox.Show("This doesn't look like a valid barcode...");
                BarcodeBox.Text = string.Empty;
                return;
            }

            //convert workloadbag reference
            this.bagReferenceId = GetBagReferenceFromBarcode(barcode);

            //check barcode exists
            using (var db = new DataModel())
            {
                var bag = db.CustomerWorkloadBags.Where(
                    c => c.WorkloadBagId == this.bagReferenceId).FirstOrDefault();
                
                //doesn't exist, or isn't this customer's
                if (bag == null || !AcceptBag(bag.UniqueReference))
                {
                    MessageBox.Show(
                        "This doesn't look like a barcode from our system...");
                    BarcodeBox.Text = string.Empty;
                    return;
                }

                //clear barcode
                BarcodeBox.Text = string.Empty;

                // The bag's button is found by its text, which LoadCustomer set to
                // UniqueReference. It turns green but keeps its Enabled state, and the green
                // colour alone makes later taps do nothing.
                foreach (Control c in this.Controls)
                {
                    if (c.Text == bag.UniqueReference)
                        c.BackColor = Color.Green;
                }
            }


        }

        private void FocusTimer_Tick(object sender, EventArgs e)
        {
            BarcodeBox.Focus();
        }

        private void ContinueButton_Click(object sender, EventArgs e)
        {
            CountCustomersLaundry countCustomersLaundry =
                new CountCustomersLaundry(posPrinter, operatorLogin, this.customerId);

            // The timer is stopped so this form, which stays open behind, no longer pulls focus
            // from the counting form.
            FocusTimer.Enabled = false;

            countCustomersLaundry.Show();
        }

        #endregion
    }
}
