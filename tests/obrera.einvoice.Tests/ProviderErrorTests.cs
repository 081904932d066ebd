using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Xml.Linq;
using Xunit;

namespace obrera.einvoice.Tests
{
    // The providers' refusals and error codes as the hub answers them.
    [Collection("Providers")]
    public class ProviderErrorTests
    {
        private const string Invoice = "<HDon><DLHDon><TTChung><KHHDon>C25TAA</KHHDon></TTChung></DLHDon></HDon>";

        private static string NorvovanBatch(string key) => $"<Invoices><Inv><key>{key}</key><Invoice><Total>1000</Total></Invoice></Inv></Invoices>";

        [Fact]
        public async Task WrongCredentialsAreRefused()
        {
            JObject viettel = await Providers.Send("VIETTEL", new { Type = 0, EInvoiceUAT = 78, EWebservicePassword = "sai", XMLData = "{\"generalInvoiceInfo\":{}}" });
            JObject easyinvoice = await Providers.Send("EASYINVOICE", new { Type = -1, EWebservicePassword = "sai", IKey = "k1" });
            JObject norvovan = await Providers.Send("NORVOVAN", new { Type = 0, EWebservicePassword = "sai", XMLData = NorvovanBatch("k1") });
            JObject fpt = await Providers.Send("FPT", new { Type = 0, EWebservicePassword = "sai", XMLData = Invoice });
            // Refused after a call of the right account too: no call keeps an earlier call's account.
            await Providers.Send("BKAV", new { Type = 0, XMLData = Invoice });
            JObject bkav = await Providers.Send("BKAV", new { Type = 0, EWebserviceUsername = Guid.NewGuid().ToString(), XMLData = Invoice });
            await Providers.Send("CYBERBILL", new { Type = 9, IKey = "khong-co" });
            JObject cyberbill = await Providers.Send("CYBERBILL", new { Type = 9, EWebservicePassword = "sai", IKey = "khong-co" });

            // VIETTEL's login fails, so its call goes without the access_token cookie.
            Assert.Equal("Có lỗi phát sinh (The remote server returned an error: (401) Unauthorized.). (createInvoiceUsbTokenInsertSignature or createInvoice)!", (string)viettel["Error"]);
            Assert.Equal("Sai thông tin xác thực (Code = 1)! (cancelInvoice)!", (string)easyinvoice["Message"]);
            Assert.Equal("Không có quyền truy cập webservice (ERR:1)!", (string)norvovan["message"]);
            Assert.Equal("Có lỗi phát sinh (The remote server returned an error: (401) Unauthorized.). (publish)!", (string)fpt["message"]);
            Assert.Equal("Sai PartnerGUID hoặc PartnerToken! (Command = 112)!", (string)bkav["Message"]);
            Assert.Equal("Tài khoản không có quyền phát hành hóa đơn (GetToken)!", (string)cyberbill["mess"]);
        }

        [Fact]
        public async Task ProviderErrorCodesBecomeMessages()
        {
            string key = Guid.NewGuid().ToString("N");
            await Providers.Send("NORVOVAN", new { Type = 0, XMLData = NorvovanBatch(key) });

            JObject norvovan = await Providers.Send("NORVOVAN", new { Type = 0, XMLData = NorvovanBatch(key) });
            JObject viettel = await Providers.Send("VIETTEL", new { Type = 0, XMLData = "{}" });
            JObject cyberbill = await Providers.Send("CYBERBILL", new { Type = -1, XMLData = "{\"magiaodich\":\"khong-co\"}" });
            JObject easyinvoice = await Providers.Send("EASYINVOICE", new { Type = 0, XMLData = "không phải XML", IKey = key });
            JObject fpt = await Providers.Send("FPT", new { Type = 0, XMLData = "không phải XML" });
            JObject viettelEmpty;
            // VIETTEL's hash step answered with neither an error code nor a result.
            await using (WebApplication empty = Providers.Misbehaving(false, ctx => ctx.Response.WriteAsync("{}")))
                viettelEmpty = await Providers.Send("VIETTEL", new { Url = empty.Urls.First() + "/", Type = 0, USBToken = 1, XMLData = "{\"generalInvoiceInfo\":{}}" });

            Assert.Equal("Tạo mới lô hóa đơn lỗi (fkey trùng,…) (ERR:30)!", (string)norvovan["message"]);
            Assert.Equal("Dữ liệu hóa đơn không hợp lệ (Code = 400)!", (string)viettel["Error"]);
            Assert.Equal("Không tìm thấy hóa đơn cần hủy (GuiHoaDonHuyBo)!", (string)cyberbill["mess"]);
            Assert.Equal("XmlData không hợp lệ (Code = 3)!", (string)easyinvoice["Message"]);
            Assert.Equal("Dữ liệu hóa đơn không hợp lệ (Code = 3)!", (string)fpt["message"]);
            Assert.Equal("Đã có lỗi khi phát hành hóa đơn (Code = )!", (string)viettelEmpty["Error"]);
        }

