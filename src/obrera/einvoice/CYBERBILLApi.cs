/*
 * Sends invoice requests described by a JSON command to the CYBERBILL web service and returns a
 * JSON result string. SendCYBERBILL copies the connection settings and credentials into
 * thread-static fields, clears the cached token and dispatches on Type to Publish, Cancel or
 * DownloadPDF. Each of these first reads Access_Token, which logs in through Login on first use.
 * Each then chains PostApi calls, feeding the keys from one reply into the next request. A bool
 * step flag stops the chain at the first failure, and that failure's message, tagged with the
 * endpoint name, becomes the returned result.
 */
using Newtonsoft.Json;

using Newtonsoft.Json.Linq;

using System;

using System.IO;

using System.Net;

using System.Text;

using System.Threading.Tasks;


using System.Text.Unicode;



namespace obrera.einvoice

{
    /// <summary>

    /// Hỗ trợ phát hành hóa đơn loại CYBERBILL

    /// </summary>

    public static class CYBERBILLApi

    {

        #region Declarations



        /// <summary>

        /// URL công thông tin hóa đơn điện tử

        /// </summary>

        [ThreadStatic] static string URL;



        /// <summary>

        /// Mã số thuế công ty/cơ quan

        /// </summary>

        [ThreadStatic] static string MST;



        /// <summary>

        /// UserName tài khoản webservice

        /// </summary>

        [ThreadStatic] static string UserName;



        /// <summary>

        /// Password tài khoản webservice

        /// </summary>

        [ThreadStatic] static string Password;



        /// <summary>

        /// Access_Token tài khoản webservice

        /// </summary>

        [ThreadStatic] static string access_Token;



        /// <summary>

        /// Access_Token tài khoản webservice

        /// </summary>

        static string Access_Token

        {

            // The token is fetched lazily and kept for the rest of the call (SendCYBERBILL clears
            // it); a failed login returns null, so the next read tries to log in again.
            get

            {

                if (string.IsNullOrEmpty(access_Token))

                {

                    access_Token = Login();

                }

                return access_Token;

            }

        }

        #endregion



        #region API



        /// <summary>

        /// Hàm gọi api WS theo xml gửi lên

        /// </summary>

        /// <param name="data"></param>

        /// <returns></returns>

        public async static Task<string> SendCYBERBILL(string data)

        {

            // The connection settings are thread-static and set on every call, which runs whole on
            // its caller's thread (nothing in it is awaited), so concurrent calls keep their own.
            string response = "";

            // The input must be a JSON object, and Type must be present and convertible to int.
            // Otherwise the cast below throws out of this method instead of producing an error
            // result.
            JObject request = JsonConvert.DeserializeObject<JObject>(data);

            // A missing key gives null here. A missing Url fails only later, when new Uri(URL) is
            // built, and that exception is outside PostApi's try, so it also propagates to the
            // caller.
            URL = ((string)request["Url"]);

            MST = ((string)request["TaxCode"]);

            UserName = ((string)request["EWebserviceUsername"]);

            Password = ((string)request["EWebservicePassword"]);

            // Each call logs in afresh, so another account or an expired token is never reused.
            access_Token = null;

            // Type chooses the operation: 9 downloads a PDF and -1 cancels. Every other value, for
            // example 0, 1 or 2, goes to Publish, which reads the same field again to pick its
            // send endpoint.
            switch ((int)request["Type"])

            {

                case 9:

                    //Tải PDF

                    response = DownloadPDF(request);

                    break;



                case -1:

                    //Hủy

                    response = Cancel(request);

                    break;



                default:

                    //Phát hành

                    response = Publish(request);

                    break;

            }

            return response;

        }



        /// <summary>
        /// Publishes one invoice in two or three POSTs. First the XML is sent. Then the server
        /// signs it through KyHoaDon, or the unsigned XML is downloaded, passed through
        /// EZInstance.SignXml and uploaded. The invoice number is read from the last reply, and the
        /// success data pairs it, as ishd, with the magiaodich from the first step, as
        /// transactionID.
        /// </summary>
        private static string Publish(JObject data)

