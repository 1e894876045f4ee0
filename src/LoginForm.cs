/*
 * Login dialog owned by the console. The button, also reached with Enter through AcceptButton,
 * looks up an operator by username and password, with the role included. On a match the operator
 * is handed to the console, the console's timers are started and the dialog closes. With no match
 * the dialog stays open and shows a message.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common;
using Microsoft.EntityFrameworkCore;

namespace DrariRa
{
    /// <summary>
    /// Shown over the console until an operator logs in; then it hands the operator to the console
    /// and starts its timers.
    /// </summary>
    public class LoginForm : Form
    {
        /// <summary>
        /// Stays null until a login matches.
        /// </summary>
        public OperatorLogin operatorLogin;

        private ConsoleForm console;
        private Label LogoText;
        private Label UsernameLabel;
        private TextBox UsernameBox;
        private Label PasswordLabel;
        private TextBox PasswordBox;
        private Button LoginButton;
        private Label MessageLabel;

        public LoginForm(ConsoleForm console)
        {
            this.console = console;
            InitializeComponent();
            Owner = console;
        }

        private void InitializeComponent()
        {
            LogoText = new Label();
            UsernameLabel = new Label();
            UsernameBox = new TextBox();
            PasswordLabel = new Label();
            PasswordBox = new TextBox();
            LoginButton = new Button();
            MessageLabel = new Label();
            SuspendLayout();

            LogoText.AutoSize = true;
            LogoText.Font = new Font("Franklin Gothic Medium", 30F, FontStyle.Regular, GraphicsUnit.Point, 0);
            LogoText.Location = new Point(12, 12);
            LogoText.Name = "LogoText";
            LogoText.Text = "Login";

            UsernameLabel.AutoSize = true;
            UsernameLabel.Location = new Point(18, 90);
            UsernameLabel.Name = "UsernameLabel";
            UsernameLabel.Text = "Username";

            UsernameBox.Location = new Point(140, 86);
            UsernameBox.Name = "UsernameBox";
            UsernameBox.Size = new Size(250, 38);
            UsernameBox.TabIndex = 0;

            PasswordLabel.AutoSize = true;
            PasswordLabel.Location = new Point(18, 140);
            PasswordLabel.Name = "PasswordLabel";
            PasswordLabel.Text = "Password";

            PasswordBox.Location = new Point(140, 136);
            PasswordBox.Name = "PasswordBox";
            PasswordBox.PasswordChar = '*';
            PasswordBox.Size = new Size(250, 38);
            PasswordBox.TabIndex = 1;

            LoginButton.BackColor = Color.FromArgb(192, 255, 192);
            LoginButton.Location = new Point(240, 190);
            LoginButton.Name = "LoginButton";
            LoginButton.Size = new Size(150, 50);
            LoginButton.TabIndex = 2;
            LoginButton.Text = "Login";
            LoginButton.UseVisualStyleBackColor = false;
            LoginButton.Click += LoginButton_Click;

            MessageLabel.ForeColor = Color.Red;
            MessageLabel.Location = new Point(18, 250);
            MessageLabel.Name = "MessageLabel";
            MessageLabel.Size = new Size(372, 34);

            AcceptButton = LoginButton;
            BackColor = Color.White;
            ClientSize = new Size(410, 300);
            Controls.Add(LogoText);
            Controls.Add(UsernameLabel);
            Controls.Add(UsernameBox);
            Controls.Add(PasswordLabel);
            Controls.Add(PasswordBox);
            Controls.Add(LoginButton);
            Controls.Add(MessageLabel);
            Font = new Font("Franklin Gothic Medium", 15.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.None;
            Name = "LoginForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Login";
            ResumeLayout(false);
            PerformLayout();
        }

        #region Events

        private void LoginButton_Click(object sender, EventArgs e)
        {
            string username = UsernameBox.Text;
            string password = PasswordBox.Text;
            using (var db = new DataModel())
            {
                // The role is loaded now, because the console reads it after this context is gone.
                operatorLogin = db.OperatorLogins.Include(o => o.OperatorRole)
                    .FirstOrDefault(o => o.Username == username && o.Password == password);
            }
            // A failed attempt returns here, before the console is touched, so the user can try
            // again in the same dialog.
            if (operatorLogin == null)
            {
                MessageLabel.Text = "Wrong username or password.";
                return;
            }

            // This runs only after a match, and the operator is set on the console before its
            // timers start.
            console.operatorLogin = operatorLogin;
            console.StartTimers();
            Close();
        }

        #endregion
    }
}
