/*
 * Runs the main window: a web view plus a tab strip where each EHOADON_MenuItem in MainTaskbar is
 * paired with a body control in MainScreen. Login opens an EHOADON_General tab, titled either as
 * the login tab or as the tax-code list depending on EZInstance.EHOADON_IsLogin. AddTab opens one
 * EHOADON_MainBody per DmMST, keyed by its Id. ShowTab hides the current body and shows the chosen
 * one, hiding the web view when no body was current, and RemoveTab shows the web view again.
 * Static fields hold session data that other views share, such as Configuration, which the login
 * panel loads.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using obrera.einvoice.Common;
using obrera.einvoice.Models;

using MahApps.Metro.Controls;

using Microsoft.Web.WebView2.Core;

namespace obrera.einvoice.Views
{
    /// <summary>
    /// Interaction logic for EHOADON_Main.xaml
    /// </summary>
    public partial class EHOADON_Main : MetroWindow
    {
        /// <summary>
        /// Static session values shared with the other views rather than kept per window.
        /// </summary>
        public static string TOKEN = "";
        public static string CurrentUSer = "";
        public static string CurrentPass = "";
        /// <summary>
        /// Read once when the type is first used; AppSettings.Get returns null if the key is
        /// absent.
        /// </summary>
        public static string BaseUrl = ConfigurationManager.AppSettings.Get("BaseUrl");

        public static Config Configuration = null;

        /// <summary>
        /// The body now visible; null means the web view (WebsiteMarketing) is showing instead of a
        /// tab.
        /// </summary>
        UserControl CurrentTab = null;
        /// <summary>
        /// Keyed by DmMST Id and filled only by AddTab, so the login or general tab is never stored
        /// here.
        /// </summary>
        IDictionary<string, EHOADON_MenuItem> Tabs = new Dictionary<string, EHOADON_MenuItem>();

        public EHOADON_Main()
        {
            InitializeComponent();
            // The task is discarded, so the constructor returns before the browser is ready.
            _ = InitializeBrowser(url: "https://vendor-portal.example/");
        }

        private async Task InitializeBrowser(string url = null)
        {
            // The WebView2 user data folder is placed in the app data folder, so the browser
            // profile is kept there between runs.
            string sAppDataPath = EZInstance.AppDataFolder();

            CoreWebView2EnvironmentOptions options = new();

            CoreWebView2Environment env = await CoreWebView2Environment.CreateAsync(browserExecutableFolder: null, userDataFolder: sAppDataPath, options: options);
            // Initialization with the custom environment must finish before Source is set, since
            // setting Source first would start the control with a default environment.
            await webView.EnsureCoreWebView2Async(env);
            webView.Source = new UriBuilder(url).Uri;
        }

        private void ButtonHome_Click(object sender, RoutedEventArgs e)
        {
            // EHOADON_IsLoging means a general tab already exists: if it is not set, one is
            // created, otherwise it is found by scanning the taskbar children.
            if (!EZInstance.EHOADON_IsLoging)
            {
                Login();
            }
            else
            {
                EHOADON_MenuItem? tabItem = null;

                foreach (object child in MainTaskbar.Children)
                {
                    if (child is EHOADON_MenuItem && (child as EHOADON_MenuItem).MainBody is EHOADON_General)
                    {
                        tabItem = child as EHOADON_MenuItem;
                        break;
                    }
                }

                // If no such child is found, the click does nothing.
                if (tabItem != null)
                {
                    ShowTab(tabItem);
                }
            }
        }

        private void ButtonHome_MouseEnter(object sender, MouseEventArgs e)
        {
            Border TitleBar = sender as Border;
            TitleBar.Background = new BrushConverter().ConvertFrom("#FFBEE6FD") as SolidColorBrush;
        }

        private void ButtonHome_MouseLeave(object sender, MouseEventArgs e)
        {
            Border TitleBar = sender as Border;
            TitleBar.Background = new BrushConverter().ConvertFrom("#D3D3D3") as SolidColorBrush;
        }

        public void Login()
        {
            // Set first, so a later Home click brings this tab forward instead of creating a
            // second one; RemoveTab clears it when this tab closes.
            EZInstance.EHOADON_IsLoging = true;

            EHOADON_General formGeneral = new();
            EHOADON_MenuItem tabItem;

            if (EZInstance.EHOADON_IsLogin)
            {
                Guid MenuItemCode = new();
                tabItem = new EHOADON_MenuItem(MenuItemCode.ToString(), "Danh sách mã số thuế", "/Images/Home.png");
                formGeneral.FormTitle.Content = "Danh sách mã số thuế";
            }
            else
            {
                Guid MenuItemCode = new();
                tabItem = new EHOADON_MenuItem(MenuItemCode.ToString(), "Đăng nhập", "/Images/Login.png");
            }

            tabItem.FormMain = this;
            tabItem.MainBody = formGeneral;

            formGeneral.FormMain = this;
            formGeneral.Taskbar = tabItem;

            // ShowTab hides the previous body and sets CurrentTab before the new controls are
            // added; the assignment below repeats the value it just set.
            ShowTab(tabItem);

            CurrentTab = formGeneral;
            MainScreen.Children.Add(formGeneral);
            MainTaskbar.Children.Add(tabItem);
        }

        public void AddTab(DmMST account, string tabImage)
        {
            // A second request for the same Id only brings its tab forward, so each DmMST is
            // opened at most once.
            if (Tabs.ContainsKey(account.Id))
            {
                ShowTab(Tabs[account.Id]);
            }
            else
            {
                EHOADON_MainBody MainBody = new(account);
                EHOADON_MenuItem tabItem = new(MenuItemCode: account.Id, MenuItemName: account.Ms_Thue, MenuItemImage: tabImage);

                tabItem.FormMain = this;
                tabItem.MainBody = MainBody;

                // The tooltip shows the company name, while the tab label shows the tax code.
                tabItem.MenuItemBody.ToolTip = account.Ten_Ct;

                MainBody.FormMain = this;
                MainBody.Taskbar = tabItem;
                MainBody.FormTitle.Content = account.Ten_Ct;

                Tabs.Add(account.Id, tabItem);

                ShowTab(tabItem);

                CurrentTab = MainBody;
                MainScreen.Children.Add(MainBody);
                MainTaskbar.Children.Add(tabItem);
            }
        }

        public void RemoveTab(EHOADON_MenuItem tabItem)
        {
            // Each removal is checked first, because the general tab is never in Tabs and a
            // control may already be gone.
            if (Tabs.ContainsKey(tabItem.MenuItemCode))
            {
                Tabs.Remove(tabItem.MenuItemCode);
            }

            if (MainTaskbar.Children.Contains(tabItem))
            {
                MainTaskbar.Children.Remove(tabItem);
            }

            // Clearing this flag lets the next Home click create a fresh general tab.
            if (tabItem.MainBody is EHOADON_General)
            {
                EZInstance.EHOADON_IsLoging = false;
            }

            if (MainScreen.Children.Contains(tabItem.MainBody))
            {
                MainScreen.Children.Remove(tabItem.MainBody);
            }

            // Cleared even when the removed tab was not the visible one, so the web view is shown
            // and the next ShowTab hides it again because CurrentTab is null.
            CurrentTab = null;
            WebsiteMarketing.Visibility = Visibility.Visible;
        }

        public void ShowTab(EHOADON_MenuItem tabItem)
        {
            // Any current body that is not EHOADON_General is cast as EHOADON_MainBody; the new
            // body is shown through the UserControl base type.
            if (CurrentTab != null)
            {
                if (CurrentTab is EHOADON_General)
                {
                    (CurrentTab as EHOADON_General).Visibility = Visibility.Hidden;
                }
                else
                {
                    (CurrentTab as EHOADON_MainBody).Visibility = Visibility.Hidden;
                }
            }
            else
            {
                WebsiteMarketing.Visibility = Visibility.Hidden;
            }

            CurrentTab = tabItem.MainBody;
            CurrentTab.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Resets the shared EZInstance flags so no running or logged-in state remains after the
        /// window closes.
        /// </summary>
        private void FormMain_Closing(object sender, CancelEventArgs e)
        {
            EZInstance.EHOADON_Running = false;
            EZInstance.EHOADON_IsLogin = false;
            EZInstance.EHOADON_IsLoging = false;
        }
    }
}
