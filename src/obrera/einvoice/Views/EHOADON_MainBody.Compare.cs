/*
 * Compares the locally loaded invoices, from the model and from every spreadsheet lister, against
 * the list passed in, and shows the differences side by side. Each direction is checked on its
 * own: a local invoice that has no match in elist, or whose totals differ, goes to the left list,
 * and the reverse goes to the right list. Pairs that differ are flagged by setting qrcode to "1".
 * If neither side has entries, a message is shown and the tabs stay as they are; otherwise both
 * grids are rebound and sorted, and the compare tab replaces the main tab.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using obrera.einvoice.ViewModels;
using obrera.einvoice.Models;
using MessageBox = System.Windows.MessageBox;

namespace obrera.einvoice.Views
{
    /// <summary>
    /// Interaction logic for EHOADON_MainBody.xaml
    /// </summary>
    public partial class EHOADON_MainBody : UserControl
    {
        private void Compare(InvoiceViewModels elist)
        {
            var actual = new InvoiceViewModels();
            var left = new InvoiceViewModels();
            var right = new InvoiceViewModels();

            // The model's own invoices come first, then each lister's invoices; listers with no
            // invoices are skipped.
            actual.AddRange(InvoiceModel.Invoices);
            foreach (EHOADON_InvoiceLister item in ListOfExcels.Children)
            {
                if (item.InvoiceModel.Invoices.Count > 0)
                {
                    actual.AddRange(item.InvoiceModel.Invoices);
                }
            }

            foreach (var inv in actual.Invoices)
            {
                // A flag set by an earlier comparison is cleared, so only this run's differences
                // show.
                inv.qrcode = null;
                var inv2 = elist.Search(inv);
                // An invoice goes to the left list when it has no counterpart, or when tgtcthue or
                // tgtthue differ; when FilterModel.Type is 1, a different nmmst also counts.
                if (inv2 == null)
                {
                    left.Update(inv);
                }
                else if (!(inv2.tgtcthue == inv.tgtcthue &&
                            inv2.tgtthue == inv.tgtthue &&
                            (FilterModel.Type != 1 || inv2.nmmst == inv.nmmst)))
                {
                    inv.qrcode = "1";
                    left.Update(inv);
                }
            }

            // The mirror pass does the same for elist, listing its invoices that are absent from
            // or differ from the local set.
            foreach (var inv2 in elist.Invoices)
            {
                var inv = actual.Search(inv2);
                if (inv == null)
                {
                    right.Update(inv2);
                }
                else if (!(inv.tgtcthue == inv2.tgtcthue &&
                        inv.tgtthue == inv2.tgtthue &&
                        (FilterModel.Type != 1 || inv.nmmst == inv2.nmmst)))
                {
                    inv2.qrcode = "1";
                    right.Update(inv2);
                }
            }

            // IsWaiting is cleared here because the method returns before the grids are touched.
            if (left.Invoices.Count == 0 && right.Invoices.Count == 0)
            {
                InvoiceModel.IsWaiting = false;
                MessageBox.Show("Dữ liệu không bị kê khai thừa hoặc thiếu!", "Thông báo", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // Type 1 binds both grids' code and name columns to the nm fields; other types bind
            // them to the nb fields.
            Ma_DtGTGTXX.Binding = new Binding(FilterModel.Type == 1 ? "nmmst" : "nbmst");
            Ten_DtGTGTXX.Binding = new Binding(FilterModel.Type == 1 ? "nmten" : "nbten");

            Ma_DtGTGTYY.Binding = new Binding(FilterModel.Type == 1 ? "nmmst" : "nbmst");
            Ten_DtGTGTYY.Binding = new Binding(FilterModel.Type == 1 ? "nmten" : "nbten");

            ListInvoicesXX.DataContext = left;
            ListInvoicesYY.DataContext = right;

            // The sort descriptions are cleared first so that repeated comparisons don't stack
            // them; rows order by ngayhd, then nbmst, then shdon.
            ListInvoicesXX.Items.SortDescriptions.Clear();
            ListInvoicesXX.Items.SortDescriptions.Add(new SortDescription("ngayhd", ListSortDirection.Ascending));
            ListInvoicesXX.Items.SortDescriptions.Add(new SortDescription("nbmst", ListSortDirection.Ascending));
            ListInvoicesXX.Items.SortDescriptions.Add(new SortDescription("shdon", ListSortDirection.Ascending));

            ListInvoicesYY.Items.SortDescriptions.Clear();
            ListInvoicesYY.Items.SortDescriptions.Add(new SortDescription("ngayhd", ListSortDirection.Ascending));
            ListInvoicesYY.Items.SortDescriptions.Add(new SortDescription("nbmst", ListSortDirection.Ascending));
            ListInvoicesYY.Items.SortDescriptions.Add(new SortDescription("shdon", ListSortDirection.Ascending));

            TabMain.Visibility = Visibility.Hidden;
            TabCompare.Visibility = Visibility.Visible;
        }
    }
}
