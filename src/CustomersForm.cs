/*
 * Administrator grid for customers, with one text column bound to Name.
 */
using Common;

namespace DrariRa
{
    public class CustomersForm : EditForm<Customer>
    {
        public CustomersForm(OperatorLogin operatorLogin)
            : base(operatorLogin, "Customers", TextColumn("Name"))
        {
        }
    }
}
