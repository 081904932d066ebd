/*
 * Restores a saved session from a JSON backup the user picks: the backup's Code must equal the
 * account's tax code, then the filter settings, the main invoice list and the stacked export lists
 * are rebuilt from it. Each export list in "Details" becomes a new EHOADON_InvoiceLister docked
 * into ListOfExcels, carrying its own invoices and ExportToExcel settings. The labels end up
 * showing the main list's count and the sum over all lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using obrera.einvoice.Models;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using DialogResult = System.Windows.Forms.DialogResult;
using MessageBox = System.Windows.MessageBox;

namespace obrera.einvoice.Views
{
    public partial class EHOADON_MainBody : UserControl
    {
        // click button restore json
        private void ButtonRestore_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Filter = "JSON Files (*.json)|*.json"
            };
            // A cancelled dialog returns before DataFile changes; an accepted one sets DataFile
            // even if the file is later rejected.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
                DataFile = openFileDialog.FileName;
            else return;
            try
            {
                var result = JsonConvert.DeserializeObject<dynamic>(File.ReadAllText(DataFile));
                // On a mismatch an error naming the account's tax code is shown and the method
                // returns before any state is touched.
                if (result["Code"] != m_Account.Ms_Thue)
                {
                    MessageBox.Show("Không đúng dữ liệu của MST " + m_Account.Ms_Thue + "!", "Thông báo", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                // The file's settings and lists are read before anything is cleared, and clearing
                // happens only after the tax code check passes, so a rejected or unreadable file
                // leaves the current session untouched.
                var software = (AccountingSoftware)result["Software"];
                var invoiceType = (int)result["InvoiceType"];
                var fromDate = (DateTime)result["FromDate"];
                var toDate = (DateTime)result["ToDate"];
                // "Invoices" and "Details" hold JSON strings nested inside the backup, so they are
                // deserialized a second time rather than cast.
                var invoices = JsonConvert.DeserializeObject<ObservableCollection<HoaDon>>((string)result["Invoices"]);
                var details = JsonConvert.DeserializeObject<List<dynamic>>((string)result["Details"]);
                InvoiceModel.Invoices.Clear();
                ListOfExcels.Children.Clear();
                // Nulling this keeps the first loop pass from collapsing a lister left over from
                // the previous session.
                CurrentExportLister = null;
                FilterModel.ACSoftType = software;
                FilterModel.Type = invoiceType;
                FilterModel.StartTime = fromDate;
                FilterModel.EndTime = toDate;
                InvoiceModel.Invoices = invoices;
                // "{0:n0}" adds group separators for the current culture, e.g. 1234 shows as
                // "1,234" under en-US.
                LabelRemain.Content = string.Format("{0:n0}", InvoiceModel.Invoices.Count);
                LabelSoftName.Content = SoftwareName(FilterModel.ACSoftType);
                BoxXmlCount.Visibility = Visibility.Hidden;
                ButtonXmlImage.Visibility = Visibility.Visible;
                // Clearing first keeps repeated restores from stacking duplicate sort keys; rows
                // then sort by ngayhd, then nbmst, then shdon, all ascending.
                ListInvoices.Items.SortDescriptions.Clear();
                ListInvoices.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("ngayhd", System.ComponentModel.ListSortDirection.Ascending));
                ListInvoices.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("nbmst", System.ComponentModel.ListSortDirection.Ascending));
                ListInvoices.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("shdon", System.ComponentModel.ListSortDirection.Ascending));
                // The total starts from the main list and each restored list adds its count, e.g.
                // 10 plus lists of 5 and 3 gives 18.
                var All = InvoiceModel.Invoices.Count;
                foreach (var detail in details)
                {
                    string Code = detail["Code"].ToString();
                    string TitleName = detail["Name"].ToString();
                    var groupByVAT = (bool)detail["GroupByVAT"];
                    var ctktIsTrue = (bool)detail["CTKTIsTrue"];
                    // The previously added lister shrinks to its title height, so only the newest
                    // one stays expanded.
                    if (CurrentExportLister != null)
                        CurrentExportLister.Height = CurrentExportLister.Title.Height;
                    // FilterModel.Type == 1 passes the same flag to the lister and to its
                    // ExportToExcel, both built with this entry's Code, Name and GroupByVAT.
                    CurrentExportLister = new EHOADON_InvoiceLister(m_Account.Ms_Thue, FilterModel.Type == 1, Code, TitleName, ctktIsTrue, groupByVAT)
                    {
                        ExcelFile = new ExportToExcel(FilterModel.ACSoftType, FilterModel.Type == 1, Code, TitleName, groupByVAT)
                    };
                    DockPanel.SetDock(CurrentExportLister, Dock.Top);
                    // The expanded lister takes the panel's height less 14, so a panel not yet
                    // laid out can give a zero or negative value.
                    CurrentExportLister.Height = ListOfExcels.ActualHeight - 14;
                    CurrentExportLister.FormMain = this;
                    // Like the top-level lists, each entry's "Invoices" is a nested JSON string
                    // and needs its own deserialization.
                    CurrentExportLister.InvoiceModel.Invoices = JsonConvert.DeserializeObject<ObservableCollection<HoaDon>>((string)detail["Invoices"]);
                    CurrentExportLister.TextboxTitle.Content = CurrentExportLister.TextTitle;
                    CurrentExportLister.ListInvoices.Items.SortDescriptions.Clear();
                    CurrentExportLister.ListInvoices.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("ngayhd", System.ComponentModel.ListSortDirection.Ascending));
                    CurrentExportLister.ListInvoices.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("nbmst", System.ComponentModel.ListSortDirection.Ascending));
                    CurrentExportLister.ListInvoices.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("shdon", System.ComponentModel.ListSortDirection.Ascending));
                    All += CurrentExportLister.InvoiceModel.Invoices.Count;
                    // Listers are added only after full setup, and docking to the top stacks them
                    // in the order of "Details".
                    ListOfExcels.Children.Add(CurrentExportLister);
                }
                // Set only after every list is restored, so on a failure this label keeps its
                // earlier value.
                LabelTotal.Content = string.Format("{0:n0}", All);
            }
            catch (Exception ex)
            {
                // A read, parse or cast failure is logged and shown; one in a list's own fields
                // stops the restore partway, with the lists restored so far.
                EZInstance.LogInfo("ButtonRestore_Click: " + ex.Message);
                MessageBox.Show("Không khôi phục được dữ liệu!\n\nLý do: " + ex.Message, "Thông báo", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
