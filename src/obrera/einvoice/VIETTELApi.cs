/*
 * Sends e-invoice requests to a web service and returns each outcome as a JSON string. SendVIETTEL
 * parses the request JSON, stores the mode, credentials and base URLs in the thread-static fields,
 * and then passes control to publishing, cancelling or file download by the Type value. Each
 * operation posts through PostApi, which authenticates with Access_Token and returns transport
 * errors apart from the response body. When EInvoiceUAT is 32, requests use Basic authentication
 * and no API path prefix. Any other value logs in through Token and sends the token as a cookie.
 * SendVIETTEL must run before the other methods, because they read the fields it sets.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using System;
using System.IO;
using System.Net;
using System.Net.Security;

namespace obrera.einvoice {
    /// <summary>
    /// The state is thread-static: SendVIETTEL sets the credentials, URLs and mode on each request,
    /// which runs whole on its caller's thread (nothing in it is awaited), so concurrent calls with
    /// different settings keep their own.
    /// </summary>
    public static class VIETTELApi {
        /// <summary>
        /// URL is the operation base with a trailing slash. URL_Token is the server root that the
        /// login path is resolved against.
        /// </summary>
        [ThreadStatic] static string URL, URL_Token, UserName, Password;
        [ThreadStatic] static string access_Token;
        [ThreadStatic] static int InvoiceUAT;

        /// <summary>
        /// Recomputed on every read, so in cookie mode each PostApi call that reads it logs in
        /// again, including both calls of the two-step publish. In Basic mode, user "a" and
        /// password "b" give base64 of "a:b", which is "YTpi".
        /// </summary>
        static string Access_Token {
            get {
                if (InvoiceUAT == 32)
                    access_Token = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(UserName + ":" + Password));
                else
                    access_Token = Token();
                return access_Token;
            }
        }
        #region "Sub & Functions"
        public static string Token() {
            string Result = string.Empty;
            try {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(new Uri(URL_Token), "/auth/login").ToString()); //Gửi thông tin xác thực lên Server
                request.ContentType = "application/json";
                request.Accept = "application/json";
                request.Method = "POST";
                request.Proxy = new WebProxy();

                JObject infoparam;
                // Runs before the request stream is opened, which may already connect and perform
                // the TLS handshake, so the protocol and validation settings are in place for it.
                InitiateSSLTrust();
                using (StreamWriter swJSONPayload = new StreamWriter(request.GetRequestStream())) {
                    swJSONPayload.Write(JsonConvert.SerializeObject(new { username = UserName, password = Password }));
                    swJSONPayload.Flush();
                    swJSONPayload.Close();
                }
                using (StreamReader srResponse = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream())) {
                    Result = srResponse.ReadToEnd();
                }
                infoparam = JsonConvert.DeserializeObject<JObject>(Result);
                // Formatted as a cookie pair so that PostApi can send it unchanged in the Cookie
                // header.
                Result = "access_token=" + infoparam["access_token"].ToString();
            }
            catch(Exception ) {
            }
            // Exceptions are swallowed, so a failed request returns an empty string and the
            // following calls go out without a usable token.
            return Result;
        }
        /// <summary>
        /// Missing or non-numeric fields make the index or int.Parse throw. Nothing here catches
        /// that, so the exception reaches the caller. Type 9 downloads a file, -1 cancels, and any
        /// other number publishes.
        /// </summary>
        public static async Task<string> SendVIETTEL (string data) {
            string Result = "";
            var json = JsonConvert.DeserializeObject<JObject>(data);
            InvoiceUAT = int.Parse(json["EInvoiceUAT"].ToString());
            UserName = json["EWebserviceUsername"].ToString();
            Password = json["EWebservicePassword"].ToString();
            URL_Token = json["Url"].ToString();
            URL = new Uri(new Uri(URL_Token), (InvoiceUAT == 32 ? "" : "/services/einvoiceapplication/api") + "/InvoiceAPI/InvoiceWS/").ToString();

            switch (int.Parse(json["Type"].ToString())) {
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
        /// Returns JSON with Type=false and Error, or Type=true with the invoice result; PostApi
        /// puts transport errors in its return value and the response body in its out value.
        /// </summary>
        static string Publish(JObject data) {
            dynamic result = new { };
            var strResult = "";
            var response = "";
            var isSuccess = true;
            // USBToken 1 signs locally in three steps: send the invoice to get a hash, sign that
            // hash with the user certificate, then send the signature. Any other value sends
            // XMLData as is to createInvoice.
            if (int.Parse(data["USBToken"].ToString()) == 1) {
                dynamic invoice = JsonConvert.DeserializeObject<JObject>(data["XMLData"].ToString());
                // XMLData is itself a JSON string. The certificate serial is written into it
                // before the invoice is sent for hashing.
                invoice["generalInvoiceInfo"]["certificateSerial"] = EZInstance.UserCertificate.GetSerialNumberString();
                strResult = PostApi(URL + $"createInvoiceUsbTokenGetHash/{data["TaxCode"].ToString()}", JsonConvert.SerializeObject(invoice), Access_Token, "POST", "application/json", out response);
                if (!string.IsNullOrEmpty(strResult)) {
                    isSuccess = false;
                    result = new { Type = false, Error = $"{ strResult} (createInvoiceUsbTokenGetHash)!"};
                }
                Vresult res = null;
                if (isSuccess) {
                    // res stays null when the first call failed; the later block only reads it
                    // while isSuccess is still true.
                    res = JsonConvert.DeserializeObject<Vresult>(response);
                    // A reply without a result has no hash to sign and is a failure too.
                    if (res.errorCode != null || res.result == null) {
                        isSuccess = false;
                        result = new { Type = false, Error = string.IsNullOrEmpty(res.description) ? $"Đã có lỗi khi phát hành hóa đơn (Code = {res.errorCode})!" : $"{res.description} (Code = {res.errorCode})!"};
                    }
                }
                if (isSuccess) {
                    // The signature is produced over the hash that the server returned and posted
                    // back together with that same hash.
                    Vsigned info = new Vsigned() {
                        supplierTaxCode = data["TaxCode"].ToString(),
                        templateCode = data["TemplateCode"].ToString(),
                        hashString = res.result.hashString,
                        signature = EZInstance.SignHash(res.result.hashString, EZInstance.UserCertificate.SerialNumber),
                    };
                    strResult = PostApi(URL + $"createInvoiceUsbTokenInsertSignature/{data["TaxCode"].ToString()}",
                        JsonConvert.SerializeObject(info),
                        Access_Token, "POST", "application/json", out response);
                }
            }
            else
                strResult = PostApi(URL + $"createInvoice/{data["TaxCode"].ToString()}",
                    data["XMLData"].ToString(),
                    Access_Token, "POST", "application/json", out response);

            // isSuccess is checked so an error from the hash step is not overwritten by this
            // one.
            if (isSuccess && !string.IsNullOrEmpty(strResult)) {
                // For the USB path, strResult and response here come from the signature call.
                isSuccess = false;
                result = new { Type = false, Error = $"{ strResult} (createInvoiceUsbTokenInsertSignature or createInvoice)!" };
            }
            if (isSuccess) {
                // A reply with no errorCode but a null result still counts as a failure. On
                // success the whole result object is returned as Invoice.
                Vresult res = JsonConvert.DeserializeObject<Vresult>(response);
                if (res.errorCode != null || res.result == null) {
                    result = new { Type = false, Error = string.IsNullOrEmpty(res.description) ? $"Đã có lỗi khi phát hành hóa đơn (Code = {res.errorCode})!" : $"{res.description} (Code = {res.errorCode})!" };
                }
                else
                    result = new {
                        Type = true, Message = "OK", Invoice = res.result
                    };
            }
            // Every branch above assigns result, so the empty initial object is never what gets
            // serialized.
            return JsonConvert.SerializeObject(result);
        }
        static string Cancel(JObject data) {
            dynamic result = new { };
            var strResult = "";
            var response = "";
            var isSuccess = true;

            // XMLData is posted as the form-encoded body without any change.
            strResult = PostApi(URL + $"cancelTransactionInvoice",
                data["XMLData"].ToString(),
                Access_Token, "POST", "application/x-www-form-urlencoded", out response);
            if (!string.IsNullOrEmpty(strResult)) {
                isSuccess = false;
                result = new { Type = false, Error = $"{ strResult} (cancelTransactionInvoice)!" };
            }
            if (isSuccess) {
                Vresult res = JsonConvert.DeserializeObject<Vresult>(response);
                // Unlike Publish, success depends only on errorCode being null, because a
                // successful cancel carries no invoice data.
                if (res.errorCode != null) {
                    result = new { Type = false, Error = string.IsNullOrEmpty(res.description) ? $"Đã có lỗi khi xóa bỏ hóa đơn (Code = {res.errorCode})!" : $"{res.description} (Code = {res.errorCode})!" };
                }
                else
                    result = new { Type = true, Message = "OK" };
            }
            return JsonConvert.SerializeObject(result);
        }
        static string DownloadPDF(JObject data) {
            dynamic result = new { };
            var isSuccess = true;
            string Response = string.Empty;

            // XMLData is again sent unchanged as a form-encoded body.
            var strResult = PostApi(URL + $"createExchangeInvoiceFile",
                data["XMLData"].ToString(),
                Access_Token, "POST", "application/x-www-form-urlencoded", out Response);
            if (!string.IsNullOrEmpty(strResult)) {
                isSuccess = false;
                result = new { Type = false, Error = $"{ strResult} (createExchangeInvoiceFile)!" };
            }
            if (isSuccess) {
                PDFFileResponse res = JsonConvert.DeserializeObject<PDFFileResponse>(Response);
                if (res.errorCode != null) {
                    result = new { Type = false, Error = string.IsNullOrEmpty(res.description) ? $"Đã có lỗi khi tải hóa đơn (Code = {res.errorCode})!" : $"{res.description} (Code = {res.errorCode})!" };
                }
                else
                    result = new { Type = true, Message = res.fileToBytes };
            }
            return JsonConvert.SerializeObject(result);
        }
        /// <summary>
        /// An empty return means the call succeeded. GetResponse throws for error HTTP statuses, so
        /// those become the returned message and the out value stays empty.
        /// </summary>
        static string PostApi(string pzUrl, string pzData, string pzAuthorization, string pzMethod, string pzContentType, out string result) {
            result = string.Empty;
            try {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(pzUrl);
                request.ContentType = pzContentType;
                request.Method = pzMethod;
                // Basic mode expects a base64 "user:password" value, and cookie mode expects the
                // "access_token=..." pair from Token.
                if (InvoiceUAT == 32)
                    request.Headers.Add("Authorization", "Basic " + pzAuthorization);
                else
                    request.Headers.Add("Cookie", pzAuthorization);
                request.Proxy = new WebProxy();
                InitiateSSLTrust();
                // With empty data no request stream is opened, so only the headers are sent.
                if (!string.IsNullOrEmpty(pzData)) {
                    using (StreamWriter swJSONPayload = new StreamWriter(request.GetRequestStream())) {
                        swJSONPayload.Write(pzData);
                        swJSONPayload.Flush();
                        swJSONPayload.Close();
                    }
                }
                using (StreamReader srResponse = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream())) {
                    result = srResponse.ReadToEnd();
                }
                return string.Empty;
            }
            catch (Exception ex) {
                return $"Có lỗi phát sinh ({ex.Message}).";
            }
        }
        /// <summary>
        /// Json.NET fills these fields by matching their names against the service's JSON.
        /// hashString is used only in the USB publish flow.
        /// </summary>
        public class VinvoiceResult {
            public string supplierTaxCode;
            public string invoiceNo;
            public string transactionID;
            public string reservationCode;
            public string hashString;
        }

        /// <summary>
        /// A non-null errorCode marks the service reply as an error, and description supplies the
        /// message shown for it.
        /// </summary>
        public class Vresult {
            public string errorCode;
            public string description;
            public VinvoiceResult result;
        }
        /// <summary>
        /// The body of the signature call, which sends back the server's hash together with the
        /// local signature of it.
        /// </summary>
        public class Vsigned {
            public string supplierTaxCode;
            public string templateCode;
            public string hashString;
            public string signature;
        }
        /// <summary>
        /// The reply of createExchangeInvoiceFile. Only errorCode, description and fileToBytes are
        /// read.
        /// </summary>
        public class PDFFileResponse {
            public string errorCode { get; set; }
            public string description { get; set; }
            public string fileName { get; set; }
            public string fileToBytes { get; set; }
        }
        /// <summary>
        /// ServicePointManager settings apply to the whole process, not only this thread, so each
        /// call here also affects other requests. Any exception thrown while setting them is
        /// ignored.
        /// </summary>
        static void InitiateSSLTrust() {
            try {
                // Mode 32 installs a callback that accepts a server certificate only when there
                // are no policy errors at all.
                if (InvoiceUAT == 32)
                    ServicePointManager.ServerCertificateValidationCallback = (req, cert, chain, error) => error == SslPolicyErrors.None;
                else { 
                    // The OR keeps any protocols that are already enabled and adds TLS 1.0 through
                    // 1.3.
                    ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls
                        | SecurityProtocolType.Tls11
                         | SecurityProtocolType.Tls12
                          | SecurityProtocolType.Tls13;
                }
            }
            catch (Exception ) {
            }
        }
        #endregion
    }
}
