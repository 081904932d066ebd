using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;

namespace obrera.einvoice
{
    /// <summary>
    /// Sends one command to the BKAV web service at BKAVApi.URL and unpacks its result. The command
    /// travels as JSON, gzipped, AES-encrypted with the partner token and base64-encoded; the reply
    /// comes back the same way as a BKAVResult.
    /// </summary>
    public class RemoteCommand
    {
        private string PartnerGUID;
        private string PartnerToken;

        public RemoteCommand(string partnerGUID, string partnerToken)
        {
            PartnerGUID = partnerGUID;
            PartnerToken = partnerToken;
        }

        /// <summary>
        /// Returns "" when the service answers Status 0, with its Object parsed into result (the
        /// BKAVResult itself when T is BKAVResult); otherwise the error text.
        /// </summary>
        public string TransferCommandAndProcessResult<T>(int cmdType, object cmdObject, out T result) where T : class
        {
            result = null;
            string json, text, reply;
            byte[] bytes, zipped, encrypted, decrypted, unzipped;
            BKAVResult bkavResult;
            string msg = Convertor.ObjectToJson(new CommandData(cmdType, cmdObject), out json);
            if (msg.Length > 0) return msg;
            msg = Convertor.GetBytes(json, out bytes);
            if (msg.Length > 0) return msg;
            msg = Convertor.Zip(bytes, out zipped);
            if (msg.Length > 0) return msg;
            msg = SecurityData.EncryptAES(zipped, PartnerToken, out encrypted);
            if (msg.Length > 0) return msg;
            try
            {
                reply = ExecCommand(Convert.ToBase64String(encrypted));
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            // A reply that is not base64 is the service's own error text and comes back as it is.
            msg = SecurityData.DecryptAES(reply, PartnerToken, out decrypted);
            if (msg.Length > 0) return msg;
            msg = Convertor.Unzip(decrypted, out unzipped);
            if (msg.Length > 0) return msg;
            msg = Convertor.GetString(unzipped, out text);
            if (msg.Length > 0) return msg;
            msg = Convertor.JsonToObject(text, out bkavResult);
            if (msg.Length > 0) return msg;
            if (bkavResult == null) return "Lỗi không xác định";
            if (bkavResult.IsError) return bkavResult.Object == null ? "Lỗi không xác định" : bkavResult.Object.ToString();
            if (typeof(T) == typeof(BKAVResult))
            {
                result = bkavResult as T;
                return "";
            }
            if (bkavResult.Object == null) return "Lỗi không xác định";
            return Convertor.JsonToObject(bkavResult.Object.ToString(), out result);
        }

        /// <summary>
        /// One SOAP 1.1 call; the binding follows the URL's scheme, so http works as well as https.
        /// </summary>
        private string ExecCommand(string commandData)
        {
            HttpBindingBase binding = BKAVApi.URL.StartsWith("https", StringComparison.OrdinalIgnoreCase) ? new BasicHttpsBinding() : new BasicHttpBinding();
            // PDFs and XML batches come back far over the default message and string sizes.
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.MaxBufferSize = int.MaxValue;
            binding.ReaderQuotas = XmlDictionaryReaderQuotas.Max;
            ChannelFactory<IWSPublicEHoaDonSoap> factory = new ChannelFactory<IWSPublicEHoaDonSoap>(binding, new EndpointAddress(BKAVApi.URL));
            IWSPublicEHoaDonSoap channel = factory.CreateChannel();
            try
            {
                string reply = channel.ExecCommand(PartnerGUID, commandData);
                ((IClientChannel)channel).Close();
                factory.Close();
                return reply;
            }
            catch
            {
                ((IClientChannel)channel).Abort();
                factory.Abort();
                throw;
            }
        }
    }

    /// <summary>
    /// The BKAV web service's one operation.
    /// </summary>
    [ServiceContract(Namespace = "http://tempuri.org/")]
    public interface IWSPublicEHoaDonSoap
    {
        [OperationContract(Action = "http://tempuri.org/ExecCommand", ReplyAction = "*")]
        string ExecCommand(string partnerGUID, string CommandData);
    }
}
