/*
 * Station listing dispatches still Packged or Invoiced, with their customer, ordered by
 * DispatchId. Moving a row on advances its dispatch one step and prints a slip. Packged becomes
 * Invoiced with an invoice of counted items and a total, and Invoiced becomes Dispatched with a
 * dispatch note.
 */
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Common;
using Microsoft.PointOfService;

namespace DrariRa
{
    /// <summary>
    /// Dispatch and invoice: a tap on a packaged dispatch invoices it and prints the invoice, a tap
    /// on an invoiced one dispatches it and prints the dispatch note.
    /// </summary>
    public class DispatchForm : StationForm
    {
        public DispatchForm(PosPrinter posPrinter, ConsoleForm console, OperatorLogin operatorLogin)
            : base(posPrinter, console, operatorLogin, "Dispatch && Invoice")
        {
        }

        protected override IList ReadRows(DataModel db)
        {
            // The joins and the filter run in the database; AsEnumerable switches to memory so the
            // status id can be turned into its enum name, for example 2 into "Invoiced".
            return (from d in db.Dispatches
                    join w in db.Workloads on d.WorkloadId equals w.WorkloadId
                    join c in db.Customers on w.CustomerId equals c.CustomerId
                    where d.DispatchStatusId == (int)DispatchStatusEnum.Packged || d.DispatchStatusId == (int)DispatchStatusEnum.Invoiced
                    orderby d.DispatchId
                    select new { d.DispatchId, c.Name, d.DispatchStatusId }).AsEnumerable()
                .Select(d => new { Dispatch = d.DispatchId, Customer = d.Name, Status = ((DispatchStatusEnum)d.DispatchStatusId).ToString() }).ToList();
        }

        protected override void MoveOn(DataModel db, DataGridViewRow row)
        {
            // Cell 0 holds the DispatchId from ReadRows, and Find returns a tracked entity, so the
            // status change below is written by SaveChanges.
            var dispatch = db.Dispatches.Find(row.Cells[0].Value);
            var header = new[] { row.Cells[1].Value.ToString(), "Dispatch " + dispatch.DispatchId };
            if (dispatch.DispatchStatusId == (int)DispatchStatusEnum.Packged)
            {
                dispatch.DispatchStatusId = (int)DispatchStatusEnum.Invoiced;
                db.SaveChanges();
                var items = CountedItems(db, dispatch.WorkloadId);
                // The items are read by the dispatch's workload. Counts of 3 and 5, for example,
                // print their two item lines and then "Total: 8".
                Print(posPrinter, new[] { "Invoice" }.Concat(header).Concat(CountLines(items)).Concat(new[] { "Total: " + items.Sum(i => i.Value) }));
            }
            else
            {
                // ReadRows lists only Packged and Invoiced dispatches, so a dispatch that is not
                // Packged is expected to be Invoiced here.
                dispatch.DispatchStatusId = (int)DispatchStatusEnum.Dispatched;
                db.SaveChanges();
                Print(posPrinter, new[] { "Dispatch note" }.Concat(header));
            }
        }
    }
}
