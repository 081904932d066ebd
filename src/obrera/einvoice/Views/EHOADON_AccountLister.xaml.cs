/*
 * Lists DmMST accounts fetched from the plugin API, sorted by Ms_Thue, and lets the user add,
 * edit, delete, or open one as a tab. Get and ButtonDelete_Click follow one pattern: send the
 * request with the current bearer token, and on a 401 log in again with the stored user name and
 * password, save the new token in EHOADON_Main.TOKEN, and retry. Add and edit are passed to
 * FormMain. ListerOfAccount is the DataContext and holds the Accounts and Selected values that
 * every handler uses.
 */
using Newtonsoft.Json;
using obrera.einvoice.Common;
using obrera.einvoice.Models;
using obrera.einvoice.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using UserControl = System.Windows.Controls.UserControl;

namespace obrera.einvoice.Views
{
    public partial class EHOADON_AccountLister : UserControl
    {
        public EHOADON_General FormMain { get; set; }

        /// <summary>
        /// Get replaces its Accounts collection as a whole, while delete changes that collection in
        /// place.
        /// </summary>
        public ConfigurationViewModel ListerOfAccount;

        public EHOADON_AccountLister()
        {
            InitializeComponent();
            ListerOfAccount = new ConfigurationViewModel();
            DataContext = ListerOfAccount;
            // The sort is applied to the items view, so accounts appear in ascending Ms_Thue order
            // whatever order the server returns them in.
            ListAccounts.Items.SortDescriptions.Clear();
            ListAccounts.Items.SortDescriptions.Add(new SortDescription("Ms_Thue", ListSortDirection.Ascending));
        }

        /// <summary>
        /// Loops until the fetch succeeds or cannot be recovered. A 200 replaces Accounts and
        /// stops. A 401 triggers a login and, if that succeeds, a retry with the new token. Any
        /// other outcome stops and leaves Accounts unchanged with no message. Because the method is
        /// async void, callers cannot await it or catch its exceptions.
        /// </summary>
        public async void Get()
        {
            while (true)
            {
                // The header is rebuilt on each pass so that a retry carries the refreshed token.
                var header = new Dictionary<string, string>();
                header.Add("Authorization", "Bearer " + EHOADON_Main.TOKEN);

                RestResult<System.Collections.ObjectModel.ObservableCollection<DmMST>> accounts = await RestTemplateRequest
                    .Post<System.Collections.ObjectModel.ObservableCollection<DmMST>>(
                    new Uri(new Uri(EHOADON_Main.BaseUrl), "api/Plugin/DmMST_Get").ToString(),
                    "",
                    header);

                if (accounts.HttpStatusCode == System.Net.HttpStatusCode.OK)
                {
                    ListerOfAccount.Accounts = accounts.ResultData;
                    break;
                }
                if (accounts.HttpStatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    RestResult<AuthenticationModel> auth = await RestTemplateRequest.Post<AuthenticationModel>(
                        new Uri(new Uri(EHOADON_Main.BaseUrl), "api/Plugin/Authentication").ToString(),
                        JsonConvert.SerializeObject(
                            new
                            {
                                UserName = EHOADON_Main.CurrentUSer,
                                Password = EHOADON_Main.CurrentPass
                            }));
                    // The login counts as successful only when the HTTP status is OK, a body is
                    // present, and its Code is 200; otherwise the break below ends the loop.
                    if (auth.HttpStatusCode == System.Net.HttpStatusCode.OK && auth.ResultData != null && auth.ResultData.Code == 200)
                    {
                        EHOADON_Main.TOKEN = auth.ResultData.Token;
                        continue;
                    }
                }
                break;
            }
        }

        private void ButtonAdd_Click(object sender, RoutedEventArgs e)
        {
            FormMain.ButtonAddAccount_Click();
        }

        private void ButtonEdit_Click(object sender, RoutedEventArgs e)
        {
            FormMain.ButtonEditAccount_Click();
        }

        private async void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            if (ListerOfAccount.Selected != null)
            {
                // The delete is refused when one or no accounts remain, so this handler cannot
                // empty the list.
                if (ListerOfAccount.Accounts.Count <= 1)
                {
                    MessageBox.Show("Chỉ xóa được khi số dòng lớn hơn 1!", "Thông báo",
                                    MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                if (MessageBox.Show("Bạn có chắc chắn muốn xóa không?", "Thông báo",
                                    MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                {
                    while (true)
                    {
                        var header = new Dictionary<string, string>();
                        header.Add("Authorization", "Bearer " + EHOADON_Main.TOKEN);

                        var action = await RestTemplateRequest.Post<AuthenticationModel>(
                            new Uri(new Uri(EHOADON_Main.BaseUrl), "api/Plugin/DmMST_Delete?id=" + ListerOfAccount.Selected.Id).ToString(),
                            "",
                            header);

                        // A delete succeeds when the body Code is 1, whereas the login check
                        // expects 200.
                        if (action.HttpStatusCode == System.Net.HttpStatusCode.OK && action.ResultData.Code == 1)
                        {
                            // After removal, the first remaining account becomes the selection, so
                            // Selected no longer refers to the removed item.
                            ListerOfAccount.Accounts.Remove(ListerOfAccount.Selected);
                            if (ListerOfAccount.Accounts.Count > 0)
                                ListerOfAccount.Selected = ListerOfAccount.Accounts[0];
                            break;
                        }
                        if (action.HttpStatusCode == System.Net.HttpStatusCode.Unauthorized)
                        {
                            RestResult<AuthenticationModel> auth = await RestTemplateRequest.Post<AuthenticationModel>(
                                new Uri(new Uri(EHOADON_Main.BaseUrl), "api/Plugin/Authentication").ToString(),
                                JsonConvert.SerializeObject(
                                    new
                                    {
                                        UserName = EHOADON_Main.CurrentUSer,
                                        Password = EHOADON_Main.CurrentPass
                                    }));
                            if (auth.HttpStatusCode == System.Net.HttpStatusCode.OK && auth.ResultData != null && auth.ResultData.Code == 200)
                            {
                                EHOADON_Main.TOKEN = auth.ResultData.Token;
                                continue;
                            }
                            // A failed login ends the delete silently, without the server-error
                            // message shown for other failures.
                            return;
                        }
                        MessageBox.Show("Có lỗi xảy ra phía server, vui lòng thử lại sau!", "Thông báo",
                                        MessageBoxButton.OK, MessageBoxImage.Error);
                        break;
                    }
                }
            }
        }

        private void ListAccounts_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            FormMain.ButtonEditAccount_Click();
        }

        private void ButtonTake_Click(object sender, RoutedEventArgs e)
        {
            if (ListerOfAccount.Selected != null)
            {
                // The tab is opened through FormMain's own FormMain, passing the selected account
                // and a tab icon path.
                FormMain.FormMain.AddTab(ListerOfAccount.Selected, "/Images/Tab.png");
            }
        }
    }
}
