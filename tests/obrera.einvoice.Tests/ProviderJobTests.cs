using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;
using Xunit;

namespace obrera.einvoice.Tests
{
    // Each provider's jobs through the hub (SendXxx, then its ReceiveXxx) against its stand-in service.
    [Collection("Providers")]
    public class ProviderJobTests
    {
        private static string Key() => Guid.NewGuid().ToString("N");

        private static string Tt78Invoice() => "<HDon><DLHDon><TTChung><KHHDon>C25TAA</KHHDon></TTChung><NDHDon><TToan><TgTTTBSo>110000</TgTTTBSo></TToan></NDHDon></DLHDon></HDon>";

        private static string ViettelInvoice() => JsonConvert.SerializeObject(new { generalInvoiceInfo = new { invoiceType = "1", templateCode = "1/001", invoiceSeries = "K25TAA" }, buyerInfo = new { buyerName = "Công ty A" } });

        private static string NorvovanBatch(string key) => $"<Invoices><Inv><key>{key}</key><Invoice><CusName>Công ty A</CusName><Total>110000</Total></Invoice></Inv></Invoices>";

        [Fact]
        public async Task BKAVPublishComesBackWithItsInvoice()
        {
            JObject answer = await Providers.Send("BKAV", new { Type = 0, XMLData = Tt78Invoice() });

            Assert.True((bool)answer["Success"], answer.ToString());
            Assert.True((int)answer["Data"]["InvoiceNo"] > 0);
            Assert.NotEqual(Guid.Empty, (Guid)answer["Data"]["InvoiceGUID"]);
        }

        [Fact]
        public async Task VIETTELPublishComesBackWithItsInvoiceNumber()
        {
            JObject answer = await Providers.Send("VIETTEL", new { Type = 0, XMLData = ViettelInvoice() });

            Assert.True((bool)answer["Type"], answer.ToString());
            Assert.Matches("^K25TAA[0-9]+$", (string)answer["Invoice"]["invoiceNo"]);
        }

        [Fact]
        public async Task CYBERBILLPublishComesBackWithItsInvoiceNumber()
        {
            JObject answer = await Providers.Send("CYBERBILL", new { Type = 0, XMLData = ViettelInvoice() });

            Assert.True((bool)answer["success"], answer.ToString());
            Assert.True((int)answer["data"]["ishd"] > 0);
            Assert.False(string.IsNullOrEmpty((string)answer["data"]["transactionID"]));
        }

        [Fact]
        public async Task EASYINVOICEPublishComesBackWithItsInvoiceNumber()
        {
            string key = Key();
            JObject answer = await Providers.Send("EASYINVOICE", new { Type = 0, XMLData = Tt78Invoice(), IKey = key });

            Assert.True((bool)answer["Success"], answer.ToString());
            Assert.True((int)answer["Data"]["KeyInvoiceNo"][key] > 0);
        }

        [Fact]
        public async Task NORVOVANPublishComesBackWithItsInvoiceNumber()
        {
            string key = Key();
            JObject answer = await Providers.Send("NORVOVAN", new { Type = 0, XMLData = NorvovanBatch(key) });

            Assert.True((bool)answer["success"], answer.ToString());
            Assert.Matches("^OK:1/001;C25TAA-" + key + "_[0-9]+$", (string)answer["data"]);
        }

        [Fact]
        public async Task FPTPublishComesBackWithItsInvoiceNumber()
        {
            JObject answer = await Providers.Send("FPT", new { Type = 0, XMLData = Tt78Invoice() });

            Assert.True((bool)answer["success"], answer.ToString());
            Assert.True((int)answer["data"]["number"] > 0);
        }

        [Fact]
        public async Task BKAVInvoiceIsCancelledAndDownloadedByItsGuid()
        {
            JObject invoice = (JObject)(await Providers.Send("BKAV", new { Type = 0, XMLData = Tt78Invoice() }))["Data"];

            JObject pdf = await Providers.Send("BKAV", new { Type = 9, InvoiceGUID = invoice["InvoiceGUID"] });
            JObject cancel = await Providers.Send("BKAV", new { Type = -1, InvoiceGUID = invoice["InvoiceGUID"] });
            JObject again = await Providers.Send("BKAV", new { Type = -1, InvoiceGUID = invoice["InvoiceGUID"] });

            Assert.True(Providers.IsPdf((string)pdf["Data"]["MessLog"]));
            Assert.True((bool)cancel["Success"]);
            Assert.Equal((int)invoice["InvoiceNo"], (int)cancel["Data"]["InvoiceNo"]);
            Assert.Equal($"Hóa đơn đã bị hủy {invoice["InvoiceGUID"]} (Command = 201)!", (string)again["Message"]);
        }