        {

            // Every path below replaces this placeholder, because either one failure branch or the
            // final success branch always runs.
            var result = new object();

            string text = "";

            bool step = true;

            // Reading Access_Token here performs the login. A null or empty token stops the chain
            // before any invoice data is sent.
            if (string.IsNullOrEmpty(Access_Token))

            {

                step = false;

                result = new { success = false, mess = "Tài khoản không có quyền phát hành hóa đơn (GetToken)!" };

            }

            //Gửi hóa đơn gốc /api/services/hddtws/GuiHoaDon/GuiHoaDonGoc

            JObject jo1 = null;

            if (step)

            {

                // Type 0 posts to GuiHoaDonGoc and 1 to GuiHoaDonThayThe. Any other value that
                // reaches this method posts to GuiHoaDonDieuChinh, so Type 2 ends up there.
                string process = (int)data["Type"] == 0 ? "GuiHoaDonGoc" : (int)data["Type"] == 1 ? "GuiHoaDonThayThe" : "GuiHoaDonDieuChinh";

                // Combining with an absolute path keeps only the scheme, host and port of URL, so
                // a path already in URL is replaced, not extended. XMLData is posted unchanged as
                // the body.
                jo1 = PostApi(new Uri(new Uri(URL), $"/api/services/hddtws/GuiHoaDon/{process}").ToString(), ((string)data["XMLData"]), out text);

                // PostApi's message is checked first because it returns null whenever it sets one.
                // A reply that parsed but lacks magiaodich reports the server's motaketqua text
                // instead.
                if (!string.IsNullOrEmpty(text))

                {

                    step = false;

                    result = new { success = false, mess = $"{text} ({process})!" };

                }

                else if (jo1 == null)

                {

                    step = false;

                    result = new { success = false, mess = $"Lỗi không xác định ({process})!" };

                }

                else if (string.IsNullOrEmpty(((string)jo1["result"]["magiaodich"])))

                {

                    step = false;

                    result = new { success = false, mess = $"{(string)jo1["result"]["motaketqua"]} ({process})!" };

                }

            }

            JObject jo2 = null;

            if (step)

            {

                // Both signing paths start from this body, which holds the tax code and the
                // transaction key returned by the send step.
                string body2 = JsonConvert.SerializeObject(new

                {

                    mst = MST,

                    magiaodich = ((string)jo1["result"]["magiaodich"])

                });

                // USBToken 1 takes the download, EZInstance.SignXml and upload path. Any other
                // value posts straight to KyHoaDon. A missing USBToken makes the int cast throw
                // out of this method.
                if ((int)data["USBToken"] == 1)

                {

                    //Lấy XML chưa ký /api/services/hddtws/XuLyHoaDon/TaiXmlChuaKy

                    JObject jo2_1 = PostApi(new Uri(new Uri(URL), "/api/services/hddtws/XuLyHoaDon/TaiXmlChuaKy").ToString(), body2, out text);

                    if (!string.IsNullOrEmpty(text))

                    {

                        step = false;

                        result = new { success = false, mess = $"{text} (TaiXmlChuaKy)!" };

                    }

                    else if (jo2_1 == null)

                    {

                        step = false;

                        result = new { success = false, mess = "Lỗi không xác định (TaiXmlChuaKy)!" };

                    }

                    else if (string.IsNullOrEmpty((string)jo2_1["result"]["maphiengiaodich"]))

                    {

                        step = false;

                        result = new { success = false, mess = $"{(string)jo2_1["result"]["motaketqua"]} (TaiXmlChuaKy)!" };

                    }

                    // The upload runs only if the download returned a maphiengiaodich. It sends
                    // that value back with magiaodich and the output of EZInstance.SignXml on
                    // base64xml.
                    if (step)

                    {

                        //Gửi XML đã ký /api/services/hddtws/XuLyHoaDon/GuiXmlDaKy

                        body2 = JsonConvert.SerializeObject(new

                        {

                            mst = MST,

                            magiaodich = jo1["result"]["magiaodich"],

                            xmlDaKy = EZInstance.SignXml((string)jo2_1["result"]["base64xml"], EZInstance.UserCertificate),

                            maphiengiaodich = jo2_1["result"]["maphiengiaodich"]

                        });

                        jo2 = PostApi(new Uri(new Uri(URL), "/api/services/hddtws/XuLyHoaDon/GuiXmlDaKy").ToString(), body2, out text);

                    }

                }

                else

                {

                    //Server ký luôn /api/services/hddtws/GuiHoaDon/KyHoaDon

                    jo2 = PostApi(new Uri(new Uri(URL), "/api/services/hddtws/GuiHoaDon/KyHoaDon").ToString(), body2, out text);

                }

            }

            // Both signing paths end here, so text and jo2 come from whichever of GuiXmlDaKy or
            // KyHoaDon ran. The messages below name KyHoaDon in either case. step is tested first
            // so that an earlier failure message is not overwritten.
            if (step && !string.IsNullOrEmpty(text))

            {

                step = false;

                result = new { success = false, mess = $"{text} (KyHoaDon)!" };

            }

            else if (step && jo2 == null)

            {

                step = false;

                result = new { success = false, mess = "Lỗi không xác định (KyHoaDon)!" };

            }

            else if (step && string.IsNullOrEmpty(((string)jo2["result"]["sohoadon"])))

            {

                step = false;

                result = new { success = false, mess = $"{(string)jo2["result"]["motaketqua"]} (KyHoaDon)!" };

            }

            // This is reached only when every step succeeded, so jo1 and jo2 are both non-null
            // here.
            if (step)

            {

                result = new

                {

                    success = true,

                    mess = "OK",

                    data = new

                    {

                        ishd = jo2["result"]["sohoadon"],

                        transactionID = jo1["result"]["magiaodich"]

                    }

                };

            }

            // The anonymous object is serialized as it is, so callers see the keys success and
            // mess, plus data on success.
            return JsonConvert.SerializeObject(result);

        }



