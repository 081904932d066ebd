/*
 * Routes a JSON request to the provider's web service. SendBKAV loads the endpoint, credentials
 * and signing mode into thread-static fields, then dispatches on Type to DownloadPDF, Cancel or
 * Publish. Each of those sends remote commands through RemoteCmd and serializes a ValidationResult
 * as its reply. When USBToken is 1, Publish and Cancel also fetch the invoice XML, sign it locally
 * with SignXml and send the signed XML back. The fields must therefore be set before any of them
 * runs.
 */
using System;
using Newtonsoft.Json.Linq;



namespace obrera.einvoice
{
    /// <summary>
    /// Static facade over the provider's web service; URL, credentials, mode and command sender
    /// live in thread-static fields: a call runs whole on its caller's thread (nothing in it is
    /// awaited), so concurrent calls with different settings each keep their own.
    /// </summary>
    public static class BKAVApi
    {
        /// <summary>
        /// Rebuilt from the request's Url on every SendBKAV call.
        /// </summary>
        [ThreadStatic] public static string URL;
        [ThreadStatic] private static string BkavPartnerGUID;
        [ThreadStatic] private static string BkavPartnerToken;

        /// <summary>
        /// Not thread-static, so it is shared by all threads; it is only read, in SignXml.
        /// </summary>
        static string EXMLTagToBeESigned = "inv:invoiceData";

        /// <summary>
        /// Chooses the signing style in SignXml: 32 signs the data element in place, and any other
        /// value appends a separate signature.
        /// </summary>
        [ThreadStatic] private static int InvoiceUAT;
        [ThreadStatic] static RemoteCommand remoteCmd;

        /// <summary>
        /// Built by SendBKAV for each call with that call's credentials.
        /// </summary>
        static RemoteCommand RemoteCmd
        {
            get
            {
                // Falls back to this thread's current credentials, though SendBKAV always replaces
                // the instance first.
                if (remoteCmd == null)
                {
                    remoteCmd = new RemoteCommand(BkavPartnerGUID, BkavPartnerToken);
                }

                return remoteCmd;
            }
            set => remoteCmd = value;
        }

        public static async System.Threading.Tasks.Task<string> SendBKAV(string data)
        {
            string returndata = "";
            JObject jData = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(data);
           
            // Uri resolution replaces the last path segment unless the base ends in a slash. A
            // base path of /svc/ gives /svc/WSPublicEHoaDon.asmx, but /svc gives
            // /WSPublicEHoaDon.asmx.
            URL = new Uri(new Uri(jData["Url"].ToString()), "WSPublicEHoaDon.asmx").ToString();
            BkavPartnerGUID = jData["EWebserviceUsername"].ToString();
            BkavPartnerToken = jData["EWebservicePassword"].ToString();
            // A fresh instance per call stops a later request on the same thread from reusing
            // earlier credentials.
            RemoteCmd = new RemoteCommand(BkavPartnerGUID, BkavPartnerToken);

            // int.Parse throws on a missing or non-numeric value before any remote command is
            // sent.
            InvoiceUAT  = int.Parse(jData["EInvoiceUAT"].ToString());
            // Type 9 downloads, -1 cancels, and any other value publishes.
            if ((int)jData["Type"] == 9)
            {
                
                returndata= DownloadPDF(jData);
            }
            else if ((int)jData["Type"] == -1)
            {
                returndata= Cancel(jData);
            }
            else
            {
                returndata =  Publish(jData);
            }
            return returndata;
        }
        static System.Collections.Generic.List<InvoiceXmlOutput> SignXml(System.Collections.Generic.List<InvoiceXmlOutput> lsInvXmlResult)
        {
            foreach (InvoiceXmlOutput InvXmlItem in lsInvXmlResult)
            {
                System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();

                // Keeps the loaded whitespace, so the document serializes with the same text that
                // was signed.
                xmldoc.PreserveWhitespace = true;
                xmldoc.LoadXml(InvXmlItem.DataXML);
                if (InvoiceUAT == 32)
                {
                    EZInstance.SignXml((System.Xml.XmlElement)xmldoc.GetElementsByTagName(EXMLTagToBeESigned)[0], "", "", EZInstance.UserCertificate);
                    InvXmlItem.DataXML = xmldoc.OuterXml;
                }
                else
                {
                    // Builds a standalone signature element for the invoice, identified by its
                    // GUID.
                    System.Xml.XmlElement signature = EZInstance.GetSingleSignature(InvXmlItem.DataXML, InvXmlItem.InvoiceGUID.ToString(),
                    null, null, EZInstance.UserCertificate, "SignatureId", "SigningTimeId");
                    // ImportNode is needed because the signature belongs to another XmlDocument,
                    // and appending it directly would throw. If the DSCKS/NBan path is absent,
                    // SelectSingleNode yields null and this line throws.
                    xmldoc.SelectSingleNode("//DSCKS/NBan").AppendChild(xmldoc.ImportNode(signature, true));
                    InvXmlItem.DataXML = xmldoc.OuterXml;
                }
                InvXmlItem.DataXML = xmldoc.OuterXml;
            }

            // Returns the same list, with each item's DataXML replaced by its signed text.
            return lsInvXmlResult;
        }

