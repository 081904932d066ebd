/*
 * Runs the filter dialog that resets the screen and starts a new download. Moves invoices between
 * the main grid and the open export list. Writes the comparison of two invoice lists to Excel.
 * OnFilter replaces the shared FilterModel and clears InvoiceModel and CurrentExportLister before
 * DownloadEach runs, so later steps read the new filter. Moves touch only invoices whose Code is
 * 1, and LabelRemain and the export list's title are refreshed after each move, while holding F7
 * or F8 sets ControlKeyPressed, which the row-header handlers read to show the move button.
 */
using MahApps.Metro.Controls;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Animation;
using obrera.einvoice.Common;
using obrera.einvoice.Models;
using obrera.einvoice.ViewModels;
using System.Windows.Documents;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using Newtonsoft.Json;
using System.Runtime.Serialization.Json;
using RestSharp;
using System.Web;
using Microsoft.Web.WebView2.Core;
using Microsoft.Win32;
using System.Windows.Threading;
using obrera.einvoice.Themes;
using System.Diagnostics.Tracing;
using System.Xml.Schema;
using Path = System.IO.Path;
using Clipboard = System.Windows.Clipboard;
using MessageBox = System.Windows.MessageBox;
using Serilog;

namespace obrera.einvoice.Views
{
    /// <summary>
    /// Interaction logic for EHOADON_MainBody.xaml
    /// </summary>
    public partial class EHOADON_MainBody : UserControl
    {
        /// <summary>
        /// Awaits the modal filter window; nothing changes unless it returns a model whose Status
        /// is true, so cancelling keeps the current filter, grid and export lists as they are.
        /// </summary>
        public async void OnFilter()
        {
            var filter = new EHOADON_MainFilter(FilterModel)
            {
                IsModal = true,
                AllowMove = true,
            };
            var result = await ChildWindowManager.ShowChildWindowAsync<InvoiceFilterModel>(this.FormMain, filter, ChildWindowManager.OverlayFillBehavior.WindowContent);
            if (result != null && result.Status == true)
            {
                // Resets the button row so only the XML image button stays visible; the
                // take-running button is shown again further down once loading starts.
                ButtonTakeRunning.Visibility = Visibility.Collapsed;
                BoxXmlCount.Visibility = Visibility.Collapsed;
                ButtonXmlImage.Visibility = Visibility.Visible;
                ButtonXmlRunning.Visibility = Visibility.Collapsed;
                ButtonPDFRunning.Visibility = Visibility.Collapsed;
                // The returned model replaces FilterModel outright, so everything below, and
                // DownloadEach, reads the new settings.
                FilterModel = result;
                DataFile = "";
                AccessState = "";
                // Drops the previous results and every export list; CurrentExportLister becomes
                // null, so the move handlers do nothing until a list is opened again.
                InvoiceModel.Invoices.Clear();
                ListOfExcels.Children.Clear();
                CurrentExportLister = null;
                LabelSoftName.Content = SoftwareName(FilterModel.ACSoftType);
                // This builds the same names as SoftwareName except for the fallback text, so a new
                // AccountingSoftware value has to be added in both places.
                ACTitle.Text = ((FilterModel.ACSoftType == AccountingSoftware.OBRERACloud) ? "3TCloud" : ((FilterModel.ACSoftType == AccountingSoftware.OBRERASoft) ? "3TSoft" : ((FilterModel.ACSoftType == AccountingSoftware.Misa) ? "Misa" : "Phần mềm khác"))) + " | Danh sách kết xuất excel";
                // Type 1 shows the buyer's code and name; otherwise the seller's.
                Ma_DtGTGT.Binding = new Binding(FilterModel.Type == 1 ? "nmmst" : "nbmst");
                Ten_DtGTGT.Binding = new Binding(FilterModel.Type == 1 ? "nmten" : "nbten");

                // With the grid empty, the busy state is raised and both counters start at zero
                // before the download begins.
                InvoiceModel.Invoices.Clear();
                InvoiceModel.IsWaiting = true;
                ButtonTakeRunning.Visibility = Visibility.Visible;
                LabelTotal.Content = 0;
                LabelRemain.Content = "0";
                // StartTime must hold a value here or Value throws. RunningEndTime starts one day
                // before it, e.g. a start on day N leaves RunningEndTime on day N−1, and
                // DownloadEach is then called.
                FilterModel.RunningEndTime = FilterModel.StartTime.Value.AddDays(-1);
                DownloadEach();
            }
        }


