/*
 * Runs a modal filter dialog for choosing a date range, an invoice direction and an
 * accounting-software option. The constructor copies an incoming InvoiceFilterModel onto the date
 * pickers and radio buttons through the ACSoftType and InvoiceType properties. OK checks the
 * dates, posts a log entry to the server with the bearer token held by EHOADON_Main, and closes
 * with a new model whose Status is true. Cancel closes with a model whose Status is false.
 */
using obrera.einvoice.Common;
using obrera.einvoice.Models;
using System;
using System.Collections.Generic;
using System.Windows;

namespace obrera.einvoice.Views
{
    /// <summary>
    /// Interaction logic for EHOADON_MainFilter.xaml
    /// </summary>
    public partial class EHOADON_MainFilter : ChildWindow
    {
        /// <summary>
        /// Assigning the properties here checks the matching radio buttons, so the dialog opens
        /// showing the caller's previous choices; Ms_Thue is only carried through.
        /// </summary>
        public EHOADON_MainFilter(InvoiceFilterModel model)
        {
            InitializeComponent();
            InvoiceType = model.Type;
            ACSoftType = model.ACSoftType;
            TextFromDay.SelectedDate = model.StartTime;
            TextToDay.SelectedDate = model.EndTime;
            Ms_Thue = model.Ms_Thue;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Both dates must be set before the .Value reads below; if either is missing, an error
            // is shown and the dialog stays open.
            if (TextFromDay.SelectedDate == null || TextToDay.SelectedDate == null)
            {
                MessageBox.Show("Chưa chọn ngày lấy hóa đơn!", "Thông báo", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // A start later than the end is rejected, while the same day for both passes.
            if (TextFromDay.SelectedDate > TextToDay.SelectedDate)
            {
                MessageBox.Show("Ngày bắt đầu phải nhỏ hơn hoặc bằng ngày kết thúc!", "Thông báo", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            Dictionary<string, string> headers = new Dictionary<string, string> { };
            // The token is read from EHOADON_Main at click time, so it is whatever value that
            // static holds when OK is pressed.
            headers.Add("Authorization", "Bearer " + EHOADON_Main.TOKEN);
            // The relative path is resolved against BaseUrl by standard URI rules, so a BaseUrl
            // without a trailing slash loses its last segment. Dates go out as yyyy/MM/dd, and the
            // direction goes out as "M" when InInvoice is checked, otherwise "B".
            RestTemplateRequest.Post<AuthenticationModel>(
                new Uri(new Uri(EHOADON_Main.BaseUrl), "api/Plugin/NhatKy_Save").ToString(),
                Newtonsoft.Json.JsonConvert.SerializeObject(new
                {
                    PM_Name = ACSoftType.ToString(),
                    FromDate = TextFromDay.SelectedDate.Value.ToString("yyyy/MM/dd"),
                    ToDate = TextToDay.SelectedDate.Value.ToString("yyyy/MM/dd"),
                    InvoiceType = (InInvoice.IsChecked.Value ? "M" : "B"),
                    Ms_Thue = Ms_Thue
                })
                , headers);

            // Type uses the same mapping as the InvoiceType getter: 0 for InInvoice and 1
            // otherwise.
            InvoiceFilterModel model = new InvoiceFilterModel
            {
                StartTime = TextFromDay.SelectedDate,
                EndTime = TextToDay.SelectedDate,
                Type = (InInvoice.IsChecked.Value ? 0 : 1),
                ACSoftType = this.ACSoftType,
                Status = true,
                Ms_Thue = this.Ms_Thue
            };
            Close(CloseReason.Ok, model);
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Only Status is set, so callers must check Status before reading any other field.
            InvoiceFilterModel model = new InvoiceFilterModel
            {
                Status = false
            };
            Close(CloseReason.Cancel, model);
        }
        /// <summary>
        /// The getter tests Cloud, then Soft, then Misa, and returns Other if none of them is
        /// checked. The setter checks AOther for any value besides those three.
        /// </summary>
        public AccountingSoftware ACSoftType
        {
            get
            {
                AccountingSoftware accounting = AccountingSoftware.Other;
                if (this.A3TCloud.IsChecked.Value)
                {
                    accounting = AccountingSoftware.OBRERACloud;
                }
                else if (this.A3TSoft.IsChecked.Value)
                {
                    accounting = AccountingSoftware.OBRERASoft;
                }
                else if (this.AMisa.IsChecked.Value)
                {
                    accounting = AccountingSoftware.Misa;
                }
                return accounting;
            }
            set
            {
                if (value == AccountingSoftware.OBRERACloud)
                {
                    A3TCloud.IsChecked = true;
                }
                else if (value == AccountingSoftware.OBRERASoft)
                {
                    A3TSoft.IsChecked = true;
                }
                else if (value == AccountingSoftware.Misa)
                {
                    AMisa.IsChecked = true;
                }
                else
                {
                    AOther.IsChecked = true;
                }
            }
        }
        /// <summary>
        /// Any value other than 1 selects InInvoice; for example, 2 is shown as InInvoice and is
        /// read back as 0.
        /// </summary>
        public int InvoiceType
        {
            get => InInvoice.IsChecked.Value ? 0 : 1;

            set
            {
                if (value == 1)
                {
                    OutInvoice.IsChecked = true;
                }
                else
                {
                    InInvoice.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Holds the model's value so it can be sent in the log request and copied into the
        /// returned model.
        /// </summary>
        public string Ms_Thue { get; set; }
    }
}