        static string Publish(JObject data)
        {
            object result = new ErrorResult();
            string resultString = "";
            bool isSuccess = true;

            // TypeCreateInvoice 0 selects command 112 and 1 selects 123. Any other value, for
            // example 2, selects 124.
            int remoteCmdId = (int)data["TypeCreateInvoice"] == 0 ? 112 : (int)data["TypeCreateInvoice"] == 1 ? 123 : 124;
            System.Collections.Generic.List<InvoiceResult> lsInvResult = null;
            resultString = RemoteCmd.TransferCommandAndProcessResult<System.Collections.Generic.List<InvoiceResult>>(remoteCmdId, data["XMLData"].ToString(), out lsInvResult);
            // A non-empty string means the command failed. The message gets a suffix such as "
            // (Command = 112)!".
            if (!String.IsNullOrEmpty(resultString))
            {
                isSuccess = false;
                result = new ValidationResult<bool, string>(false, resultString + " (Command = " + remoteCmdId.ToString() + ")!" );
            }


            // The isSuccess guard stops lsInvResult from being read after the command has already
            // reported an error. An empty GUID in the first entry counts as a failure, and its
            // MessLog becomes the message.
            if (isSuccess && lsInvResult[0].InvoiceGUID == Guid.Empty)
            {
                isSuccess = false;
                result =new ValidationResult<bool, string>(false, lsInvResult[0].MessLog + " (Command = " + remoteCmdId.ToString() + ")!"); 

               
            }
            // Only the first returned invoice is signed. Its XML comes from command 805 and goes
            // back signed through command 501.
            if (isSuccess && (int)data["USBToken"] == 1)
            {
                System.Collections.Generic.List<InvoiceGUIDInput> lsGuidInput = new System.Collections.Generic.List<InvoiceGUIDInput>();
                lsGuidInput.Add(new InvoiceGUIDInput(lsInvResult[0].InvoiceGUID));

                System.Collections.Generic.List<InvoiceXmlOutput> lsInvXmlResultOut = null;
                // Serializes the public field, giving a payload like [{"InvoiceGUID":"..."}].
                resultString = RemoteCmd.TransferCommandAndProcessResult<System.Collections.Generic.List<InvoiceXmlOutput>>(805, Newtonsoft.Json.JsonConvert.SerializeObject(lsGuidInput), out lsInvXmlResultOut);
                if (!String.IsNullOrEmpty(resultString))
                {
                    isSuccess = false;
                    result =new ValidationResult<bool, string>(false, resultString + " (Command = 805)!"); 

                }
                if (isSuccess)
                {
                    BKAVResult bkavResult;
                    // Success is judged only from the returned string.
                    resultString = RemoteCmd.TransferCommandAndProcessResult<BKAVResult>(501, Newtonsoft.Json.JsonConvert.SerializeObject(SignXml(lsInvXmlResultOut)), out bkavResult);
                }
                // The isSuccess check keeps an earlier 805 error message from being overwritten.
                if (isSuccess && !String.IsNullOrEmpty(resultString))
                {
                    isSuccess = false;
                    result =  new ValidationResult<bool, string>(false, resultString + " (Command = 501)!"); 

                }
            }

            if (isSuccess)
            {
                // Reached only when every step succeeded, so the first InvoiceResult is returned
                // with "OK".
                result =new ValidationResult<bool, string, InvoiceResult>(true, "OK",  lsInvResult[0]); 

            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(result);


        }

        static string Cancel(JObject data)
        {
            object result = new ErrorResult();
            string resultString = "";
            bool isSuccess = true;


            System.Collections.Generic.List<InvoiceResult> lsInvResult = null;
            // Sends the whole request object as the payload for command 201.
            resultString = RemoteCmd.TransferCommandAndProcessResult<System.Collections.Generic.List<InvoiceResult>>(201, data, out lsInvResult);
            if (!String.IsNullOrEmpty(resultString))
            {
                isSuccess = false;
                result = new ValidationResult<bool, string>(false, resultString + " (Command = 201)!" );
            }

            // The same fetch, sign and resend steps as Publish, keyed by the request's own
            // InvoiceGUID.
            if (isSuccess && (int)data["USBToken"] == 1)
            {
                System.Collections.Generic.List<InvoiceGUIDInput> lsGuidInput = new System.Collections.Generic.List<InvoiceGUIDInput>();
                // Guid.Parse throws if InvoiceGUID is missing or malformed.
                lsGuidInput.Add(new InvoiceGUIDInput(Guid.Parse(data["InvoiceGUID"].ToString())));

                System.Collections.Generic.List<InvoiceXmlOutput> lsInvXmlResultOut = null;
                resultString = RemoteCmd.TransferCommandAndProcessResult<System.Collections.Generic.List<InvoiceXmlOutput>>(805, Newtonsoft.Json.JsonConvert.SerializeObject(lsGuidInput), out lsInvXmlResultOut);
                if (!String.IsNullOrEmpty(resultString))
                {
                    isSuccess = false;
                    result =new ValidationResult<bool, string>(false, resultString + " (Command = 805)!"); 

                }
                if (isSuccess)
                {
                    BKAVResult bkavResult;
                    resultString = RemoteCmd.TransferCommandAndProcessResult<BKAVResult>(501, Newtonsoft.Json.JsonConvert.SerializeObject(SignXml(lsInvXmlResultOut)), out bkavResult);
                }
                if (isSuccess && !String.IsNullOrEmpty(resultString))
                {
                    isSuccess = false;
                    result = new ValidationResult<bool, string>(false, resultString + " (Command = 501)!"); 

                }
            }

            if (isSuccess)
            {
                // Wraps the first InvoiceResult from command 201.
                result = new ValidationResult<bool, string, InvoiceResult>(true, "OK", lsInvResult[0]); 
                
            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(result);
}

static string DownloadPDF(JObject data)
{
    object result = new ErrorResult();
    System.Collections.Generic.List<InvoiceResult> lsInvResult;
    // A single command, 808, carries the whole request. Any error text replaces the result with a
    // failure message.
    string resultString = RemoteCmd.TransferCommandAndProcessResult<System.Collections.Generic.List<InvoiceResult>>(808, data, out lsInvResult);
    if (!String.IsNullOrEmpty(resultString))
    {
         result = new ValidationResult<bool, string>(false, resultString + " (Command = 808)!"); 
    }
    else
    {
      
       // Only the first InvoiceResult is returned.
       result = new ValidationResult<bool, string, InvoiceResult>(true, "OK", lsInvResult[0]);
    }

    return Newtonsoft.Json.JsonConvert.SerializeObject(result);
}
}
}
