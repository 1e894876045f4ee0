/*
 * Checks the administrator's editing screens through the console. An operator added in the grid
 * logs in with plain Operator rights, and customers are added and then renamed. Item types saved
 * in Settings show up as size buttons at the Count station. A save with a row missing its required
 * value stores none of the rows.
 */
using System.Linq;
using System.Windows.Forms;
using Common;
using DrariRa;
using Xunit;

namespace Tests
{
    public class AdministratorTests : TestBase
    {
        [Fact]
        public void AnOperatorAddedByTheAdministratorLogsInWithoutAdministratorRights()
        {
            var console = StartConsole();
            Click(console, "OperatorsButton");
            var operators = Open<OperatorsForm>();
            // TestBase deletes operators with ids above 2, so only the two reference operators
            // remain. Each row reads username, password and role, and the double space is the
            // system operator's empty password cell.
            Assert.Equal(new[] { "system  Operator", "admin admin Administrator" }, Rows(operators, "Grid"));
            Grid(operators).Rows.Add("olga", "secret", "Operator");
            Assert.True(operators.Save());

            Click(console, "LogoutButton");
            var login = Open<LoginForm>();
            Get<TextBox>(login, "UsernameBox").Text = "olga";
            Get<TextBox>(login, "PasswordBox").Text = "secret";
            Click(login, "LoginButton");
            Assert.Equal("olga, Operator", Get<Label>(console, "LoginLabel").Text);
        }

        [Fact]
        public void CustomersAreAddedAndRenamed()
        {
            var console = StartConsole();
            Click(console, "CustomersButton");
            var customers = Open<CustomersForm>();
            Grid(customers).Rows.Add("Ann");
            Grid(customers).Rows.Add("Bob");
            Assert.True(customers.Save());
            // Renaming a row after the first save shows that Save updates a stored row: reopening
            // lists two customers, not three.
            Grid(customers).Rows[1].Cells[0].Value = "Bea";
            Assert.True(customers.Save());
            customers.Close();

            Click(console, "CustomersButton");
            Assert.Equal(new[] { "Ann", "Bea" }, Rows(Open<CustomersForm>(), "Grid"));
        }

        [Fact]
        public void ItemTypesAddedInSettingsAreCountedInTheirSizes()
        {
            var console = StartConsole();
            Click(console, "SettingsButton");
            var settings = Open<SettingsForm>();
            Grid(settings).Rows.Add("Sheet", "Small");
            Grid(settings).Rows.Add("Sheet", "Large");
            Assert.True(settings.Save());

            AddWorkload("Ann", WorkflowStatusEnum.Collected);
            Click(console, "CountButton");
            // Row 0 is the only waiting customer, Ann. The button clicked next is named Sheet
            // after the item type saved above.
            Raise(Open<CountingStationForm>(), "OpenPickupsGrid_CellClick", new DataGridViewCellEventArgs(0, 0));
            Click(Open<CountCustomersLaundry>(), "Sheet");
            var sizes = Open<CountLaundryType>().Controls.OfType<Button>().Where(b => b.Name != "CloseButton");
            // A size button reads its size, a blank line and its count so far, zero before
            // counting. Sorting makes the check ignore button order.
            Assert.Equal(new[] { "Large\n\n# 0", "Small\n\n# 0" }, sizes.Select(b => b.Text).OrderBy(t => t));
        }

        [Fact]
        public void ARowWithoutItsRequiredFieldIsRefusedWhole()
        {
            var console = StartConsole();
            Click(console, "CustomersButton");
            var customers = Open<CustomersForm>();
            Grid(customers).Rows.Add("Ann");
            Grid(customers).Rows.Add("");
            Assert.False(customers.Save());
            using (var db = new DataModel())
            {
                Assert.Empty(db.Customers);
            }
        }

        private static DataGridView Grid(Form form)
        {
            return Get<DataGridView>(form, "Grid");
        }
    }
}
