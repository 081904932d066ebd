/*
 * Forwards the account editor's close, OK and cancel actions to the owning EHOADON_General through
 * FormMain, and shows the close control gray while the pointer is over it. FormMain must be set
 * before any of these handlers fire.
 */
using obrera.einvoice.Common;
using System.Windows.Input;
using System.Windows.Media;
using UserControl = System.Windows.Controls.UserControl;

namespace obrera.einvoice.Views
{
    public partial class EHOADON_AccountEditor : UserControl
    {
        public EHOADON_General FormMain { get; set; }

        public EHOADON_AccountEditor()
        {
            InitializeComponent();
        }

        private void CloseForm_MouseDown(object sender, MouseButtonEventArgs e)
        {
            FormMain.ButtonCloseEditor_Click();
        }

        private void CloseForm_MouseEnter(object sender, MouseEventArgs e)
        {
            CloseForm.Background = Brushes.Gray;
        }

        private void CloseForm_MouseLeave(object sender, MouseEventArgs e)
        {
            CloseForm.Background = Brushes.White;
        }

        private void ButtonOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            FormMain.ButtonEditorOk_Click();
        }

        /// <summary>
        /// Cancel calls the same FormMain method as the close control, so both end the edit the
        /// same way.
        /// </summary>
        private void ButtonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            FormMain.ButtonCloseEditor_Click();
        }
    }
}
