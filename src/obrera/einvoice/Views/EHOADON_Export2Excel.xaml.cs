/*
 * Dialog that confirms an Excel export. It lists each EHOADON_InvoiceLister's TextTitle as a
 * checked, disabled check box, alternating between the left and right columns. On OK it returns
 * Status true with the DMDT and DMVT choices; Cancel returns only Status false.
 */
using obrera.einvoice.Common;
using System.Windows;
using CheckBox = System.Windows.Controls.CheckBox;
using UIElementCollection = System.Windows.Controls.UIElementCollection;

namespace obrera.einvoice.Views
{
    public partial class EHOADON_Export2Excel : Common.ChildWindow
    {
        public EHOADON_Export2Excel(UIElementCollection children)
        {
            InitializeComponent();
            for (int i = 0; i < children.Count; i++)
            {
                CheckBox checkBox = new CheckBox();
                checkBox.IsThreeState = false;
                checkBox.Margin = new Thickness(10, 10, 0, 0);
                checkBox.FontSize = 14;
                checkBox.IsChecked = true;
                checkBox.IsEnabled = false;
                // Each child is read as an EHOADON_InvoiceLister; placement follows the index, so
                // indexes 0, 2 and 4 go to the left column and 1 and 3 go to the right.
                checkBox.Content = (children[i] as EHOADON_InvoiceLister).TextTitle;
                if (i % 2 == 0)
                    ColLeft.Children.Add(checkBox);
                else
                    ColRight.Children.Add(checkBox);
            }
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Reads IsChecked.Value on DMDT and DMVT, so both must hold true or false, not null,
            // when OK is clicked.
            Close(CloseReason.Ok, new
            {
                Status = true, 
                DMDT = DMDT.IsChecked.Value, 
                DMVT = DMVT.IsChecked.Value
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
