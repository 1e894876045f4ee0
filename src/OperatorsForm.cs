/*
 * Administrator grid for operator logins: username and password as text columns, and the role
 * picked from OperatorRoles by RoleName.
 */
using Common;

namespace DrariRa
{
    public class OperatorsForm : EditForm<OperatorLogin>
    {
        public OperatorsForm(OperatorLogin operatorLogin)
            : base(operatorLogin, "Operators", TextColumn("Username"), TextColumn("Password"),
                ListColumn<OperatorRole>("OperatorRoleId", "Role", "RoleName"))
        {
        }
    }
}
