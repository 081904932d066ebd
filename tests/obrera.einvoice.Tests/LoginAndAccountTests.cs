using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using OBRERACloud;
using obrera.einvoice.Common;
using obrera.einvoice.Models;
using Xunit;

namespace obrera.einvoice.Tests
{
    // The download tool's login and tax-code calls, through RestTemplateRequest against the OBRERA Cloud
    // stand-in.
    public class LoginAndAccountTests
    {
        private static async Task<(WebApplication App, string BaseUrl)> StartCloud()
        {
            WebApplication app = await OBRERACloudServer.StartAsync(0, TimeSpan.FromMinutes(5));
            return (app, app.Urls.First() + "/");
        }

        private static string Url(string baseUrl, string path)
        {
            return new Uri(new Uri(baseUrl), "api/Plugin/" + path).ToString();
        }

        private static Dictionary<string, string> Bearer(string token)
        {
            return new Dictionary<string, string> { { "Authorization", "Bearer " + token } };
        }

        // Registers a user and signs in as EHOADON_General does; the password comes from the stand-in's mail.
        private static async Task<RestResult<AuthenticationModel>> RegisterAndLogIn(WebApplication app, string baseUrl, string email)
        {
            RestResult<AuthenticationModel> registered = await RestTemplateRequest.Post<AuthenticationModel>(
                Url(baseUrl, "Register"), JsonConvert.SerializeObject(new { Email = email }));
            Assert.Equal(1, registered.ResultData.Code);
            string mail = app.Services.GetRequiredService<CloudStore>().Mails.Last(x => x.To == email).Text;
            string password = mail.Substring(mail.LastIndexOf(' ') + 1);
            return await RestTemplateRequest.Post<AuthenticationModel>(
                Url(baseUrl, "Authentication"), JsonConvert.SerializeObject(new { UserName = email, Password = password }));
        }

        [Fact]
        public async Task LoginParsesTheTokenThatOpensTheTaxCodeList()
        {
            var (app, baseUrl) = await StartCloud();
            await using (app)
            {
                RestResult<AuthenticationModel> login = await RegisterAndLogIn(app, baseUrl, "ketoan@congty.vn");
                Assert.Equal(HttpStatusCode.OK, login.HttpStatusCode);
                Assert.Equal(200, login.ResultData.Code);
                Assert.False(string.IsNullOrEmpty(login.ResultData.Token));

                RestResult<AuthenticationModel> created = await RestTemplateRequest.Post<AuthenticationModel>(Url(baseUrl, "DmMST_Create"),
                    JsonConvert.SerializeObject(new DmMST { Id = Guid.Empty.ToString(), Ms_Thue = "0101234567", Ten_Ct = "Công ty A", PasswordHash = "pw" }),
                    Bearer(login.ResultData.Token));
                RestResult<ObservableCollection<DmMST>> list = await RestTemplateRequest.Post<ObservableCollection<DmMST>>(
                    Url(baseUrl, "DmMST_Get"), "", Bearer(login.ResultData.Token));
                Assert.Equal(HttpStatusCode.OK, list.HttpStatusCode);
                DmMST row = Assert.Single(list.ResultData);
                Assert.Equal(created.ResultData.Status, row.Id);
                Assert.Equal("0101234567", row.Ms_Thue);
            }
        }

        [Fact]
        public async Task AnswerThatDoesNotParseOrNeverComesLeavesNullResultDataWithAMessage()
        {
            var (app, baseUrl) = await StartCloud();
            await using (app)
            {
                RestResult<AuthenticationModel> login = await RegisterAndLogIn(app, baseUrl, "sai@congty.vn");
                // DmMST_Get answers a list, which is no AuthenticationModel.
                RestResult<AuthenticationModel> wrong = await RestTemplateRequest.Post<AuthenticationModel>(
                    Url(baseUrl, "DmMST_Get"), "", Bearer(login.ResultData.Token));
                Assert.Equal(HttpStatusCode.OK, wrong.HttpStatusCode);
                Assert.Null(wrong.ResultData);
                Assert.False(string.IsNullOrEmpty(wrong.Message));
            }
            RestResult<AuthenticationModel> unreachable = await RestTemplateRequest.Post<AuthenticationModel>(Url(baseUrl, "Authentication"), "{}");
            Assert.Equal((HttpStatusCode)0, unreachable.HttpStatusCode);
            Assert.Null(unreachable.ResultData);
            Assert.False(string.IsNullOrEmpty(unreachable.Message));
        }
    }
}
