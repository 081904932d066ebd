/*
 * Lists invoices in a window and sends each chosen invoice's XML file to a SignalR hub, dropping
 * an invoice from the list once the hub confirms it. RestoreData fills the shared InvoiceModel,
 * which is also the window's DataContext. The user sends one invoice by double-clicking it, or
 * several by holding Ctrl while pressing row headers and then clicking the next button. XmlSending
 * reads each file and invokes the hub, and the hub's ReceiveXmlInvoiceComming message removes the
 * matching row by XML filename.
 */
using BusyIndicator;
using MahApps.Metro.Controls;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using obrera.einvoice.Models;
using obrera.einvoice.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace obrera.einvoice.Views
{
    /// <summary>
    /// Interaction logic for EHOADON_InvoiceSending.xaml
    /// </summary>
    public partial class EHOADON_InvoiceSending : MetroWindow
    {
        #region --- Khai báo biến ---
        private string AccountCode { get; set; }
        private string DatabaseName { get; set; }
        private string SubsidiaryCode { get; set; }
        /// <summary>
        /// RestoreData sets this from the data's Code, and XmlSending builds the invoice folder
        /// path from it, so a restore must come before any send.
        /// </summary>
        private string TaxCode { get; set; } = "";
        /// <summary>
        /// The hub address is the ApplicationUrl setting combined with the relative path
        /// "OBRERACloudEInvoiceHub"; the connection is built when the window is created but
        /// started only in the constructor.
        /// </summary>
        private HubConnection EngineXmlSending = new HubConnectionBuilder().WithUrl(new Uri(new Uri(ConfigurationManager.AppSettings.Get("ApplicationUrl")), "OBRERACloudEInvoiceHub")).Build();
        /// <summary>
        /// XmlSending raises and clears IsWaiting around a batch, while RestoreData and the hub
        /// handler change its invoice list.
        /// </summary>
        public InvoiceViewModels InvoiceModel = new InvoiceViewModels();
        #endregion
        public EHOADON_InvoiceSending(string accountCode, string databaseName, string subsidiaryCode)
        {
            InitializeComponent();
            AccountCode = accountCode;
            DatabaseName = databaseName;
            SubsidiaryCode = subsidiaryCode;
            // The key handlers keep ControlKeyPressed current, and the row-header mouse handlers
            // read it.
            PreviewKeyUp += EHOADON_PreviewKeyUp;
            PreviewKeyDown += EHOADON_PreviewKeyDown;
            DataContext = InvoiceModel;

            InvoiceModel.IsWaiting = false;
            // The handler is registered before StartAsync so no confirmation can arrive unhandled;
            // Wait blocks the constructor until the start attempt finishes, and a failed start is
            // shown to the user once the window is up, the window staying open with no live
            // connection.
            Task.Run(async () =>
            {
                EngineXmlSending.On<string>("ReceiveXmlInvoiceComming", (data) =>
                {
                    // SignalR runs this handler off the UI thread, so the bound list is changed
                    // through the Dispatcher. Only a Code of 1 removes an invoice, with Data being
                    // its XML filename, and any other code is ignored.
                    Dispatcher.Invoke(() =>
                    {
                        dynamic d = JsonConvert.DeserializeObject<JObject>(data);
                        if (d["Code"] == 1)
                        {
                            InvoiceModel.RemoveByXmlFilename(d["Data"].ToString());
                        }
                    });
                });
                // A failure is shown through InvokeAsync, which only queues the box, because the
                // UI thread is blocked in Wait at this point.
                try
                {
                    await EngineXmlSending.StartAsync();
                }
                catch (Exception ex) { _ = Dispatcher.InvokeAsync(() => MessageBox.Show("Không kết nối được OBRERA Cloud!\n\nLý do: " + ex.Message, "Thông báo", MessageBoxButton.OK, MessageBoxImage.Error)); }
            }).Wait();
        }
        /// <summary>
        /// Expects Code as the tax code, Invoices as a JSON string of rows, and Details as a JSON
        /// string of a list whose entries each carry their own Invoices JSON string, appended after
        /// the main list. An exception is logged and stops the load where it happened, keeping
        /// whatever was loaded so far.
        /// </summary>
        public void RestoreData(dynamic mData)
        {
            try
            {
                TaxCode = mData["Code"];
                InvoiceModel.Invoices.Clear();
                // The collection object is replaced rather than filled, so the Clear above empties
                // only the previous collection.
                InvoiceModel.Invoices = JsonConvert.DeserializeObject<ObservableCollection<HoaDon>>((string)mData["Invoices"]);

                // Clearing first keeps repeated restores from stacking the same sort keys. Rows
                // then sort by ngayhd, then nbmst, then shdon.
                ListInvoices.Items.SortDescriptions.Clear();
                ListInvoices.Items.SortDescriptions.Add(new SortDescription("ngayhd", ListSortDirection.Ascending));
                ListInvoices.Items.SortDescriptions.Add(new SortDescription("nbmst", ListSortDirection.Ascending));
                ListInvoices.Items.SortDescriptions.Add(new SortDescription("shdon", ListSortDirection.Ascending));
                foreach (var item in JsonConvert.DeserializeObject<List<dynamic>>((string)mData["Details"]))
                {
                    InvoiceModel.AddRange(JsonConvert.DeserializeObject<ObservableCollection<HoaDon>>((string)item["Invoices"]));
                }
            }
            catch (Exception e)
            {
                EZInstance.LogInfo("ButtonRestore_Click: " + e.Message);
            }
        }
        private void ListInvoices_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var invoices = new Dictionary<string, HoaDon>();
            // A row with no XML filename cannot be sent, so nothing happens for it.
            if (InvoiceModel.Selected != null && !string.IsNullOrEmpty(InvoiceModel.Selected.xmlFilename))
            {
                invoices.Add(InvoiceModel.Selected.xmlFilename, InvoiceModel.Selected);
                XmlSending(invoices);
            }
        }
        /// <summary>
        /// Runs as async void from UI events, so callers do not wait for it. Each path is
        /// InvoiceFolder(TaxCode, false), a backslash, the filename and ".xml", so a filename X
        /// becomes X.xml in that folder. Files that do not exist are passed over without notice.
        /// </summary>
        private async void XmlSending(IDictionary<string, HoaDon> mrows)
        {
            InvoiceModel.IsWaiting = true;
            try
            {
                foreach (var item in mrows)
                {
                    string xmlPath = @"" + EZInstance.InvoiceFolder(TaxCode, false) + @"\" + item.Value.xmlFilename + ".xml";
                    if (File.Exists(xmlPath))
                    {
                        // The payload carries the account, database, subsidiary, filename and XML
                        // text under the keys a to e.
                        string json = Newtonsoft.Json.JsonConvert.SerializeObject(new
                        {
                            a = AccountCode,
                            b = DatabaseName,
                            c = SubsidiaryCode,
                            d = item.Value.xmlFilename,
                            e = File.ReadAllText(xmlPath)
                        });
                        // Sends run one at a time, and the first failure ends the whole batch,
                        // since the catch wraps the loop; the unsent invoices stay in the list.
                        await EngineXmlSending.InvokeAsync("SendXmlInvoiceComming", json);
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show("Gửi hóa đơn không thành công!\n\nLý do: " + ex.Message, "Thông báo", MessageBoxButton.OK, MessageBoxImage.Error); }
            // This runs after the catch, so the busy state clears whether the batch finished or
            // failed.
            InvoiceModel.IsWaiting = false;
        }


        private void EHOADON_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                ControlKeyPressed = false;
            }
        }

        private void EHOADON_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                ControlKeyPressed = true;
            }
        }
        public bool ControlKeyPressed
        {
            get;
            set;
        }
        /// <summary>
        /// With Ctrl held, pressing a row header hides row details and shows the next button, so
        /// several rows can be picked and sent together.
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
        /// A release without Ctrl brings back details for the selected row and hides the button
        /// again.
        /// </summary>
        private void DataGridRowHeader_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!ControlKeyPressed)
            {
                ListInvoices.RowDetailsVisibilityMode = DataGridRowDetailsVisibilityMode.VisibleWhenSelected;
                MoveNextButton.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Gathers the selected rows that have an XML filename, keyed by that filename, and Add
        /// throws if two of them share one. Nothing is sent when no row qualifies. Either way,
        /// focus returns to the grid and the button is hidden.
        /// </summary>
        private void ImageNext_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var invoices = new Dictionary<string, HoaDon>();
            if (ListInvoices.SelectedItems != null && ListInvoices.SelectedItems.Count > 0)
            {
                foreach (HoaDon item in ListInvoices.SelectedItems)
                {
                    if (!string.IsNullOrEmpty(item.xmlFilename))
                    {
                        invoices.Add(item.xmlFilename, item);
                    }
                }
                if (invoices.Count > 0)
                {
                    XmlSending(invoices);
                }
            }
            ListInvoices.Focus();
            MoveNextButton.Visibility = Visibility.Hidden;
        }
    }
}
