/*
 * Pack station listing BaggedWeighted and Dispatched workloads with their customer and item total.
 * Moving a row on sets the workload to Packaged and prints a package label. The base class gets
 * null for the console.
 */
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Common;
using Microsoft.PointOfService;

namespace DrariRa
{
    /// <summary>Packs counted workloads: a tap makes the workload Packaged and prints its package label.</summary>
    public class PackageForm : StationForm
    {
        public PackageForm(PosPrinter posPrinter, OperatorLogin operatorLogin)
            : base(posPrinter, null, operatorLogin, "Pack")
        {
        }

        protected override IList ReadRows(DataModel db)
        {
            return (from w in db.Workloads
                    join c in db.Customers on w.CustomerId equals c.CustomerId
                    where w.WorkloadStatusId == (int)WorkflowStatusEnum.BaggedWeighted || w.WorkloadStatusId == (int)WorkflowStatusEnum.Dispatched
                    orderby w.WorkloadId
                    select new
                    {
                        // Items sums ItemCount over the invoice items of every invoice for this
                        // workload; counts of 4 and 6, for example, give 10.
                        Workload = w.WorkloadId,
                        Customer = c.Name,
                        Items = db.InvoiceItems.Where(i => db.Invoices.Any(v => v.InvoiceId == i.InvoiceId && v.WorkloadId == w.WorkloadId)).Sum(i => i.ItemCount)
                    }).ToList();
        }

        protected override void MoveOn(DataModel db, DataGridViewRow row)
        {
            // Cell 0 is the workload id, and Find returns a tracked entity, so SaveChanges writes
            // the new status.
            var workload = db.Workloads.Find(row.Cells[0].Value);
            workload.WorkloadStatusId = (int)WorkflowStatusEnum.Packaged;
            db.SaveChanges();
            // The item total comes from the grid's third cell as it was when the list loaded; it
            // is not recounted.
            Print(posPrinter, new[] { "Package", row.Cells[1].Value.ToString(), "Workload " + workload.WorkloadId, "Items: " + row.Cells[2].Value });
        }
    }
}
