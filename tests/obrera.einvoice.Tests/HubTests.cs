using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace obrera.einvoice.Tests
{
    public class HubTests
    {
        [Fact]
        public async Task RequestReachesItsProviderAndTheAnswerComesBack()
        {
            await using (LocalHub hub = await LocalHub.StartAsync())
            {
                // Invoice batches are far over SignalR's 32 KB default message size.
                string request = JsonConvert.SerializeObject(new
                {
                    Url = $"http://127.0.0.1:{Providers.FreePort()}/",
                    EInvoiceUAT = 32,
                    EWebserviceUsername = "user",
                    EWebservicePassword = "pass",
                    Type = 0,
                    USBToken = 0,
                    TaxCode = "0100109106",
                    XMLData = JsonConvert.SerializeObject(new { generalInvoiceInfo = new { note = new string('x', 200000) } })
                });

                JObject answer = JObject.Parse(await hub.SendAsync("SendVIETTEL", "ReceiveVIETTEL", request));

                Assert.False((bool)answer["Type"]);
                Assert.StartsWith("Có lỗi phát sinh (", (string)answer["Error"]);
                Assert.EndsWith(" (createInvoiceUsbTokenInsertSignature or createInvoice)!", (string)answer["Error"]);
            }
        }

        [Fact]
        public async Task OnlyTheCloudPageOriginIsLetIn()
        {
            await using (LocalHub hub = await LocalHub.StartAsync())
            using (HttpClient client = new HttpClient())
            {
                foreach (string origin in new[] { "http://127.0.0.1:5173", "http://other.example" })
                {
                    HttpRequestMessage negotiate = new HttpRequestMessage(HttpMethod.Post, hub.HubUrl + "/negotiate?negotiateVersion=1");
                    negotiate.Headers.Add("Origin", origin);
                    HttpResponseMessage response = await client.SendAsync(negotiate);

                    Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                    Assert.Equal(origin == "http://127.0.0.1:5173",
                        response.Headers.TryGetValues("Access-Control-Allow-Origin", out var allowed) && string.Join("", allowed) == origin);
                }
            }
        }
    }
}
