/*
 * Sends e-invoice requests to a remote REST service and wraps each reply as a JSON string with
 * Success and Message fields. SendEASYINVOICE parses the caller's JSON and stores the endpoint and
 * credentials in thread-static fields. It then routes on Type to DownloadPDF, Cancel or Publish.
 * Those build request bodies from EInvoiceInput or EInvoiceSignInput, post them through PostApi or
 * the byte-returning DownloadPDF overload, and read EInvoiceOutput replies, where only Status 2
 * counts as success. Publish with USBToken 1 takes two calls: a digest request, then a request
 * carrying each digest signed with the user certificate.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

using RestSharp;

namespace obrera.einvoice
{
    /// <summary>
    /// Static, so the only per-call state is the thread-static endpoint and credentials; every
    /// request method reads them, so SendEASYINVOICE must set them before any other method here
    /// runs.
    /// </summary>
    public static class EASYINVOICEApi
    {
        [ThreadStatic] private static string URL;
        [ThreadStatic] private static string UserName;
        [ThreadStatic] private static string Password;
        private static string Access_Token
        {
            get
            {
                return EZInstance.MakeAuthenticationString("POST", UserName, Password);
            }
        }
       
        #region Public Methods
        /// <summary>
        /// Returns the serialized result object from the chosen operation: Type 9 downloads, -1
        /// cancels, and any other value publishes. Url, EWebserviceUsername, EWebservicePassword
        /// and Type must all be present in data; a missing key gives a null token, and reading it
        /// throws.
        /// </summary>
        public static async Task<string> SendEASYINVOICE(string data)
        {
            string rs = "";
            JObject input = JsonConvert.DeserializeObject<JObject>(data);
            // These values are kept in thread-static fields that every later request reads; the
            // call runs whole on this thread, so concurrent calls keep their own endpoint and
            // credentials.
            URL = new Uri(input["Url"].ToString()).ToString();
            UserName = input["EWebserviceUsername"].ToString();
            Password = input["EWebservicePassword"].ToString();
            if ((int)input["Type"] == 9) //Download
            {
                rs = DownloadPDF(input);
            }
            else if ((int)input["Type"] == -1) //Huy
            {
                rs = Cancel(input);
            }
            else
            {
                rs = Publish(input);
            }
            return rs;
        }
        #endregion

        #region PrivateMethods
        /// <summary>
        /// Builds one of three results: a failure naming the endpoint that failed, a failure
        /// carrying the service's Message and Status, or a success with the service's Data.
        /// isSuccess gates each later step, so the first failure is the one reported. The USB path
        /// sends OriginalKey as the key, while the other path sends IKey.
        /// </summary>
        private static string Publish(JObject data)
        {
            dynamic result = new { };
            string status = "";
            string json = "";
            bool isSuccess = true;
            if ((int)data["USBToken"] == 1) //USBToken
            {
                //step 1 gui tinh xml tao digest
                EInvoiceInput req1 = new EInvoiceInput(
                    data["XMLData"].ToString(),
                    data["Pattern"].ToString(),
                    data["Serial"].ToString(),
                    data["OriginalKey"].ToString(), 1);
                // Maps Type to the endpoint suffix: 0 gives Importation, 1 gives Replacement, and
                // any other value, such as 2, gives Adjustment, so step 1 then posts to
                // /api/publish/externalGetDigestForAdjustment.
                string type = (int)data["Type"] == 0 ? "Importation" : (int)data["Type"] == 1 ? "Replacement" : "Adjustment";
                string outjson = string.Empty;
                // When the digest request fails, isSuccess turns false and result carries the error, so
                // the later steps are skipped and only that message is returned.
                status = PostApi("/api/publish/externalGetDigestFor" + type, JsonConvert.SerializeObject(req1), out outjson);
                if (!string.IsNullOrEmpty(status))
                {
                    isSuccess = false;
                    result = new
                    {
                        Success = false,
                        Message = status + " (externalGetDigestFor" + type + ")!"
                    };
                }
                EInvoiceOutput DigestOutput = null;
                if (isSuccess)
                {
                    // A body that deserializes to null becomes a default EInvoiceOutput, whose
                    // Status 0 fails the check below and produces the fallback message with Code =
                    // 0.
                    DigestOutput = JsonConvert.DeserializeObject<EInvoiceOutput>(outjson) ?? new EInvoiceOutput();
                    if(DigestOutput.Status != 2)
                    {
                        isSuccess = false;
                        result = new
                        {
                            Success = false,
                            Message = string.IsNullOrEmpty(DigestOutput.Message) ? "Đã có lỗi khi phát hành hóa đơn (Code = " + DigestOutput.Status + ")!" : DigestOutput.Message + " (Code = " + DigestOutput.Status + ")!"
                        };
                    }
                }
                // Step 2 returns the digests from step 1 with each value replaced by its
                // signature. The DigestData keys are kept, so each signature stays paired with its
                // digest.
                if (isSuccess)
                {
                    //step 2 gui progress step 1 de tra ve ket qua
                    EInvoiceSignInput req2 = new EInvoiceSignInput(
                        data["Pattern"].ToString(),
                        data["Serial"].ToString(),
                        DigestOutput.Data.DigestData,
                        data["OriginalKey"].ToString()
                    );
                    status = PostApi("/api/publish/externalWrapAndLaunch" + type, JsonConvert.SerializeObject(req2), out json);
                }
            }
            else //MaTienTrinh
            {
                // Single-call path: the four-argument constructor passes token 0, so CertString
                // stays null and no certificate is sent.
                EInvoiceInput req1 = new EInvoiceInput(
                    data["XMLData"].ToString(),
                    data["Pattern"].ToString(),
                    data["Serial"].ToString(),
                    data["IKey"].ToString());
                status = PostApi("api/publish/importAndPublishInvoice", JsonConvert.SerializeObject(req1), out json);
            }

            // This check uses isSuccess, so a failure already recorded in step 1 is not overwritten by
            // this more generic endpoint message.
            if (isSuccess && !string.IsNullOrEmpty(status))
            {
                isSuccess = false;
                result = new
                {
                    Success = false,
                    Message = status + " (externalWrapAndLaunch or importAndPublishInvoice)!"
                };
            }
            if (isSuccess)
            {
                // Only Status 2 counts as success. Data then holds the service's EInvoiceResult,
                // which is passed through to the caller unchanged.
                EInvoiceOutput op = JsonConvert.DeserializeObject<EInvoiceOutput>(json) ?? new EInvoiceOutput();
                if (op.Status != 2)
                    result = new
                    {
                        Success = false,
                        Message = string.IsNullOrEmpty(op.Message) ? "Đã có lỗi khi phát hành hóa đơn (Code = " + op.Status + ")!" : op.Message + " (Code = " + op.Status + ")!"
                    };
                else result = new
                {
                    Success = true,
                    Message = "OK",
                    Data = op.Data
                };

            }
            return JsonConvert.SerializeObject(result);
        }
        /// <summary>
        /// Cancels the invoice identified by Pattern, Serial and IKey. No XML is sent, so the
        /// request carries no certificate. A non-200 reply fails with the endpoint name; otherwise
        /// the outcome is taken from Status in the body.
        /// </summary>
        private static string Cancel(JObject data)
        {
            dynamic result = new { };
            string status = "";
            bool isSuccess = true;
            EInvoiceInput req1 = new EInvoiceInput(null, data["Pattern"].ToString(), data["Serial"].ToString(), data["IKey"].ToString());
            string outjson = string.Empty;
            status = PostApi("api/business/cancelInvoice", JsonConvert.SerializeObject(req1), out outjson);
            if (!string.IsNullOrEmpty(status))
            {
                isSuccess = false;
                result = new
                {
                    Success = false,
                    Message = status + " (cancelInvoice)!"
                };
            }
            if (isSuccess)
            {
                // When status is empty, the response was HTTP 200. An empty body is reported as an
                // unknown error, not as success.
                if (!string.IsNullOrEmpty(outjson))
                {
                    EInvoiceOutput op = JsonConvert.DeserializeObject<EInvoiceOutput>(outjson);
                    // Any Status but 2 is a failure, including 0 from a body that lacks Status.
                    // The message is the service's own, or the fixed fallback, followed by the
                    // code.
                    if (op.Status != 2)
                        result = new
                        {
                            Success = false,
                            Message = string.IsNullOrEmpty(op.Message) ? "Đã có lỗi khi xóa bỏ hóa đơn (Code = " + op.Status + ")!" : op.Message + " (Code = " + op.Status + ")!"
                        };
                    else result = new
                    {
                        Success = true,
                        Message = "OK"                    
                    };
                }
                else
                {
                    // status is empty on this branch, so the message is only the fixed text.
                    result = new
                    {
                        Success = false,
                        Message = status + "Lỗi không xác định!"
                    };
                }
            }        
            return JsonConvert.SerializeObject(result);
        }
        /// <summary>
        /// Requests the invoice file for IKey and Pattern, always with PatternKey 0. On success,
        /// Message carries the response bytes as base64 instead of a readable message.
        /// </summary>
        private static string DownloadPDF(JObject data)
        {
            dynamic result = new { };
            string status = "";
            bool isSuccess = true;
            var req = new
            {
                IKey = data["IKey"].ToString(),
                Pattern = data["Pattern"].ToString(),
                PatternKey = 0
            };
            string outstring = string.Empty;
            status = DownloadPDF("api/publish/getInvoicePdf", JsonConvert.SerializeObject(req), out outstring);
            if (!string.IsNullOrEmpty(status))
            {
                isSuccess = false;
                result = new
                {
                    Success = false,
                    Message = status + " (getInvoicePdf)!"
                };
            }
            // A 200 reply with no bytes arrives here as an empty string and is reported as a
            // failure, not as an empty file.
            if(isSuccess && !string.IsNullOrEmpty(outstring))
                result = new
                {
                    Success = true,
                    Message = outstring
                };
            else if (isSuccess)
                result = new
                {
                    Success = false,
                    Message = "Đã có lỗi khi tải hóa đơn!"
                };

            return JsonConvert.SerializeObject(result);
        }
        #region Common funcdtion       
        /// <summary>
        /// Posts data as a JSON body to action under URL, with an Authentication header built from
        /// this thread's UserName and Password; a null data sends no body. Returns an empty string
        /// on HTTP 200 and an error message otherwise, so any other status, even 201 or 204, is a
        /// failure. result always receives the raw response text, even on failure.
        /// </summary>
        private static string PostApi(string action, string data, out string result)
        {
            var client = new RestClient(URL);
            var request = new RestRequest(action);
            request.Method = Method.POST;
            request.AddHeader("Content-Type", "application/json");
            if (data != null)
            {
                request.AddParameter("application/json", data, ParameterType.RequestBody);
            }
            request.AddHeader("Authentication", EZInstance.MakeAuthenticationString("POST", UserName, Password));
            IRestResponse response = client.Execute(request);
            result = response.Content;
            if (response.StatusCode != HttpStatusCode.OK)
            {
                // The error body may be empty or not JSON (an error page). Either way the default
                // output is kept and the message falls back to "Code = 0".
                EInvoiceOutput op = new EInvoiceOutput();
                try { op = JsonConvert.DeserializeObject <EInvoiceOutput>(response.Content ?? string.Empty) ?? op; }
                catch (JsonException) { }
                if(!string.IsNullOrEmpty(op.Message))
                    return op.Message + " (Code = " + op.Status + ")!";
                return "Đã có lỗi trong quá trình thực hiện (Code = " + op.Status + ")!";
            }
            else
                return string.Empty;
        }
        /// <summary>
        /// Same request and error handling as PostApi, but result is the raw response bytes as
        /// base64, or an empty string when there are none. On a failed reply those bytes are the
        /// error body, which the caller ignores.
        /// </summary>
        private static string DownloadPDF(string action, string data, out string result)
        {
            var client = new RestClient(URL);
            var request = new RestRequest(action);
            request.Method = Method.POST;
            request.AddHeader("Content-Type", "application/json");
            if (data != null)
            {
                request.AddParameter("application/json", data, ParameterType.RequestBody);
            }
            request.AddHeader("Authentication", EZInstance.MakeAuthenticationString("POST", UserName, Password));
            IRestResponse response = client.Execute(request);
            result = response.RawBytes == null ? string.Empty : Convert.ToBase64String(response.RawBytes); 
            if (response.StatusCode != HttpStatusCode.OK)
            {
                EInvoiceOutput op = new EInvoiceOutput();
                // The error text is still read from Content as JSON. A JSON error body yields its
                // Message and Status; any other body falls back to Code = 0.
                try { op = JsonConvert.DeserializeObject<EInvoiceOutput>(response.Content ?? string.Empty) ?? op; }
                catch (JsonException) { }
                if (!string.IsNullOrEmpty(op.Message))
                    return op.Message + " (Code = " + op.Status + ")!";
                return "Đã có lỗi trong quá trình thực hiện (Code = " + op.Status + ")!";
            }
            else
                return string.Empty;
        }
        #endregion
        #endregion
    }
    /// <summary>
    /// Request body for the digest, publish and cancel calls. Newtonsoft serializes every public
    /// field, null ones included, into the JSON.
    /// </summary>
    public class EInvoiceInput
    {
        public string XmlData;
        public string Pattern;
        public string Serial;
        public string CertString;
        public string Ikey;
        public EInvoiceInput()
        {
        }
        public EInvoiceInput(string xml, string pattern, string serial, string ikey)
            : this(xml, pattern, serial, ikey, 0)
        { }
        /// <summary>
        /// CertString is set to the base64 of EZInstance.UserCertificate only when itoken is 1 and
        /// xml is non-empty; otherwise it stays null. Only Publish's USB path passes 1.
        /// </summary>
        public EInvoiceInput(string xml, string pattern, string serial, string ikey, int itoken)
        {
            this.XmlData = xml;
            this.Pattern = pattern;
            this.Serial = serial;
            this.Ikey = ikey;
            if (itoken == 1 && !string.IsNullOrEmpty(xml))
            {
                this.CertString = Convert.ToBase64String(EZInstance.UserCertificate.RawData);
            }
        }
    }
    /// <summary>
    /// Request body for step 2 of USB publishing, where Signature maps each digest key to its
    /// signed value.
    /// </summary>
    public class EInvoiceSignInput
    {
        public string Pattern;
        public string Serial;
        public IDictionary<string, string> Signature;
        public string Ikey;
        public EInvoiceSignInput()
        {
        }
        public EInvoiceSignInput(string pattern, string serial, IDictionary<string, string> digest)
        {
            this.Pattern = pattern;
            this.Serial = serial;
            this.Signature = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> kv in digest)
            {
                this.Signature.Add(new KeyValuePair<string, string>(kv.Key, EZInstance.SignHashPkcs1(kv.Value, EZInstance.UserCertificate)));
            }
        }

        /// <summary>
        /// Copies each digest entry into Signature, replacing the value with
        /// EZInstance.SignHashPkcs1 of that value and the user certificate. Keys are unique in the
        /// source dictionary, so Add meets no duplicates, and a null digest throws when enumerated.
        /// The three-argument overload does the same but leaves Ikey null.
        /// </summary>
        public EInvoiceSignInput(string pattern, string serial, IDictionary<string, string> digest, string ikey)
        {
            this.Pattern = pattern;
            this.Serial = serial;
            this.Ikey = ikey;
            this.Signature = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> kv in digest)
            {
                this.Signature.Add(new KeyValuePair<string, string>(kv.Key, EZInstance.SignHashPkcs1(kv.Value, EZInstance.UserCertificate)));
            }
        }
    }
    /// <summary>
    /// Reply shape for every call. Fields missing from the body keep their defaults, so Status 0
    /// and a null Message lead to the fallback messages above.
    /// </summary>
    public class EInvoiceOutput
    {
        public int Status;
        public string Message;
        public EInvoiceResult Data;

        public EInvoiceOutput() { }
    }
    /// <summary>
    /// Data part of a reply. DigestData feeds step 2 of USB publishing, and the whole object is
    /// returned to the caller as Data after a successful publish.
    /// </summary>
    public class EInvoiceResult
    {
        public string Pattern;
        public string Serial;
        public Dictionary<string, string> KeyInvoiceNo;
        public Dictionary<string, string> DigestData;

        public EInvoiceResult() { }
    }
    public class EInvoiceNumber
    {
        public string ikey;
        public string value;

        public EInvoiceNumber() { }
    }
    
    
}