        /// <summary>
        /// Cancels an invoice by posting the cancel XML to GuiHoaDonHuyBo. It then runs the same
        /// signing step and checks as Publish, including the sohoadon check on the last reply, and
        /// returns the same success shape.
        /// </summary>
        private static string Cancel(JObject data)

        {

            var result = new object();

            string text = "";

            bool step = true;

            if (string.IsNullOrEmpty(Access_Token))

            {

                step = false;

                result = new { success = false, mess = "Tài khoản không có quyền phát hành hóa đơn (GetToken)!" };

            }

            //Gửi hóa đơn hủy /api/services/hddtws/GuiHoaDon/GuiHoaDonHuyBo

            JObject jo1 = null;

            if (step)

            {

                // Unlike Publish, the endpoint does not depend on Type: XMLData always goes to
                // GuiHoaDonHuyBo.
                jo1 = PostApi(new Uri(new Uri(URL), $"/api/services/hddtws/GuiHoaDon/GuiHoaDonHuyBo").ToString(), ((string)data["XMLData"]), out text);

                if (!string.IsNullOrEmpty(text))

                {

                    step = false;

                    result = new { success = false, mess = $"{text} (GuiHoaDonHuyBo)!" };

                }

                else if (jo1 == null)

                {

                    step = false;

                    result = new { success = false, mess = "Lỗi không xác định (GuiHoaDonHuyBo)!" };

                }

                else if (string.IsNullOrEmpty(((string)jo1["result"]["magiaodich"])))

                {

                    step = false;

                    result = new { success = false, mess = $"{(string)jo1["result"]["motaketqua"]} (GuiHoaDonHuyBo)!" };

                }

            }

            JObject jo2 = null;

            if (step)

            {

                string body2 = JsonConvert.SerializeObject(new

                {

                    mst = MST,

                    magiaodich = ((string)jo1["result"]["magiaodich"])

                });

                // USBToken chooses between the same two signing paths as in Publish, with the same
                // throw if the field is missing.
                if ((int)data["USBToken"] == 1)

                {

                    //Lấy XML chưa ký /api/services/hddtws/XuLyHoaDon/TaiXmlChuaKy

                    JObject jo2_1 = PostApi(new Uri(new Uri(URL), "/api/services/hddtws/XuLyHoaDon/TaiXmlChuaKy").ToString(), body2, out text);

                    if (!string.IsNullOrEmpty(text))

                    {

                        step = false;

                        result = new { success = false, mess = $"{text} (TaiXmlChuaKy)!" };

                    }

                    else if (jo2_1 == null)

                    {

                        step = false;

                        result = new { success = false, mess = "Lỗi không xác định (TaiXmlChuaKy)!" };

                    }

                    else if (string.IsNullOrEmpty((string)jo2_1["result"]["maphiengiaodich"]))

                    {

                        step = false;

                        result = new { success = false, mess = $"{(string)jo2_1["result"]["motaketqua"]} (TaiXmlChuaKy)!" };

                    }

                    if (step)

                    {

                        //Gửi XML đã ký /api/services/hddtws/XuLyHoaDon/GuiXmlDaKy

                        body2 = JsonConvert.SerializeObject(new

                        {

                            mst = MST,

                            magiaodich = jo1["result"]["magiaodich"],

                            xmlDaKy = EZInstance.SignXml((string)jo2_1["result"]["base64xml"], EZInstance.UserCertificate),

                            maphiengiaodich = jo2_1["result"]["maphiengiaodich"]

                        });

                        jo2 = PostApi(new Uri(new Uri(URL), "/api/services/hddtws/XuLyHoaDon/GuiXmlDaKy").ToString(), body2, out text);

                    }

                }

                else

                {

                    //Server ký luôn /api/services/hddtws/GuiHoaDon/KyHoaDon

                    jo2 = PostApi(new Uri(new Uri(URL), "/api/services/hddtws/GuiHoaDon/KyHoaDon").ToString(), body2, out text);

                }

            }

            // As in Publish, a failure on either signing path is tagged KyHoaDon. A failure from
            // an earlier step is kept because step is tested first.
            if (step && !string.IsNullOrEmpty(text))

            {

                step = false;

                result = new { success = false, mess = $"{text} (KyHoaDon)!" };

            }

            else if (step && jo2 == null)

            {

                step = false;

                result = new { success = false, mess = "Lỗi không xác định (KyHoaDon)!" };

            }

            else if (step && string.IsNullOrEmpty(((string)jo2["result"]["sohoadon"])))

            {

                step = false;

                result = new { success = false, mess = $"{(string)jo2["result"]["motaketqua"]} (KyHoaDon)!" };

            }

            if (step)

            {

                result = new

                {

                    success = true,

                    mess = "OK",

                    data = new

                    {

                        ishd = jo2["result"]["sohoadon"],

                        transactionID = jo1["result"]["magiaodich"]

                    }

                };

            }

            return JsonConvert.SerializeObject(result);

        }



