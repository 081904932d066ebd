// Stand-in for OBRERA Cloud, the web application behind appSettings BaseUrl (the plug-in's
// api/Plugin/* calls) and ApplicationUrl (its OBRERACloudEInvoiceHub), which can't be had here.
// It keeps everything in memory and listens on 127.0.0.1 only.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Net;
using System.Threading.Tasks;

namespace OBRERACloud
{
    public static class OBRERACloudServer
    {
        /// <summary>
        /// Builds the server on 127.0.0.1:port (0 picks a free port; app.Urls tells it once
        /// started). Bearer tokens it issues expire after tokenLifetime.
        /// </summary>
        public static WebApplication Build(int port, TimeSpan tokenLifetime)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder();
            builder.WebHost.ConfigureKestrel(options => options.Listen(IPAddress.Loopback, port));
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.AddSingleton(new CloudStore(tokenLifetime));
            builder.Services.ConfigureHttpJsonOptions(options => options.SerializerOptions.PropertyNamingPolicy = null);
            // Invoice XML is sent whole through the hub, far over the 32 KB default.
            builder.Services.AddSignalR(options => options.MaximumReceiveMessageSize = null);

            WebApplication app = builder.Build();
            PluginApi.Map(app);
            app.MapHub<OBRERACloudEInvoiceHub>("/OBRERACloudEInvoiceHub");
            return app;
        }

        public static async Task<WebApplication> StartAsync(int port, TimeSpan tokenLifetime)
        {
            WebApplication app = Build(port, tokenLifetime);
            await app.StartAsync();
            return app;
        }
    }
}
