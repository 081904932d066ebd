/*
 * Puts a tray icon with a context menu in the notification area and wires each menu item to an
 * action: showing the entry assembly's name and version, opening the configuration window, opening
 * the invoice tool, checking for updates, or exiting. The constructor also sets the current
 * thread's culture, configures AutoUpdater's remind-later options, and starts a background loop
 * that waits for network access before launching a forced update check against
 * EHOADON_Main.BaseUrl. SetStatusIcon lets other code swap the tray icon, and Dispose hides and
 * releases it.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.Serialization;
using obrera.einvoice.Views;
using obrera.autoupdate;
using Application = System.Windows.Application;
using ToolStripSeparator = System.Windows.Forms.ToolStripSeparator;

namespace obrera.einvoice
{
    public class NotificationClass
    {
        /// <summary>
        /// Created once in the constructor and kept for the object's lifetime; SetStatusIcon and
        /// Dispose both act on it.
        /// </summary>
        System.Windows.Forms.NotifyIcon EZNotification = null;
        public NotificationClass()
        {
            EZNotification = new System.Windows.Forms.NotifyIcon();
            EZNotification.Icon = Properties.Resource.app;
            EZNotification.Text = "soldeLin Plugin";
            EZNotification.Visible = true;
            EZNotification.BalloonTipTitle = "Công cụ hỗ trợ ký hóa đơn điện tử";
            EZNotification.BalloonTipText = "Nhắc việc...";
            var notificationmenu = new System.Windows.Forms.ContextMenuStrip();
            notificationmenu.Items.Add("Giới thiệu", new Bitmap(Properties.Resource.Logo), OnAbout);
            notificationmenu.Items.Add(new ToolStripSeparator());
            notificationmenu.Items.Add("Cấu hình", new Bitmap(Properties.Resource.Config), OnConfig);
            notificationmenu.Items.Add("Công cụ lấy hóa đơn điện tử", new Bitmap(Properties.Resource.Xml2), OnDownload);
            notificationmenu.Items.Add(new ToolStripSeparator());
            notificationmenu.Items.Add("Cập nhật", new Bitmap(Properties.Resource.Download), OnUpdate);
            notificationmenu.Items.Add(new ToolStripSeparator());
            notificationmenu.Items.Add("Thoát", new Bitmap(Properties.Resource.CLOSE), ShutDown);
            EZNotification.ContextMenuStrip = notificationmenu;
            // Both the formatting culture and the UI culture of the constructing thread become
            // English, whatever the system locale is.
            System.Threading.Thread.CurrentThread.CurrentCulture =
                   System.Threading.Thread.CurrentThread.CurrentUICulture =
                   System.Globalization.CultureInfo.CreateSpecificCulture("en");
            // Together with the next settings, this lets the user postpone an offered update, by
            // default for one minute.
            AutoUpdater.LetUserSelectRemindLater = true;
            // set default Reminder time
            AutoUpdater.RemindLaterTimeSpan = RemindLaterFormat.Minutes;
            // set default Reminder after 
            AutoUpdater.RemindLaterAt = 1;
            AutoUpdater.ReportErrors= true;
            // Not awaited: the constructor returns at the first await inside, and the probing loop
            // then carries on by itself.
            ForceDownloadAsync();
        }

        private async Task ForceDownloadAsync()
        {
            // Each attempt awaits its request (up to the 10 second timeout), so the UI thread is
            // not held while it waits.
            while (!await IsNetworkAlive())
            {
                // While offline, probes are spaced 30 seconds apart, so the forced check can start
                // up to roughly 40 seconds after the network returns, counting a probe that times
                // out at 10 seconds.
                await Task.Delay(30000);
            }
            // The endpoint path is resolved relative to BaseUrl; this call passes true, where the
            // manual check in OnUpdate passes false.
            AutoUpdater.Start(new Uri(new Uri(EHOADON_Main.BaseUrl), $"api/Plugin/Force_Download").ToString(), null, true);
        }
        private async Task<bool> IsNetworkAlive()
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create("https://www.google.com/");
                request.KeepAlive = false;
                request.Timeout = 10000;
                // Any response at all counts as online, and the using block only disposes it;
                // timeouts, name resolution failures and error status codes throw and are caught
                // below as offline.
                using (var response = (HttpWebResponse)await request.GetResponseAsync())
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        public void SetStatusIcon(Icon icon)
        {
            EZNotification.Icon = icon;
        }
        private void OnAbout(object sender, EventArgs e)
        {
            var program = System.Reflection.Assembly.GetEntryAssembly().GetName();
            MessageBox.Show($"{program.Name} {program.Version}", "Giới thiệu", MessageBoxButton.OK, MessageBoxImage.Information);
        }
        private void OnUpdate(object sender, EventArgs e)
        {
            AutoUpdater.Start(new Uri(new Uri(EHOADON_Main.BaseUrl), $"api/Plugin/Update_Check").ToString(), null, false);
        }
        private void OnConfig(object sender, EventArgs e)
        {
            (new MainWindow()).Show();
        }
        private void OnDownload(object sender, EventArgs e)
        {
            // The shared flag stops a second invoice window from opening while one is marked
            // running, and the login flag is cleared for the new window.
            if (!EZInstance.EHOADON_Running)
            {
                EZInstance.EHOADON_Running = true;
                EZInstance.EHOADON_IsLogin = false;
                (new EHOADON_Main()).Show();
            }
        }
        private void ShutDown(object sender, EventArgs e)
        {
            // The tray icon is hidden and released before the application exits with code -1.
            Dispose();
            Application.Current.Shutdown(-1);
        }

        public void Dispose()
        {
            EZNotification.Visible = false;
            EZNotification.Dispose();
        }
    }
}
