/*
 * Checks the console's start, login, dashboard and logout. Starting claims the receipt printer and
 * stores its logo, closing releases it, and a printer path that cannot be written leaves the
 * console running without a printer. The dashboard test seeds workloads directly in the database,
 * then reads the status grid and the station button colours.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common;
using DrariRa;
using Xunit;

namespace Tests
{
    public class ConsoleTests : TestBase
    {
        [Fact]
        public void StartClaimsThePrinterAndCloseReleasesIt()
        {
            var console = new ConsoleForm();
            console.Show();
            Assert.NotNull(Open<LoginForm>());
            // The printer file records each call in order, so claim directly followed by the
            // stored 125 by 125 logo as bitmap 1 shows the logo is stored after the claim.
            Assert.Contains("[claimed]\n[bitmap 1: printerLogo.bmp 125x125] stored\n", File.ReadAllText(printerFile));

            console.Close();
            Assert.EndsWith("[released]\n[closed]\n", File.ReadAllText(printerFile));
        }

        [Fact]
        public void StartRunsWithoutThePrinterWhenItCannotBeOpened()
        {
            // printerFile is an existing file, so a path beneath it cannot be written. The
            // printer's Open then throws, and the console must carry on with its shared printer
            // left null.
            Environment.SetEnvironmentVariable("POSPRINTER_OUTPUT", Path.Combine(printerFile, "printer.txt"));
            new ConsoleForm().Show();
            Assert.NotNull(Open<LoginForm>());
            Assert.Null(consolePrinter.GetValue(null));
        }

        [Fact]
        public void LoginRefusesAWrongOrEmptyEntry()
        {
            var console = StartConsole("admin", "wrong");
            var login = Open<LoginForm>();
            Assert.Equal("Wrong username or password.", Get<Label>(login, "MessageLabel").Text);
            Get<TextBox>(login, "UsernameBox").Text = "system";
            Get<TextBox>(login, "PasswordBox").Text = "";
            Click(login, "LoginButton");
            // An empty password is refused as well, so no operator is logged in yet.
            Assert.Null(console.operatorLogin);

            Get<TextBox>(login, "PasswordBox").Text = "admin";
            Get<TextBox>(login, "UsernameBox").Text = "admin";
            Click(login, "LoginButton");
            Assert.Equal("admin, Administrator", Get<Label>(console, "LoginLabel").Text);
            Assert.Null(Open<LoginForm>());
        }

        [Fact]
        public void DashboardCountsTheRowsAndLightsTheStations()
        {
            AddWorkload("Ann", WorkflowStatusEnum.Collected, "A1", "A2");
            var counted = AddWorkload("Bob", WorkflowStatusEnum.BaggedWeighted, "B1");
            using (var db = new DataModel())
            {
                db.Add(new InventoryItemType { ItemType = "Shirt", InventoryItemTypeSizeId = 1 });
                var invoice = db.GenerateInvoiceFromWorkloadCounts(counted.WorkloadId, 2).First();
                db.Add(new InvoiceItem { InvoiceId = invoice.InvoiceId, InventoryItemTypeId = 1, ItemCount = 7 });
                db.SaveChanges();
            }

            var console = StartConsole();
            // Each row reads status id, status name, workloads, bags and items. Ann's collected
            // workload has bags A1 and A2, and Bob's counted one has one bag and an invoice line
            // of 7.
            Assert.Equal(new[] { "1 Collected 1 2 0", "2 BaggedWeighted 1 1 7", "3 Dispatched 0 0 0", "4 Packaged 0 0 0" }, Rows(console, "WorkloadStatusGrid"));
            // Count and Package light up because their statuses hold workloads, while Bag and
            // Dispatch stay grey.
            Assert.NotEqual(Color.Gray, Get<Button>(console, "CountButton").BackColor);
            Assert.NotEqual(Color.Gray, Get<Button>(console, "PackageButton").BackColor);
            Assert.Equal(Color.Gray, Get<Button>(console, "BagButton").BackColor);
            Assert.Equal(Color.Gray, Get<Button>(console, "DispatchButton").BackColor);
        }

        [Fact]
        public void LogoutStopsTheTimerAndAsksForALoginAgain()
        {
            var console = StartConsole();
            Assert.True(TimerOf(console, "UpdateTimer").Enabled);

            Click(console, "LogoutButton");
            Assert.False(TimerOf(console, "UpdateTimer").Enabled);
            Assert.Null(console.operatorLogin);
            Assert.NotNull(Open<LoginForm>());
        }
    }
}