        /// <summary>
        /// Moves the selected invoice to the open export list on double-click, but only while that
        /// list is taller than its title bar and only for an invoice with Code 1.
        /// </summary>
        private void ListInvoices_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (CurrentExportLister != null && CurrentExportLister.Height > CurrentExportLister.Title.Height)
            {
                if (InvoiceModel.Selected != null && InvoiceModel.Selected.Code == 1)
                {
                    CurrentExportLister.InvoiceModel.Invoices.Add(InvoiceModel.Selected);
                    InvoiceModel.Invoices.Remove(InvoiceModel.Selected);
                    // The n0 format shows the remaining count with group separators and no
                    // decimals, e.g. 12345 becomes "12,345" under en-US.
                    LabelRemain.Content = String.Format("{0:n0}", InvoiceModel.Invoices.Count);
                    // Reassigning TextboxTitle from TextTitle refreshes the shown title after the
                    // list's content changed.
                    CurrentExportLister.TextboxTitle.Content = CurrentExportLister.TextTitle;
                }
            }
        }

        /// <summary>
        /// Maps the accounting software to its short label; any value not listed falls back to
        /// "Khác".
        /// </summary>
        private string SoftwareName(AccountingSoftware software)
        {
            switch (software)
            {
                case AccountingSoftware.Misa:
                    return "Misa";
                case AccountingSoftware.OBRERASoft:
                    return "3TSoft";
                case AccountingSoftware.OBRERACloud:
                    return "3TCloud";
                default:
                    return "Khác";
            }
        }

