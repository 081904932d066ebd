/*
 * Runs a dialog for choosing an Excel invoice list and the spreadsheet column of each of eight
 * invoice fields. The constructor sets the file label by filter type and pre-fills the column
 * pickers from the saved Config, falling back to fixed default letters. OK requires an existing
 * file and eight different columns, then closes with an anonymous result. The browse button writes
 * the chosen path into a text box inside the ExcelFile control's template, which OK reads back by
 * the same name.
 */
using Microsoft.Win32;
using obrera.einvoice.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;


namespace obrera.einvoice.Views
{
    /// <summary>
    /// Interaction logic for EHOADON_MakeCompare.xaml
    /// </summary>
    public partial class EHOADON_MakeCompare : ChildWindow
    {
        public EHOADON_MakeCompare(Models.InvoiceFilterModel filterModel)
        {
            InitializeComponent();
            // Type 1 shows the output-list label; any other value shows the input-list label.
            ExcelFileLabel.Text = filterModel.Type == 1 ?
                "Chọn file excel \"Bảng kê hóa đơn GTGT đầu ra\"" : "Chọn file excel \"Bảng kê hóa đơn GTGT đầu vào\"";

            // mac dinh
            Models.Config config = EZInstance.LoadConfig();

            // config.A through config.H feed FormColumn through TaxColumn in order. An empty entry
            // falls back to C, D, E, F, G, H, J or L in turn. The text is "Cột " plus the letter,
            // so the preselection depends on an item with exactly that text.
            FormColumn.Text = "Cột " + (!string.IsNullOrEmpty(config.A) ? config.A : "C");
            SerialColumn.Text = "Cột " + (!string.IsNullOrEmpty(config.B) ? config.B : "D");
            NumberColumn.Text = "Cột " + (!string.IsNullOrEmpty(config.C) ? config.C : "E");
            DateColumn.Text = "Cột " + (!string.IsNullOrEmpty(config.D) ? config.D : "F");
            NameColumn.Text = "Cột " + (!string.IsNullOrEmpty(config.E) ? config.E : "G");
            CodeColumn.Text = "Cột " + (!string.IsNullOrEmpty(config.F) ? config.F : "H");
            AmountColumn.Text = "Cột " + (!string.IsNullOrEmpty(config.G) ? config.G : "J");
            TaxColumn.Text = "Cột " + (!string.IsNullOrEmpty(config.H) ? config.H : "L");
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // The text box is part of ExcelFile's template rather than a named field, so it is
            // looked up by the name "ExcelFileText".
            var txtExcelFile = (TextBox)ExcelFile.Template.FindName("ExcelFileText", ExcelFile);
            // kiem tra file excel
            if (string.IsNullOrEmpty(txtExcelFile.Text))
            {
                MessageBox.Show("Chưa chọn file excel bảng kê hóa đơn!", "Thông báo", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // Existence is checked at click time, so a path typed in or a file moved after
            // browsing is caught here.
            if (!File.Exists(txtExcelFile.Text))
            {
                MessageBox.Show("File excel bảng kê hóa đơn không tồn tại!", "Thông báo", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // kiem tra tag
            List<string> tags = new List<string>();
            // Each combo's Tag (its column letter) is added only if it is not already present, so
            // tags ends up holding the distinct columns chosen.
            tags.Add(((ComboBoxItem)FormColumn.SelectedItem).Tag.ToString());
            if (!tags.Contains(((ComboBoxItem)SerialColumn.SelectedItem).Tag.ToString())) tags.Add(((ComboBoxItem)SerialColumn.SelectedItem).Tag.ToString());
            if (!tags.Contains(((ComboBoxItem)NumberColumn.SelectedItem).Tag.ToString())) tags.Add(((ComboBoxItem)NumberColumn.SelectedItem).Tag.ToString());
            if (!tags.Contains(((ComboBoxItem)DateColumn.SelectedItem).Tag.ToString())) tags.Add(((ComboBoxItem)DateColumn.SelectedItem).Tag.ToString());
            if (!tags.Contains(((ComboBoxItem)NameColumn.SelectedItem).Tag.ToString())) tags.Add(((ComboBoxItem)NameColumn.SelectedItem).Tag.ToString());
            if (!tags.Contains(((ComboBoxItem)CodeColumn.SelectedItem).Tag.ToString())) tags.Add(((ComboBoxItem)CodeColumn.SelectedItem).Tag.ToString());
            if (!tags.Contains(((ComboBoxItem)AmountColumn.SelectedItem).Tag.ToString())) tags.Add(((ComboBoxItem)AmountColumn.SelectedItem).Tag.ToString());
            if (!tags.Contains(((ComboBoxItem)TaxColumn.SelectedItem).Tag.ToString())) tags.Add(((ComboBoxItem)TaxColumn.SelectedItem).Tag.ToString());


            // A count under 8 means at least two fields share a column; for example, Form and
            // Serial both on C leaves 7, and the dialog stays open.
            if (tags.Count < 8)
            {
                MessageBox.Show("Không được chọn trùng cột!", "Thông báo", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            else
            {
                // The result is an anonymous object. Callers read the column letters (A–T) and the
                // path by these exact member names (A–H as in Config), and Status true marks a
                // confirmed choice.
                Close(CloseReason.Ok, new { Status = true, A = ((ComboBoxItem)FormColumn.SelectedItem).Tag.ToString(), B = ((ComboBoxItem)SerialColumn.SelectedItem).Tag.ToString(), C = ((ComboBoxItem)NumberColumn.SelectedItem).Tag.ToString(), D = ((ComboBoxItem)DateColumn.SelectedItem).Tag.ToString(), E = ((ComboBoxItem)NameColumn.SelectedItem).Tag.ToString(), F = ((ComboBoxItem)CodeColumn.SelectedItem).Tag.ToString(), G = ((ComboBoxItem)AmountColumn.SelectedItem).Tag.ToString(), H = ((ComboBoxItem)TaxColumn.SelectedItem).Tag.ToString(), File = txtExcelFile.Text });
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Status false tells the caller that no mapping or file was chosen.
            Close(CloseReason.Cancel, new { Status = false });
        }


        private void ButtonPath_Click(object sender, RoutedEventArgs e)
        {
            // A Windows Forms dialog is used for the file choice; cancelling it leaves the current
            // path unchanged.
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            // The filter lists .xlsx first, so it is the default selection, and .xls second.
            openFileDialog.Filter = "EXCEL Files (*.xlsx)|*.xlsx|(*.xls)|*.xls";
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var txtExcelFile = (TextBox)ExcelFile.Template.FindName("ExcelFileText", ExcelFile);
                txtExcelFile.Text = openFileDialog.FileName;
            }
        }
    }
}
