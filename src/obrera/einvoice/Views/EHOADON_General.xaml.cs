/*
 * Hosts the login screen and the tax-code account screens inside one tab, switching between them
 * by toggling the visibility of three child forms that call back into this control through their
 * FormMain references. A successful login stores the token and the entered credentials in static
 * fields of EHOADON_Main, updates the remembered-account list in the saved configuration, and then
 * loads the account list. Creating or updating an account posts the editor's values with a bearer
 * token. When that call comes back Unauthorized, it signs in again with the stored credentials and
 * repeats the call. Closing or cancelling clears the logging-in flag and asks the main window to
 * drop this tab.
 */
using obrera.einvoice.Common;
using obrera.einvoice.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Newtonsoft.Json;
using System.Net;
using obrera.einvoice.Themes;
using System.Windows.Input;
using static obrera.einvoice.Common.RestTemplateRequest;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace obrera.einvoice.Views
{
    /// <summary>
    /// Interaction logic for EHOADON_General.xaml
    /// </summary>
    public partial class EHOADON_General : UserControl
    {
        /// <summary>
        /// Owner window and tab item, both assigned by whoever creates this control; closing and
        /// the post-login title change dereference them, so they must be set before those paths
        /// run.
        /// </summary>
        public EHOADON_Main FormMain { get; set; }
        public EHOADON_MenuItem Taskbar { get; set; }
        /// <summary>
        /// Chooses between update (true, using the lister's selected account) and create (false)
        /// when the editor's OK is pressed.
        /// </summary>
        public bool IsEditing { get; set; }

        public EHOADON_General()
        {
            InitializeComponent();
            // Child forms route their button clicks back through FormMain, so these links must
            // exist before any of them is used.
            FormLogin.FormMain = this;
            FormAccountLister.FormMain = this;
            FormAccountEditor.FormMain = this;
            // If a session already exists, the login form is skipped and the account list is
            // fetched right away.
            if (EZInstance.EHOADON_IsLogin)
            {
                FormAccountLister.Get();
                FormLogin.Visibility = Visibility.Hidden;
                FormAccountLister.Visibility = Visibility.Visible;
            }
            else
            {
                FormLogin.TextUserName.Focus();
            }
        }

        private void ButtonClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            EZInstance.EHOADON_IsLoging = false;
            this.FormMain.RemoveTab(this.Taskbar);
        }

        private void ButtonClose_MouseEnter(object sender, MouseEventArgs e)
        {
            ButtonClose.Background = (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFromString("#DFF6FF");
        }

        private void ButtonClose_MouseLeave(object sender, MouseEventArgs e)
        {
            ButtonClose.Background = (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFromString("#47B5FF");
        }

        /// <summary>
        /// The login form calls this for all three of its modes. Plain login sends the user name
        /// and password; forgot-password and register send only the email. The email format is
        /// checked first in every mode.
        /// </summary>
        public async void ButtonLoginOk_Click(LoginType loginType, string email, string password = null, bool isRemember = false)
        {
            if (!IsEmailValid(email))
            {
                MessageBox.Show("Định đạng email không đúng!", "Thông báo", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            if (loginType == LoginType.Login)
            {
                string url = new Uri(new Uri(EHOADON_Main.BaseUrl), "api/Plugin/Authentication").ToString();
                RestResult<AuthenticationModel> authing = await Post<AuthenticationModel>(url, JsonConvert.SerializeObject(new
                {
                    UserName = email,
                    Password = password
                }));
                // Success needs an HTTP 200, a body, and an application code of 200. Any other
                // outcome shows the server's Status text if there is one, else the transport
                // message.
                if (authing.HttpStatusCode == HttpStatusCode.OK && authing.ResultData != null && authing.ResultData.Code == 200)
                {
                    EHOADON_Main.Configuration.Self.LatestAccount = email;
                    // Stored user names are encrypted, so each one is decrypted to find the
                    // remembered entry for this email.
                    Account account = EHOADON_Main.Configuration.Self.Accounts.Where(x => email.Equals(Crypto.DecryptStringAES(x.UserName, Crypto.KEY))).FirstOrDefault();
                    // Remember-me cases: found and remembered gets the password re-encrypted,
                    // found and not remembered removes the entry, and not found and remembered
                    // adds a new encrypted entry. Not found and not remembered changes nothing but
                    // LatestAccount.
                    if (account != null)
                    {
                        if (isRemember)
                        {
                            account.Password = Crypto.EncryptStringAES(password, Crypto.KEY);
                        }
                        else
                        {
                            EHOADON_Main.Configuration.Self.Accounts.Remove(account);
                        }
                    }
                    else if (isRemember)
                    {
                        EHOADON_Main.Configuration.Self.Accounts.Add(new Account
                        {
                            UserName = Crypto.EncryptStringAES(email, Crypto.KEY),
                            Password = Crypto.EncryptStringAES(password, Crypto.KEY)
                        });
                    }
                    // The configuration is saved before the session is marked as logged in, so the
                    // remembered list and LatestAccount persist even if the account fetch below
                    // fails.
                    EZInstance.SaveConfig(EHOADON_Main.Configuration);

                    EZInstance.EHOADON_IsLogin = true;
                    EHOADON_Main.TOKEN = authing.ResultData.Token;
                    EHOADON_Main.CurrentUSer = email;
                    // The plain user name and password are kept so ButtonEditorOk_Click can obtain
                    // a fresh token after a 401.
                    EHOADON_Main.CurrentPass = password;
                    FormAccountLister.Get();
                    FormLogin.Visibility = Visibility.Hidden;
                    FormAccountLister.Visibility = Visibility.Visible;
                    FormTitle.Content = "Danh sách mã số thuế";
                    Taskbar.LabelItem.Content = "Danh sách mã số thuế";
                    Taskbar.ImageItem.Source = new BitmapImage(new Uri("/Images/Home.png", UriKind.Relative));
                }
                else if (authing.ResultData != null && !string.IsNullOrEmpty(authing.ResultData.Status))
                {
                    MessageBox.Show(authing.ResultData.Status, "Thông báo", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    MessageBox.Show(authing.Message, "Thông báo", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else if (loginType == LoginType.ForgotPassword || loginType == LoginType.Register)
            {
                // The OK button stays disabled while the request is in flight and is re-enabled on
                // both outcomes.
                FormLogin.ButtonOk.IsEnabled = false;
                RestResult<AuthenticationModel> authing = await Post<AuthenticationModel>(new Uri(new Uri(EHOADON_Main.BaseUrl), loginType == LoginType.Register ? "api/Plugin/Register" : "api/Plugin/ForgotPassword").ToString(), JsonConvert.SerializeObject(new
                {
                    Email = email
                }));
                if (authing.ResultData != null && !string.IsNullOrEmpty(authing.ResultData.Status))
                {
                    MessageBox.Show(authing.ResultData.Status, "Thông báo", MessageBoxButton.OK, MessageBoxImage.Information);
                    // An application code of 1 sends the form back to its login view; other codes
                    // leave the current view in place after the message.
                    if (authing.ResultData.Code == 1)
                    {
                        FormLogin.ShowLogin();
                    }
                    FormLogin.ButtonOk.IsEnabled = true;
                }
                else
                {
                    MessageBox.Show(authing.Message, "Thông báo", MessageBoxButton.OK, MessageBoxImage.Error);
                    FormLogin.ButtonOk.IsEnabled = true;
                }
            }
        }

        private bool IsEmailValid(string email)
        {
            Regex EmailRegex = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$");
            Match match = EmailRegex.Match(email);
            return match.Success;
        }

        public void ButtonLoginCancel_Click()
        {
            EZInstance.EHOADON_IsLoging = false;
            this.FormMain.RemoveTab(this.Taskbar);
        }

        public void ButtonAddAccount_Click()
        {
            // Clearing the fields and IsEditing makes the next OK call the create endpoint.
            IsEditing = false;
            FormAccountEditor.TextCode.Text = "";
            FormAccountEditor.TextName.Text = "";
            FormAccountEditor.TextPassword.Password = "";
            FormAccountLister.Visibility = Visibility.Hidden;
            FormAccountEditor.Visibility = Visibility.Visible;
        }

        public void ButtonEditAccount_Click()
        {
            // Does nothing when no account is selected. Otherwise it copies the selection's values
            // into the editor so OK updates that record.
            if (FormAccountLister.ListerOfAccount.Selected != null)
            {
                IsEditing = true;
                FormAccountEditor.TextCode.Text = FormAccountLister.ListerOfAccount.Selected.Ms_Thue;
                FormAccountEditor.TextName.Text = FormAccountLister.ListerOfAccount.Selected.Ten_Ct;
                FormAccountEditor.TextPassword.Password = FormAccountLister.ListerOfAccount.Selected.PasswordHash;
                FormAccountLister.Visibility = Visibility.Hidden;
                FormAccountEditor.Visibility = Visibility.Visible;
            }
        }

        public void ButtonCloseEditor_Click()
        {
            FormAccountEditor.Visibility = Visibility.Hidden;
            FormAccountLister.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Builds the record from the editor, trimming the code and name but not the password. It
        /// then loops: success updates the list and closes the editor, 401 re-authenticates and
        /// tries again, and any other status shows an error and stops.
        /// </summary>
        public async void ButtonEditorOk_Click()
        {
            DmMST item = new DmMST();
            string url = new Uri(new Uri(EHOADON_Main.BaseUrl), "api/Plugin/DmMST_Update").ToString();
            if (IsEditing)
            {
                item.Id = FormAccountLister.ListerOfAccount.Selected.Id;
            }
            else
            {
                // New records are sent with an empty GUID as their id; the server's reply supplies
                // the real one.
                item.Id = Guid.Empty.ToString();
                url = new Uri(new Uri(EHOADON_Main.BaseUrl), "api/Plugin/DmMST_Create").ToString();
            }
            item.Ms_Thue = FormAccountEditor.TextCode.Text.Trim();
            item.PasswordHash = FormAccountEditor.TextPassword.Password;
            item.Ten_Ct = FormAccountEditor.TextName.Text.Trim();
            while (true)
            {
                // The header is rebuilt on every pass so a token refreshed after a 401 is used on
                // the retry.
                Dictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add("Authorization", "Bearer " + EHOADON_Main.TOKEN);
                RestResult<AuthenticationModel> authing = await Post<AuthenticationModel>(url, JsonConvert.SerializeObject(item), headers);
                if (authing.HttpStatusCode == HttpStatusCode.OK && authing.ResultData.Code == 1)
                {
                    if (IsEditing)
                    {
                        FormAccountLister.ListerOfAccount.Selected.Ms_Thue = item.Ms_Thue;
                        FormAccountLister.ListerOfAccount.Selected.Ten_Ct = item.Ten_Ct;
                        FormAccountLister.ListerOfAccount.Selected.PasswordHash = item.PasswordHash;
                    }
                    else
                    {
                        DmMST account = new DmMST();
                        // On create, the server returns the new record's id in the Status field.
                        // The local copy takes that id, is appended to the list and becomes the
                        // selection.
                        account.Id = authing.ResultData.Status;
                        account.Ms_Thue = item.Ms_Thue;
                        account.Ten_Ct = item.Ten_Ct;
                        account.PasswordHash = item.PasswordHash;
                        FormAccountLister.ListerOfAccount.Accounts.Add(account);
                        // Selecting the new record lets an immediate edit target it.
                        FormAccountLister.ListerOfAccount.Selected = account;
                    }
                    this.ButtonCloseEditor_Click();
                    break;
                }
                else if (authing.HttpStatusCode == HttpStatusCode.Unauthorized)
                {
                    RestResult<AuthenticationModel> authenticating = await Post<AuthenticationModel>(new Uri(new Uri(EHOADON_Main.BaseUrl), "api/Plugin/Authentication").ToString(), JsonConvert.SerializeObject(new
                    {
                        UserName = EHOADON_Main.CurrentUSer,
                        Password = EHOADON_Main.CurrentPass
                    }));
                    if (authenticating.HttpStatusCode == HttpStatusCode.OK && authenticating.ResultData != null && authenticating.ResultData.Code == 200)
                    {
                        EHOADON_Main.TOKEN = authenticating.ResultData.Token;
                    }
                    else
                    {
                        // If re-authentication fails, the loop ends without a message and the
                        // editor stays open.
                        break;
                    }
                }
                else
                {
                    MessageBox.Show("Có lỗi xảy ra phía server, vui lòng thử lại sau!", "Thông báo", MessageBoxButton.OK, MessageBoxImage.Error);
                    break;
                }
            }
        }
    }
}
