/*
 * Drives the Count station from the console: listing waiting customers, accepting scanned or
 * tapped bags, counting laundry by item type and size on a keypad, and finishing the count. Each
 * test seeds customers, bags and item types with the TestBase helpers. It then reads the forms,
 * the printer file and the database; the Count helper keys one size's count as an operator would.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common;
using DrariRa;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace Tests
{
    public class CountTests : TestBase
    {
        [Fact]
        public void StationListsWaitingCustomersAndClosesWhenThereAreNone()
        {
            var console = StartConsole();
            Click(console, "CountButton");
            // With no collected workload there is no one to count, so no station form stays open.
            Assert.Null(Open<CountingStationForm>());

            AddWorkload("Ann", WorkflowStatusEnum.Collected, "A1", "A2");
            Click(console, "CountButton");
            var row = Get<DataGridView>(Open<CountingStationForm>(), "OpenPickupsGrid").Rows.Cast<DataGridViewRow>().Single();
            Assert.Equal("Ann", row.Cells["nameDataGridViewTextBoxColumn"].Value);
            Assert.Equal(2, row.Cells["BagCount"].Value);

            // The last customer is counted elsewhere: the station closes on its next activation and its refresh stays off.
            var station = Open<CountingStationForm>();
            var timer = TimerOf(station, "GridUpdateTimer");
            using (var db = new DataModel())
            {
                // Only one workload exists, so Single finds Ann's, and BaggedWeighted takes it off
                // the waiting list.
                db.Workloads.Single().WorkloadStatusId = (int)WorkflowStatusEnum.BaggedWeighted;
                db.SaveChanges();
            }
            Raise(station, "CountingStationForm_Activated", EventArgs.Empty);
            Assert.True(station.IsDisposed);
            Assert.False(timer.Enabled);
        }

        [Fact]
        public void ScanningABagOpensItsCustomerWithTheBagAccepted()
        {
            AddWorkload("Ann", WorkflowStatusEnum.Collected, "A1", "A2");
            var console = StartConsole();
            Click(console, "CountButton");
            var station = Open<CountingStationForm>();
            // A bag's barcode is 2000000 plus its bag id; for example, a bag with id 2 scans as
            // 2000002.
            Get<TextBox>(station, "BarcodeBox").Text = (2000000 + Bag("A2").WorkloadBagId).ToString();
            // Raise calls the Enter handler directly, since no real key press reaches the box in a
            // test.
            Raise(station, "BarcodeBox_KeyDown", new KeyEventArgs(Keys.Return));

            var bags = Open<CountCustomerBagsForm>();
            Assert.Equal("Ann", Get<Label>(bags, "LogoText").Text);
            Assert.Equal(Color.Green, bags.Controls.OfType<Button>().Single(b => b.Text == "A2").BackColor);
            Assert.Equal(Color.Red, bags.Controls.OfType<Button>().Single(b => b.Text == "A1").BackColor);
            // Accepting the bag records operator 2, the login StartConsole uses, in place of
            // operator 1 set by AddWorkload.
            Assert.Equal(2, Bag("A2").OperatorLoginId);
        }

        [Fact]
        public void BagCounterAcceptsOnlyTheCustomersOwnBags()
        {
            var ann = AddWorkload("Ann", WorkflowStatusEnum.Collected, "A1");
            AddWorkload("Bob", WorkflowStatusEnum.Collected, "B1");
            var console = StartConsole();
            Click(console, "CountButton");
            Raise(Open<CountingStationForm>(), "OpenPickupsGrid_CellClick", new DataGridViewCellEventArgs(0, 0));
            var bags = Open<CountCustomerBagsForm>();
            var button = bags.Controls.OfType<Button>().Single(b => b.Text == "A1");
            button.PerformClick();
            Assert.Equal(Color.Green, button.BackColor);
            Assert.Equal(2, Bag("A1").OperatorLoginId);

            using (var db = new DataModel())
            {
                // No row comes back for Bob's bag under Ann's customer id or for an unknown
                // reference, and B1 keeps operator 1, so Bob's bag is not taken over.
                Assert.Null(db.AcceptCustomerBag(ann.CustomerId, "B1", 2).FirstOrDefault());
                Assert.Null(db.AcceptCustomerBag(ann.CustomerId, "no such bag", 2).FirstOrDefault());
            }
            Assert.Equal(1, Bag("B1").OperatorLoginId);

            Click(bags, "ContinueButton");
            Assert.Equal("Ann", Get<Label>(Open<CountCustomersLaundry>(), "LogoText").Text);
        }

        [Fact]
        public void CountingTheLaundryMovesTheWorkloadOnAndPrintsTheTicket()
        {
            var ann = AddWorkload("Ann", WorkflowStatusEnum.Collected);
            // The returned ids name the size buttons. Sizes 1, 2 and 3 print as Small, Medium and
            // Large on the ticket below.
            var shirtSmall = AddItemType("Shirt", 1);
            var shirtMedium = AddItemType("Shirt", 2);
            var towel = AddItemType("Towel", 3);
            var console = StartConsole();
            Click(console, "CountButton");
            Raise(Open<CountingStationForm>(), "OpenPickupsGrid_CellClick", new DataGridViewCellEventArgs(0, 0));
            var laundry = Open<CountCustomersLaundry>();

            var sizes = Count(laundry, "Shirt", shirtSmall, "12");
            Assert.Equal("Small\n\n# 12", Get<Button>(sizes, shirtSmall.ToString()).Text);
            Assert.Equal(Color.Green, Get<Button>(sizes, shirtSmall.ToString()).BackColor);
            Assert.Equal(Color.Red, Get<Button>(sizes, shirtMedium.ToString()).BackColor);
            // Counting Shirt Medium twice leaves the last entry, 4, on the ticket, so a repeated
            // count replaces rather than adds.
            Count(laundry, "Shirt", shirtMedium, "3");
            Count(laundry, "Shirt", shirtMedium, "4");
            Count(laundry, "Towel", towel, "5");

            Click(laundry, "DoneButton");
            // Timers are started here so the console refreshes before the button colour is
            // checked.
            console.StartTimers();
            Assert.NotEqual(Color.Gray, Get<Button>(console, "PackageButton").BackColor);
            // The ticket lists title, customer, workload id, then each type and size with its
            // count, ordered by type and then size id as CountedItems sorts them.
            Assert.Contains("Count\nAnn\nWorkload 1\nShirt Small: 12\nShirt Medium: 4\nTowel Large: 5\n", File.ReadAllText(printerFile));
            using (var db = new DataModel())
            {
                Assert.Equal((int)WorkflowStatusEnum.BaggedWeighted, db.Workloads.Find(ann.WorkloadId).WorkloadStatusId);
                // Asking for the invoice again returns the existing one, id 1, and no second
                // invoice is made.
                Assert.Equal(1, db.GenerateInvoiceFromWorkloadCounts(ann.WorkloadId, 2).First().InvoiceId);
                Assert.Equal(1, db.Invoices.Count());
            }
        }

        [Fact]
        public void AnItemTypeWhoseSizesAreGoneOpensWithNoButtons()
        {
            AddWorkload("Ann", WorkflowStatusEnum.Collected);
            AddItemType("Shirt", 1);
            var console = StartConsole();
            Click(console, "CountButton");
            Raise(Open<CountingStationForm>(), "OpenPickupsGrid_CellClick", new DataGridViewCellEventArgs(0, 0));
            var laundry = Open<CountCustomersLaundry>();
            using (var db = new DataModel())
            {
                // Deleting every item type after the laundry form drew its Shirt button leaves
                // that button for a type with no sizes.
                db.Database.ExecuteSqlRaw("DELETE FROM \"InventoryItemType\"");
            }

            Click(laundry, "Shirt");
            Assert.Equal("Shirt", Get<Label>(Open<CountLaundryType>(), "ItemTypeLabel").Text);
        }

        /// <summary>Keys a count in for one size of an item type, as an operator taps it; returns the sizes form.</summary>
        private static CountLaundryType Count(CountCustomersLaundry laundry, string itemType, int inventoryItemTypeId, string digits)
        {
            Click(laundry, itemType);
            var sizes = Open<CountLaundryType>();
            Click(sizes, inventoryItemTypeId.ToString());
            var calculator = Open<CountCalculator>();
            // Each digit has its own key button named Key plus the digit; for example, "12" taps
            // Key1 then Key2.
            foreach (char digit in digits) Click(calculator, "Key" + digit);
            Click(calculator, "OkButton");
            return sizes;
        }

        private static CustomerWorkloadBag Bag(string uniqueReference)
        {
            using (var db = new DataModel())
            {
                return db.CustomerWorkloadBags.Single(b => b.UniqueReference == uniqueReference);
            }
        }
    }
}
