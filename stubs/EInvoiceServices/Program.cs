// Stand-in for the six e-invoice providers' web services (BKAV, VIETTEL, CYBERBILL, EASYINVOICE,
// NORVOVAN, FPT), which can't be reached from here. One program serves each provider on its own
// loopback port, at the paths and in the wire form the plug-in's provider classes call. It accepts only
// the credentials it was started with, keeps the invoices it issues in memory, numbers them, cancels
// them and hands out their PDF by key, and checks client-side signatures against the company's
// registered certificate (setting "Certificate": a file or base64 of its public part).
// Settings come from EInvoiceServices.json beside the program and from the command line, e.g.
//   dotnet run --project stubs/EInvoiceServices -- --Certificate=company.cer --BKAV:Port=58101
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;

namespace EInvoiceServices
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            WebApplication app = Start(args);
            Console.WriteLine("E-invoice stand-ins listening on 127.0.0.1 (Ctrl+C stops).");
            app.WaitForShutdown();
        }

        /// <summary>Builds and starts the services; dispose the result to stop them.</summary>
        public static WebApplication Start(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Configuration.AddJsonFile("EInvoiceServices.json", true).AddCommandLine(args);
            IConfiguration cfg = builder.Configuration;

            string company = cfg["Certificate"];
            X509Certificate2 cert = string.IsNullOrEmpty(company) ? null
                : X509CertificateLoader.LoadCertificate(File.Exists(company) ? File.ReadAllBytes(company) : Convert.FromBase64String(company));

            var services = new (string name, Func<IConfiguration, X509Certificate2, IService> make)[]
            {
                ("BKAV", (c, k) => new Bkav(c, k)),
                ("VIETTEL", (c, k) => new Viettel(c, k)),
                ("CYBERBILL", (c, k) => new Cyberbill(c, k)),
                ("EASYINVOICE", (c, k) => new EasyInvoice(c, k)),
                ("NORVOVAN", (c, k) => new Norvovan(c, k)),
                ("FPT", (c, k) => new Fpt(c, k)),
            };
            // NORVOVAN's client binding takes only https, so its port serves TLS with the loopback certificate.
            builder.WebHost.ConfigureKestrel(k =>
            {
                foreach (var s in services)
                {
                    int port = cfg.GetValue<int>(s.name + ":Port");
                    if (s.name == "NORVOVAN")
                        k.Listen(IPAddress.Loopback, port, l => l.UseHttps(X509CertificateLoader.LoadPkcs12(X509Certificate2.CreateFromPemFile(
                            Path.Combine(AppContext.BaseDirectory, "loopback.crt"), Path.Combine(AppContext.BaseDirectory, "loopback.key")).Export(X509ContentType.Pfx), null)));
                    else
                        k.Listen(IPAddress.Loopback, port);
                }
            });

            WebApplication app = builder.Build();
            foreach (var s in services)
            {
                int port = cfg.GetValue<int>(s.name + ":Port");
                IService service = s.make(cfg.GetSection(s.name), cert);
                app.MapWhen(ctx => ctx.Connection.LocalPort == port, b => b.Run(service.Handle));
            }
            app.Start();
            return app;
        }
    }

    public interface IService
    {
        System.Threading.Tasks.Task Handle(HttpContext ctx);
    }
}
