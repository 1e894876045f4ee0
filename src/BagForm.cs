/*
 * Lists workloads from the packages-ready-for-dispatch view and, when the station moves a row on,
 * records a new Dispatch for that workload and prints a three-line bag label. ReadRows fixes the
 * column order that MoveOn reads back: cell 0 is the workload id and cell 1 the customer name.
 */
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Common;
using Microsoft.PointOfService;

namespace DrariRa
{
    /// <summary>Bags packages for dispatch: a tap adds the workload's Dispatch and prints its bag label.</summary>
    public class BagForm : StationForm
    {
        public BagForm(PosPrinter posPrinter, ConsoleForm console, OperatorLogin operatorLogin)
            : base(posPrinter, console, operatorLogin, "Bag")
        {
        }

        protected override IList ReadRows(DataModel db)
        {
            return db.vwPackagesReadyForDispatches.OrderBy(p => p.WorkloadId)
                .Select(p => new { Workload = p.WorkloadId, Customer = p.Name }).ToList();
        }

        protected override void MoveOn(DataModel db, DataGridViewRow row)
        {
            // New dispatches start in the Packged status, which is one of the two statuses
            // DispatchForm lists.
            var dispatch = new Dispatch
            {
                WorkloadId = (int)row.Cells[0].Value,
                DispatchStatusId = (int)DispatchStatusEnum.Packged,
                OperatorLoginId = operatorLogin.OperatorLoginId
            };
            db.Dispatches.Add(dispatch);
            // SaveChanges runs before printing because it is what fills in the generated
            // DispatchId, so the label shows the number the database assigned.
            db.SaveChanges();
            Print(posPrinter, new[] { "Bag", row.Cells[1].Value.ToString(), "Dispatch " + dispatch.DispatchId });
        }
    }
}