        [Fact]
        public async Task VIETTELInvoiceIsCancelledAndDownloadedByItsNumber()
        {
            string number = (string)(await Providers.Send("VIETTEL", new { Type = 0, XMLData = ViettelInvoice() }))["Invoice"]["invoiceNo"];
            string form = "supplierTaxCode=" + Providers.Setting("VIETTEL:TaxCode") + "&invoiceNo=" + number;

            JObject pdf = await Providers.Send("VIETTEL", new { Type = 9, XMLData = form });
            JObject cancel = await Providers.Send("VIETTEL", new { Type = -1, XMLData = form });
            JObject again = await Providers.Send("VIETTEL", new { Type = -1, XMLData = form });

            Assert.True(Providers.IsPdf((string)pdf["Message"]));
            Assert.True((bool)cancel["Type"]);
            Assert.Equal("Hóa đơn đã bị hủy (Code = 400)!", (string)again["Error"]);
        }

        [Fact]
        public async Task CYBERBILLInvoiceIsCancelledAndDownloadedByItsTransaction()
        {
            JObject invoice = (JObject)(await Providers.Send("CYBERBILL", new { Type = 0, XMLData = ViettelInvoice() }))["data"];
            string cancelData = JsonConvert.SerializeObject(new { magiaodich = invoice["transactionID"], lydohuy = "Sai thông tin" });

            JObject pdf = await Providers.Send("CYBERBILL", new { Type = 9, IKey = invoice["transactionID"] });
            JObject cancel = await Providers.Send("CYBERBILL", new { Type = -1, XMLData = cancelData });
            JObject again = await Providers.Send("CYBERBILL", new { Type = -1, XMLData = cancelData });

            Assert.True(Providers.IsPdf((string)pdf["data"]));
            Assert.True((bool)cancel["success"]);
            Assert.Equal((string)invoice["ishd"], (string)cancel["data"]["ishd"]);
            Assert.Equal("Hóa đơn đã bị hủy (GuiHoaDonHuyBo)!", (string)again["mess"]);
        }

        [Fact]
        public async Task EASYINVOICEInvoiceIsCancelledAndDownloadedByItsKey()
        {
            string key = Key();
            await Providers.Send("EASYINVOICE", new { Type = 0, XMLData = Tt78Invoice(), IKey = key });

            JObject pdf = await Providers.Send("EASYINVOICE", new { Type = 9, IKey = key });
            JObject cancel = await Providers.Send("EASYINVOICE", new { Type = -1, IKey = key });
            JObject again = await Providers.Send("EASYINVOICE", new { Type = -1, IKey = key });

            Assert.True(Providers.IsPdf((string)pdf["Message"]));
            Assert.True((bool)cancel["Success"]);
            Assert.Equal("Hóa đơn đã bị hủy (Code = 3)!", (string)again["Message"]);
        }

        [Fact]
        public async Task NORVOVANInvoiceIsCancelledByItsKeyAndDownloadedByItsToken()
        {
            string key = Key();
            string published = (string)(await Providers.Send("NORVOVAN", new { Type = 0, XMLData = NorvovanBatch(key) }))["data"];
            string token = "1/001;C25TAA;" + published.Substring(published.LastIndexOf('_') + 1);

            JObject pdf = await Providers.Send("NORVOVAN", new { Type = 9, Token = token });
            JObject cancel = await Providers.Send("NORVOVAN", new { Type = -1, FKey = key });
            JObject again = await Providers.Send("NORVOVAN", new { Type = -1, FKey = key });

            Assert.True(Providers.IsPdf((string)pdf["data"]));
            Assert.True((bool)cancel["success"], cancel.ToString());
            Assert.Equal("Không tồn tại hóa đơn cần thay thế/điều chỉnh (ERR:2)!", (string)again["message"]);
        }

        [Fact]
        public async Task FPTInvoiceIsCancelledAndDownloadedByItsId()
        {
            string id = (string)(await Providers.Send("FPT", new { Type = 0, XMLData = Tt78Invoice() }))["data"]["id"];

            JObject pdf = await Providers.Send("FPT", new { Type = 9, XMLData = id });
            JObject cancel = await Providers.Send("FPT", new { Type = -1, XMLData = id });
            JObject again = await Providers.Send("FPT", new { Type = -1, XMLData = id });

            Assert.True(Providers.IsPdf((string)pdf["data"]));
            Assert.True((bool)cancel["success"]);
            Assert.Equal("Hóa đơn đã bị hủy (Code = 7)!", (string)again["message"]);
        }

        // The USB-token publishes: the invoice is signed with the test certificate (the token's) and the
        // stand-in checks the signature against the company's registered certificate.