        /// <summary>
        /// Fetches the PDF of an issued invoice with a single POST. The caller's IKey is sent as
        /// magiaodich, the same key that Publish returns as transactionID.
        /// </summary>
        private static string DownloadPDF(JObject data)

        {

            var result = new object();

            string text = "";

            bool step = true;

            if (string.IsNullOrEmpty(Access_Token))

            {

                step = false;

                result = new { success = false, mess = "Tài khoản không có quyền phát hành hóa đơn (GetToken)!" };

            }

            JObject jo = null;

            if (step)

            {

                //Tải PDF /api/services/hddtws/GuiHoaDon/TaiHoaDonPDF

                var body1 = new

                {

                    mst = MST,

                    magiaodich = ((string)data["IKey"]),

                };

                jo = PostApi(new Uri(new Uri(URL), $"/api/services/hddtws/GuiHoaDon/TaiHoaDonPDF").ToString(), JsonConvert.SerializeObject(body1), out text);

                if (!string.IsNullOrEmpty(text))

                {

                    step = false;

                    result = new { success = false, mess = $"{text} (TaiHoaDonPDF)!" };

                }

                else if (jo == null)

                {

                    step = false;

                    result = new { success = false, mess = $"Lỗi không xác định (TaiHoaDonPDF)!" };

                }

                else if (string.IsNullOrEmpty(((string)jo["result"]["maketqua"])) || ((string)jo["result"]["maketqua"]) != "01")

                {

                    // Any maketqua other than the exact string "01", including a missing one,
                    // lands here and reports motaketqua.
                    step = false;

                    result = new { success = false, mess = $"{(string)jo["result"]["motaketqua"]} (TaiHoaDonPDF)!" };

                }

            }

            if (step)

            {

                // Unlike Publish and Cancel, the success result has no mess key. data is the
                // base64pdf token from the reply, or null if that key is absent.
                result = new { success = true, data = jo["result"]["base64pdf"] };

            }

            return JsonConvert.SerializeObject(result);

        }



