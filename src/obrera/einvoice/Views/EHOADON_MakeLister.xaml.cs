using obrera.einvoice.Common;
using System.Windows;
using System.Windows.Controls;

namespace obrera.einvoice.Views
{
    /// <summary>
    /// Chooses a new export list: one of the list codes ExportToExcel lays out for the accounting
    /// software, its name (the Excel sheet's), and whether its lines are grouped by VAT rate.
    /// </summary>
    public partial class EHOADON_MakeLister : ChildWindow
    {
        public EHOADON_MakeLister(AccountingSoftware software)
        {
            InitializeComponent();
            // Code and name of each list ExportToExcel lays out for the software; HDBH, BH and VT
            // stand for any other code, which it writes as sales (or CTVT for other software).
            string[,] codes;
            switch (software)
            {
                case AccountingSoftware.OBRERACloud:
                    codes = new string[,] { { "HDBH", "Hóa đơn bán hàng" }, { "PNMH", "Phiếu nhập mua hàng" }, { "PNCP", "Phiếu nhập chi phí" },
                        { "PKTK", "Phiếu kế toán" }, { "TMPC", "Phiếu chi tiền mặt" }, { "NHBN", "Báo nợ ngân hàng" } };
                    break;
                case AccountingSoftware.OBRERASoft:
                    codes = new string[,] { { "BH", "Bán hàng" }, { "MH", "Mua hàng" }, { "CP", "Chi phí" },
                        { "PK", "Phiếu kế toán" }, { "PC", "Phiếu chi" }, { "BN", "Báo nợ" } };
                    break;
                case AccountingSoftware.Misa:
                    codes = new string[,] { { "BH", "Bán hàng" }, { "MH", "Mua hàng" }, { "KT", "Chứng từ kế toán" } };
                    break;
                default:
                    codes = new string[,] { { "VT", "Chứng từ vật tư" }, { "KT", "Chứng từ kế toán" } };
                    break;
            }
            for (int i = 0; i < codes.GetLength(0); i++)
            {
                ListCode.Items.Add(new ComboBoxItem { Content = codes[i, 1], Tag = codes[i, 0] });
            }
            ListCode.SelectedIndex = 0;
        }

        private void ListCode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TextName.Text = ((ComboBoxItem)ListCode.SelectedItem).Content.ToString();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // The name becomes the Excel sheet's, which can't be empty or hold : \ / ? * [ ].
            string name = TextName.Text.Trim();
            if (name.Length == 0 || name.IndexOfAny(new char[] { ':', '\\', '/', '?', '*', '[', ']' }) >= 0)
            {
                MessageBox.Show("Tên danh sách không hợp lệ!", "Thông báo", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            string code = ((ComboBoxItem)ListCode.SelectedItem).Tag.ToString();
            Close(CloseReason.Ok, new
            {
                Status = true,
                Code = code,
                Name = name,
                Type = GroupByVAT.IsChecked.Value,
                // Accounting vouchers (ExportToExcel's CTKT layouts) carry no goods lines.
                CTKTIsTrue = code == "PKTK" || code == "PK" || code == "PC" || code == "BN" || code == "KT"
            });
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close(CloseReason.Cancel, new
            {
                Status = false
            });
        }
    }
}
