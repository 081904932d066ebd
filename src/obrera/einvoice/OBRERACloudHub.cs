/*
 * Acts as a SignalR hub that forwards each incoming string to a matching provider API and sends
 * that API's result to every connected client under a per-provider Receive event name.
 * SendXmlInvoice instead works locally: it starts an STA thread that hands work to the WPF
 * dispatcher, asks the user to pick a JSON file, and opens an invoice-sending window with that
 * file's data and with account fields read from the incoming string.
 */
using Microsoft.AspNetCore.SignalR;
using Newtonsoft.Json;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace obrera.einvoice
{
    public class OBRERACloudHub : Hub
    {
        public async Task SendNORVOVAN(string datain)
        {
            // The provider call finishes before the broadcast, and Clients.All sends the result to
            // every connection, not only the caller; the other Send methods follow the same
            // pattern.
            await Clients.All.SendAsync("ReceiveNORVOVAN", await NORVOVANApi.SendNORVOVAN(datain));
        }

        public async Task SendVIETTEL(string datain)
        {
            await Clients.All.SendAsync("ReceiveVIETTEL", await VIETTELApi.SendVIETTEL(datain));
        }
        public async Task SendBKAV(string datain)
        {
            await Clients.All.SendAsync("ReceiveBKAV", await BKAVApi.SendBKAV(datain));
        }

        public async Task SendEASYINVOICE(string datain)
        {
            await Clients.All.SendAsync("ReceiveEASYINVOICE", await EASYINVOICEApi.SendEASYINVOICE(datain));
        }

        public async Task SendCYBERBILL(string datain)
        {
            await Clients.All.SendAsync("ReceiveCYBERBILL", await CYBERBILLApi.SendCYBERBILL(datain));
        }
        public async Task SendFPTINVOICE(string datain)
        {
            await Clients.All.SendAsync("ReceiveFPTINVOICE", await FPTINVOICEApi.SendFPTINVOICE(datain));
        }

        public void SendXmlInvoice(string datain)
        {
            // The hub call returns once the thread starts, so the client gets no result from the
            // dialog or the window.
            Thread thread = new Thread(() =>
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    try
                    {
                        string fileName = "";
                        System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
                        openFileDialog.Filter = "JSON Files (*.json)|*.json";
                        if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            fileName = openFileDialog.FileName;
                        }
                        else
                        {
                            // A cancelled dialog ends the work with no message and no log entry.
                            return;
                        }
                        dynamic data_file = JsonConvert.DeserializeObject<object>(System.IO.File.ReadAllText(fileName));
                        // Only a file whose InvoiceType equals 0 opens the window; any other value
                        // shows an error box.
                        if (data_file["InvoiceType"] != 0)
                        {
                            System.Windows.Forms.MessageBox.Show(new System.Windows.Forms.Form { TopMost = true }, "Chức năng chỉ thực hiện với hóa đơn điện tử đầu vào!", "Thông báo", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        }
                        else
                        {
                            dynamic data_send = JsonConvert.DeserializeObject<object>(datain);
                            // The incoming string must be JSON with AccountCode, DatabaseName and
                            // SubsidiaryCode, or the catch below handles the failure.
                            Views.EHOADON_InvoiceSending window = new Views.EHOADON_InvoiceSending(data_send["AccountCode"].ToString(), data_send["DatabaseName"].ToString(), data_send["SubsidiaryCode"].ToString());
                            window.RestoreData(data_file);
                            window.Show();
                            window.Activate();
                            window.Focus();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are only logged, and the client is not told.
                        EZInstance.LogInfo("ButtonRestore_Click: " + ex.Message);
                    }
                });
            });
            // STA is set before Start because the WinForms dialog needs a single-threaded
            // apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }
    }
}