        #region KEY PRESS
        /// <summary>
        /// F7 and F8 act as the modifier: ControlKeyPressed is true from key-down until key-up of
        /// either key, so releasing one clears it even if the other is still held.
        /// </summary>
        private void EHOADON_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F7 || e.Key == Key.F8)
                ControlKeyPressed = false;
        }
        private void EHOADON_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F7 || e.Key == Key.F8)
                ControlKeyPressed = true;
        }
        /// <summary>
        /// With the modifier held, clicking a row header hides row details and shows the move-next
        /// button.
        /// </summary>
        private void DataGridRowHeader_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (ControlKeyPressed)
            {
                ListInvoices.RowDetailsVisibilityMode = DataGridRowDetailsVisibilityMode.Collapsed;
                MoveNextButton.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Restores the normal details mode and hides the button only when the modifier was
        /// released first; while it is still held the button stays up for
        /// ImageNext_MouseLeftButtonDown.
        /// </summary>
        private void DataGridRowHeader_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!ControlKeyPressed)
            {
                ListInvoices.RowDetailsVisibilityMode = DataGridRowDetailsVisibilityMode.VisibleWhenSelected;
                MoveNextButton.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Moves every selected invoice with Code 1 into the open export list, under the same
        /// taller-than-title check as the double-click.
        /// </summary>
        private void ImageNext_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (CurrentExportLister != null
                && CurrentExportLister.Height > CurrentExportLister.Title.Height
                && ListInvoices.SelectedItems != null
                && ListInvoices.SelectedItems.Count > 0)
            {
                // Eligible rows are copied first because removing them from InvoiceModel.Invoices
                // changes ListInvoices.SelectedItems, which must not change while it is being
                // enumerated.
                IList<HoaDon> items = new List<HoaDon>();
                foreach (var row in ListInvoices.SelectedItems)
                {
                    if (((HoaDon)row).Code == 1)
                        items.Add((HoaDon)row);
                }
                foreach (var row in items)
                {
                    CurrentExportLister.InvoiceModel.Invoices.Add(row);
                    InvoiceModel.Invoices.Remove(row);
                }
                LabelRemain.Content = String.Format("{0:n0}", InvoiceModel.Invoices.Count);
                CurrentExportLister.TextboxTitle.Content = CurrentExportLister.TextTitle;
            }
            // Focus returns to the grid and the button hides even when nothing was moved.
            ListInvoices.Focus();
            MoveNextButton.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Moves selected Code 1 invoices back from the export list to the main grid; unlike the
        /// forward move it has no height check.
        /// </summary>
        private void ImageBack_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (CurrentExportLister != null
                && CurrentExportLister.ListInvoices.SelectedItems != null
                && CurrentExportLister.ListInvoices.SelectedItems.Count > 0)
            {
                // Copied first for the same reason as in ImageNext_MouseLeftButtonDown.
                IList<HoaDon> items = new List<HoaDon>();
                foreach (var row in CurrentExportLister.ListInvoices.SelectedItems)
                {
                    if (((HoaDon)row).Code == 1)
                        items.Add((HoaDon)row);
                }
                foreach (var row in items)
                {
                    InvoiceModel.Invoices.Add(row);
                    CurrentExportLister.InvoiceModel.Invoices.Remove(row);
                }
                CurrentExportLister.TextboxTitle.Content = CurrentExportLister.TextTitle;
                LabelRemain.Content = String.Format("{0:n0}", InvoiceModel.Invoices.Count);
                CurrentExportLister.ListInvoices.Focus();
            }
            MoveBackButton.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Writes both comparison lists to one Excel export while the thread uses a fixed en-US
        /// number format.
        /// </summary>
        private void ButtonExportCompare_Click(object sender, RoutedEventArgs e)
        {
            InvoiceModel.IsWaiting = true;
            // Saves the current culture's separators and negative format before overriding them.
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            string threadDateSeparator = ci.DateTimeFormat.ShortDatePattern;
            string threadDecimalSeparator = ci.NumberFormat.NumberDecimalSeparator;
            string threadGroupSeparator = ci.NumberFormat.NumberGroupSeparator;
            string threadNegativeSign = ci.NumberFormat.NegativeSign;
            int threadNumberNegativePattern = ci.NumberFormat.NumberNegativePattern;
            string threadCurrencyDecimalSeparator = ci.NumberFormat.CurrencyDecimalSeparator;
            string threadCurrencyGroupSeparator = ci.NumberFormat.CurrencyGroupSeparator;

            System.Globalization.CultureInfo oldCI = System.Threading.Thread.CurrentThread.CurrentCulture;
            // A newly constructed en-US culture is writable, so its separators can be set; pattern
            // 1 puts the minus sign before the number, e.g. -1,234.5.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator = ".";
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberGroupSeparator = ",";
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NegativeSign = "-";
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberNegativePattern = 1;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator = ".";
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyGroupSeparator = ",";

            // An error in the export is caught so the culture below is put back and the busy
            // mask cleared all the same, and the user is told of it instead of "Đã thực hiện xong.".
            Exception error = null;
            try
            {
                // The same Type 1 test that picks the buyer columns in OnFilter is passed to the
                // exporter.
                var exportExcel = new ExportToExcel(FilterModel.ACSoftType, FilterModel.Type == 1, "BKHD", "Kết quả so sánh bảng kê", false);
                exportExcel.Export2Excel_Start();

                // First section: invoices in ListInvoicesXX; the header shows their count and rows
                // are written sorted by ngayhd, then nbmst, then shdon.
                exportExcel.BKHD_Header($"Hóa đơn có trên hệ thống của Tổng Cục Thuế nhưng chưa được kê khai ({((InvoiceViewModels)ListInvoicesXX.DataContext).Invoices.Count})");
                foreach (var row in new ObservableCollection<HoaDon>(
                    from x in ((InvoiceViewModels)ListInvoicesXX.DataContext).Invoices
                    orderby x.ngayhd, x.nbmst, x.shdon
                    select x))
                {
                    exportExcel.BKHD_Running(row, "");
                }
                // Second section does the same for ListInvoicesYY.
                exportExcel.BKHD_Header($"Hóa đơn đã được kê khai nhưng không có trên hệ thống của Tổng Cục Thuế ({((InvoiceViewModels)ListInvoicesYY.DataContext).Invoices.Count})");
                foreach (var row in new ObservableCollection<HoaDon>(
                    from x in ((InvoiceViewModels)ListInvoicesYY.DataContext).Invoices
                    orderby x.ngayhd, x.nbmst, x.shdon
                    select x))
                {
                    exportExcel.BKHD_Running(row, "");
                }

                // Start, both sections and Stop run in this order on the one exporter.
                exportExcel.Export2Excel_Stop();
            }
            catch (Exception ex)
            {
                EZInstance.LogInfo(ex.Message);
                error = ex;
            }

            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator = threadDecimalSeparator;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberGroupSeparator = threadGroupSeparator;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NegativeSign = threadNegativeSign;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberNegativePattern = threadNumberNegativePattern;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator = threadCurrencyDecimalSeparator;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyGroupSeparator = threadCurrencyGroupSeparator;
            // The original culture object is reinstated last, so later formatting on this thread
            // uses the user's settings again.
            System.Threading.Thread.CurrentThread.CurrentCulture = oldCI;
            InvoiceModel.IsWaiting = false;

            MessageBox.Show(error != null ? "Kết xuất excel không thành công!\n\nLý do: " + error.Message : "Đã thực hiện xong.",
                "Thông báo", MessageBoxButton.OK, error != null ? MessageBoxImage.Error : MessageBoxImage.Information);
        }

        /// <summary>
        /// Returns from the comparison tab to the main tab.
        /// </summary>
        private void ButtonCloseCompare_Click(object sender, RoutedEventArgs e)
        {
            TabMain.Visibility = Visibility.Visible;
            TabCompare.Visibility = Visibility.Collapsed;
        }
        #endregion
    }
}
