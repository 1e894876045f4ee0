/*
 * Checks the three stations after counting: Package, Bag and Dispatch. Each is a grid where a tap
 * on a row moves that workload one stage on. Counted seeds a workload as the Count station would
 * leave it, and Move and Status set and read its status directly. Each test therefore starts at
 * the stage it checks, then reads the grid, the printer file and the database.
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
    public class StationTests : TestBase
    {
        [Fact]
        public void PackListsCountedWorkloadsAndPacksTheTappedOne()
        {
            var ann = Counted("Ann", 4);
            Counted("Bob", 2);
            var console = StartConsole();
            Click(console, "PackageButton");
            var pack = Open<PackageForm>();
            Assert.Equal(new[] { "1 Ann 4", "2 Bob 2" }, Rows(pack, "Grid"));

            // Raise walks up to StationForm's handler, which runs MoveOn for Ann's row, reloads
            // the grid and restarts the console timers.
            Raise(pack, "Grid_CellClick", new DataGridViewCellEventArgs(0, 0));
            Assert.Equal(new[] { "2 Bob 2" }, Rows(pack, "Grid"));
            Assert.Equal((int)WorkflowStatusEnum.Packaged, Status(ann));
            // The ticket ends in two newlines because Print appends them after the joined lines.
            Assert.EndsWith("Package\nAnn\nWorkload 1\nItems: 4\n\n", File.ReadAllText(printerFile));
            console.StartTimers();
            Assert.NotEqual(Color.Gray, Get<Button>(console, "BagButton").BackColor);
        }

        [Fact]
        public void BagAddsTheDispatchWithoutAPrinter()
        {
            // With POSPRINTER_OUTPUT unset no printer device is found, and Print returns early
            // without a printer, yet the Bag step must still work.
            Environment.SetEnvironmentVariable("POSPRINTER_OUTPUT", null);
            var ann = Counted("Ann", 4);
            Move(ann, WorkflowStatusEnum.Packaged);
            var console = StartConsole();
            Click(console, "BagButton");
            var bag = Open<BagForm>();
            Assert.Equal(new[] { "1 Ann" }, Rows(bag, "Grid"));

            Raise(bag, "Grid_CellClick", new DataGridViewCellEventArgs(0, 0));
            Assert.Empty(Rows(bag, "Grid"));
            using (var db = new DataModel())
            {
                var dispatch = db.Dispatches.Single();
                // The dispatch belongs to Ann's workload, is in the packaged status and records
                // operator 2, the login StartConsole uses.
                Assert.Equal(new[] { ann.WorkloadId, (int)DispatchStatusEnum.Packged, 2 }, new[] { dispatch.WorkloadId, dispatch.DispatchStatusId, dispatch.OperatorLoginId });
            }
            Assert.Equal(Color.Gray, Get<Button>(console, "BagButton").BackColor);
            Assert.NotEqual(Color.Gray, Get<Button>(console, "DispatchButton").BackColor);
        }

        [Fact]
        public void DispatchInvoicesThenDispatches()
        {
            var ann = Counted("Ann", 4);
            Move(ann, WorkflowStatusEnum.Packaged);
            using (var db = new DataModel())
            {
                db.Add(new Dispatch { WorkloadId = ann.WorkloadId, DispatchStatusId = (int)DispatchStatusEnum.Packged, OperatorLoginId = 2 });
                db.SaveChanges();
            }
            var console = StartConsole();
            Click(console, "DispatchButton");
            var dispatch = Open<DispatchForm>();

            // The first tap invoices the dispatch and prints the invoice with its total, and the
            // row stays listed as Invoiced.
            Raise(dispatch, "Grid_CellClick", new DataGridViewCellEventArgs(0, 0));
            Assert.Equal(new[] { "1 Ann Invoiced" }, Rows(dispatch, "Grid"));
            Assert.EndsWith("Invoice\nAnn\nDispatch 1\nShirt Small: 4\nTotal: 4\n\n", File.ReadAllText(printerFile));

            // A second tap on the same row dispatches it and prints the note, emptying the list
            // and greying the Dispatch button.
            Raise(dispatch, "Grid_CellClick", new DataGridViewCellEventArgs(0, 0));
            Assert.Empty(Rows(dispatch, "Grid"));
            Assert.EndsWith("Dispatch note\nAnn\nDispatch 1\n\n", File.ReadAllText(printerFile));
            Assert.Equal(Color.Gray, Get<Button>(console, "DispatchButton").BackColor);
        }

        /// <summary>A workload that the Count station has counted: BaggedWeighted, with its shirts on the invoice.</summary>
        private static Workload Counted(string customerName, int shirts)
        {
            var workload = AddWorkload(customerName, WorkflowStatusEnum.BaggedWeighted);
            var shirt = AddItemType("Shirt", 1);
            using (var db = new DataModel())
            {
                // The invoice is made from the workload's counts under operator 2, and the shirt
                // line is attached to it, so the Package station sees the count.
                var invoice = db.GenerateInvoiceFromWorkloadCounts(workload.WorkloadId, 2).First();
                db.Add(new InvoiceItem { InvoiceId = invoice.InvoiceId, InventoryItemTypeId = shirt, ItemCount = shirts });
                db.SaveChanges();
            }
            return workload;
        }

        private static void Move(Workload workload, WorkflowStatusEnum status)
        {
            using (var db = new DataModel())
            {
                db.Workloads.Find(workload.WorkloadId).WorkloadStatusId = (int)status;
                db.SaveChanges();
            }
        }

        private static int Status(Workload workload)
        {
            using (var db = new DataModel())
            {
                return db.Workloads.Find(workload.WorkloadId).WorkloadStatusId;
            }
        }
    }
}
