using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json;
using Serilog;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

namespace obrera.einvoice
{
    /// <summary>
    /// What the whole plug-in shares: the user's signing certificate and the signing done with it,
    /// the settings, the data folders, the log, the download tool's flags and the local hub's host.
    /// </summary>
    public static class EZInstance
    {
        public static bool EHOADON_Running;
        public static bool EHOADON_IsLogin;
        public static bool EHOADON_IsLoging;

        public static Models.PluginModel PluginModel = Models.PluginModel.Load();

        private static readonly ILogger Logger = new LoggerConfiguration()
            .WriteTo.File(Path.Combine(AppDataFolder(), "Logs", "log-.txt"), rollingInterval: RollingInterval.Day)
            .CreateLogger();

        private static X509Certificate2 userCertificate;
        private static readonly object certificateLock = new object();

        /// <summary>
        /// The user's signing certificate (the USB token's): one with a private key from
        /// CurrentUser\My, chosen on first use and kept; where several qualify the user picks one.
        /// Null while none is chosen.
        /// </summary>
        public static X509Certificate2 UserCertificate
        {
            get
            {
                lock (certificateLock)
                {
                    if (userCertificate == null)
                    {
                        X509Certificate2Collection candidates = new X509Certificate2Collection();
                        using (X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
                        {
                            store.Open(OpenFlags.ReadOnly);
                            foreach (X509Certificate2 cert in store.Certificates)
                            {
                                if (cert.HasPrivateKey)
                                    candidates.Add(cert);
                            }
                        }
                        if (candidates.Count == 1)
                            userCertificate = candidates[0];
                        else if (candidates.Count > 1)
                            userCertificate = PickCertificate(candidates);
                    }
                    return userCertificate;
                }
            }
        }

        /// <summary>
        /// The Windows certificate picker, on an STA thread of its own since hub calls arrive on
        /// pool threads; null when the user cancels.
        /// </summary>
        private static X509Certificate2 PickCertificate(X509Certificate2Collection candidates)
        {
            X509Certificate2 picked = null;
            Thread thread = new Thread(() =>
            {
                X509Certificate2Collection selected = X509Certificate2UI.SelectFromCollection(candidates, "Chứng thư số",
                    "Chọn chứng thư số dùng để ký hóa đơn", X509SelectionFlag.SingleSelection);
                if (selected.Count > 0)
                    picked = selected[0];
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            return picked;
        }

        /// <summary>
        /// The base64 signature of a base64 hash, made with the key of the certificate of that
        /// serial; or ERR:-3 when the certificate can't be found or read, ERR:-2 when it has no
        /// private key, ERR:-1 when the PIN entry is cancelled.
        /// </summary>
        public static string SignHash(string hash, string certSerial)
        {
            X509Certificate2 cert;
            try
            {
                using (X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
                {
                    store.Open(OpenFlags.ReadOnly);
                    X509Certificate2Collection found = store.Certificates.Find(X509FindType.FindBySerialNumber, certSerial, false);
                    if (found.Count == 0)
                        return "ERR:-3";
                    cert = found[0];
                }
            }
            catch (Exception)
            {
                return "ERR:-3";
            }
            if (!cert.HasPrivateKey)
                return "ERR:-2";
            try
            {
                return SignHashPkcs1(hash, cert);
            }
            // SCARD_W_CANCELLED_BY_USER and ERROR_CANCELLED: the token's PIN dialog was cancelled.
            catch (CryptographicException ex) when (ex.HResult == unchecked((int)0x8010006E) || ex.HResult == unchecked((int)0x800704C7))
            {
                return "ERR:-1";
            }
            catch (Exception)
            {
                return "ERR:-3";
            }
        }

        /// <summary>
        /// The base64 PKCS#1 signature of a base64 digest; the digest's length tells the hash
        /// algorithm that made it.
        /// </summary>
        public static string SignHashPkcs1(string digest, X509Certificate2 cert)
        {
            byte[] hash = Convert.FromBase64String(digest);
            HashAlgorithmName algorithm = hash.Length == 20 ? HashAlgorithmName.SHA1 : hash.Length == 48 ? HashAlgorithmName.SHA384
                : hash.Length == 64 ? HashAlgorithmName.SHA512 : HashAlgorithmName.SHA256;
            using (RSA rsa = cert.GetRSAPrivateKey())
                return Convert.ToBase64String(rsa.SignHash(hash, algorithm, RSASignaturePadding.Pkcs1));
        }

        /// <summary>
        /// Signs in place: an enveloped XML signature is appended to the element. It covers the
        /// element of that reference id, or the whole document when the id is empty; signatureId,
        /// when given, is the Signature's Id.
        /// </summary>
        public static void SignXml(XmlElement element, string referenceId, string signatureId, X509Certificate2 cert)
        {
            SignedXml signedXml = NewSignedXml(new SignedXml(element), cert, signatureId);
            Reference reference = NewReference(string.IsNullOrEmpty(referenceId) ? "" : "#" + referenceId);
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            signedXml.AddReference(reference);
            signedXml.ComputeSignature();
            element.AppendChild(element.OwnerDocument.ImportNode(signedXml.GetXml(), true));
        }

        /// <summary>
        /// Signs a base64 XML document and returns it, signed, in base64.
        /// </summary>
        public static string SignXml(string base64Xml, X509Certificate2 cert)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.PreserveWhitespace = true;
            xmldoc.LoadXml(Encoding.UTF8.GetString(Convert.FromBase64String(base64Xml)));
            SignXml(xmldoc.DocumentElement, "", "", cert);
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(xmldoc.OuterXml));
        }

        /// <summary>
        /// A detached signature, with that Id, of the element of referenceId in xml and of its own
        /// signing-time property (Id signingTimeId); the caller puts it into the document. The time
        /// is now unless signingTime is given; objectId, when given, is the Id of the Object that
        /// holds the property.
        /// </summary>
        public static XmlElement GetSingleSignature(string xml, string referenceId, string signingTime, string objectId,
            X509Certificate2 cert, string signatureId, string signingTimeId)
        {
            XmlDocument xmldoc = new XmlDocument();
            // Loaded as the caller loads it, so the digest matches the document it goes into.
            xmldoc.PreserveWhitespace = true;
            xmldoc.LoadXml(xml);

            XmlDocument propertyDoc = new XmlDocument();
            XmlElement properties = propertyDoc.CreateElement("SignatureProperties", SignedXml.XmlDsigNamespaceUrl);
            XmlElement property = propertyDoc.CreateElement("SignatureProperty", SignedXml.XmlDsigNamespaceUrl);
            property.SetAttribute("Id", signingTimeId);
            property.SetAttribute("Target", "#" + signatureId);
            XmlElement time = propertyDoc.CreateElement("SigningTime", SignedXml.XmlDsigNamespaceUrl);
            time.InnerText = signingTime ?? DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            property.AppendChild(time);
            properties.AppendChild(property);
            propertyDoc.AppendChild(properties);
            DataObject dataObject = new DataObject();
            dataObject.Data = propertyDoc.ChildNodes;
            if (objectId != null)
                dataObject.Id = objectId;

            SignedXml signedXml = NewSignedXml(new InvoiceSignedXml(xmldoc), cert, signatureId);
            // The signature is moved into another document, so only the namespaces it uses may
            // count in its digests.
            signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NTransformUrl;
            signedXml.AddObject(dataObject);
            signedXml.AddReference(NewReference("#" + referenceId));
            Reference timeReference = NewReference("#" + signingTimeId);
            timeReference.AddTransform(new XmlDsigExcC14NTransform());
            signedXml.AddReference(timeReference);
            signedXml.ComputeSignature();
            return signedXml.GetXml();
        }

        private static SignedXml NewSignedXml(SignedXml signedXml, X509Certificate2 cert, string signatureId)
        {
            signedXml.SigningKey = cert.GetRSAPrivateKey();
            signedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA256Url;
            if (!string.IsNullOrEmpty(signatureId))
                signedXml.Signature.Id = signatureId;
            signedXml.KeyInfo.AddClause(new KeyInfoX509Data(cert));
            return signedXml;
        }

        private static Reference NewReference(string uri)
        {
            Reference reference = new Reference(uri);
            reference.DigestMethod = SignedXml.XmlDsigSHA256Url;
            return reference;
        }

        /// <summary>
        /// Also finds, while signing, ids that are not XML names (an invoice GUID may start with a
        /// digit) and the signing-time property inside the signature's own Object, which is in no
        /// document yet.
        /// </summary>
        private class InvoiceSignedXml : SignedXml
        {
            public InvoiceSignedXml(XmlDocument document) : base(document) { }

            public override XmlElement GetIdElement(XmlDocument document, string idValue)
            {
                string path = "descendant-or-self::*[@Id='" + idValue + "']";
                XmlElement element = base.GetIdElement(document, idValue) ?? document.SelectSingleNode(path) as XmlElement;
                foreach (DataObject dataObject in Signature.ObjectList)
                {
                    foreach (XmlNode node in dataObject.Data)
                        element = element ?? node.SelectSingleNode(path) as XmlElement;
                }
                return element;
            }
        }

        /// <summary>
        /// The value of EASYINVOICE's Authentication header, made afresh for each request:
        /// base64(MD5(method + unix seconds + nonce)):nonce:unix seconds:user:password.
        /// </summary>
        public static string MakeAuthenticationString(string method, string userName, string password)
        {
            string timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
            string nonce = Guid.NewGuid().ToString("N");
            string signature = Convert.ToBase64String(MD5.HashData(Encoding.UTF8.GetBytes(method.ToUpper() + timestamp + nonce)));
            return signature + ":" + nonce + ":" + timestamp + ":" + userName + ":" + password;
        }

        public static void LogInfo(string message)
        {
            Logger.Information(message);
        }

        /// <summary>
        /// The program's own data folder (settings, log, browser data), created if missing.
        /// </summary>
        public static string AppDataFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "obrera.einvoice")).FullName;
        }

