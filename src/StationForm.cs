using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Common;
using Microsoft.PointOfService;

namespace DrariRa
{
    /// <summary>
    /// A station after counting: its grid lists what lights its console button, and a tap on a row
    /// moves that row one stage on, printing a ticket when there is a printer.
    /// </summary>
    public abstract class StationForm : GridForm
    {
        protected PosPrinter posPrinter;
        private ConsoleForm console;

        protected StationForm(PosPrinter posPrinter, ConsoleForm console, OperatorLogin operatorLogin, string title)
            : base(operatorLogin, title)
        {
            this.posPrinter = posPrinter;
            this.console = console;
            Grid.AllowUserToAddRows = false;
            Grid.ReadOnly = true;
            Grid.CellClick += Grid_CellClick;
        }

        /// <summary>The rows to list; the first column of each is the id that MoveOn receives.</summary>
        protected abstract IList ReadRows(DataModel db);

        protected abstract void MoveOn(DataModel db, DataGridViewRow row);

        protected override void LoadRows()
        {
            using (var db = new DataModel())
            {
                Grid.DataSource = ReadRows(db);
            }
        }

        /// <summary>Prints the stored logo, then each line, on the receipt; nothing without a printer.</summary>
        internal static void Print(PosPrinter posPrinter, IEnumerable<string> lines)
        {
            if (posPrinter == null) return;
            posPrinter.PrintNormal(PrinterStation.Receipt, "\u001b|1B" + string.Join("\n", lines) + "\n\n");
        }

        /// <summary>Each counted item type and size of the workload with its count.</summary>
        internal static List<KeyValuePair<string, int>> CountedItems(DataModel db, int workloadId)
        {
            return (from item in db.InvoiceItems
                    join invoice in db.Invoices on item.InvoiceId equals invoice.InvoiceId
                    join type in db.InventoryItemTypes on item.InventoryItemTypeId equals type.InventoryItemTypeId
                    where invoice.WorkloadId == workloadId
                    orderby type.ItemType, type.InventoryItemTypeSizeId
                    select new { type.ItemType, type.InventoryItemTypeSize.Size, item.ItemCount }).AsEnumerable()
                .Select(i => new KeyValuePair<string, int>(i.ItemType + " " + i.Size, i.ItemCount)).ToList();
        }

        internal static IEnumerable<string> CountLines(List<KeyValuePair<string, int>> items)
        {
            return items.Select(i => string.Format("{0}: {1}", i.Key, i.Value));
        }

        #region Events

        private void Grid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;
            using (var db = new DataModel())
            {
                MoveOn(db, Grid.Rows[e.RowIndex]);
            }
            LoadRows();
            if (console != null) console.StartTimers();
        }

        #endregion
    }
}