        [Fact]
        public async Task BKAVRejectedInvoiceReportsItsMessLog()
        {
            JObject answer = await Providers.Send("BKAV", new { Type = 0, TypeCreateInvoice = 1, XMLData = "không phải XML" });

            Assert.False((bool)answer["Success"]);
            Assert.StartsWith("XMLData không hợp lệ: ", (string)answer["Message"]);
            Assert.EndsWith(" (Command = 123)!", (string)answer["Message"]);
        }

        [Fact]
        public async Task EASYINVOICEKeepsARefusedDownloadsMessageAndReportsEmptyAnswersAndErrorPages()
        {
            JObject download = await Providers.Send("EASYINVOICE", new { Type = 9, IKey = "khong-co" });
            JObject publish, cancel, pagePublish, pageDownload;
            // HTTP 200 with an empty body.
            await using (WebApplication empty = Providers.Misbehaving(false, ctx => Task.CompletedTask))
            {
                publish = await Providers.Send("EASYINVOICE", new { Url = empty.Urls.First() + "/", Type = 0, XMLData = Invoice, IKey = "k1" });
                cancel = await Providers.Send("EASYINVOICE", new { Url = empty.Urls.First() + "/", Type = -1, IKey = "k1" });
            }
            // An HTTP error with an error page, not JSON.
            await using (WebApplication page = Providers.Misbehaving(false, ctx =>
            {
                ctx.Response.StatusCode = 502;
                return ctx.Response.WriteAsync("<html><body>502 Bad Gateway</body></html>");
            }))
            {
                pagePublish = await Providers.Send("EASYINVOICE", new { Url = page.Urls.First() + "/", Type = 0, XMLData = Invoice, IKey = "k1" });
                pageDownload = await Providers.Send("EASYINVOICE", new { Url = page.Urls.First() + "/", Type = 9, IKey = "k1" });
            }

            Assert.Equal("Không tìm thấy hóa đơn (Code = 4)! (getInvoicePdf)!", (string)download["Message"]);
            Assert.Equal("Đã có lỗi khi phát hành hóa đơn (Code = 0)!", (string)publish["Message"]);
            Assert.Equal("Lỗi không xác định!", (string)cancel["Message"]);
            Assert.Equal("Đã có lỗi trong quá trình thực hiện (Code = 0)! (externalWrapAndLaunch or importAndPublishInvoice)!", (string)pagePublish["Message"]);
            Assert.Equal("Đã có lỗi trong quá trình thực hiện (Code = 0)! (getInvoicePdf)!", (string)pageDownload["Message"]);
        }

        [Fact]
        public async Task NORVOVANTokenPublishRollsBackAfterAFailedSignatureOrAnUnknownReplyAndReportsAFailedRollback()
        {
            string hash = Convert.ToBase64String(SHA256.HashData(new byte[] { 1 }));
            // A hash that can't be signed gives the client-side ERR:-3; a reply with neither OK nor ERR: is unknown;
            // a rollback that fails (rollback null: a SOAP fault) is reported.
            foreach ((string hashValue, string reply, string rollback, string message) in new[]
            {
                ("không phải hash", "", "OK", "Lỗi không xác định (ERR:-3)!"),
                (hash, "Hệ thống đang bận", "OK", "Lỗi không xác định (Hệ thống đang bận)!"),
                (hash, "Hệ thống đang bận", null, "ERR:5 Không hủy được lô"),
            })
            {
                TaskCompletionSource<string> rolledBack = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
                await using (WebApplication service = Providers.Misbehaving(true, async ctx =>
                {
                    XElement call = XDocument.Parse(await new StreamReader(ctx.Request.Body).ReadToEndAsync()).Descendants().First(e => e.Name.LocalName == "Body").Elements().First();
                    string op = call.Name.LocalName;
                    if (op == "rolBackWithToken")
                        rolledBack.TrySetResult(call.Elements().First(e => e.Name.LocalName == "id").Value);
                    string result = op == "getHashInvWithToken" ? $"<Invoices><Inv><key>k1</key><idInv>7</idInv><hashValue>{hashValue}</hashValue></Inv></Invoices>"
                        : op == "publishInvWithToken" ? reply : rollback;
                    XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/", tempuri = "http://tempuri.org/";
                    ctx.Response.ContentType = "text/xml; charset=utf-8";
                    ctx.Response.StatusCode = result == null ? 500 : 200;
                    await ctx.Response.WriteAsync(new XElement(soap + "Envelope", new XElement(soap + "Body", result == null
                        ? new XElement(soap + "Fault", new XElement("faultcode", "Server"), new XElement("faultstring", "Không hủy được lô"))
                        : new XElement(tempuri + (op + "Response"), new XElement(tempuri + (op + "Result"), result)))).ToString());
                }))
                {
                    JObject answer = await Providers.Send("NORVOVAN", new { Url = service.Urls.First() + "/", Type = 0, USBToken = 1, XMLData = NorvovanBatch("k1") });

                    Assert.Equal(message, (string)(answer["message"] ?? answer["data"]));
                    Assert.Equal("7", await rolledBack.Task.WaitAsync(TimeSpan.FromSeconds(30)));
                }
            }
        }
    }
}
