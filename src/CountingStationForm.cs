/*
 * Shows a borderless 1024 by 768 list of customers whose pickups are waiting to be counted. The
 * list is read from a database view and reloaded every five seconds by a timer. Staff open a
 * counting form by scanning a bag barcode or clicking a row, and the printer and operator login
 * passed in are handed on to that form. The refresh timer is turned off before a counting form
 * opens and back on when this form is activated again. A reload that finds no waiting pickups
 * closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common;
using Microsoft.PointOfService;

namespace DrariRa
{
    public class CountingStationForm : Form
    {
        /// <summary>
        /// Printer and operator login are kept only to pass to the counting forms opened from this
        /// screen.
        /// </summary>
        private PosPrinter posPrinter;
        private OperatorLogin operatorLogin;

        private PictureBox ConsoleLogo;
        private Button CloseButton;
        private Label LogoText;
        private Label SubtitleLabel;
        private TextBox BarcodeBox;
        private DataGridView OpenPickupsGrid;
        private BindingSource vwCustomerBagsWaitingCountingBindingSource;
        private Timer GridUpdateTimer;
        private Label ScanBarcodeLabel;
        private DataGridViewTextBoxColumn customerIdDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn BagCount;
        private IContainer components = null;

        public CountingStationForm(PosPrinter posPrinter, OperatorLogin operatorLogin)
        {
            this.posPrinter = posPrinter;
            this.operatorLogin = operatorLogin;
            InitializeComponent();
        }

        private void CountingStationForm_Load(object sender, EventArgs e)
        {
            // Without an operator login the form closes itself as it loads.
            if (operatorLogin == null) Close();
            // Focus starts in the barcode box so scanned input lands there without a click.
            ActiveControl = BarcodeBox;
            LoadCounts();
        }

        private void LoadCounts()
        {
            // Each reload opens and disposes its own context, so the grid is bound to a list
            // already read into memory.
            using (var context = new DataModel())
            {
                var pickups = context.vwCustomerBagsWaitingCountings.ToList();
                if (pickups == null || pickups.Count == 0)
                {
                    // An empty view stops the timer and closes the form, so the station stays open
                    // only while pickups are waiting.
                    GridUpdateTimer.Enabled = false;
                    Close();

                }
                OpenPickupsGrid.DataSource = pickups;


            }
        }

        private void GridUpdateTimer_Tick(object sender, EventArgs e)
        {
            LoadCounts();
        }

        private void BarcodeBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Only an Enter key press submits the text; other keys let the input keep building.
            if (e.KeyCode != Keys.Return) return;
            int barcode;
            // Text that is not a whole number, such as "12a", clears the box after a warning.
            if (!int.TryParse(BarcodeBox.Text, out barcode))
            {
                MessageBox.Show("This doesn't look like a valid barcode...");
                BarcodeBox.Text = string.Empty;
                return;
            }

            var countCustomerBagsForm = new CountCustomerBagsForm(posPrinter, operatorLogin);
            // The scanned number is a bag barcode. False means no customer could be resolved
            // from it.
            if (!countCustomerBagsForm.GetCustomerIdFromBagReferenceId(barcode))
            {
                MessageBox.Show("This doesn't look like a barcode from our system...");
                BarcodeBox.Text = string.Empty;
                return;
            }

            BarcodeBox.Text = string.Empty;
            // Refresh pauses while the counting form is open and resumes when this form is
            // activated again.
            GridUpdateTimer.Enabled = false;
            countCustomerBagsForm.Show();
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void OpenPickupsGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {

            // Clicks on the header row arrive with row index -1 and are ignored.
            if (e.RowIndex < 0) return;
            GridUpdateTimer.Enabled = false;
            // The customer id is read from the hidden CustomerId column, found by the column's
            // name.
            var customerId = int.Parse(OpenPickupsGrid.Rows[e.RowIndex].Cells[customerIdDataGridViewTextBoxColumn.Name].Value.ToString());
            using (var context = new DataModel())
            {
                var waitingBags = (from c
                                   in context.CustomerWorkloadBags
                                   where c.CustomerLogin.CustomerId == customerId && c.OperatorLoginId == 1
                                   select c).ToList();
                // If the customer has no matching workload bags, the laundry counting form opens
                // instead and the bag form is skipped.
                if (waitingBags.Count == 0)
                {
                    var countCustomersLaundry = new CountCustomersLaundry(posPrinter, operatorLogin, customerId);
                    countCustomersLaundry.Show();
                    return;
                }
            }
            var countCustomerBagsForm = new CountCustomerBagsForm(posPrinter, operatorLogin) { customerId = customerId };
            countCustomerBagsForm.Show();
        }

        private void CountingStationForm_Activated(object sender, EventArgs e)
        {
            //also triggees when exiting linked forms.
            LoadCounts();
            // Activated fires again when a linked counting form closes, so the list reloads and
            // the five second refresh resumes, unless an empty list has closed this form.
            if (!IsDisposed) GridUpdateTimer.Enabled = true;
        }

        /// <summary>
        /// Leaving the form stops the five second refresh until the next activation.
        /// </summary>
        private void CountingStationForm_Leave(object sender, EventArgs e)
        {
            GridUpdateTimer.Enabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the grid binds columns by property name and does not generate its own,
        /// and the timer starts enabled at 5000 ms, so refreshing begins as soon as the form
        /// exists.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var columnHeaderStyle = new DataGridViewCellStyle();
            var cellStyle = new DataGridViewCellStyle();
            ConsoleLogo = new PictureBox();
            CloseButton = new Button();
            LogoText = new Label();
            SubtitleLabel = new Label();
            BarcodeBox = new TextBox();
            OpenPickupsGrid = new DataGridView();
            vwCustomerBagsWaitingCountingBindingSource = new BindingSource(components);
            GridUpdateTimer = new Timer(components);
            ScanBarcodeLabel = new Label();
            customerIdDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            nameDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            BagCount = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)ConsoleLogo).BeginInit();
            ((ISupportInitialize)OpenPickupsGrid).BeginInit();
            ((ISupportInitialize)vwCustomerBagsWaitingCountingBindingSource).BeginInit();
            SuspendLayout();

            ConsoleLogo.Image = Properties.Resources.PageLogo;
            ConsoleLogo.Location = new Point(12, 12);
            ConsoleLogo.Name = "ConsoleLogo";
            ConsoleLogo.Size = new Size(125, 125);
            ConsoleLogo.TabIndex = 5;
            ConsoleLogo.TabStop = false;

            CloseButton.BackColor = Color.FromArgb(255, 224, 192);
            CloseButton.Font = new Font("Franklin Gothic Medium", 20F, FontStyle.Bold, GraphicsUnit.Point, 0);
            CloseButton.Location = new Point(912, 12);
            CloseButton.Name = "CloseButton";
            CloseButton.Size = new Size(100, 50);
            CloseButton.TabIndex = 13;
            CloseButton.Text = "Close";
            CloseButton.UseVisualStyleBackColor = false;
            CloseButton.Click += CloseButton_Click;

            LogoText.AutoSize = true;
            LogoText.Font = new Font("Franklin Gothic Medium", 60F, FontStyle.Regular, GraphicsUnit.Point, 0);
            LogoText.Location = new Point(143, 12);
            LogoText.Name = "LogoText";
            LogoText.Size = new Size(613, 101);
            LogoText.TabIndex = 14;
            LogoText.Text = "Counting Station";

            SubtitleLabel.AutoSize = true;
            SubtitleLabel.Font = new Font("Franklin Gothic Medium", 20.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            SubtitleLabel.Location = new Point(154, 103);
            SubtitleLabel.Name = "SubtitleLabel";
            SubtitleLabel.Size = new Size(388, 34);
            SubtitleLabel.TabIndex = 15;
            SubtitleLabel.Text = "Customers with waiting pickups";

            BarcodeBox.Font = new Font("Franklin Gothic Medium", 20.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            BarcodeBox.Location = new Point(862, 100);
            BarcodeBox.Name = "BarcodeBox";
            BarcodeBox.Size = new Size(150, 38);
            BarcodeBox.TabIndex = 16;
            BarcodeBox.KeyDown += BarcodeBox_KeyDown;

            OpenPickupsGrid.AllowUserToAddRows = false;
            OpenPickupsGrid.AllowUserToDeleteRows = false;
            OpenPickupsGrid.AutoGenerateColumns = false;
            OpenPickupsGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            OpenPickupsGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeaderStyle.BackColor = SystemColors.Control;
            columnHeaderStyle.Font = new Font("Franklin Gothic Medium", 20.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            columnHeaderStyle.ForeColor = SystemColors.WindowText;
            columnHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeaderStyle.WrapMode = DataGridViewTriState.True;
            OpenPickupsGrid.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            OpenPickupsGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            OpenPickupsGrid.Columns.AddRange(new DataGridViewColumn[] { customerIdDataGridViewTextBoxColumn, nameDataGridViewTextBoxColumn, BagCount });
            OpenPickupsGrid.DataSource = vwCustomerBagsWaitingCountingBindingSource;
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = SystemColors.Window;
            cellStyle.Font = new Font("Franklin Gothic Medium", 20.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cellStyle.ForeColor = SystemColors.ControlText;
            cellStyle.SelectionBackColor = SystemColors.Highlight;
            cellStyle.SelectionForeColor = SystemColors.HighlightText;
            cellStyle.WrapMode = DataGridViewTriState.False;
            OpenPickupsGrid.DefaultCellStyle = cellStyle;
            OpenPickupsGrid.Location = new Point(12, 144);
            OpenPickupsGrid.Name = "OpenPickupsGrid";
            OpenPickupsGrid.ReadOnly = true;
            OpenPickupsGrid.RowHeadersVisible = false;
            // Mono does not grow rows to the cell font, and leaves text that does not fit unpainted.
            OpenPickupsGrid.RowTemplate.Height = 45;
            OpenPickupsGrid.Size = new Size(1000, 612);
            OpenPickupsGrid.TabIndex = 17;
            OpenPickupsGrid.CellClick += OpenPickupsGrid_CellClick;

            vwCustomerBagsWaitingCountingBindingSource.DataSource = typeof(vwCustomerBagsWaitingCounting);

            GridUpdateTimer.Enabled = true;
            GridUpdateTimer.Interval = 5000;
            GridUpdateTimer.Tick += GridUpdateTimer_Tick;

            ScanBarcodeLabel.AutoSize = true;
            ScanBarcodeLabel.Font = new Font("Franklin Gothic Medium", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ScanBarcodeLabel.Location = new Point(929, 80);
            ScanBarcodeLabel.Name = "ScanBarcodeLabel";
            ScanBarcodeLabel.Size = new Size(83, 17);
            ScanBarcodeLabel.TabIndex = 39;
            ScanBarcodeLabel.Text = "Scan barcode";

            customerIdDataGridViewTextBoxColumn.DataPropertyName = "CustomerId";
            customerIdDataGridViewTextBoxColumn.HeaderText = "CustomerId";
            customerIdDataGridViewTextBoxColumn.Name = "customerIdDataGridViewTextBoxColumn";
            customerIdDataGridViewTextBoxColumn.ReadOnly = true;
            customerIdDataGridViewTextBoxColumn.Visible = false;

            nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            nameDataGridViewTextBoxColumn.HeaderText = "Name";
            nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            nameDataGridViewTextBoxColumn.ReadOnly = true;

            BagCount.DataPropertyName = "BagCount";
            BagCount.HeaderText = "Bags";
            BagCount.Name = "BagCount";
            BagCount.ReadOnly = true;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1024, 768);
            Controls.Add(ScanBarcodeLabel);
            Controls.Add(OpenPickupsGrid);
            Controls.Add(BarcodeBox);
            Controls.Add(SubtitleLabel);
            Controls.Add(LogoText);
            Controls.Add(CloseButton);
            Controls.Add(ConsoleLogo);
            FormBorderStyle = FormBorderStyle.None;
            Name = "CountingStationForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "CountItemsForm";
            Activated += CountingStationForm_Activated;
            Load += CountingStationForm_Load;
            Leave += CountingStationForm_Leave;
            ((ISupportInitialize)ConsoleLogo).EndInit();
            ((ISupportInitialize)OpenPickupsGrid).EndInit();
            ((ISupportInitialize)vwCustomerBagsWaitingCountingBindingSource).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

    }
}