        private static string ConfigFile => Path.Combine(AppDataFolder(), "Config.json");

        /// <summary>
        /// The download tool's settings (remembered accounts, comparison columns) from Config.json
        /// in AppDataFolder(); never null, a new Config when none is saved yet.
        /// </summary>
        public static Models.Config LoadConfig()
        {
            Models.Config config = null;
            if (File.Exists(ConfigFile))
                config = JsonConvert.DeserializeObject<Models.Config>(File.ReadAllText(ConfigFile));
            return config ?? new Models.Config();
        }

        public static void SaveConfig(Models.Config config)
        {
            File.WriteAllText(ConfigFile, JsonConvert.SerializeObject(config));
        }

        /// <summary>
        /// Keeps the comparison's column letters, A to H of EHOADON_MakeCompare's result, in the
        /// config, where the dialog takes them from next time.
        /// </summary>
        public static void SaveConfig(object mapping)
        {
            Models.Config config = LoadConfig();
            foreach (string column in new string[] { "A", "B", "C", "D", "E", "F", "G", "H" })
                typeof(Models.Config).GetProperty(column).SetValue(config, mapping.GetType().GetProperty(column).GetValue(mapping, null));
            SaveConfig(config);
        }

        /// <summary>
        /// The folder of a tax code's invoices under DataPath, a separate one for outgoing invoices;
        /// created if missing, with no trailing separator.
        /// </summary>
        public static string InvoiceFolder(string taxCode, bool outInvoice)
        {
            return Directory.CreateDirectory(Path.Combine(PluginModel.DataPath, taxCode, outInvoice ? "DauRa" : "DauVao")).FullName;
        }

