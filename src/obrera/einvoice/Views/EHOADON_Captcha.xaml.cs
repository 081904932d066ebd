/*
 * Dialog that shows a captcha image supplied as a data URL and returns the text the user types.
 * The constructor decodes everything after the first comma as base64 image bytes. OK requires
 * non-empty input and closes with IsSuccess true and the answer trimmed and upper-cased. Cancel
 * closes with IsSuccess false and no data.
 */
using obrera.einvoice.Common;
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media.Imaging;
using Button = System.Windows.Controls.Button;

namespace obrera.einvoice.Views
{
    public partial class EHOADON_Captcha : Common.ChildWindow
    {
        public EHOADON_Captcha(string datain)
        {
            InitializeComponent();
            // The type group is matched lazily up to the first comma, so for
            // "data:image/png;base64,XYZ" the type is "png;base64" and the data is "XYZ".
            var pattern = @"data:image/(?<type>.+?),(?<data>.+)";
            var regex = new Regex(pattern);
            var match = regex.Match(datain);
            var img = match.Groups["data"].Value;

            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = new MemoryStream(Convert.FromBase64String(img));
            image.EndInit();

            ImgCaptcha.Source = image;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(TextCaptcha.Text))
            {
                MessageBox.Show("Chưa nhập mã xác thực!", "Thông báo", 
                                MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            Close(CloseReason.Ok, new
            {
                IsSuccess = true,
                Data = TextCaptcha.Text.Trim().ToUpper()
            });
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close(CloseReason.Cancel, new
            {
                IsSuccess = false
            });
        }
    }
}
