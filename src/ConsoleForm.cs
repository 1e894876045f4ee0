/*
 * A borderless 1024x768 console window that starts by claiming a receipt printer, then shows a
 * login form. Once an operator is logged in, a one-second timer drives a clock and a workload grid
 * refreshed from the database. Four station buttons are recolored by how much work waits at each
 * station, and they open station forms that share the one static printer. Administrator-only
 * buttons open operator, customer and settings forms. Clicking the logo checks for a ClickOnce
 * update, and closing the form releases the printer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Deployment.Application;
using System.IO;
using System.Reflection;

using Common;
using Microsoft.PointOfService;

namespace DrariRa
{
    public class ConsoleForm : Form
    {
        /// <summary>
        /// Shared by every ConsoleForm instance and handed to each station form. It stays null when
        /// no device is found or opening it throws a PosControlException, so station forms can
        /// receive null.
        /// </summary>
        static PosPrinter posPrinter = null;

        /// <summary>
        /// Null until a login is accepted and again after logout; every role check treats null as
        /// no access.
        /// </summary>
        public OperatorLogin operatorLogin;

        private IContainer components = null;
        private Label LogoText;
        private Button OperatorsButton;
        private Button CloseButton;
        private PictureBox ConsoleLogo;
        private Label LoginLabel;
        private Button CustomersButton;
        private DataGridView WorkloadStatusGrid;
        private Label DateTimeLabel;
        private System.Windows.Forms.Timer UpdateTimer;
        private Label LastUpdateLabel;
        private Button BagButton;
        private Button CountButton;
        private Button SettingsButton;
        private Button PackageButton;
        private Button DispatchButton;
        private BindingSource vwWorkloadStatusReportWithCountBindingSource;
        private DataGridViewTextBoxColumn WorkloadStatusIdColumn;
        private DataGridViewTextBoxColumn StatusColumn;
        private DataGridViewTextBoxColumn TotalCustomersColumn;
        private DataGridViewTextBoxColumn BagsColumn;
        private DataGridViewTextBoxColumn TotalItemsColumn;
        private Button LogoutButton;

        /// <summary>
        /// Leaves operatorLogin null, so the role-gated buttons refuse until a login arrives.
        /// </summary>
        public ConsoleForm()
        {
            InitializeComponent();
        }
        public ConsoleForm(OperatorLogin operatorLogin)
        {
            this.operatorLogin = operatorLogin;
            InitializeComponent();
        }

        private void OperatorsButton_Click(object sender, EventArgs e)
        {
            // The null test must come first, since OperatorRole is dereferenced only after it; the
            // role name must match "Administrator" exactly.
            if (operatorLogin == null || operatorLogin.OperatorRole.RoleName != "Administrator") { MessageBox.Show("You do not have access to access this function.", "Operators", MessageBoxButtons.OK, MessageBoxIcon.Error); return; }

            OperatorsForm operators = new OperatorsForm(operatorLogin);
            operators.Show();
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            // Any answer other than Yes keeps the form open; Close raises FormClosing, which
            // releases the printer.
            if (MessageBox.Show("Are you sure?", "Close", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Does nothing unless the app was network deployed. A failed check shows its message and
        /// returns, so info is non-null when UpdateAvailable is read. When an update exists it is
        /// downloaded synchronously and the app restarts; a failed download leaves the current
        /// version running.
        /// </summary>
        void InstallUpdateSyncWithInfo()
        {
            UpdateCheckInfo info = null;

            if (ApplicationDeployment.IsNetworkDeployed)
            {
                ApplicationDeployment ad = ApplicationDeployment.CurrentDeployment;

                try
                {
                    info = ad.CheckForDetailedUpdate();

                }
                catch (DeploymentDownloadException dde)
                {
                    MessageBox.Show("The new version of the application cannot be downloaded at this time. \n\nPlease check your network connection, or try again later. Error: " + dde.Message);
                    return;
                }
                catch (InvalidDeploymentException ide)
                {
                    MessageBox.Show("Cannot check for a new version of the application. The ClickOnce deployment is corrupt. Please redeploy the application and try again. Error: " + ide.Message);
                    return;
                }
                catch (InvalidOperationException ioe)
                {
                    MessageBox.Show("This application cannot be updated. It is likely not a ClickOnce application. Error: " + ioe.Message);
                    return;
                }

                if (info.UpdateAvailable)
                {
                    try
                    {
                        ad.Update();
                        Application.Restart();
                    }
                    catch (DeploymentDownloadException dde)
                    {
                        MessageBox.Show("Cannot install the latest version of the application. \n\nPlease check your network connection, or try again later. Error: " + dde);
                    }
                }
            }
        }

        /// <summary>
        /// Disables and releases the claim, ignoring PosControlException, so that Close still runs.
        /// </summary>
        private void ReleasePrinter()
        {
            if (posPrinter == null) { return; }

            try
            {
                posPrinter.DeviceEnabled = false;
                posPrinter.Release();
            }
            catch (PosControlException) { /* do nothing */ }
            finally
            {
                // Runs even when disabling or releasing threw; the static field keeps its
                // reference afterwards.
                posPrinter.Close();
            }
        }
        /// <summary>
        /// Looks the device up by type and logical name, both "PosPrinter", then opens, claims and
        /// enables it for receipt printing.
        /// </summary>
        private void InitializePrinter()
        {
            try
            {
                ///// PosExplorer instance
                PosExplorer posExplorer = new PosExplorer();
                ///// DeviceInfo instance
                DeviceInfo posPrinterInfo = null;
                try
                {
                    posPrinterInfo = posExplorer.GetDevice("PosPrinter", "PosPrinter");
                    ///// PosPrinter instance
                    posPrinter = (PosPrinter)posExplorer.CreateInstance(posPrinterInfo);
                }
                catch (Exception)
                {
                    // Any lookup or creation failure returns without touching the static field,
                    // which is null on first start.
                    return;
                }
                //The claim
                posPrinter.Open();
                // Claim waits up to 1000 ms for exclusive access. If Open, Claim or setup throws a
                // PosControlException, the printer is dropped before the logo step, and the station
                // forms run without one.
                posPrinter.Claim(1000);
                // Metric map mode sets the units that RecLineWidth is reported in for the
                // SetBitmap call below.
                posPrinter.DeviceEnabled = true;
                posPrinter.RecLetterQuality = true;
                posPrinter.MapMode = MapMode.Metric;
            }
            catch (PosControlException) { posPrinter = null; return; }

            /*********** WRITE THE ICON LOGO TO THE PRINTER - IMPORTANT ********/
            if (posPrinter.CapRecBitmap)
            {
                // CodeBase is a URI, so its local path gives the executable's directory. The logo
                // resource is written next to the executable each start so SetBitmap can load it from disk.
                string fileName = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath), "printerLogo.bmp");
                // The file is overwritten on every start.
                DrariRa.Properties.Resources.PrinterLogo.Save(fileName);
                // Makes at most five attempts, and a success breaks out at once. Only the "not
                // initialized" failure waits a second; any other PosControlException retries
                // immediately. After five failures the logo is simply not set and nothing is
                // reported. For example, a printer ready after two seconds fails twice with pauses
                // and succeeds on the third try.
                for (int i = 0; i < 5; ++i)
                {
                    try
                    {

                        // Stores the bitmap as number 1 on the receipt station at half the line
                        // width, using integer division, so a width of 7201 gives 3600.
                        posPrinter.SetBitmap(1, PrinterStation.Receipt, fileName, posPrinter.RecLineWidth / 2, -2);
                        break;
                    }
                    catch (PosControlException ex)
                    {
                        // Printer may be warming up: PosControlException ErrorCode=Failure(111) ErrorCodeExtended=0, Message:It is not initialized.
                        // Pause 1 second for now, up to 5 seconds max.
                        if (ex.ErrorCode == ErrorCode.Failure && ex.ErrorCodeExtended == 0 && ex.Message == "It is not initialized.")
                            Thread.Sleep(1000);
                    }
                }
            }
        }

        /// <summary>
        /// The printer is set up before the login form opens, so stations opened after login
        /// already get the claimed device or null.
        /// </summary>
        private void Console_Load(object sender, EventArgs e)
        {
            InitializePrinter();

            LoginForm login = new LoginForm(this);
            login.Show();
        }

        /// <summary>
        /// The sender must be a LoginForm, or the cast throws; the login is copied before
        /// StartTimers, which reads it.
        /// </summary>
        private void loginBox_LoginValidated(object sender, EventArgs e)
        {
            LoginForm login = (LoginForm)sender;
            operatorLogin = login.operatorLogin;

            StartTimers();
        }

        /// <summary>
        /// Requires operatorLogin to be set, because SetLoginLabel dereferences it. The grid loads
        /// at once rather than waiting for the first tick whose second is a multiple of five.
        /// </summary>
        public void StartTimers()
        {
            SetLoginLabel();
            UpdateTimer.Enabled = true;
            LoadWorkflowStatusGrid();
        }

        /// <summary>
        /// Reads the view rows and four counts in one context, and marshals every control change
        /// through Invoke so the method also works off the UI thread.
        /// </summary>
        private void LoadWorkflowStatusGrid()
        {
            using (var db = new DataModel())
            {
                // The grid is bound to the rows read into a list, since binding straight to a store
                // query is not supported.
                MethodInvoker mi = new MethodInvoker(() =>
                    WorkloadStatusGrid.DataSource = db.vwWorkloadStatusReportWithCounts.OrderBy(t => t.WorkloadStatusId).ToList()
                );
                // Invoke runs the delegate synchronously, so the query finishes before the using
                // block disposes db.
                WorkloadStatusGrid.Invoke(mi);
                // A positive count highlights CountButton.
                pickupsReady = db.vwCustomerBagsWaitingCountings.Count();
                // Counts workloads in the BaggedWeighted or Dispatched state; the result recolors
                // PackageButton.
                packagesReady = db.Workloads.Where(w => w.WorkloadStatusId == (int)WorkflowStatusEnum.BaggedWeighted || w.WorkloadStatusId == (int)WorkflowStatusEnum.Dispatched).Count();
                // The result recolors BagButton.
                dispatchesReady = db.vwPackagesReadyForDispatches.Count();
                // Counts dispatches in the Packged or Invoiced status; the result recolors
                // DispatchButton.
                bagsReady = db.Dispatches.Where(d => d.DispatchStatusId == (int)DispatchStatusEnum.Packged || d.DispatchStatusId == (int)DispatchStatusEnum.Invoiced).Count();
            }
            // Right-aligns these headers to match the N0-formatted cells beneath them.
            TotalCustomersColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            TotalItemsColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;

            LastUpdateLabel.Invoke((MethodInvoker)delegate { LastUpdateLabel.Text = string.Format("Last updated: {0}", DateTime.Now.ToLongTimeString()); });
        }

        /// <summary>
        /// Write-only: nothing is stored, the setter only recolors a button. For example, 3 gives
        /// the station color with white text, while 0 gives gray with black text.
        /// </summary>
        private int pickupsReady
        {
            set
            {
                CountButton.Invoke((MethodInvoker)delegate()
                {
                    CountButton.BackColor = value > 0 ? Color.FromArgb(78, 77, 74) : Color.Gray;
                    CountButton.ForeColor = value > 0 ? Color.White : Color.Black;
                }
                    );
            }
        }

        private int dispatchesReady
        {
            set
            {
                BagButton.Invoke((MethodInvoker)delegate()
                {
                    BagButton.BackColor = value > 0 ? Color.FromArgb(53, 52, 50) : Color.Gray;
                    BagButton.ForeColor = value > 0 ? Color.White : Color.Black;
                }
                    );
            }
        }

        private int packagesReady
        {
            set
            {
                PackageButton.Invoke((MethodInvoker)delegate()
                {
                    PackageButton.BackColor = value > 0 ? Color.FromArgb(148, 186, 101) : Color.Gray;
                    PackageButton.ForeColor = value > 0 ? Color.White : Color.Black;
                }
                    );
            }
        }

        private int bagsReady
        {
            set
            {
                DispatchButton.Invoke((MethodInvoker)delegate()
                {
                    DispatchButton.BackColor = value > 0 ? Color.FromArgb(39, 144, 176) : Color.Gray;
                    DispatchButton.ForeColor = value > 0 ? Color.White : Color.Black;
                }
                    );
            }
        }

        /// <summary>
        /// Shows "username, role" and throws if the login or its role is null.
        /// </summary>
        private void SetLoginLabel()
        {
            LoginLabel.Invoke((MethodInvoker)delegate { LoginLabel.Text = string.Format("{0}, {1}", operatorLogin.Username, operatorLogin.OperatorRole.RoleName); });
        }

        /// <summary>
        /// The check and any download run on the UI thread, so the console is unresponsive
        /// meanwhile.
        /// </summary>
        private void ConsoleLogo_Click(object sender, EventArgs e)
        {
            InstallUpdateSyncWithInfo();
        }

        private void CustomersButton_Click(object sender, EventArgs e)
        {
            if (operatorLogin == null || operatorLogin.OperatorRole.RoleName != "Administrator") { MessageBox.Show("You do not have access to access this function.", "Customers", MessageBoxButtons.OK, MessageBoxIcon.Error); return; }

            CustomersForm customers = new CustomersForm(operatorLogin);
            customers.Show();
        }

        /// <summary>
        /// Ticks come about every 1000 ms. A tick whose current second is not a multiple of five
        /// updates only the clock, so ticks at 12:00:04.9 and 12:00:06.0 skip the 12:00:05 refresh.
        /// </summary>
        private void UpdateTimer_Tick(object sender, EventArgs e)
        {
            DateTimeLabel.Invoke((MethodInvoker)delegate { DateTimeLabel.Text = DateTime.Now.ToLongTimeString(); });

            // Refresh data grid every 5 seconds
            if (DateTime.Now.Second % 5 == 0)
                LoadWorkflowStatusGrid();
        }

        /// <summary>
        /// Station forms receive the static printer, which may be null.
        /// </summary>
        private void CountButton_Click(object sender, EventArgs e)
        {
            CountingStationForm countingStation = new CountingStationForm(posPrinter, operatorLogin);
            countingStation.Show();
        }

        /// <summary>
        /// Bag and dispatch forms also receive this console instance.
        /// </summary>
        private void BagButton_Click(object sender, EventArgs e)
        {
            BagForm bag = new BagForm(posPrinter, this, operatorLogin);
            bag.Show();
        }

        /// <summary>
        /// Stops the clock and refreshes; Activated restarts them.
        /// </summary>
        private void ConsoleForm_Leave(object sender, EventArgs e)
        {
            UpdateTimer.Enabled = false;
        }

        private void ConsoleForm_Activated(object sender, EventArgs e)
        {
            // The timer stays off while nobody is logged in.
            if (operatorLogin == null)
                return;

            UpdateTimer.Enabled = true;
        }

        private void SettingsButton_Click(object sender, EventArgs e)
        {
            // The same Administrator check guards the other gated buttons.
            if (operatorLogin == null || operatorLogin.OperatorRole.RoleName != "Administrator") { MessageBox.Show("You do not have access to access this function.", "Inventory", MessageBoxButtons.OK, MessageBoxIcon.Error); return; }

            SettingsForm settings = new SettingsForm(operatorLogin);
            settings.Show();
        }

        private void PackageButton_Click(object sender, EventArgs e)
        {
            PackageForm package = new PackageForm(posPrinter, operatorLogin);
            package.Show();
        }

        private void DispatchButton_Click(object sender, EventArgs e)
        {
            DispatchForm dispatch = new DispatchForm(posPrinter, this, operatorLogin);
            dispatch.Show();
        }

        /// <summary>
        /// Runs on every close path, not only the Close button.
        /// </summary>
        private void ConsoleForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ReleasePrinter();
        }

        /// <summary>
        /// The printer stays claimed across logout. Role-gated buttons refuse and the timer stays
        /// off until the next login.
        /// </summary>
        private void LogoutButton_Click(object sender, EventArgs e)
        {
            UpdateTimer.Enabled = false;
            operatorLogin = null;

            LoginForm login = new LoginForm(this);
            login.Show();
        }

        /// <summary>
        /// components owns the timer and binding source, so both are disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The grid has AutoGenerateColumns off and columns bound by
        /// DataPropertyName, so only Status, Customers, Bags and Items show, while WorkloadStatusId
        /// stays hidden. The timer is created disabled with a 1000 ms interval, and the form events
        /// are wired last.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle statusCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle customersCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle bagsCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle itemsCellStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConsoleForm));
            LogoText = new Label();
            OperatorsButton = new Button();
            CloseButton = new Button();
            LoginLabel = new Label();
            CustomersButton = new Button();
            WorkloadStatusGrid = new DataGridView();
            WorkloadStatusIdColumn = new DataGridViewTextBoxColumn();
            StatusColumn = new DataGridViewTextBoxColumn();
            TotalCustomersColumn = new DataGridViewTextBoxColumn();
            BagsColumn = new DataGridViewTextBoxColumn();
            TotalItemsColumn = new DataGridViewTextBoxColumn();
            vwWorkloadStatusReportWithCountBindingSource = new BindingSource(components);
            DateTimeLabel = new Label();
            UpdateTimer = new System.Windows.Forms.Timer(components);
            LastUpdateLabel = new Label();
            BagButton = new Button();
            CountButton = new Button();
            SettingsButton = new Button();
            PackageButton = new Button();
            DispatchButton = new Button();
            ConsoleLogo = new PictureBox();
            LogoutButton = new Button();
            ((ISupportInitialize)WorkloadStatusGrid).BeginInit();
            ((ISupportInitialize)vwWorkloadStatusReportWithCountBindingSource).BeginInit();
            ((ISupportInitialize)ConsoleLogo).BeginInit();
            SuspendLayout();

            // LogoText
            LogoText.AutoSize = true;
            LogoText.Font = new Font("Franklin Gothic Medium", 60F, FontStyle.Regular, GraphicsUnit.Point, 0);
            LogoText.Location = new Point(143, 12);
            LogoText.Name = "LogoText";
            LogoText.Size = new Size(638, 101);
            LogoText.TabIndex = 1;
            LogoText.Text = "DrariRa";

            // OperatorsButton
            OperatorsButton.BackColor = Color.FromArgb(58, 137, 201);
            OperatorsButton.Font = new Font("Franklin Gothic Medium", 20.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            OperatorsButton.ForeColor = Color.White;
            OperatorsButton.Location = new Point(766, 550);
            OperatorsButton.Name = "OperatorsButton";
            OperatorsButton.Size = new Size(246, 100);
            OperatorsButton.TabIndex = 2;
            OperatorsButton.Text = "Operators";
            OperatorsButton.UseVisualStyleBackColor = false;
            OperatorsButton.Click += new EventHandler(OperatorsButton_Click);

            // CloseButton
            CloseButton.BackColor = Color.FromArgb(255, 192, 192);
            CloseButton.Location = new Point(962, 12);
            CloseButton.Name = "CloseButton";
            CloseButton.Size = new Size(50, 25);
            CloseButton.TabIndex = 3;
            CloseButton.Text = "Close";
            CloseButton.UseVisualStyleBackColor = false;
            CloseButton.Click += new EventHandler(CloseButton_Click);

            // LoginLabel
            LoginLabel.AutoSize = true;
            LoginLabel.Font = new Font("Franklin Gothic Medium", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            LoginLabel.Location = new Point(787, 74);
            LoginLabel.Name = "LoginLabel";
            LoginLabel.Size = new Size(93, 18);
            LoginLabel.TabIndex = 5;
            LoginLabel.Text = "[not logged in]";
            LoginLabel.TextAlign = ContentAlignment.MiddleRight;

            // CustomersButton
            CustomersButton.BackColor = Color.FromArgb(156, 196, 228);
            CustomersButton.Font = new Font("Franklin Gothic Medium", 20.25F, FontStyle.Bold);
            CustomersButton.ForeColor = Color.White;
            CustomersButton.Location = new Point(768, 444);
            CustomersButton.Name = "CustomersButton";
            CustomersButton.Size = new Size(246, 100);
            CustomersButton.TabIndex = 6;
            CustomersButton.Text = "Customers";
            CustomersButton.UseVisualStyleBackColor = false;
            CustomersButton.Click += new EventHandler(CustomersButton_Click);

            // WorkloadStatusGrid
            WorkloadStatusGrid.AllowUserToAddRows = false;
            WorkloadStatusGrid.AllowUserToDeleteRows = false;
            WorkloadStatusGrid.AutoGenerateColumns = false;
            WorkloadStatusGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            WorkloadStatusGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeadersStyle.BackColor = SystemColors.Control;
            columnHeadersStyle.Font = new Font("Franklin Gothic Medium", 20.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            columnHeadersStyle.ForeColor = SystemColors.WindowText;
            columnHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = DataGridViewTriState.True;
            WorkloadStatusGrid.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            WorkloadStatusGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            WorkloadStatusGrid.Columns.AddRange(new DataGridViewColumn[] { WorkloadStatusIdColumn, StatusColumn, TotalCustomersColumn, BagsColumn, TotalItemsColumn });
            WorkloadStatusGrid.DataSource = vwWorkloadStatusReportWithCountBindingSource;
            WorkloadStatusGrid.Location = new Point(12, 444);
            WorkloadStatusGrid.Name = "WorkloadStatusGrid";
            WorkloadStatusGrid.ReadOnly = true;
            rowHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeadersStyle.BackColor = SystemColors.Control;
            rowHeadersStyle.Font = new Font("Franklin Gothic Medium", 20.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            rowHeadersStyle.ForeColor = SystemColors.WindowText;
            rowHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeadersStyle.WrapMode = DataGridViewTriState.True;
            WorkloadStatusGrid.RowHeadersDefaultCellStyle = rowHeadersStyle;
            WorkloadStatusGrid.RowHeadersVisible = false;
            WorkloadStatusGrid.RowTemplate.DefaultCellStyle.Font = new Font("Franklin Gothic Medium", 20.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            WorkloadStatusGrid.ScrollBars = ScrollBars.None;
            WorkloadStatusGrid.Size = new Size(748, 312);
            WorkloadStatusGrid.TabIndex = 8;

            // WorkloadStatusIdColumn
            WorkloadStatusIdColumn.DataPropertyName = "WorkloadStatusId";
            WorkloadStatusIdColumn.HeaderText = "WorkloadStatusId";
            WorkloadStatusIdColumn.Name = "WorkloadStatusIdColumn";
            WorkloadStatusIdColumn.ReadOnly = true;
            WorkloadStatusIdColumn.Visible = false;

            // StatusColumn
            StatusColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            StatusColumn.DataPropertyName = "Status";
            statusCellStyle.WrapMode = DataGridViewTriState.False;
            StatusColumn.DefaultCellStyle = statusCellStyle;
            StatusColumn.HeaderText = "Status";
            StatusColumn.Name = "StatusColumn";
            StatusColumn.ReadOnly = true;
            StatusColumn.Width = 115;

            // TotalCustomersColumn
            TotalCustomersColumn.DataPropertyName = "Customers";
            customersCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            customersCellStyle.Format = "N0";
            customersCellStyle.NullValue = null;
            TotalCustomersColumn.DefaultCellStyle = customersCellStyle;
            TotalCustomersColumn.HeaderText = "Customers";
            TotalCustomersColumn.Name = "TotalCustomersColumn";
            TotalCustomersColumn.ReadOnly = true;

            // BagsColumn
            BagsColumn.DataPropertyName = "Bags";
            bagsCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            bagsCellStyle.Format = "N0";
            BagsColumn.DefaultCellStyle = bagsCellStyle;
            BagsColumn.HeaderText = "Bags";
            BagsColumn.Name = "BagsColumn";
            BagsColumn.ReadOnly = true;

            // TotalItemsColumn
            TotalItemsColumn.DataPropertyName = "Items";
            itemsCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            itemsCellStyle.Format = "N0";
            TotalItemsColumn.DefaultCellStyle = itemsCellStyle;
            TotalItemsColumn.HeaderText = "Items";
            TotalItemsColumn.Name = "TotalItemsColumn";
            TotalItemsColumn.ReadOnly = true;

            // vwWorkloadStatusReportWithCountBindingSource
            vwWorkloadStatusReportWithCountBindingSource.DataSource = typeof(vwWorkloadStatusReportWithCount);

            // DateTimeLabel
            DateTimeLabel.AutoSize = true;
            DateTimeLabel.Font = new Font("Franklin Gothic Medium", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            DateTimeLabel.Location = new Point(935, 74);
            DateTimeLabel.Name = "DateTimeLabel";
            DateTimeLabel.Size = new Size(62, 18);
            DateTimeLabel.TabIndex = 9;
            DateTimeLabel.Text = "00:00:00";
            DateTimeLabel.TextAlign = ContentAlignment.MiddleRight;

            // UpdateTimer
            UpdateTimer.Interval = 1000;
            UpdateTimer.Tick += new EventHandler(UpdateTimer_Tick);

            // LastUpdateLabel
            LastUpdateLabel.AutoSize = true;
            LastUpdateLabel.BackColor = SystemColors.AppWorkspace;
            LastUpdateLabel.Font = new Font("Franklin Gothic Medium", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            LastUpdateLabel.Location = new Point(593, 734);
            LastUpdateLabel.Name = "LastUpdateLabel";
            LastUpdateLabel.Size = new Size(85, 17);
            LastUpdateLabel.TabIndex = 10;
            LastUpdateLabel.Text = "[last updated]";
            LastUpdateLabel.TextAlign = ContentAlignment.MiddleRight;

            // BagButton
            BagButton.BackColor = Color.FromArgb(53, 52, 50);
            BagButton.Font = new Font("Franklin Gothic Medium", 35.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            BagButton.ForeColor = Color.White;
            BagButton.Location = new Point(516, 143);
            BagButton.Name = "BagButton";
            BagButton.Size = new Size(246, 295);
            BagButton.TabIndex = 11;
            BagButton.Text = "Bag";
            BagButton.UseVisualStyleBackColor = false;
            BagButton.Click += new EventHandler(BagButton_Click);

            // CountButton
            CountButton.BackColor = Color.FromArgb(78, 77, 74);
            CountButton.Font = new Font("Franklin Gothic Medium", 35.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            CountButton.ForeColor = Color.White;
            CountButton.Location = new Point(12, 143);
            CountButton.Name = "CountButton";
            CountButton.Size = new Size(246, 295);
            CountButton.TabIndex = 12;
            CountButton.Text = "Count";
            CountButton.UseVisualStyleBackColor = false;
            CountButton.Click += new EventHandler(CountButton_Click);

            // SettingsButton
            SettingsButton.BackColor = Color.FromArgb(242, 108, 79);
            SettingsButton.Font = new Font("Franklin Gothic Medium", 20.25F, FontStyle.Bold);
            SettingsButton.ForeColor = Color.White;
            SettingsButton.Location = new Point(766, 656);
            SettingsButton.Name = "SettingsButton";
            SettingsButton.Size = new Size(246, 100);
            SettingsButton.TabIndex = 14;
            SettingsButton.Text = "Settings";
            SettingsButton.UseVisualStyleBackColor = false;
            SettingsButton.Click += new EventHandler(SettingsButton_Click);

            // PackageButton
            PackageButton.BackColor = Color.FromArgb(148, 186, 101);
            PackageButton.Font = new Font("Franklin Gothic Medium", 35.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            PackageButton.ForeColor = Color.White;
            PackageButton.Location = new Point(264, 143);
            PackageButton.Name = "PackageButton";
            PackageButton.Size = new Size(246, 295);
            PackageButton.TabIndex = 15;
            PackageButton.Text = "Pack";
            PackageButton.UseVisualStyleBackColor = false;
            PackageButton.Click += new EventHandler(PackageButton_Click);

            // DispatchButton
            DispatchButton.BackColor = Color.FromArgb(39, 144, 176);
            DispatchButton.Font = new Font("Franklin Gothic Medium", 35.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            DispatchButton.ForeColor = Color.White;
            DispatchButton.Location = new Point(768, 143);
            DispatchButton.Name = "DispatchButton";
            DispatchButton.Size = new Size(246, 295);
            DispatchButton.TabIndex = 16;
            DispatchButton.Text = "Dispatch\n&&\nInvoice";
            DispatchButton.UseVisualStyleBackColor = false;
            DispatchButton.Click += new EventHandler(DispatchButton_Click);

            // ConsoleLogo
            ConsoleLogo.Image = (Image)resources.GetObject("ConsoleLogo.Image");
            ConsoleLogo.Location = new Point(12, 12);
            ConsoleLogo.Name = "ConsoleLogo";
            ConsoleLogo.Size = new Size(125, 125);
            ConsoleLogo.TabIndex = 4;
            ConsoleLogo.TabStop = false;
            ConsoleLogo.Click += new EventHandler(ConsoleLogo_Click);

            // LogoutButton
            LogoutButton.BackColor = Color.FromArgb(255, 192, 192);
            LogoutButton.Location = new Point(900, 12);
            LogoutButton.Name = "LogoutButton";
            LogoutButton.Size = new Size(56, 25);
            LogoutButton.TabIndex = 17;
            LogoutButton.Text = "Logout";
            LogoutButton.UseVisualStyleBackColor = false;
            LogoutButton.Click += new EventHandler(LogoutButton_Click);

            // ConsoleForm
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1024, 768);
            Controls.Add(LogoutButton);
            Controls.Add(DispatchButton);
            Controls.Add(PackageButton);
            Controls.Add(SettingsButton);
            Controls.Add(CountButton);
            Controls.Add(BagButton);
            Controls.Add(LastUpdateLabel);
            Controls.Add(DateTimeLabel);
            Controls.Add(WorkloadStatusGrid);
            Controls.Add(CustomersButton);
            Controls.Add(LoginLabel);
            Controls.Add(ConsoleLogo);
            Controls.Add(CloseButton);
            Controls.Add(OperatorsButton);
            Controls.Add(LogoText);
            FormBorderStyle = FormBorderStyle.None;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "ConsoleForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "DrariRa";
            Activated += new EventHandler(ConsoleForm_Activated);
            FormClosing += new FormClosingEventHandler(ConsoleForm_FormClosing);
            Load += new EventHandler(Console_Load);
            Leave += new EventHandler(ConsoleForm_Leave);
            ((ISupportInitialize)WorkloadStatusGrid).EndInit();
            ((ISupportInitialize)vwWorkloadStatusReportWithCountBindingSource).EndInit();
            ((ISupportInitialize)ConsoleLogo).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

    }
}
