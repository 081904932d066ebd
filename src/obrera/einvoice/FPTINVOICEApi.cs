using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace obrera.einvoice
{
    /// <summary>
    /// Publishes, cancels and downloads FPT e-invoices over the provider's JSON API, with Basic
    /// authentication. Every answer of the service is {code, message, data}, code 0 meaning success.
    /// As in the sibling providers, the settings live in thread-static fields that every call sets:
    /// a call runs whole on its caller's thread (nothing in it is awaited), so concurrent calls keep
    /// their own.
    /// </summary>
    public static class FPTINVOICEApi
    {
        [ThreadStatic] static string URL, UserName, Password, TaxCode;

        /// <summary>
        /// Type 9 downloads the PDF, -1 cancels, and every other value publishes. For cancel and
        /// download XMLData holds the invoice's id from the publish answer.
        /// </summary>
        public static async Task<string> SendFPTINVOICE(string data)
        {
            string Result = "";
            JObject json = JsonConvert.DeserializeObject<JObject>(data);
            // The paths are resolved under Url, so a base without a trailing slash gets one.
            URL = json["Url"].ToString().TrimEnd('/') + "/";
            UserName = json["EWebserviceUsername"].ToString();
            Password = json["EWebservicePassword"].ToString();
            TaxCode = json["TaxCode"].ToString();
            switch (int.Parse(json["Type"].ToString()))
            {
                case 9:
                    Result = DownloadPDF(json);
                    break;
                case -1:
                    Result = Cancel(json);
                    break;
                default:
                    Result = Publish(json);
                    break;
            }
            return Result;
        }

        /// <summary>
        /// USBToken 1: the service builds the invoice and returns its hash, which is signed here with
        /// the user's certificate and sent back; any other value lets the service sign.
        /// </summary>
        static string Publish(JObject data)
        {
            dynamic result = new { };
            string strResult = "";
            string response = "";
            JObject res = null;
            bool isSuccess = true;
            string operation = "publish";
            if (int.Parse(data["USBToken"].ToString()) == 1)
            {
                strResult = PostApi("api/invoice/hash", JsonConvert.SerializeObject(new
                {
                    taxCode = TaxCode,
                    xmlData = data["XMLData"].ToString(),
                    certificate = Convert.ToBase64String(EZInstance.UserCertificate.RawData)
                }), out response);
                if (!string.IsNullOrEmpty(strResult))
                {
                    isSuccess = false;
                    result = new { success = false, message = $"{strResult} (hash)!" };
                }
                if (isSuccess)
                {
                    res = JsonConvert.DeserializeObject<JObject>(response);
                    if ((int)res["code"] != 0)
                    {
                        isSuccess = false;
                        result = new { success = false, message = CodeMessage(res, "Đã có lỗi khi phát hành hóa đơn") };
                    }
                }
                if (isSuccess)
                {
                    string signature = EZInstance.SignHash((string)res["data"]["hash"], EZInstance.UserCertificate.SerialNumber);
                    // A client-side code (ERR:-1, ERR:-2, ERR:-3) or an empty value means nothing was signed.
                    if (signature.Contains("ERR:-") || "".Equals(signature))
                    {
                        isSuccess = false;
                        result = new { success = false, message = "Lỗi không xác định (" + signature + ")!" };
                    }
                    else
                    {
                        operation = "sign";
                        strResult = PostApi("api/invoice/sign", JsonConvert.SerializeObject(new
                        {
                            taxCode = TaxCode,
                            id = (string)res["data"]["id"],
                            signature = signature
                        }), out response);
                    }
                }
            }
            else
                strResult = PostApi("api/invoice/publish", JsonConvert.SerializeObject(new
                {
                    taxCode = TaxCode,
                    xmlData = data["XMLData"].ToString()
                }), out response);

            // isSuccess keeps an error of the hash step from being overwritten here.
            if (isSuccess && !string.IsNullOrEmpty(strResult))
            {
                isSuccess = false;
                result = new { success = false, message = $"{strResult} ({operation})!" };
            }
            if (isSuccess)
            {
                res = JsonConvert.DeserializeObject<JObject>(response);
                if ((int)res["code"] != 0)
                    result = new { success = false, message = CodeMessage(res, "Đã có lỗi khi phát hành hóa đơn") };
                else
                    result = new { success = true, message = "OK", data = res["data"] };
            }
            return JsonConvert.SerializeObject(result);
        }

        static string Cancel(JObject data)
        {
            dynamic result = new { };
            string response = "";
            string strResult = PostApi("api/invoice/cancel", JsonConvert.SerializeObject(new
            {
                taxCode = TaxCode,
                id = data["XMLData"].ToString()
            }), out response);
            if (!string.IsNullOrEmpty(strResult))
                result = new { success = false, message = $"{strResult} (cancel)!" };
            else
            {
                JObject res = JsonConvert.DeserializeObject<JObject>(response);
                if ((int)res["code"] != 0)
                    result = new { success = false, message = CodeMessage(res, "Đã có lỗi khi xóa bỏ hóa đơn") };
                else
                    result = new { success = true, message = "OK", data = res["data"] };
            }
            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// The PDF comes back as base64 text in data.
        /// </summary>
        static string DownloadPDF(JObject data)
        {
            dynamic result = new { };
            string response = "";
            string strResult = PostApi("api/invoice/pdf", JsonConvert.SerializeObject(new
            {
                taxCode = TaxCode,
                id = data["XMLData"].ToString()
            }), out response);
            if (!string.IsNullOrEmpty(strResult))
                result = new { success = false, message = $"{strResult} (pdf)!" };
            else
            {
                JObject res = JsonConvert.DeserializeObject<JObject>(response);
                if ((int)res["code"] != 0)
                    result = new { success = false, message = CodeMessage(res, "Đã có lỗi khi tải hóa đơn") };
                else
                    result = new { success = true, message = "OK", data = res["data"]["pdf"] };
            }
            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// The service's message, or the given text when it sent none, with its code.
        /// </summary>
        static string CodeMessage(JObject res, string text)
        {
            string message = (string)res["message"];
            return $"{(string.IsNullOrEmpty(message) ? text : message)} (Code = {res["code"]})!";
        }

        /// <summary>
        /// Returns an empty string on success and a message on any exception, including HTTP error
        /// statuses; the response body goes to result.
        /// </summary>
        static string PostApi(string action, string pzData, out string result)
        {
            result = string.Empty;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(URL + action);
                request.ContentType = "application/json";
                request.Method = "POST";
                request.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(UserName + ":" + Password)));
                using (StreamWriter swJSONPayload = new StreamWriter(request.GetRequestStream()))
                {
                    swJSONPayload.Write(pzData);
                }
                using (StreamReader srResponse = new StreamReader(request.GetResponse().GetResponseStream()))
                {
                    result = srResponse.ReadToEnd();
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return $"Có lỗi phát sinh ({ex.Message}).";
            }
        }
    }
}
