using BusyIndicator;
using MahApps.Metro.Controls;
using Microsoft.Win32;
using obrera.einvoice.Common;
using obrera.einvoice.Models;
using obrera.einvoice.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using WinForm = System.Windows.Forms;
using Serilog;

namespace obrera.einvoice.Views
{
    /// <summary>
    /// Interaction logic for EHOADON_MainBody.xaml
    /// </summary>
    public partial class EHOADON_MainBody : UserControl
    {
        public EHOADON_Main FormMain { get; set; }
        public InvoiceViewModels InvoiceModel;
        InvoiceFilterModel FilterModel;

        private async void ButtonCompare_Click(object sender, RoutedEventArgs e)
        {
            // An empty invoice list stops here, before the compare dialog opens.
            if(this.InvoiceModel.Invoices.Count == 0)
            {
                MessageBox.Show("Chưa mở file dữ liệu hóa đơn!", "Thông báo", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            EHOADON_MakeCompare form = new EHOADON_MakeCompare(FilterModel)
            {
                IsModal = true,
                AllowMove = true,
            };

            dynamic result = await ChildWindowManager.ShowChildWindowAsync<object>(this.FormMain, form, ChildWindowManager.OverlayFillBehavior.WindowContent);
            // The dialog's result is read by reflection: the import runs only when it exposes a
            // Status property that is true. A dialog closed by its close box, a missing Status, or
            // false, ends the handler silently with no message.
            if (result != null && result.GetType().GetProperty("Status") != null && (bool)result.GetType().GetProperty("Status").GetValue(result, null))
            {
                // Import and SaveConfig run synchronously between these two flags, so the busy
                // state is set and cleared within one UI-thread step and clears even when nothing
                // was imported.
                this.InvoiceModel.IsWaiting = true;
                Import(result);
                EZInstance.SaveConfig(result);
                this.InvoiceModel.IsWaiting = false;

                MessageBox.Show($"Đã thực hiện xong.", "Thông báo", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
    }
}
