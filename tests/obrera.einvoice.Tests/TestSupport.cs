using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.SignalR.Client;
using obrera.einvoice;
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace obrera.einvoice.Tests
{
    /// <summary>
    /// The user's certificate and the local hub, as the tests of every provider need them.
    /// </summary>
    public static class TestSupport
    {
        /// <summary>
        /// On Linux the user's certificate store and data folder live under HOME: each test run gets
        /// its own, so runs side by side on one machine don't see each other's test certificates
        /// (several with a private key would make UserCertificate ask the user to pick one).
        /// </summary>
        [ModuleInitializer]
        internal static void OwnUserProfile()
        {
            if (OperatingSystem.IsWindows())
                return;
            string home = Path.Combine(AppContext.BaseDirectory, "home");
            if (Directory.Exists(home))
                Directory.Delete(home, true);
            Environment.SetEnvironmentVariable("HOME", Directory.CreateDirectory(home).FullName);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
        }

        private static readonly Lazy<X509Certificate2> certificate = new Lazy<X509Certificate2>(() =>
        {
            X509Certificate2 cert = NewCertificate();
            AddToStore(cert);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => RemoveFromStore(cert);
            return cert;
        });

        /// <summary>
        /// A self-signed RSA certificate with its private key in CurrentUser\My, standing in for the
        /// USB token: the one EZInstance.UserCertificate chooses. Made once per run, removed at exit.
        /// </summary>
        public static X509Certificate2 Certificate => certificate.Value;

        /// <summary>
        /// A new self-signed RSA certificate with its private key, in no store.
        /// </summary>
        public static X509Certificate2 NewCertificate()
        {
            using (RSA rsa = RSA.Create(2048))
            {
                CertificateRequest request = new CertificateRequest("CN=obrera.einvoice test", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                using (X509Certificate2 cert = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1)))
                    // Exported and loaded again so the key is kept with the certificate in the store.
                    return X509CertificateLoader.LoadPkcs12(cert.Export(X509ContentType.Pfx), null,
                        X509KeyStorageFlags.PersistKeySet | X509KeyStorageFlags.Exportable);
            }
        }

        public static void AddToStore(X509Certificate2 cert)
        {
            using (X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadWrite);
                store.Add(cert);
            }
        }

        public static void RemoveFromStore(X509Certificate2 cert)
        {
            using (X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadWrite);
                store.Remove(cert);
            }
        }
    }

    /// <summary>
    /// The hub as the program starts it (EZInstance.StartHub), on a free loopback port, with a
    /// SignalR client connected to it.
    /// </summary>
    public sealed class LocalHub : IAsyncDisposable
    {
        /// <summary>
        /// The origin the hub lets in through CORS.
        /// </summary>
        public const string ApplicationUrl = "http://127.0.0.1:5173/";

        public WebApplication Host { get; private set; }
        public string HubUrl { get; private set; }
        public HubConnection Connection { get; private set; }

        public static async Task<LocalHub> StartAsync()
        {
            LocalHub hub = new LocalHub();
            hub.Host = EZInstance.StartHub("http://127.0.0.1:0", ApplicationUrl);
            hub.HubUrl = hub.Host.Urls.First() + "/OBRERACloudHub";
            hub.Connection = new HubConnectionBuilder().WithUrl(hub.HubUrl).Build();
            await hub.Connection.StartAsync();
            return hub;
        }

        /// <summary>
        /// Invokes sendMethod (e.g. SendVIETTEL) with the JSON request and returns the answer the hub
        /// broadcasts on receiveMethod (e.g. ReceiveVIETTEL).
        /// </summary>
        public async Task<string> SendAsync(string sendMethod, string receiveMethod, string request)
        {
            TaskCompletionSource<string> answer = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            using (Connection.On<string>(receiveMethod, a => answer.TrySetResult(a)))
            {
                await Connection.InvokeAsync(sendMethod, request);
                return await answer.Task.WaitAsync(TimeSpan.FromSeconds(60));
            }
        }

        public async ValueTask DisposeAsync()
        {
            await Connection.DisposeAsync();
            await Host.StopAsync();
            await Host.DisposeAsync();
        }
    }
}
