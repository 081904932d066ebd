/*
 * Handles two actions of the invoice view: showing the selected invoice's PDF, and saving the
 * current query and every loaded invoice list to a JSON file. The PDF path opens a file already on
 * disk in a modal viewer, or otherwise marks the view busy and hands the invoice to DownloadQR.
 * Saving reuses DataFile or asks for one, then nests each list as a JSON string inside the outer
 * object.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using obrera.einvoice.ViewModels;
using obrera.einvoice.Models;
using System.IO;
using System.Windows.Forms;
using Serilog;
using BusyIndicator;
using obrera.einvoice.Common;
using Newtonsoft.Json;

namespace obrera.einvoice.Views
{
    /// <summary>
    /// Interaction logic for EHOADON_MainBody.xaml
    /// </summary>
    public partial class EHOADON_MainBody : System.Windows.Controls.UserControl
    {
        private async void ButtonPDF_Click(object sender, RoutedEventArgs e)
        {
            // The ButtonPDFRunning check stops a second click from starting another download while
            // one is pending.
            if (InvoiceModel.Selected != null && ButtonPDFRunning.Visibility != Visibility.Visible)
            {
                var filefolder = EZInstance.InvoiceFolder(m_Account.Ms_Thue, (FilterModel.Type == 1));
                // For example, nbmst "0101", khmshdon 1, khhdon "C23T" and shdon 45 give
                // "0101_1C23T_00000045".
                var filename = InvoiceModel.Selected.nbmst  + "_" + InvoiceModel.Selected.khmshdon + InvoiceModel.Selected.khhdon + "_" + InvoiceModel.Selected.shdon.ToString().PadLeft(8, '0');
                var file = filefolder + "\\" + filename + ".pdf";
                if (System.IO.File.Exists(file))
                {
                    var childWindow = new EHOADON_PDFViewer(filefolder, filename) { IsModal = true, AllowMove = true };
                    await ChildWindowManager.ShowChildWindowAsync(FormMain, childWindow, ChildWindowManager.OverlayFillBehavior.WindowContent);
                }
                else
                {
                    // This busy state is not cleared in this method.
                    InvoiceModel.IsWaiting = true;
                    ButtonPDFRunning.Visibility = Visibility.Visible;
                    DownloadQR(InvoiceModel.Selected);
                }
            }
        }

        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            if (InvoiceModel.Invoices.Count == 0 && ListOfExcels.Children.Count == 0) return;

            // A path whose folder no longer exists triggers a new prompt, and cancelling it writes
            // nothing.
            if (string.IsNullOrEmpty(DataFile) || !Directory.Exists(System.IO.Path.GetDirectoryName(DataFile)))
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = "JSON Files (*.json)|*.json";
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) DataFile = dlg.FileName;
                else return;
            }

            List<dynamic> ExcelData = new List<dynamic>();
            // Every child of ListOfExcels must be an EHOADON_InvoiceLister, or the cast throws.
            foreach (EHOADON_InvoiceLister grid in ListOfExcels.Children)
            {
                if (grid.InvoiceModel.Invoices.Count > 0)
                {
                    // Empty grids are left out of the file.
                    ExcelData.Add(new { Code = grid.Tag, Name = grid._TextTitle, CTKTIsTrue = grid.CTKTIsTrue, GroupByVAT = grid.GroupByVAT, Invoices = JsonConvert.SerializeObject(grid.InvoiceModel.Invoices) });
                }
            }

            var data = new { Code = m_Account.Ms_Thue, FromDate = FilterModel.StartTime, ToDate = FilterModel.EndTime, InvoiceType = FilterModel.Type, Software = FilterModel.ACSoftType, Invoices = JsonConvert.SerializeObject(InvoiceModel.Invoices), Details = JsonConvert.SerializeObject(ExcelData) };
            // Any existing file at DataFile is overwritten.
            File.WriteAllText(DataFile, JsonConvert.SerializeObject(data));

            System.Windows.MessageBox.Show("Đã thực hiện xong.", "Thông báo", MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }
}
