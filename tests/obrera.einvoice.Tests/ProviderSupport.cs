extern alias stubs;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace obrera.einvoice.Tests
{
    /// <summary>
    /// The provider tests run one after another and alone: all of them talk to one hub and one set
    /// of stand-in services.
    /// </summary>
    [CollectionDefinition("Providers", DisableParallelization = true)]
    public class ProvidersCollection { }

    /// <summary>
    /// The hub and the providers' stand-in services (stubs/EInvoiceServices), each started once, with
    /// the test certificate registered at the services as the company's.
    /// </summary>
    public static class Providers
    {
        private static readonly string[] Names = { "BKAV", "VIETTEL", "CYBERBILL", "EASYINVOICE", "NORVOVAN", "FPT" };
        private static readonly Lazy<WebApplication> services = new Lazy<WebApplication>(StartServices);
        private static readonly Lazy<Task<LocalHub>> hub = new Lazy<Task<LocalHub>>(LocalHub.StartAsync);

        /// <summary>
        /// NORVOVAN's https stand-in serves this self-signed certificate.
        /// </summary>
        public static X509Certificate2 Loopback => X509Certificate2.CreateFromPemFile(
            Path.Combine(AppContext.BaseDirectory, "loopback.crt"), Path.Combine(AppContext.BaseDirectory, "loopback.key"));

        private static WebApplication StartServices()
        {
            // Trusted through this run's own user store (on Linux HOME is the test run's, see TestSupport),
            // so the machine's trust is left as it is.
            if (!OperatingSystem.IsWindows())
            {
                using (X509Store root = new X509Store(StoreName.Root, StoreLocation.CurrentUser))
                {
                    root.Open(OpenFlags.ReadWrite);
                    root.Add(X509CertificateLoader.LoadCertificate(Loopback.RawData));
                }
            }
            List<string> args = new List<string> { "--Certificate=" + Convert.ToBase64String(TestSupport.Certificate.RawData) };
            foreach (string name in Names)
                args.Add("--" + name + ":Port=" + FreePort());
            return stubs::EInvoiceServices.Program.Start(args.ToArray());
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// A setting of the stand-in services, e.g. "VIETTEL:UserName".
        /// </summary>
        public static string Setting(string key) => services.Value.Configuration[key];

        public static string Url(string provider) => (provider == "NORVOVAN" ? "https" : "http") + "://127.0.0.1:" + Setting(provider + ":Port") + "/";

        /// <summary>
        /// The request a provider's stand-in accepts (its Url and credentials), with the given fields
        /// added or replaced.
        /// </summary>
        public static JObject Request(string provider, object fields)
        {
            string user = Setting(provider + ":UserName"), password = Setting(provider + ":Password");
            object common = provider switch
            {
                "BKAV" => new { EWebserviceUsername = Setting("BKAV:PartnerGUID"), EWebservicePassword = Setting("BKAV:PartnerToken"), EInvoiceUAT = 78, TypeCreateInvoice = 0 },
                "VIETTEL" => new { EWebserviceUsername = user, EWebservicePassword = password, EInvoiceUAT = 32, TaxCode = Setting("VIETTEL:TaxCode"), TemplateCode = "1/001" },
                "NORVOVAN" => new
                {
                    ECadminUsername = Setting("NORVOVAN:Account"), ECadminPassword = Setting("NORVOVAN:ACpass"), EWebserviceUsername = user, EWebservicePassword = password,
                    Pattern = Setting("NORVOVAN:Pattern"), Serial = Setting("NORVOVAN:Serial"), SignAtClient = true, Token = "", FKey = "", FileAttached = ""
                },
                _ => (object)new { EWebserviceUsername = user, EWebservicePassword = password, TaxCode = Setting(provider + ":TaxCode") ?? "", Pattern = "1C25TAA", Serial = "C25TAA" },
            };
            JObject request = JObject.FromObject(common);
            request["Url"] = Url(provider);
            request["USBToken"] = 0;
            request.Merge(JObject.FromObject(fields));
            return request;
        }

        /// <summary>
        /// Invokes the hub's SendXxx with the provider's request and returns its ReceiveXxx answer.
        /// </summary>
        public static async Task<JObject> Send(string provider, object fields)
        {
            JObject request = fields as JObject ?? Request(provider, fields);
            _ = services.Value;
            LocalHub local = await hub.Value;
            string hubName = provider == "FPT" ? "FPTINVOICE" : provider;
            return JObject.Parse(await local.SendAsync("Send" + hubName, "Receive" + hubName, JsonConvert.SerializeObject(request)));
        }

        /// <summary>
        /// Two calls of a provider at once: sends the request through the hub to a service that holds
        /// its first request, runs other (the provider called directly, as a second page's hub call
        /// would run) meanwhile, then lets the service answer every request with answer.
        /// </summary>
        public static async Task<JObject> SendWhile(string provider, object fields, string answer, Func<Task> other)
        {
            TaskCompletionSource asked = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously), go = new TaskCompletionSource();
            await using (WebApplication held = Misbehaving(false, async ctx =>
            {
                asked.TrySetResult();
                await go.Task;
                await ctx.Response.WriteAsync(answer);
            }))
            {
                JObject request = Request(provider, fields);
                request["Url"] = held.Urls.First() + "/";
                Task<JObject> sent = Send(provider, request);
                await Task.WhenAny(asked.Task, sent);
                await Task.Run(other);
                go.SetResult();
                return await sent;
            }
        }

        public static bool IsPdf(string base64) => Encoding.ASCII.GetString(Convert.FromBase64String(base64)).StartsWith("%PDF-");

        /// <summary>
        /// A server on a free loopback port (https with the loopback certificate) that answers every
        /// request with what answer writes: a service that misbehaves in ways the stand-ins don't.
        /// </summary>
        public static WebApplication Misbehaving(bool https, RequestDelegate answer)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder();
            builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, 0, l =>
            {
                if (https)
                    l.UseHttps(X509CertificateLoader.LoadPkcs12(Loopback.Export(X509ContentType.Pfx), null));
            }));
            WebApplication app = builder.Build();
            app.Run(answer);
            app.Start();
            return app;
        }
    }
}
