using System.Configuration;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.AspNetCore.Builder;

namespace obrera.einvoice
{
    /// <summary>
    /// The tray program: no window at start (ShutdownMode OnExplicitShutdown, so closing a window does not end
    /// it; only the tray's "Thoát" does), the tray icon and the local hub that the OBRERA Cloud page calls.
    /// </summary>
    public partial class App : Application
    {
        private NotificationClass notification;
        private WebApplication hub;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // The hub first: when its address is taken (the program already runs), no second tray icon is left behind.
            hub = EZInstance.StartHub(ConfigurationManager.AppSettings.Get("HubUrl"), ConfigurationManager.AppSettings.Get("ApplicationUrl"));
            notification = new NotificationClass();
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            if (hub != null) Task.Run(() => hub.StopAsync()).GetAwaiter().GetResult();
            notification?.Dispose();
        }
    }
}
