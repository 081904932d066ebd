/*
 * Sends e-invoice requests, given as a JSON command, to a SOAP web service and returns a JSON
 * string that holds success plus either data or message. SendNORVOVAN parses the command, builds
 * one HTTPS binding and an endpoint from the request's Url, and dispatches on Type and USBToken to
 * one private helper per operation; the helper makes the calls and the dispatcher closes the
 * client afterwards. Without a token, publish, adjust, replace and cancel each make a single
 * whole-XML call. With a token, publish, adjust and replace first fetch per-invoice hashes, may
 * sign them locally through EZInstance, send the signed list back, and roll back the fetched ids
 * when signing fails or the final result is neither OK nor ERR:. Each result-producing helper uses
 * the lazily filled EInvoiceErrorDictionary to map exact error codes to messages, and turns its
 * own exceptions into an ERR:5 result.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using System.Xml;
using ValdaZa;
using NORVOVANPortal;
using NORVOVANPublish;

namespace obrera.einvoice
{
    public static partial class NORVOVANApi
    {
        /// <summary>
        /// Backing store for EInvoiceErrorDictionary. It stays empty until the property is first
        /// read, and the getter uses that emptiness as its signal to fill it.
        /// </summary>
        private static Dictionary<string, string> eInvoiceErrorDictionary = new Dictionary<string, string>();

        /// <example> 
        /// Type:
        ///     0: Phát hành hóa đơn
        ///     1: Điều chỉnh hóa đơn
        ///     2: Thay thế hóa đơn
        ///     3: Thay thế hóa đơn có điều chỉnh
        ///     4: Hóa đơn giấy
        ///    -1: Hủy hóa đơn
        ///     9: Tải hóa đơn
        /// USBToken:
        ///     0: Không có token
        ///     1: Có token
        /// {
        ///     "USBToken": 0,
        ///     "Type": 0,
        ///     "XMLData" : "(Invoices XML)",
        ///     "ECadminUsername":  "ADMIN_USERNAME",
        ///     "ECadminPassword":  "ADMIN_PASSWORD",
        ///     "EWebserviceUsername": "SERVICE_USERNAME",
        ///     "EWebservicePassword": "SERVICE_PASSWORD",
        ///     "SignAtClient": true    
        /// }   
        /// </example>
        public static async Task<string> SendNORVOVAN(string data)
        {
            // Returned unchanged when no branch makes a call: Type 4 in either mode, or a Type
            // with no branch in the no-token mode such as 5. In those cases the caller gets no
            // JSON.
            string dataout = "";
            // The command must be a JSON object. Nothing in this method is inside a try block, so
            // a parse failure, a missing Type or USBToken that cannot be cast to int, or a missing
            // Url surfaces to the caller as an exception instead of as an ERR:5 JSON result.
            JObject request = JsonConvert.DeserializeObject<JObject>(data);
            // A single binding serves whichever client the branch creates. BasicHttpsBinding uses
            // transport security, so the Url must use the https scheme or WCF rejects the
            // endpoint.
            BasicHttpsBinding basicHttpBinding = new BasicHttpsBinding();
            basicHttpBinding.MaxBufferSize = int.MaxValue;
            basicHttpBinding.MaxBufferPoolSize = int.MaxValue;
            // int.MaxValue lifts the size limit for large invoice batches and PDF downloads.
            basicHttpBinding.MaxReceivedMessageSize = int.MaxValue;

            // Downloads are tested before USBToken, so Type 9 always goes to the portal service
            // whatever USBToken holds, and it only reads Url, Token and the web service
            // credentials.
            if ((int)request["Type"] == 9)
            {
                // The service file name is resolved against Url as a relative URI. A base ending
                // in "/ws/" gives ".../ws/Portalservice.asmx", while a base ending in "/ws"
                // replaces that last segment and gives ".../Portalservice.asmx", so the trailing
                // slash matters.
                EndpointAddress edpt = new EndpointAddress(new Uri(new Uri(request["Url"].ToString()), "Portalservice.asmx"));
                PortalServiceSoapClient client = new PortalServiceSoapClient(basicHttpBinding, edpt);
                dataout = await DownloadPDFWithToken(client, request);
                await client.CloseAsync();
                return dataout;
            }
            // USBToken 0 picks the no-token calls, which send the whole XMLData in one request.
            // Any other value takes the else branch, which uses PublishService for every
            // operation.
            if ((int)request["USBToken"] == 0)
            {
                // Publish goes to PublishService.asmx. Adjust, replace and cancel go to
                // BusinessService.asmx, and each branch builds and closes its own client.
                if ((int)request["Type"] == 0)
                {
                    //  - Tạo lô hóa đơn và xuất Invoice ở Windows Service
                    EndpointAddress edpt = new EndpointAddress(new Uri(new Uri(request["Url"].ToString()), "PublishService.asmx"));
                    PublishServiceSoapClient client = new PublishServiceSoapClient(basicHttpBinding, edpt);
                    dataout = await Publish(client, request);
                    await client.CloseAsync();
                }
                else if ((int)request["Type"] == 1)
                {   // Điều chỉnh hóa đơn
                    EndpointAddress edpt = new EndpointAddress(new Uri(new Uri(request["Url"].ToString()), "BusinessService.asmx"));
                    BusinessServiceSoapClient client = new BusinessServiceSoapClient(basicHttpBinding, edpt);
                    dataout = await Adjust(client, request);
                    await client.CloseAsync();
                }
                else if ((int)request["Type"] == 2 || (int)request["Type"] == 3)
                {    // Thay thế hóa đơn, Thay thế hóa đơn có điều chỉnh
                    EndpointAddress edpt = new EndpointAddress(new Uri(new Uri(request["Url"].ToString()), "BusinessService.asmx"));
                    BusinessServiceSoapClient client = new BusinessServiceSoapClient(basicHttpBinding, edpt);
                    dataout = await Replace(client, request);
                    await client.CloseAsync();
                }
                else if ((int)request["Type"] == 4)
                {    // Bỏ qua hóa đơn giấy
                }
                else if ((int)request["Type"] == -1)
                {   // Hủy hóa đơn    
                    EndpointAddress edpt = new EndpointAddress(new Uri(new Uri(request["Url"].ToString()), "BusinessService.asmx"));
                    BusinessServiceSoapClient client = new BusinessServiceSoapClient(basicHttpBinding, edpt);
                    dataout = await Cancel(client, request);
                    await client.CloseAsync();
                }
            }
            else
            {
                // In token mode one PublishService client is created before the Type checks and is
                // closed once below, whichever helper ran. For Type 4 it is opened and closed
                // without any call.
                EndpointAddress edpt = new EndpointAddress(new Uri(new Uri(request["Url"].ToString()), "PublishService.asmx"));
                PublishServiceSoapClient client = new PublishServiceSoapClient(basicHttpBinding, edpt);

                if ((int)request["Type"] == 0)
                {   // - Lấy giá trị hash -> Ký -> Import va publish
                    dataout = await PublishWithToken(client, request);
                }
                else if ((int)request["Type"] == 4)
                {    // Bỏ qua hóa đơn giấy
                }
                else
                {   // Điều chỉnh|Thay thế|Thay thế có điều chỉnh    
                    // Every Type other than 0, 4 and -1 reaches ReplaceAndAdjustWithToken here,
                    // since 9 was handled earlier. Types 1, 2 and 3 land here, and so would any
                    // other value, such as 5, which the service then receives as its Type.
                    if ((int)request["Type"] != -1)
                    {
                        dataout = await ReplaceAndAdjustWithToken(client, request);
                    }
                    else if ((int)request["Type"] == -1)
                    {   //hủy
                        dataout = await CancelWithToken(client, request);
                    }
                }
                // CloseAsync is awaited after the helper has finished. The helpers catch their own
                // exceptions, so this close is reached even when the service call fails.
                await client.CloseAsync();
            }

            // On every path this is a JSON string produced by a helper, or the initial dataout
            // when no helper ran.
            return dataout;
        }

        /// <summary>
        /// Publishes a batch without a token in one ImportAndPublishInv call, using admin
        /// credentials, XMLData, web service credentials, Pattern and Serial. A missing field makes
        /// ToString throw inside the try, and that becomes the ERR:5 result.
        /// </summary>
        private static async Task<string> Publish(PublishServiceSoapClient client, JObject data)
        {
            dynamic result = new { };
            try
            {
                ImportAndPublishInvResponse s2 = await client.ImportAndPublishInvAsync(
                        data["ECadminUsername"].ToString(),
                        data["ECadminPassword"].ToString(),
                        data["XMLData"].ToString(),
                        data["EWebserviceUsername"].ToString(),
                        data["EWebservicePassword"].ToString(),
                        data["Pattern"].ToString(),
                        data["Serial"].ToString(),
                        0
                    );


                // The mapping needs the whole result to equal a dictionary key. For example,
                // "ERR:3" becomes its mapped message, but "ERR:3 extra" does not match a key and
                // contains no "OK:", so it ends in the unknown-error message that quotes the raw
                // text. Anything containing "OK:" is returned raw as data.
                if (s2.Body.ImportAndPublishInvResult.Contains("ERR:") && EInvoiceErrorDictionary.ContainsKey(s2.Body.ImportAndPublishInvResult))
                    result = new { success = false, message = EInvoiceErrorDictionary[s2.Body.ImportAndPublishInvResult] };
                else if (s2.Body.ImportAndPublishInvResult.Contains("OK:"))
                    result = new { success = true, data = s2.Body.ImportAndPublishInvResult };
                else result = new { success = false, message = "Lỗi không xác định (" + s2.Body.ImportAndPublishInvResult + ")!" };

                return JsonConvert.SerializeObject(result);
            }
            catch (Exception e)
            {
                // In this failure shape the text is under data, not message. The caller sees
                // success false with "ERR:5 " followed by the exception message.
                result = new { success = false, data = "ERR:5 " + e.Message };
                return JsonConvert.SerializeObject(result);
            }
        }

        /// <summary>
        /// Adjusts an existing invoice through BusinessService. Besides the publish fields it
        /// requires FKey and FileAttached, and a missing one fails inside the try as ERR:5. The
        /// result is mapped the same way as in Publish.
        /// </summary>
        private static async Task<string> Adjust(BusinessServiceSoapClient client, JObject data)
        {
            dynamic result = new { };
            try
            {
                AdjustInvoiceActionResponse s2 = await client.AdjustInvoiceActionAsync(
                        data["ECadminUsername"].ToString(),
                        data["ECadminPassword"].ToString(),
                        data["XMLData"].ToString(),
                        data["EWebserviceUsername"].ToString(),
                        data["EWebservicePassword"].ToString(),
                        data["FKey"].ToString(),
                        data["FileAttached"].ToString(),
                        0,
                        data["Pattern"].ToString(),
                        data["Serial"].ToString()
                    );

                if (s2.Body.AdjustInvoiceActionResult.Contains("ERR:") && EInvoiceErrorDictionary.ContainsKey(s2.Body.AdjustInvoiceActionResult))
                    result = new { success = false, message = EInvoiceErrorDictionary[s2.Body.AdjustInvoiceActionResult] };
                else if (s2.Body.AdjustInvoiceActionResult.Contains("OK:"))
                    result = new { success = true, data = s2.Body.AdjustInvoiceActionResult };
                else result = new { success = false, message = "Lỗi không xác định (" + s2.Body.AdjustInvoiceActionResult + ")!" };

                return JsonConvert.SerializeObject(result);
            }
            catch (Exception e)
            {
                result = new { success = false, data = "ERR:5 " + e.Message };
                return JsonConvert.SerializeObject(result);
            }
        }

        /// <summary>
        /// Handles both replace Types, 2 and 3. The dispatcher does not pass Type, so the service
        /// gets the same arguments for both, with FKey and FileAttached required as in Adjust.
        /// </summary>
        private static async Task<string> Replace(BusinessServiceSoapClient client, JObject data)
        {
            dynamic result = new { };
            try
            {
                ReplaceInvoiceActionResponse s2 = await client.ReplaceInvoiceActionAsync(
                        data["ECadminUsername"].ToString(),
                        data["ECadminPassword"].ToString(),
                        data["XMLData"].ToString(),
                        data["EWebserviceUsername"].ToString(),
                        data["EWebservicePassword"].ToString(),
                        data["FKey"].ToString(),
                        data["FileAttached"].ToString(),
                        0,
                        data["Pattern"].ToString(),
                        data["Serial"].ToString()
                    );

                if (s2.Body.ReplaceInvoiceActionResult.Contains("ERR:") && EInvoiceErrorDictionary.ContainsKey(s2.Body.ReplaceInvoiceActionResult))
                    result = new { success = false, message = EInvoiceErrorDictionary[s2.Body.ReplaceInvoiceActionResult] };
                else if (s2.Body.ReplaceInvoiceActionResult.Contains("OK:"))
                    result = new { success = true, data = s2.Body.ReplaceInvoiceActionResult };
                else result = new { success = false, message = "Lỗi không xác định (" + s2.Body.ReplaceInvoiceActionResult + ")!" };

                return JsonConvert.SerializeObject(result);
            }
            catch (Exception e)
            {
                result = new { success = false, data = "ERR:5 " + e.Message };
                return JsonConvert.SerializeObject(result);
            }
        }

        /// <summary>
        /// Cancels without a token using only the admin and web service credentials plus FKey.
        /// XMLData, Pattern and Serial are not read here.
        /// </summary>
        private static async Task<string> Cancel(BusinessServiceSoapClient client, JObject data)
        {
            dynamic result = new { };
            try
            {
                // The invoice is named by its FKey.
                cancelInvResponse s2 = await client.cancelInvAsync(
                        data["ECadminUsername"].ToString(),
                        data["ECadminPassword"].ToString(),
                        data["FKey"].ToString(),
                        data["EWebserviceUsername"].ToString(),
                        data["EWebservicePassword"].ToString()
                    );

                // Same result mapping as Adjust and Replace.
                if (s2.Body.cancelInvResult.Contains("ERR:") && EInvoiceErrorDictionary.ContainsKey(s2.Body.cancelInvResult))
                    result = new { success = false, message = EInvoiceErrorDictionary[s2.Body.cancelInvResult] };
                else if (s2.Body.cancelInvResult.Contains("OK:"))
                    result = new { success = true, data = s2.Body.cancelInvResult };
                else result = new { success = false, message = "Lỗi không xác định (" + s2.Body.cancelInvResult + ")!" };

                return JsonConvert.SerializeObject(result);
            }
            catch (Exception e)
            {
                result = new { success = false, data = "ERR:5 " + e.Message };
                return JsonConvert.SerializeObject(result);
            }
        }

        /// <summary>
        /// Token-mode publish runs in two service calls: first getHashInvWithToken, then, when
        /// SignAtClient is true, local signing of each returned hash followed by
        /// publishInvWithToken with the signed list. When SignAtClient is false, only the first
        /// call is made and its raw result is returned as success.
        /// </summary>
        private async static Task<string> PublishWithToken(PublishServiceSoapClient client, JObject data)
        {
            dynamic result = new { };
            try
            {
                bool succeed = true;
                // The certificate serial is sent only for client-side signing; otherwise null goes
                // in its place. SignAtClient must be present, because casting a missing token to
                // bool throws, which is caught as ERR:5.
                getHashInvWithTokenResponse s2 = await client.getHashInvWithTokenAsync(
                        data["ECadminUsername"].ToString(),
                        data["ECadminPassword"].ToString(),
                        data["XMLData"].ToString(),
                        data["EWebserviceUsername"].ToString(),
                        data["EWebservicePassword"].ToString(),
                        (bool)data["SignAtClient"] ? EZInstance.UserCertificate.SerialNumber : null,
                        (int)data["Type"],
                        data["Token"].ToString(),
                        data["Pattern"].ToString(),
                        data["Serial"].ToString(),
                        0
                    );

                // Any result containing "ERR:" stops the flow here without a rollback. No invoices
                // have been signed at this point, and the message comes from the dictionary only
                // on an exact key match.
                if (s2.Body.getHashInvWithTokenResult.Contains("ERR:"))
                {
                    succeed = false;
                    if (EInvoiceErrorDictionary.ContainsKey(s2.Body.getHashInvWithTokenResult))
                        result = new { success = false, message = EInvoiceErrorDictionary[s2.Body.getHashInvWithTokenResult] };
                    else result = new { success = false, message = "Lỗi không xác định (" + s2.Body.getHashInvWithTokenResult + ")!" };
                }
                else
                {
                    // The hash result must be XML whose root is Invoices with Inv children, each
                    // holding key, idInv and hashValue. A malformed result makes LoadXml or a
                    // missing child throw, and that is caught as ERR:5.
                    if ((bool)data["SignAtClient"])
                    {
                        XmlDocument hashXml = new XmlDocument();
                        hashXml.LoadXml(s2.Body.getHashInvWithTokenResult);
                        // With zero Inv nodes the loop does nothing, and an Invoices element
                        // holding only SerialCert is still sent to publishInvWithToken.
                        XmlNodeList nodes = hashXml.SelectNodes("Invoices/Inv");
                        // The signed payload opens with the same certificate serial that was sent
                        // with the hash request, followed by one Inv element per invoice in the
                        // order the service returned them.
                        string InvSign = "<Invoices><SerialCert>" + EZInstance.UserCertificate.SerialNumber + "</SerialCert>";
                        string rollbackList = "";
                        for (int i = 0; i < nodes.Count; i++)
                        {
                            string key = nodes.Item(i).SelectSingleNode("key").InnerText;
                            string idInv = nodes.Item(i).SelectSingleNode("idInv").InnerText;
                            // Ids are joined with ";" and no separator follows the last one. For
                            // ids 11, 12 and 13, a full run gives "11;12;13". If signing fails on
                            // 12, the list is "11;12;", which covers the failing invoice and every
                            // id before it.
                            rollbackList = (i != nodes.Count - 1) ? rollbackList + idInv + ";" : rollbackList + idInv;
                            string signvalue = EZInstance.SignHash(nodes.Item(i).SelectSingleNode("hashValue").InnerText, EZInstance.UserCertificate.SerialNumber);
                            // A signature containing "ERR:-" or an empty one counts as failure.
                            // The ids collected so far are rolled back, the raw sign value is
                            // quoted in the unknown-error message without a dictionary lookup, and
                            // the loop stops before that invoice is added to InvSign.
                            if (signvalue.Contains("ERR:-") || "".Equals(signvalue))
                            {
                                await Rollback(
                                    client,
                                    data["ECadminUsername"].ToString(),
                                    data["ECadminPassword"].ToString(),
                                    rollbackList,
                                    data["EWebserviceUsername"].ToString(),
                                    data["EWebservicePassword"].ToString(),
                                    data["Pattern"].ToString()
                                );
                                result = new { success = false, message = "Lỗi không xác định (" + signvalue + ")!" };
                                succeed = false;
                                break;
                            }
                            InvSign += "<Inv><key>";
                            InvSign += key;
                            InvSign += "</key>";
                            InvSign += "<idInv>";
                            InvSign += idInv;
                            InvSign += "</idInv>";
                            InvSign += "<signValue>";
                            InvSign += signvalue;
                            InvSign += "</signValue></Inv>";
                        }

                        // The Invoices element is closed and sent only when every hash was signed.
                        // After a signing failure, result already holds the message set inside the
                        // loop.
                        if (succeed)
                        {
                            InvSign += "</Invoices>";

                            // Publishes the signed list with the same credentials, Pattern and
                            // Serial used for the hash request.
                            publishInvWithTokenResponse s3 = await client.publishInvWithTokenAsync(
                                    data["ECadminUsername"].ToString(),
                                    data["ECadminPassword"].ToString(),
                                    InvSign,
                                    data["EWebserviceUsername"].ToString(),
                                    data["EWebservicePassword"].ToString(),
                                    data["Pattern"].ToString(),
                                    data["Serial"].ToString()
                                );


                            // This check looks for "OK" without a colon, unlike the no-token
                            // helpers, so any result containing those two letters counts as
                            // success and is returned raw.
                            if (!s3.Body.publishInvWithTokenResult.Contains("OK"))
                            {
                                succeed = false;
                                // A non-OK result containing "ERR:" returns at once with the
                                // mapped or unknown-error message, and Rollback is not called on
                                // this path.
                                if (s3.Body.publishInvWithTokenResult.Contains("ERR:"))
                                {
                                    if (EInvoiceErrorDictionary.ContainsKey(s3.Body.publishInvWithTokenResult))
                                    {
                                        result = new { success = false, message = EInvoiceErrorDictionary[s3.Body.publishInvWithTokenResult] };
                                    }
                                    else
                                    {
                                        result = new { success = false, message = "Lỗi không xác định (" + s3.Body.publishInvWithTokenResult + ")!" };
                                    }
                                    return JsonConvert.SerializeObject(result);
                                }
                                else
                                {
                                    // A result that contains neither "OK" nor "ERR:" rolls back
                                    // the full id list before the unknown-error message is
                                    // returned.
                                    await Rollback(
                                        client,
                                        data["ECadminUsername"].ToString(),
                                        data["ECadminPassword"].ToString(),
                                        rollbackList,
                                        data["EWebserviceUsername"].ToString(),
                                        data["EWebservicePassword"].ToString(),
                                        data["Pattern"].ToString()
                                    );
                                    result = new { success = false, message = "Lỗi không xác định (" + s3.Body.publishInvWithTokenResult + ")!" };
                                }
                            }
                            else result = new { success = true, data = s3.Body.publishInvWithTokenResult };
                        }
                    }
                    else
                    {
                        // Without client-side signing, the hash call's result is the final answer
                        // and is returned unchanged as success data.
                        result = new { success = true, data = s2.Body.getHashInvWithTokenResult };
                    }
                }

                return JsonConvert.SerializeObject(result);
            }
            catch (Exception e)
            {
                result = new { success = false, data = "ERR:5 " + e.Message };
                return JsonConvert.SerializeObject(result);
            }
        }

        /// <summary>
        /// Token-mode adjust and replace. It follows the PublishWithToken flow, but the signed
        /// payload also carries the old invoice's pattern, serial and number, and the final call is
        /// AdjustReplaceInvWithToken with Type passed through.
        /// </summary>
        private async static Task<string> ReplaceAndAdjustWithToken(PublishServiceSoapClient client, JObject data)
        {
            dynamic result = new { };
            try
            {
                bool succeed = true;
                getHashInvWithTokenResponse s2 = await client.getHashInvWithTokenAsync(
                        data["ECadminUsername"].ToString(),
                        data["ECadminPassword"].ToString(),
                        data["XMLData"].ToString(),
                        data["EWebserviceUsername"].ToString(),
                        data["EWebservicePassword"].ToString(),
                        (bool)data["SignAtClient"] ? EZInstance.UserCertificate.SerialNumber : null,
                        (int)data["Type"],
                        data["Token"].ToString(),
                        data["Pattern"].ToString(),
                        data["Serial"].ToString(),
                        0
                    );


                if (s2.Body.getHashInvWithTokenResult.Contains("ERR:"))
                {
                    succeed = false;
                    if (EInvoiceErrorDictionary.ContainsKey(s2.Body.getHashInvWithTokenResult))
                        result = new { success = false, message = EInvoiceErrorDictionary[s2.Body.getHashInvWithTokenResult] };
                    else result = new { success = false, message = "Lỗi không xác định (" + s2.Body.getHashInvWithTokenResult + ")!" };
                }
                else
                {
                    if ((bool)data["SignAtClient"])
                    {
                        XmlDocument hashXml = new XmlDocument();
                        hashXml.LoadXml(s2.Body.getHashInvWithTokenResult);
                        XmlNodeList nodes = hashXml.SelectNodes("Invoices/Inv");

                        // Token is also sent in the hash request, and here it is read as at least
                        // three ";"-separated parts. These parts are used only when SignAtClient
                        // is true.
                        string[] aOld = data["Token"].ToString().Split(';');
                        // For a Token "P;S;007", PatternOld is "P", SerialOld is "S" and NoOlde is
                        // 7, because int.Parse drops the leading zeros. Fewer than three parts, or
                        // a non-numeric third part, throws after the hash request was already
                        // made, and that is caught as ERR:5.
                        string InvSign = "<Invoices><SerialCert>" + EZInstance.UserCertificate.SerialNumber +
                            "</SerialCert><PatternOld>" + aOld[0] +
                            "</PatternOld><SerialOld>" + aOld[1] +
                            "</SerialOld><NoOlde>" + int.Parse(aOld[2]) +
                            "</NoOlde>";

                        string rollbackList = "";
                        // The signing loop and its rollback list behave the same as in
                        // PublishWithToken.
                        for (int i = 0; i < nodes.Count; i++)
                        {
                            string key = nodes.Item(i).SelectSingleNode("key").InnerText;
                            string idInv = nodes.Item(i).SelectSingleNode("idInv").InnerText;
                            rollbackList = (i != nodes.Count - 1) ? rollbackList + idInv + ";" : rollbackList + idInv;
                            string signvalue = EZInstance.SignHash(nodes.Item(i).SelectSingleNode("hashValue").InnerText, EZInstance.UserCertificate.SerialNumber);
                            if (signvalue.Contains("ERR:-") || "".Equals(signvalue))
                            {
                                await Rollback(
                                    client,
                                    data["ECadminUsername"].ToString(),
                                    data["ECadminPassword"].ToString(),
                                    rollbackList,
                                    data["EWebserviceUsername"].ToString(),
                                    data["EWebservicePassword"].ToString(),
                                    data["Pattern"].ToString()
                                );
                                result = new { success = false, message = "Lỗi không xác định (" + signvalue + ")!" };
                                succeed = false;
                                break;
                            }
                            InvSign += "<Inv><key>";
                            InvSign += key;
                            InvSign += "</key>";
                            InvSign += "<idInv>";
                            InvSign += idInv;
                            InvSign += "</idInv>";
                            InvSign += "<signValue>";
                            InvSign += signvalue;
                            InvSign += "</signValue></Inv>";
                        }

                        if (succeed)
                        {
                            InvSign += "</Invoices>";

                            // The signed payload goes back together with Type, so the service can
                            // tell adjust from the replace variants. Pattern and Serial come from
                            // the request as before.
                            AdjustReplaceInvWithTokenResponse s4 = await client.AdjustReplaceInvWithTokenAsync(
                                    data["ECadminUsername"].ToString(),
                                    data["ECadminPassword"].ToString(),
                                    InvSign,
                                    data["EWebserviceUsername"].ToString(),
                                    data["EWebservicePassword"].ToString(),
                                    (int)data["Type"],
                                    data["Pattern"].ToString(),
                                    data["Serial"].ToString()
                                );

                            // Same outcome handling as the publish step: "OK" is success, an
                            // "ERR:" result returns without a rollback, and any other result rolls
                            // back the full id list.
                            if (!s4.Body.AdjustReplaceInvWithTokenResult.Contains("OK"))
                            {
                                succeed = false;
                                if (s4.Body.AdjustReplaceInvWithTokenResult.Contains("ERR:"))
                                {
                                    if (EInvoiceErrorDictionary.ContainsKey(s4.Body.AdjustReplaceInvWithTokenResult))
                                    {
                                        result = new { success = false, message = EInvoiceErrorDictionary[s4.Body.AdjustReplaceInvWithTokenResult] };
                                    }
                                    else
                                    {
                                        result = new { success = false, message = "Lỗi không xác định (" + s4.Body.AdjustReplaceInvWithTokenResult + ")!" };
                                    }
                                    return JsonConvert.SerializeObject(result);
                                }
                                else
                                {
                                    await Rollback(
                                        client,
                                        data["ECadminUsername"].ToString(),
                                        data["ECadminPassword"].ToString(),
                                        rollbackList,
                                        data["EWebserviceUsername"].ToString(),
                                        data["EWebservicePassword"].ToString(),
                                        data["Pattern"].ToString()
                                    );
                                    result = new { success = false, message = "Lỗi không xác định (" + s4.Body.AdjustReplaceInvWithTokenResult + ")!" };
                                }
                            }
                            else result = new { success = true, data = s4.Body.AdjustReplaceInvWithTokenResult };

                        }
                    }
                    else
                    {
                        // Without client-side signing, the raw hash result is returned as success
                        // data, just as in PublishWithToken.
                        result = new { success = true, data = s2.Body.getHashInvWithTokenResult };
                    }
                }
                return JsonConvert.SerializeObject(result);
            }
            catch (Exception e)
            {
                result = new { success = false, data = "ERR:5 " + e.Message };
                return JsonConvert.SerializeObject(result);
            }

        }

        /// <summary>
        /// Token-mode cancel sends XMLData with Pattern in a single call. It uses no FKey and does
        /// not sign anything locally.
        /// </summary>
        private async static Task<string> CancelWithToken(PublishServiceSoapClient client, JObject data)
        {
            dynamic result = new { };
            try
            {
                // There is no Serial parameter here. Only the credentials, XMLData and Pattern are
                // read.
                CancelInvoiceWithTokenResponse s4 = await client.CancelInvoiceWithTokenAsync(
                        data["ECadminUsername"].ToString(),
                        data["ECadminPassword"].ToString(),
                        data["XMLData"].ToString(),
                        data["EWebserviceUsername"].ToString(),
                        data["EWebservicePassword"].ToString(),
                        data["Pattern"].ToString()
                    );

                // Only "ERR:" marks failure. Any other result, including one without "OK", is
                // returned raw as success data.
                if (s4.Body.CancelInvoiceWithTokenResult.Contains("ERR:"))
                {
                    if (EInvoiceErrorDictionary.ContainsKey(s4.Body.CancelInvoiceWithTokenResult))
                        result = new { success = false, message = EInvoiceErrorDictionary[s4.Body.CancelInvoiceWithTokenResult] };
                    else result = new { success = false, message = "Lỗi không xác định (" + s4.Body.CancelInvoiceWithTokenResult + ")!" };
                }
                else
                {
                    result = new { success = true, data = s4.Body.CancelInvoiceWithTokenResult };
                }

                return JsonConvert.SerializeObject(result);
            }
            catch (Exception e)
            {
                result = new { success = false, data = "ERR:5 " + e.Message };
                return JsonConvert.SerializeObject(result);
            }
        }

        /// <summary>
        /// Downloads through PortalService using Token and the web service credentials only. Admin
        /// credentials are not read.
        /// </summary>
        private async static Task<string> DownloadPDFWithToken(PortalServiceSoapClient client, JObject data)
        {
            dynamic result = new { };
            try
            {
                // The service result is passed through as a string. This method does not check,
                // decode or transform its content.
                downloadInvPDFNoPayResponse s4 = await client.downloadInvPDFNoPayAsync(
                        data["Token"].ToString(),
                        data["EWebserviceUsername"].ToString(),
                        data["EWebservicePassword"].ToString()
                    );

                // Same rule as CancelWithToken: anything without "ERR:" is treated as success and
                // returned unchanged.
                if (s4.Body.downloadInvPDFNoPayResult.Contains("ERR:"))
                {
                    if (EInvoiceErrorDictionary.ContainsKey(s4.Body.downloadInvPDFNoPayResult))
                        result = new { success = false, message = EInvoiceErrorDictionary[s4.Body.downloadInvPDFNoPayResult] };
                    else result = new { success = false, message = "Lỗi không xác định (" + s4.Body.downloadInvPDFNoPayResult + ")!" };
                }
                else
                {
                    result = new { success = true, data = s4.Body.downloadInvPDFNoPayResult };

                }

                return JsonConvert.SerializeObject(result);
            }
            catch (Exception e)
            {
                result = new { success = false, data = "ERR:5 " + e.Message };
                return JsonConvert.SerializeObject(result);
            }
        }

        /// <summary>
        /// Returns the service call's task without awaiting it, and every caller awaits it. Its
        /// result is discarded, so a failed rollback does not change the message that gets
        /// returned, and an exception from it lands in the caller's catch as ERR:5.
        /// </summary>
        private static Task Rollback(PublishServiceSoapClient client, string Account, string ACpass, string id, string username, string pass, string pattern)
        {
            return client.rolBackWithTokenAsync(Account, ACpass, id, username, pass, pattern);
        }

        /// <summary>
        /// Maps exact service result strings to messages, and every result-producing helper looks
        /// errors up here. Keys must match the whole result string: "ERR:7" is found, while "ERR:7
        /// detail" is not.
        /// </summary>
        public static Dictionary<string, string> EInvoiceErrorDictionary
        {
            get
            {
                // The table is filled only while it is empty. After the first read Count is
                // non-zero, so later reads skip the Adds and the Add calls never meet a duplicate
                // key.
                if (eInvoiceErrorDictionary.Count == 0)
                {
                    eInvoiceErrorDictionary.Add("ERR:-3", "Có lỗi trong quá trình lấy chứng thư (ERR:-3)!");
                    eInvoiceErrorDictionary.Add("ERR:-2", "Chứng thư không có private key (ERR:-2)!");
                    eInvoiceErrorDictionary.Add("ERR:-1", "Ấn nút hủy khi nhập mã pin của chứng thư (ERR:-1)!");
                    eInvoiceErrorDictionary.Add("ERR:1", "Không có quyền truy cập webservice (ERR:1)!");
                    eInvoiceErrorDictionary.Add("ERR:2", "Không tồn tại hóa đơn cần thay thế/điều chỉnh (ERR:2)!");
                    eInvoiceErrorDictionary.Add("ERR:3", "Định dạng file xml hóa đơn không đúng (ERR:3)!");
                    eInvoiceErrorDictionary.Add("ERR:4", "Token hóa đơn sai định dạng (ERR:4)!");
                    eInvoiceErrorDictionary.Add("ERR:5", "Có lỗi xảy ra (ERR:5)!");
                    eInvoiceErrorDictionary.Add("ERR:6", "Không còn đủ số hóa đơn cho lô phát hành (ERR:6)!");
                    eInvoiceErrorDictionary.Add("ERR:7", "Không tìm thấy chứng thư trong máy. Hãy cắm token (ERR:7)!");
                    eInvoiceErrorDictionary.Add("ERR:8", "Hóa đơn đã được điều chỉnh/thay thế (ERR:8)!");
                    eInvoiceErrorDictionary.Add("ERR:10", "Số lượng hóa đơn truyền vào lớn hơn maxBlockInv (ERR:10)!");
                    eInvoiceErrorDictionary.Add("ERR:19", "Mẫu của hóa đơn truyền vào không giống với mẫu của hóa đơn cần điều chỉnh/thay thế (ERR:19)!");
                    eInvoiceErrorDictionary.Add("ERR:20", "Tham số mẫu hóa đơn và ký hiệu truyền vào không hợp lệ (ERR:20)!");
                    eInvoiceErrorDictionary.Add("ERR:21", "Không tìm thấy công ty trên hệ thống (ERR:21)!");
                    eInvoiceErrorDictionary.Add("ERR:22", "Công ty chưa đăng ký thông tin keystore (ERR:22)!");
                    eInvoiceErrorDictionary.Add("ERR:23", "Chứng thư truyền lên không đúng định dạng (ERR:23)!");
                    eInvoiceErrorDictionary.Add("ERR:24", "Chứng thư truyền lên không đúng với chứng thư công ty đăng ký trên hệ thống (ERR:24)!");
                    eInvoiceErrorDictionary.Add("ERR:26", "Chứng thư đã hết hạn (ERR:26)!");
                    eInvoiceErrorDictionary.Add("ERR:27", "Chứng thư chưa đến thời điểm sử dụng (ERR:27)!");
                    eInvoiceErrorDictionary.Add("ERR:28", "Thông tin chứng thư chưa có trong hệ thống (ERR:28)!");
                    eInvoiceErrorDictionary.Add("ERR:30", "Tạo mới lô hóa đơn lỗi (fkey trùng,…) (ERR:30)!");
                }
                // The same instance is returned on every read, so any entry a caller adds or
                // removes is seen by all later lookups.
                return eInvoiceErrorDictionary;
            }
        }
    }
}
