/*
 * Drives invoice retrieval from the tax authority's e-invoice portal through an embedded WebView2
 * page. Before login, the take button loads the portal. Once logged in, Download appends a call to
 * a bundled JavaScript resource and runs it with the bearer token, the access state and a date
 * window. DownloadEach moves through the filter range about one month at a time and resets the
 * retry state for each window. After the last window, it validates tax codes on a background
 * worker and reports the total. DownloadTimer acts as a watchdog that re-sends the request with
 * growing intervals. The XML button reuses files already on disk and asks the page for the rest.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using Newtonsoft.Json;
using obrera.einvoice.Models;
using obrera.einvoice.ViewModels;
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;

namespace obrera.einvoice.Views
{
    /// <summary>
    /// Interaction logic for EHOADON_MainBody.xaml
    /// </summary>
    public partial class EHOADON_MainBody : UserControl
    {
        private static string JsString(string value)
        {
            // Produces a single-quoted JavaScript string literal with escaping, so token or
            // tax-code text cannot end the literal early. Null becomes ''.
            return JsonConvert.ToString(value ?? "", '\'');
        }

        private async void Download()
        {
            // Stopping and then starting restarts the countdown, so the watchdog interval is
            // measured from this request.
            DownloadTimer.Stop();
            DownloadTimer.Start();

            var ngaybatdau = ConvertDate(FilterModel.RunningStartTime);
            var ngayketthuc = ConvertDate(FilterModel.RunningEndTime);
            string script = EZInstance.ReadResource("OBRERACloudGetInvoice.js");
            // Type and DownloadSize are inserted as bare numbers. The two dates are placed inside
            // quotes without escaping, which relies on ConvertDate producing only digits and
            // slashes, or an empty string.
            script = script + "\n\nOBRERACloudGetInvoice(" + FilterModel.Type + ", " + JsString("Bearer " + AccessToken) + ", " + JsString(AccessState) + ",'" + ngaybatdau + "','" + ngayketthuc + "', " + DownloadSize + ");";
            await webView.ExecuteScriptAsync(script);
        }

        private string ConvertDate(DateTime? date)
        {
            if (!date.HasValue)
            {
                return "";
            }
            // Day and month are padded to two digits and the year is left as is, so day 5 and
            // month 3 give "05/03/" followed by the year.
            return date.Value.Day.ToString().PadLeft(2, '0')
                + "/" + date.Value.Month.ToString().PadLeft(2, '0')
                + "/" + date.Value.Year.ToString();
        }

        private void DownloadEach()
        {
            // A lifted comparison with either value null is false, so a missing date falls through
            // to the finishing branch.
            if (FilterModel.RunningEndTime < FilterModel.EndTime)
            {
                // The next window starts the day after the previous end and runs one month. For
                // example, if the previous window ends on the 31st of one month, the next one
                // starts on the 1st and ends on the 1st of the following month. It is clamped to
                // EndTime if that comes sooner.
                FilterModel.RunningStartTime = FilterModel.RunningEndTime.Value.AddDays(1);
                FilterModel.RunningEndTime = FilterModel.RunningStartTime.Value.AddMonths(1);
                if (FilterModel.RunningEndTime > FilterModel.EndTime)
                {
                    FilterModel.RunningEndTime = FilterModel.EndTime;
                }

                // Each window starts with zero retries, a page size of 50 and a 30-second
                // watchdog.
                DownloadRetry = 0;
                DownloadSize = 50;
                DownloadInvoiceTimes = 3;
                DownloadTimer.Interval = TimeSpan.FromSeconds(30);
                Download();
            }
            else
            {
                // Tax-code validation runs off the UI thread. The completion handler then clears
                // the waiting state and shows the count formatted with thousands separators.
                BackgroundWorker w = new BackgroundWorker();
                w.DoWork += delegate (object o, DoWorkEventArgs ea)
                {
                    EZInstance.EInvoice_Validate_Taxcode(InvoiceModel.Invoices);
                };

                w.RunWorkerCompleted += delegate (object o, RunWorkerCompletedEventArgs ea)
                {
                    InvoiceModel.IsWaiting = false;
                    ButtonTakeRunning.Visibility = Visibility.Hidden;
                    MessageBox.Show("Tổng số hóa đơn đã nhận: " + string.Format("{0:n0}", InvoiceModel.Invoices.Count), "Thông báo", MessageBoxButton.OK, MessageBoxImage.Information);
                };
                w.RunWorkerAsync();
            }
        }
        #region Events
        private void DownloadTimer_Tick(object sender, EventArgs e)
        {
            // A non-positive DownloadInvoiceTimes marks the run as ended, so a stray tick only
            // stops the timer.
            if (DownloadInvoiceTimes <= 0)
            {
                DownloadTimer.Stop();
                return;
            }

            DownloadRetry++;
            // Ticks 1 to 5 re-send the request. The sixth tick abandons the run and zeroes
            // DownloadInvoiceTimes so that later ticks also stop.
            if (DownloadRetry > 5)
            {
                DownloadTimer.Stop();
                DownloadInvoiceTimes = 0;
                InvoiceModel.IsWaiting = false;
                ButtonTakeRunning.Visibility = Visibility.Hidden;
                MessageBox.Show("Không hoàn thành tải danh sách hóa đơn!\n\n"
                    + "Lý do: Không nhận được phản hồi từ website Tổng Cục Thuế.", "Thông báo", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // The back-off grows linearly, 5, 10, 15, 20 and 25 seconds, for retries 1 to 5.
            DownloadTimer.Interval = TimeSpan.FromSeconds(5*DownloadRetry);
            Download();
        }
        #region XML
        private async void DownloadXml(HoaDon hoaDon, bool isPDF = false)
        {
            string script = EZInstance.ReadResource("OBRERACloudGetXML.js");
            // shdon and khmshdon are inserted as bare numbers, and isPDF becomes a JavaScript
            // boolean.
            script = script + "\n\nOBRERACloudGetXML(" + JsString("Bearer " + AccessToken) + ", " + JsString(hoaDon.nbmst) + ", " + JsString(hoaDon.khhdon) + ", " + hoaDon.shdon + ", " + hoaDon.khmshdon + ", " + (isPDF ? "true" : "false") + ");";
            await webView.ExecuteScriptAsync(script);
        }

        private async void DownloadQR(HoaDon hoaDon)
        {
            string script = EZInstance.ReadResource("OBRERACloudGetQRCode.js");
            script = script + "\n\nOBRERACloudGetQRCode(" + JsString("Bearer " + AccessToken) + ", " + JsString(hoaDon.nbmst) + ", " + JsString(hoaDon.khhdon) + ", "
                + hoaDon.shdon + ", " + hoaDon.khmshdon + ");";
            await webView.ExecuteScriptAsync(script);
        }
        #endregion
        private void ButtonClose_MouseDown(Object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            FormMain.RemoveTab(Taskbar);
        }

        private void ButtonClose_MouseEnter(Object sender, System.Windows.Input.MouseEventArgs e)
        {
            ButtonClose.Background = (SolidColorBrush)new BrushConverter().ConvertFromString("#DFF6FF");

        }

        private void ButtonClose_MouseLeave(Object sender, System.Windows.Input.MouseEventArgs e)
        {
            ButtonClose.Background = (SolidColorBrush)new BrushConverter().ConvertFromString("#47B5FF");

        }
        #endregion
        #region Initialize

        private void ButtonTake_Click(object sender, RoutedEventArgs e)
        {
            // Before login, the button resets LoginRetry, disables itself, shows the busy
            // indicator and loads the portal. After LoginSucceed is set, the same button applies
            // the filter instead.
            if (!LoginSucceed)
            {
                LoginRetry = 0;
                ButtonTake.IsEnabled = false;
                ButtonTakeRunning.Visibility = Visibility.Visible;
                webView.CoreWebView2.Navigate("https://hoadondientu.gdt.gov.vn/");
            }
            else
            {
                OnFilter();
            }
        }

        private void ButtonXml_Click(object sender, RoutedEventArgs e)
        {
            ButtonXmlRunning.Visibility = Visibility.Visible;
            // Both counters start at the invoice count and drop by one for each XML file already
            // present on disk.
            XmlPending = InvoiceModel.Invoices.Count;
            ButtonTake.IsEnabled = false;
            BoxXmlCount.Visibility = Visibility.Visible;
            ButtonXmlImage.Visibility = Visibility.Visible;
            XmlMissing = InvoiceModel.Invoices.Count;
            foreach (var element in InvoiceModel.Invoices)
            {
                // shdon is padded to eight digits, so 123 gives "00000123" after nbmst, an
                // underscore, khmshdon and khhdon.
                string filename = element.nbmst + "_" + element.khmshdon + element.khhdon + "_" + element.shdon.ToString().PadLeft(8, '0');
                // The folder depends on the account's tax code and on whether Type equals 1.
                if (File.Exists(EZInstance.InvoiceFolder(m_Account.Ms_Thue, FilterModel.Type == 1) + @"\" + filename + ".xml"))
                {
                    element.Code = 1;
                    element.Error = "";
                    element.SetXMLFilename(m_Account.Ms_Thue, FilterModel.Type == 1, filename);
                    XmlPending--;
                    XmlMissing--;
                }
                else
                {
                    element.Code = 0;
                    element.Error = "";
                    element.SetXMLFilename(m_Account.Ms_Thue, FilterModel.Type == 1, "");
                    // The call is async void and is not awaited, so every missing invoice is
                    // requested in one pass without waiting for replies.
                    DownloadXml(element);
                }
            }
            // Runs once after every invoice has been either matched on disk or requested.
            XmlDownloadStep();
        }
        #endregion

    }
}
