using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace obrera.einvoice.Views
{
    /// <summary>
    /// A tab of EHOADON_Main's taskbar: a click shows its view (MainBody).
    /// </summary>
    public partial class EHOADON_MenuItem : UserControl
    {
        public EHOADON_Main FormMain { get; set; }
        public UserControl MainBody { get; set; }
        public string MenuItemCode { get; }

        public EHOADON_MenuItem(string MenuItemCode, string MenuItemName, string MenuItemImage)
        {
            InitializeComponent();
            this.MenuItemCode = MenuItemCode;
            LabelItem.Content = MenuItemName;
            ImageItem.Source = new BitmapImage(new Uri(MenuItemImage, UriKind.Relative));
        }

        private void MenuItemBody_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            FormMain.ShowTab(this);
        }
    }
}