        /// <summary>

        /// Hàm lấy thông tin

        /// </summary>

        /// <returns></returns>

        private static string Login()

        {

            // Posts the tax code, username and password to GetToken. It returns the access_token,
            // or null, which lets the Access_Token getter try again on its next read.
            var data = new { mst = MST, username = UserName, password = Password };

            string text = "";

            //Login /api/services/hddtws/Authentication/GetToken

            var jo = PostApi(new Uri(new Uri(URL), "/api/services/hddtws/Authentication/GetToken").ToString(), JsonConvert.SerializeObject(data), out text);

            // The failure text from PostApi is dropped here, so callers of Access_Token only
            // report their generic GetToken message.
            if (string.IsNullOrEmpty(text) && jo != null && !string.IsNullOrEmpty(((string)jo["result"]["access_token"])))

            {

                return (string)jo["result"]["access_token"];

            }

            return null;

        }



        /// <summary>

        /// Hàm chuyền header và dữ liệu vào hệ thống

        /// </summary>

        /// <param name="url"></param>

        /// <param name="data"></param>

        /// <returns></returns>

        /// <exception cref="Exception"></exception>

        private static JObject PostApi(string url, string data, out string msg)

        {

            // Returns the parsed reply only when it has success true and a non-empty result.
            // Otherwise it returns null with msg set, and every caller checks msg before the null
            // result.
            msg = "";

            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);

            // The token endpoint is posted without this header. Skipping it also keeps the
            // Access_Token read below from calling Login, which would call this method again, over
            // and over.
            if (!url.Contains("GetToken"))

            {

                // Reading Access_Token may itself log in, through a nested PostApi call, before
                // this request is sent.
                httpWebRequest.Headers.Add("Authorization", $"Bearer {Access_Token}");

            }

            httpWebRequest.Method = "POST";

            httpWebRequest.ContentType = "application/json";

            httpWebRequest.KeepAlive = true;

            httpWebRequest.UseDefaultCredentials = true;

            httpWebRequest.PreAuthenticate = true;

            httpWebRequest.Credentials = CredentialCache.DefaultCredentials;

            // The body is sent as UTF-8 and the buffer is sized to it. Null data, or empty data
            // giving a zero buffer size, makes these steps throw.
            byte[] bytes = Encoding.UTF8.GetBytes(data);

            // Sending happens before the try, so connection or write errors propagate to the
            // caller instead of becoming msg.
            using (Stream stream = httpWebRequest.GetRequestStream())

            {

                using (BufferedStream bufferedStream = new BufferedStream(stream, bytes.Length))

                {

                    bufferedStream.Write(bytes, 0, bytes.Length);

                }

            }

            try

            {

                // GetResponse throws for error status codes. A null stream becomes empty text,
                // which JObject.Parse rejects. Both end in the catch with the exception text as
                // msg.
                using (Stream responseStream = httpWebRequest.GetResponse().GetResponseStream() ?? Stream.Null)

                {

                    using (StreamReader streamReader = new StreamReader(responseStream))

                    {

                        var jo = JObject.Parse(streamReader.ReadToEnd());

                        // A missing success or result key also throws here and is caught. A reply
                        // with success false falls through to the generic permission message
                        // below.
                        if (jo != null && (bool)jo["success"] && !string.IsNullOrEmpty(jo["result"].ToString()))

                        {

                            return jo;

                        }

                    }

                }

                msg = "Tài khoản không có quyền phát hành hóa đơn!";

                return null;

            }

            catch (Exception ex)

            {

                // The callers append the endpoint name to this text, for example "timeout
                // (KyHoaDon)!".
                msg = ex.Message;

                return null;

            }

        }

        #endregion

    }

}