        [Fact]
        public async Task BKAVUsbTokenPublishIsSignedInBothCircularModes()
        {
            string tt32 = "<inv:invoice xmlns:inv=\"http://laphoadon.gdt.gov.vn/2014/09/invoicexml/v1\">\n  <inv:invoiceData id=\"data\"><inv:invoiceSeries>C25TAA</inv:invoiceSeries></inv:invoiceData>\n</inv:invoice>";

            JObject mode32 = await Providers.Send("BKAV", new { Type = 0, USBToken = 1, EInvoiceUAT = 32, XMLData = tt32 });
            JObject mode78 = await Providers.Send("BKAV", new { Type = 0, USBToken = 1, EInvoiceUAT = 78, XMLData = Tt78Invoice() });

            Assert.True((bool)mode32["Success"], mode32.ToString());
            Assert.True((bool)mode78["Success"], mode78.ToString());
        }

        [Fact]
        public async Task VIETTELUsbTokenPublishWithALoginToken()
        {
            JObject answer = await Providers.Send("VIETTEL", new { Type = 0, USBToken = 1, EInvoiceUAT = 78, XMLData = ViettelInvoice() });
            // While a mode 32 publish at another service runs, the call keeps its own service and mode.
            JObject held = await Providers.SendWhile("VIETTEL", new { Type = 0, USBToken = 1, EInvoiceUAT = 78, XMLData = ViettelInvoice() },
                "{\"access_token\":\"t\",\"result\":{\"hashString\":\"" + Convert.ToBase64String(new byte[32]) + "\",\"invoiceNo\":\"K1\"}}",
                () => VIETTELApi.SendVIETTEL(Providers.Request("VIETTEL", new { Type = 0, XMLData = ViettelInvoice() }).ToString()));

            Assert.True((bool)answer["Type"], answer.ToString());
            Assert.Matches("^K25TAA[0-9]+$", (string)answer["Invoice"]["invoiceNo"]);
            Assert.True((bool)held["Type"], held.ToString());
            Assert.Equal("K1", (string)held["Invoice"]["invoiceNo"]);
        }

        [Fact]
        public async Task CYBERBILLUsbTokenPublish()
        {
            JObject answer = await Providers.Send("CYBERBILL", new { Type = 0, USBToken = 1, XMLData = ViettelInvoice() });
            // While a publish at another service runs, the call keeps its own service and token.
            JObject held = await Providers.SendWhile("CYBERBILL", new { Type = 0, XMLData = ViettelInvoice() },
                "{\"success\":true,\"result\":{\"access_token\":\"t\",\"magiaodich\":\"m1\",\"sohoadon\":\"1\"}}",
                () => CYBERBILLApi.SendCYBERBILL(Providers.Request("CYBERBILL", new { Type = 0, XMLData = ViettelInvoice() }).ToString()));

            Assert.True((bool)answer["success"], answer.ToString());
            Assert.True((int)answer["data"]["ishd"] > 0);
            Assert.True((bool)held["success"], held.ToString());
            Assert.Equal("m1", (string)held["data"]["transactionID"]);
        }

        [Fact]
        public async Task EASYINVOICEUsbTokenPublish()
        {
            string key = Key();
            JObject answer = await Providers.Send("EASYINVOICE", new { Type = 0, USBToken = 1, XMLData = Tt78Invoice(), OriginalKey = key });
            // While a publish at another service runs, the call keeps its own service.
            JObject held = await Providers.SendWhile("EASYINVOICE", new { Type = 0, USBToken = 1, XMLData = Tt78Invoice(), OriginalKey = "k1" },
                "{\"Status\":2,\"Data\":{\"DigestData\":{\"k1\":\"" + Convert.ToBase64String(new byte[32]) + "\"},\"KeyInvoiceNo\":{\"k1\":\"1\"}}}",
                () => EASYINVOICEApi.SendEASYINVOICE(Providers.Request("EASYINVOICE", new { Type = 0, XMLData = Tt78Invoice(), IKey = Key() }).ToString()));

            Assert.True((bool)answer["Success"], answer.ToString());
            Assert.True((int)answer["Data"]["KeyInvoiceNo"][key] > 0);
            Assert.True((bool)held["Success"], held.ToString());
            Assert.Equal(1, (int)held["Data"]["KeyInvoiceNo"]["k1"]);
        }

        [Fact]
        public async Task NORVOVANUsbTokenPublish()
        {
            string key = Key();
            JObject answer = await Providers.Send("NORVOVAN", new { Type = 0, USBToken = 1, XMLData = NorvovanBatch(key) });

            Assert.True((bool)answer["success"], answer.ToString());
            Assert.Matches("^OK:1/001;C25TAA-" + key + "_[0-9]+$", (string)answer["data"]);
        }

        [Fact]
        public async Task FPTUsbTokenPublish()
        {
            JObject answer = await Providers.Send("FPT", new { Type = 0, USBToken = 1, XMLData = Tt78Invoice() });

            Assert.True((bool)answer["success"], answer.ToString());
            Assert.True((int)answer["data"]["number"] > 0);
        }
    }
}
