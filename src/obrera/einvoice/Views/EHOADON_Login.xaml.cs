/*
 * Runs the login panel: it loads the saved configuration, fills in the last used account and, when
 * that account is stored, its decrypted password, then passes the user's choice to the owning
 * EHOADON_General through FormMain. One field, m_LoginType, switches the same controls between
 * login, register and forgot-password modes, and ShowLogin switches them back to login mode.
 * FormMain must be set before any button is used, because the OK and close paths call into it.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using obrera.einvoice.Common;
using obrera.einvoice.Models;

namespace obrera.einvoice.Views
{
    /// <summary>
    /// Interaction logic for EHOADON_Login.xaml
    /// </summary>
    public partial class EHOADON_Login : UserControl
    {
        /// <summary>
        /// Sent to FormMain on OK, and read by ButtonCancel_Click to decide whether Cancel leaves a
        /// mode, enters register mode or closes.
        /// </summary>
        LoginType m_LoginType = LoginType.Login;

        public EHOADON_Login()
        {
            InitializeComponent();

            // Stored in the static field on EHOADON_Main, so TextUserName_LostFocus and the main
            // window read this same object.
            EHOADON_Main.Configuration = EZInstance.LoadConfig();

            if (EHOADON_Main.Configuration != null && !string.IsNullOrEmpty(EHOADON_Main.Configuration.Self.LatestAccount))
            {
                TextUserName.Text = EHOADON_Main.Configuration.Self.LatestAccount;
                TextUserName.SelectAll();
                TextUserName.Focus();

                // Stored user names are encrypted, so each one is decrypted and compared with the
                // plain LatestAccount; the first match wins, and the result is null when none
                // match.
                Account account = EHOADON_Main.Configuration.Self.Accounts.Where(x => EHOADON_Main.Configuration.Self.LatestAccount.Equals(Crypto.DecryptStringAES(x.UserName, Crypto.KEY))).FirstOrDefault();

                if (account != null)
                {
                    // A stored password for the last account is treated as a sign that remember-me
                    // was chosen before.
                    CheckBoxRememberMe.IsChecked = true;
                    TextPassword.Password = Crypto.DecryptStringAES(account.Password, Crypto.KEY);
                }
            }
        }

        /// <summary>
        /// Owner that receives OK and close actions; it is not set here and must be assigned by
        /// whoever creates this control.
        /// </summary>
        public EHOADON_General FormMain;

        private void CloseLogin_MouseDown(object sender, MouseButtonEventArgs e)
        {
            FormMain.ButtonLoginCancel_Click();
        }

        private void CloseLogin_MouseEnter(object sender, MouseEventArgs e)
        {
            CloseLogin.Background = Brushes.Gray;
        }

        private void CloseLogin_MouseLeave(object sender, MouseEventArgs e)
        {
            CloseLogin.Background = Brushes.White;
        }

        private void ForgotPassword_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The password controls are hidden because this mode only needs the user name, yet
            // ButtonOk_Click still passes whatever the hidden password box holds.
            m_LoginType = LoginType.ForgotPassword;
            LabelPassword.Visibility = Visibility.Hidden;
            TextPassword.Visibility = Visibility.Hidden;
            CheckBoxRememberMe.Visibility = Visibility.Hidden;
            LabelForgotPassword.Visibility = Visibility.Hidden;
            TextUserName.SelectAll();
            TextUserName.Focus();
            ButtonOk.Content = "Quên mật khẩu";
            ButtonCancel.Content = "Hủy bỏ";
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // The user name is trimmed, but the password is sent exactly as typed.
            FormMain.ButtonLoginOk_Click(m_LoginType, TextUserName.Text.Trim(), TextPassword.Password, CheckBoxRememberMe.IsChecked.Value);
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // In login mode the Cancel button acts as the register button; in register or
            // forgot-password mode it returns to login.
            if (m_LoginType == LoginType.Register || m_LoginType == LoginType.ForgotPassword)
            {
                ShowLogin();
            }
            else if (m_LoginType == LoginType.Login)
            {
                m_LoginType = LoginType.Register;
                LabelPassword.Visibility = Visibility.Hidden;
                TextPassword.Visibility = Visibility.Hidden;
                CheckBoxRememberMe.Visibility = Visibility.Hidden;
                LabelForgotPassword.Visibility = Visibility.Hidden;
                TextUserName.SelectAll();
                TextUserName.Focus();
                ButtonOk.Content = "Đăng ký";
                ButtonCancel.Content = "Hủy bỏ";
            }
            else
            {
                FormMain.ButtonLoginCancel_Click();
            }
        }

        private void TextUserName_LostFocus(object sender, RoutedEventArgs e)
        {
            // A trimmed user name matching a stored, decrypted name fills in its password; with no
            // match the password box is left as it was.
            Account account = EHOADON_Main.Configuration.Self.Accounts.Where(x => TextUserName.Text.Trim().Equals(Crypto.DecryptStringAES(x.UserName, Crypto.KEY))).FirstOrDefault();

            if (account != null)
            {
                TextPassword.Password = Crypto.DecryptStringAES(account.Password, Crypto.KEY);
            }
        }

        /// <summary>
        /// Undoes the hiding done by the other two modes and restores the login labels, with Cancel
        /// again serving as register.
        /// </summary>
        public void ShowLogin()
        {
            m_LoginType = LoginType.Login;
            LabelPassword.Visibility = Visibility.Visible;
            TextPassword.Visibility = Visibility.Visible;
            CheckBoxRememberMe.Visibility = Visibility.Visible;
            LabelForgotPassword.Visibility = Visibility.Visible;
            TextUserName.SelectAll();
            TextUserName.Focus();
            ButtonOk.Content = "Đăng nhập";
            ButtonCancel.Content = "Đăng ký";
        }
    }
}
