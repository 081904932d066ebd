using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json.Linq;
using obrera.einvoice.Common;
using obrera.einvoice.Models;
using obrera.einvoice.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace obrera.einvoice.Views
{
    /// <summary>
    /// One tab per tax code: the invoices of that code on the tax portal (hoadondientu.gdt.gov.vn),
    /// fetched by the page scripts run in webView, which post their answers back as
    /// {Type: APIType, Data}.
    /// </summary>
    public partial class EHOADON_MainBody : UserControl
    {
        DmMST m_Account;
        public EHOADON_MenuItem Taskbar { get; set; }
        string DataFile = "";
        public EHOADON_InvoiceLister CurrentExportLister { get; set; }
        /// <summary>
        /// Set while F7 or F8 is held (EHOADON_PreviewKeyDown/Up).
        /// </summary>
        public bool ControlKeyPressed { get; set; }

        // The invoice list request of the running month window: its watchdog, the portal's token,
        // the paging state the last answer returned, the page size, the retries of the current
        // request and the count that is zero once the window's list has ended.
        DispatcherTimer DownloadTimer;
        string AccessToken = "";
        string AccessState = "";
        int DownloadSize = 50;
        int DownloadRetry;
        int DownloadInvoiceTimes;

        bool LoginSucceed;
        int LoginRetry;

        // Of an XML run: the invoices not answered yet, and those not yet saved.
        int XmlPending;
        int XmlMissing;

        public EHOADON_MainBody(DmMST account)
        {
            InitializeComponent();
            m_Account = account;
            InvoiceModel = new InvoiceViewModels();
            // This month up to today, inbound invoices.
            FilterModel = new InvoiceFilterModel
            {
                StartTime = DateTime.Today.AddDays(1 - DateTime.Today.Day),
                EndTime = DateTime.Today,
                Ms_Thue = account.Ms_Thue
            };
            DataContext = InvoiceModel;
            ListInvoices.Items.SortDescriptions.Add(new SortDescription("ngayhd", ListSortDirection.Ascending));
            ListInvoices.Items.SortDescriptions.Add(new SortDescription("nbmst", ListSortDirection.Ascending));
            ListInvoices.Items.SortDescriptions.Add(new SortDescription("shdon", ListSortDirection.Ascending));
            LabelSoftName.Content = SoftwareName(FilterModel.ACSoftType);
            DownloadTimer = new DispatcherTimer();
            DownloadTimer.Tick += DownloadTimer_Tick;
            _ = InitializeBrowser();
        }

        private async Task InitializeBrowser()
        {
            // The same browser data folder as EHOADON_Main.
            CoreWebView2Environment env = await CoreWebView2Environment.CreateAsync(browserExecutableFolder: null, userDataFolder: EZInstance.AppDataFolder(), options: new CoreWebView2EnvironmentOptions());
            await webView.EnsureCoreWebView2Async(env);
            webView.CoreWebView2.NavigationCompleted += WebView_NavigationCompleted;
            webView.CoreWebView2.WebMessageReceived += WebView_WebMessageReceived;
            // ButtonTake drives the browser, so it waits for it.
            ButtonTake.IsEnabled = true;
        }

        /// <summary>
        /// Only ButtonTake_Click navigates, to the portal's home page when not signed in: the login
        /// starts from there, since the portal's API answers scripts of its own pages.
        /// </summary>
        private void WebView_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            if (LoginSucceed)
            {
                return;
            }
            if (e.IsSuccess)
            {
                GetCaptcha();
            }
            else
            {
                LoginEnded();
                MessageBox.Show("Không kết nối được website https://hoadondientu.gdt.gov.vn/", "Thông báo", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private async void GetCaptcha()
        {
            await webView.ExecuteScriptAsync(EZInstance.ReadResource("OBRERACloudLogin.js") + "\n\nOBRERACloudGetCaptcha();");
        }

        private void LoginEnded()
        {
            ButtonTakeRunning.Visibility = Visibility.Collapsed;
            ButtonTake.IsEnabled = true;
        }

        private async void WebView_WebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            try
            {
                JObject message = JObject.Parse(e.WebMessageAsJson);
                JToken data = message["Data"];
                switch (message["Type"].ToObject<APIType>())
                {
                    case APIType.Captcha:
                        await OnCaptcha(data);
                        break;
                    case APIType.Login:
                    case APIType.Authentication:
                        OnLogin(data);
                        break;
                    case APIType.Invoice:
                        OnInvoice(data);
                        break;
                    case APIType.XML:
                        await OnXml(data);
                        break;
                    case APIType.QRCode:
                        // The invoice's printed form is ready in the page; its XML comes next and
                        // then the page is printed to the PDF.
                        DownloadXml(data["Key"].ToObject<HoaDon>(), true);
                        break;
                    case APIType.Error:
                        OnError(data, (string)data["Message"]);
                        break;
                }
            }
            catch (Exception ex)
            {
                EZInstance.LogInfo("WebMessageReceived: " + ex.Message);
            }
        }

        /// <summary>
        /// Data: {Key, Image}, the captcha as a PNG data URI and the key the login sends with it.
        /// </summary>
        private async Task OnCaptcha(JToken data)
        {
            object result = await ChildWindowManager.ShowChildWindowAsync<object>(FormMain, new EHOADON_Captcha((string)data["Image"])
            {
                IsModal = true,
                AllowMove = true
            }, ChildWindowManager.OverlayFillBehavior.WindowContent);
            if (result != null && (bool)result.GetType().GetProperty("IsSuccess").GetValue(result, null))
            {
                string captcha = (string)result.GetType().GetProperty("Data").GetValue(result, null);
                await webView.ExecuteScriptAsync(EZInstance.ReadResource("OBRERACloudLogin.js") + "\n\nOBRERACloudLogin(" + JsString(m_Account.Ms_Thue) + ", " + JsString(m_Account.PasswordHash)
                    + ", " + JsString(captcha) + ", " + JsString((string)data["Key"]) + ");");
            }
            else
            {
                LoginEnded();
            }
        }

        /// <summary>
        /// Data: {Token, Message}; no token when the portal refused the login (the message says
        /// why, e.g. a wrong captcha), which is tried again with a new captcha up to three times.
        /// </summary>
        private void OnLogin(JToken data)
        {
            string token = (string)data["Token"];
            if (!string.IsNullOrEmpty(token))
            {
                AccessToken = token;
                LoginSucceed = true;
                LoginEnded();
                OnFilter();
                return;
            }
            LoginRetry++;
            MessageBox.Show("Đăng nhập không thành công!\n\nLý do: " + (string)data["Message"], "Thông báo", MessageBoxButton.OK, MessageBoxImage.Error);
            if (LoginRetry < 3)
            {
                GetCaptcha();
            }
            else
            {
                LoginEnded();
            }
        }

        /// <summary>
        /// Data: {Invoices, State}, one page of the month window's list; State is what the next page
        /// is asked with, empty once the window's list has ended.
        /// </summary>
        private void OnInvoice(JToken data)
        {
            // The request was answered: the watchdog counts afresh for the next one.
            DownloadRetry = 0;
            DownloadTimer.Interval = TimeSpan.FromSeconds(30);
            foreach (HoaDon invoice in data["Invoices"].ToObject<List<HoaDon>>())
            {
                InvoiceModel.Update(invoice);
            }
            LabelTotal.Content = string.Format("{0:n0}", InvoiceModel.Invoices.Count);
            LabelRemain.Content = string.Format("{0:n0}", InvoiceModel.Invoices.Count);
            AccessState = (string)data["State"];
            if (!string.IsNullOrEmpty(AccessState))
            {
                Download();
            }
            else
            {
                DownloadInvoiceTimes = 0;
                DownloadTimer.Stop();
                DownloadEach();
            }
        }

        /// <summary>
        /// Data: {Key, Content, IsPDF}: the invoice's key (nbmst, khhdon, shdon, khmshdon) and the
        /// portal's zip of its XML, in base64. The XML is saved as {name}.xml in the invoice folder;
        /// for a PDF the page, which holds the invoice's printed form, is then printed to {name}.pdf.
        /// </summary>
        private async Task OnXml(JToken data)
        {
            HoaDon key = data["Key"].ToObject<HoaDon>();
            string folder = EZInstance.InvoiceFolder(m_Account.Ms_Thue, FilterModel.Type == 1);
            string filename = key.nbmst + "_" + key.khmshdon + key.khhdon + "_" + key.shdon.ToString().PadLeft(8, '0');
            try
            {
                using (ZipArchive zip = new ZipArchive(new MemoryStream(Convert.FromBase64String((string)data["Content"]))))
                {
                    zip.Entries.First(x => x.Name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)).ExtractToFile(folder + @"\" + filename + ".xml", true);
                }
            }
            catch (Exception ex)
            {
                OnError(data, "File XML không đúng định dạng (" + ex.Message + ")");
                return;
            }
            HoaDon hoaDon = InvoiceModel.Search(key);
            if (hoaDon != null)
            {
                hoaDon.Code = 1;
                hoaDon.Error = "";
                hoaDon.SetXMLFilename(m_Account.Ms_Thue, FilterModel.Type == 1, filename);
            }
            if ((bool)data["IsPDF"])
            {
                bool printed = await webView.CoreWebView2.PrintToPdfAsync(folder + @"\" + filename + ".pdf");
                ButtonPDFRunning.Visibility = Visibility.Collapsed;
                InvoiceModel.IsWaiting = false;
                if (printed)
                {
                    await ChildWindowManager.ShowChildWindowAsync(FormMain, new EHOADON_PDFViewer(folder, filename) { IsModal = true, AllowMove = true }, ChildWindowManager.OverlayFillBehavior.WindowContent);
                }
                else
                {
                    MessageBox.Show("Không tạo được file PDF!", "Thông báo", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                XmlPending--;
                XmlMissing--;
                XmlDownloadStep();
            }
        }

        /// <summary>
        /// Data: {Key, IsPDF, Message}. With a key the failure is of that invoice's XML or PDF;
        /// without one, of the login or the invoice list, whose run then stops (the next
        /// "Lấy hóa đơn" logs in again).
        /// </summary>
        private void OnError(JToken data, string message)
        {
            if (data["Key"] == null)
            {
                DownloadTimer.Stop();
                DownloadInvoiceTimes = 0;
                LoginSucceed = false;
                InvoiceModel.IsWaiting = false;
                LoginEnded();
                MessageBox.Show(message, "Thông báo", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if ((bool)data["IsPDF"])
            {
                ButtonPDFRunning.Visibility = Visibility.Collapsed;
                InvoiceModel.IsWaiting = false;
                MessageBox.Show(message, "Thông báo", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                HoaDon hoaDon = InvoiceModel.Search(data["Key"].ToObject<HoaDon>());
                if (hoaDon != null)
                {
                    hoaDon.Error = message;
                }
                XmlPending--;
                XmlDownloadStep();
            }
        }

        /// <summary>
        /// Shows how many invoices of the XML run are still waiting; when none is, the run ends.
        /// </summary>
        private void XmlDownloadStep()
        {
            LabelXmlCount.Text = string.Format("{0:n0}", XmlPending);
            if (XmlPending <= 0)
            {
                ButtonXmlRunning.Visibility = Visibility.Collapsed;
                ButtonTake.IsEnabled = true;
                MessageBox.Show(XmlMissing > 0 ? "Số hóa đơn chưa tải được XML: " + string.Format("{0:n0}", XmlMissing) : "Đã thực hiện xong.",
                    "Thông báo", MessageBoxButton.OK, XmlMissing > 0 ? MessageBoxImage.Error : MessageBoxImage.Information);
            }
        }
    }
}
