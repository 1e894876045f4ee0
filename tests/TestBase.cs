using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Common;
using DrariRa;
using Microsoft.EntityFrameworkCore;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts on the reference rows alone, drives the forms as the console opens them
    /// and closes every form after it. The printer file is POSPRINTER_OUTPUT's.
    /// </summary>
    public abstract class TestBase : IDisposable
    {
        protected readonly string printerFile = Path.GetTempFileName();
        /// <summary>The console's shared printer, null when it has none.</summary>
        protected static readonly FieldInfo consolePrinter = typeof(ConsoleForm).GetField("posPrinter", BindingFlags.Static | BindingFlags.NonPublic);

        protected TestBase()
        {
            Environment.SetEnvironmentVariable("POSPRINTER_OUTPUT", printerFile);
            // As in a new process, the console has no printer until it starts.
            consolePrinter.SetValue(null, null);
            using (var db = new DataModel())
            {
                db.Database.ExecuteSqlRaw("TRUNCATE \"Customer\", \"InventoryItemType\" RESTART IDENTITY CASCADE; DELETE FROM \"OperatorLogin\" WHERE \"OperatorLoginId\" > 2");
            }
        }

        public void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToList())
            {
                form.Close();
            }
            File.Delete(printerFile);
        }

        protected static T Open<T>() where T : Form
        {
            Application.DoEvents();
            return Application.OpenForms.OfType<T>().LastOrDefault(form => !form.IsDisposed);
        }

        protected static T Get<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        protected static void Click(Control parent, string name)
        {
            Get<Button>(parent, name).PerformClick();
        }

        /// <summary>The grid's rows, each as its cell values joined by spaces.</summary>
        protected static string[] Rows(Form form, string grid)
        {
            return Get<DataGridView>(form, grid).Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();
        }

        /// <summary>A form's private timer, to see whether it still ticks.</summary>
        protected static Timer TimerOf(Form form, string name)
        {
            return (Timer)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>Runs an event handler that no control of a test can raise, such as a key or a cell click.</summary>
        protected static void Raise(object target, string handler, EventArgs e)
        {
            var type = target.GetType();
            while (type.GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic) == null) type = type.BaseType;
            type.GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { null, e });
        }

        protected static ConsoleForm StartConsole(string username = "admin", string password = "admin")
        {
            var console = new ConsoleForm();
            console.Show();
            var login = Open<LoginForm>();
            Get<TextBox>(login, "UsernameBox").Text = username;
            Get<TextBox>(login, "PasswordBox").Text = password;
            Click(login, "LoginButton");
            return console;
        }

        /// <summary>A customer with a workload in the given status and bags that collection left with operator 1.</summary>
        protected static Workload AddWorkload(string customerName, WorkflowStatusEnum status, params string[] bagReferences)
        {
            using (var db = new DataModel())
            {
                var customer = new Customer { Name = customerName };
                var customerLogin = new CustomerLogin { Customer = customer };
                db.Add(customerLogin);
                db.SaveChanges();
                var workload = new Workload { CustomerId = customer.CustomerId, WorkloadStatusId = (int)status };
                db.Add(workload);
                db.SaveChanges();
                foreach (var reference in bagReferences)
                {
                    db.Add(new CustomerWorkloadBag { WorkloadId = workload.WorkloadId, CustomerLoginId = customerLogin.CustomerLoginId, OperatorLoginId = 1, UniqueReference = reference });
                }
                db.SaveChanges();
                return workload;
            }
        }

        protected static int AddItemType(string itemType, int inventoryItemTypeSizeId)
        {
            using (var db = new DataModel())
            {
                var inventoryItemType = new InventoryItemType { ItemType = itemType, InventoryItemTypeSizeId = inventoryItemTypeSizeId };
                db.Add(inventoryItemType);
                db.SaveChanges();
                return inventoryItemType.InventoryItemTypeId;
            }
        }
    }
}