        /// <summary>
        /// Builds and starts the local hub's host on the listen URL, with the hub at /OBRERACloudHub
        /// and the cloud page's origin (applicationUrl) let in through CORS. The caller stops the
        /// host it returns.
        /// </summary>
        public static WebApplication StartHub(string url, string applicationUrl)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder();
            builder.WebHost.UseUrls(url);
            // Requests carry invoice XML batches far over the 32 KB default, which closes the
            // connection.
            builder.Services.AddSignalR(options => options.MaximumReceiveMessageSize = null);
            builder.Services.AddCors(options => options.AddDefaultPolicy(policy => policy
                .WithOrigins(new Uri(applicationUrl).GetLeftPart(UriPartial.Authority))
                .AllowAnyHeader()
                .AllowAnyMethod()
                .AllowCredentials()));
            WebApplication app = builder.Build();
            app.UseCors();
            app.MapHub<OBRERACloudHub>("/OBRERACloudHub");
            app.Start();
            return app;
        }

        /// <summary>
        /// The text of an embedded resource: the download tool's page scripts, by file name.
        /// </summary>
        public static string ReadResource(string name)
        {
            using (Stream stream = typeof(EZInstance).Assembly.GetManifestResourceStream(name))
            using (StreamReader reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// Marks in Error each invoice whose seller's or buyer's tax code is not a valid one: 10
        /// digits, the last the check digit of the nine before it, with or without "-" and a 3-digit
        /// branch number; or a person's 12-digit identification number. A buyer without a tax code
        /// is left alone. Run on a worker thread, so it adds and removes no invoice.
        /// </summary>
        public static void EInvoice_Validate_Taxcode(ObservableCollection<Models.HoaDon> invoices)
        {
            int[] weights = { 31, 29, 23, 19, 17, 13, 7, 5, 3 };
            foreach (Models.HoaDon invoice in invoices)
            {
                foreach (string taxCode in new string[] { invoice.nbmst, invoice.nmmst })
                {
                    if (string.IsNullOrEmpty(taxCode) || Regex.IsMatch(taxCode, "^[0-9]{12}$"))
                        continue;
                    bool valid = Regex.IsMatch(taxCode, "^[0-9]{10}(-[0-9]{3})?$");
                    if (valid)
                    {
                        int sum = 0;
                        for (int i = 0; i < 9; i++)
                            sum += (taxCode[i] - '0') * weights[i];
                        valid = 10 - sum % 11 == taxCode[9] - '0';
                    }
                    if (!valid)
                        invoice.Error = "Mã số thuế " + taxCode + " không hợp lệ!";
                }
            }
        }
    }
}
