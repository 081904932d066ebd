namespace NORVOVANPublish {
    using System.Xml.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    public class PublishServiceSoapClient : System.ServiceModel.ClientBase<PublishServiceSoap>, PublishServiceSoap {
        
        /// <summary>
        /// Initialize a new instance of the <see cref="PublishServiceSoapClient"/> class.
        /// </summary>
        public PublishServiceSoapClient(EndpointConfiguration endpointConfiguration) : 
                base(PublishServiceSoapClient.GetBindingForEndpoint(endpointConfiguration), PublishServiceSoapClient.GetEndpointAddress(endpointConfiguration)) {
            base.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        /// <summary>
        /// Initialize a new instance of the <see cref="PublishServiceSoapClient"/> class.
        /// </summary>
        public PublishServiceSoapClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(PublishServiceSoapClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
            base.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        /// <summary>
        /// Initialize a new instance of the <see cref="PublishServiceSoapClient"/> class.
        /// </summary>
        public PublishServiceSoapClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(PublishServiceSoapClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
            base.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        /// <summary>
        /// Initialize a new instance of the <see cref="PublishServiceSoapClient"/> class.
        /// </summary>
        public PublishServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.ImportAndPublishInvResponse> NORVOVANPublish.PublishServiceSoap.ImportAndPublishInvAsync(NORVOVANPublish.ImportAndPublishInvRequest request) {
            return base.Channel.ImportAndPublishInvAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.ImportAndPublishInvResponse> ImportAndPublishInvAsync(string Account, string ACpass, string xmlInvData, string username, string password, string pattern, string serial, int convert) {
            NORVOVANPublish.ImportAndPublishInvRequest inValue = new NORVOVANPublish.ImportAndPublishInvRequest();
            inValue.Body = new NORVOVANPublish.ImportAndPublishInvRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.xmlInvData = xmlInvData;
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            inValue.Body.convert = convert;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).ImportAndPublishInvAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.ImportAndPublishAssignedNoResponse> NORVOVANPublish.PublishServiceSoap.ImportAndPublishAssignedNoAsync(NORVOVANPublish.ImportAndPublishAssignedNoRequest request) {
            return base.Channel.ImportAndPublishAssignedNoAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.ImportAndPublishAssignedNoResponse> ImportAndPublishAssignedNoAsync(string Account, string ACpass, string xmlInvData, string username, string password, string pattern, string serial, int convert) {
            NORVOVANPublish.ImportAndPublishAssignedNoRequest inValue = new NORVOVANPublish.ImportAndPublishAssignedNoRequest();
            inValue.Body = new NORVOVANPublish.ImportAndPublishAssignedNoRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.xmlInvData = xmlInvData;
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            inValue.Body.convert = convert;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).ImportAndPublishAssignedNoAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.ImportInvResponse> NORVOVANPublish.PublishServiceSoap.ImportInvAsync(NORVOVANPublish.ImportInvRequest request) {
            return base.Channel.ImportInvAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.ImportInvResponse> ImportInvAsync(string xmlInvData, string username, string password, int convert) {
            NORVOVANPublish.ImportInvRequest inValue = new NORVOVANPublish.ImportInvRequest();
            inValue.Body = new NORVOVANPublish.ImportInvRequestBody();
            inValue.Body.xmlInvData = xmlInvData;
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.convert = convert;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).ImportInvAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.ImportInvByPatternResponse> NORVOVANPublish.PublishServiceSoap.ImportInvByPatternAsync(NORVOVANPublish.ImportInvByPatternRequest request) {
            return base.Channel.ImportInvByPatternAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.ImportInvByPatternResponse> ImportInvByPatternAsync(string Account, string ACpass, string xmlInvData, string username, string password, string pattern, string serial, int convert) {
            NORVOVANPublish.ImportInvByPatternRequest inValue = new NORVOVANPublish.ImportInvByPatternRequest();
            inValue.Body = new NORVOVANPublish.ImportInvByPatternRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.xmlInvData = xmlInvData;
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            inValue.Body.convert = convert;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).ImportInvByPatternAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.deleteInvoiceByFkeyResponse> NORVOVANPublish.PublishServiceSoap.deleteInvoiceByFkeyAsync(NORVOVANPublish.deleteInvoiceByFkeyRequest request) {
            return base.Channel.deleteInvoiceByFkeyAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.deleteInvoiceByFkeyResponse> deleteInvoiceByFkeyAsync(string lstFkey, string username, string password, string Account, string ACpass) {
            NORVOVANPublish.deleteInvoiceByFkeyRequest inValue = new NORVOVANPublish.deleteInvoiceByFkeyRequest();
            inValue.Body = new NORVOVANPublish.deleteInvoiceByFkeyRequestBody();
            inValue.Body.lstFkey = lstFkey;
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).deleteInvoiceByFkeyAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.deleteInvoiceByIDResponse> NORVOVANPublish.PublishServiceSoap.deleteInvoiceByIDAsync(NORVOVANPublish.deleteInvoiceByIDRequest request) {
            return base.Channel.deleteInvoiceByIDAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.deleteInvoiceByIDResponse> deleteInvoiceByIDAsync(string lstID, string username, string password, string Account, string ACpass) {
            NORVOVANPublish.deleteInvoiceByIDRequest inValue = new NORVOVANPublish.deleteInvoiceByIDRequest();
            inValue.Body = new NORVOVANPublish.deleteInvoiceByIDRequestBody();
            inValue.Body.lstID = lstID;
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).deleteInvoiceByIDAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.publishInvResponse> NORVOVANPublish.PublishServiceSoap.publishInvAsync(NORVOVANPublish.publishInvRequest request) {
            return base.Channel.publishInvAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.publishInvResponse> publishInvAsync(NORVOVANPublish.ArrayOfInt invIDs, string username, string password, string pattern, string serial) {
            NORVOVANPublish.publishInvRequest inValue = new NORVOVANPublish.publishInvRequest();
            inValue.Body = new NORVOVANPublish.publishInvRequestBody();
            inValue.Body.invIDs = invIDs;
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).publishInvAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.PublishInvFkeyResponse> NORVOVANPublish.PublishServiceSoap.PublishInvFkeyAsync(NORVOVANPublish.PublishInvFkeyRequest request) {
            return base.Channel.PublishInvFkeyAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.PublishInvFkeyResponse> PublishInvFkeyAsync(string Account, string ACpass, string lsFkey, string username, string password, string pattern, string serial) {
            NORVOVANPublish.PublishInvFkeyRequest inValue = new NORVOVANPublish.PublishInvFkeyRequest();
            inValue.Body = new NORVOVANPublish.PublishInvFkeyRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.lsFkey = lsFkey;
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).PublishInvFkeyAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.PublishInvByDateResponse> NORVOVANPublish.PublishServiceSoap.PublishInvByDateAsync(NORVOVANPublish.PublishInvByDateRequest request) {
            return base.Channel.PublishInvByDateAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.PublishInvByDateResponse> PublishInvByDateAsync(string Account, string ACpass, string username, string password, string FromDate, string ToDate) {
            NORVOVANPublish.PublishInvByDateRequest inValue = new NORVOVANPublish.PublishInvByDateRequest();
            inValue.Body = new NORVOVANPublish.PublishInvByDateRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.FromDate = FromDate;
            inValue.Body.ToDate = ToDate;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).PublishInvByDateAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.UpdateCusResponse> NORVOVANPublish.PublishServiceSoap.UpdateCusAsync(NORVOVANPublish.UpdateCusRequest request) {
            return base.Channel.UpdateCusAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.UpdateCusResponse> UpdateCusAsync(string XMLCusData, string username, string pass, System.Nullable<int> convert) {
            NORVOVANPublish.UpdateCusRequest inValue = new NORVOVANPublish.UpdateCusRequest();
            inValue.Body = new NORVOVANPublish.UpdateCusRequestBody();
            inValue.Body.XMLCusData = XMLCusData;
            inValue.Body.username = username;
            inValue.Body.pass = pass;
            inValue.Body.convert = convert;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).UpdateCusAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.setCusCertResponse> NORVOVANPublish.PublishServiceSoap.setCusCertAsync(NORVOVANPublish.setCusCertRequest request) {
            return base.Channel.setCusCertAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.setCusCertResponse> setCusCertAsync(string certSerial, string certString, string cusCode, string username, string pass) {
            NORVOVANPublish.setCusCertRequest inValue = new NORVOVANPublish.setCusCertRequest();
            inValue.Body = new NORVOVANPublish.setCusCertRequestBody();
            inValue.Body.certSerial = certSerial;
            inValue.Body.certString = certString;
            inValue.Body.cusCode = cusCode;
            inValue.Body.username = username;
            inValue.Body.pass = pass;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).setCusCertAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.ImportFromXmlResponse> NORVOVANPublish.PublishServiceSoap.ImportFromXmlAsync(NORVOVANPublish.ImportFromXmlRequest request) {
            return base.Channel.ImportFromXmlAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.ImportFromXmlResponse> ImportFromXmlAsync(string account, string pass, string userName, string password, string productXml) {
            NORVOVANPublish.ImportFromXmlRequest inValue = new NORVOVANPublish.ImportFromXmlRequest();
            inValue.Body = new NORVOVANPublish.ImportFromXmlRequestBody();
            inValue.Body.account = account;
            inValue.Body.pass = pass;
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.productXml = productXml;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).ImportFromXmlAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.GetCertInfoResponse> NORVOVANPublish.PublishServiceSoap.GetCertInfoAsync(NORVOVANPublish.GetCertInfoRequest request) {
            return base.Channel.GetCertInfoAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.GetCertInfoResponse> GetCertInfoAsync(string userName, string password) {
            NORVOVANPublish.GetCertInfoRequest inValue = new NORVOVANPublish.GetCertInfoRequest();
            inValue.Body = new NORVOVANPublish.GetCertInfoRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).GetCertInfoAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.syncInfomationResponse> NORVOVANPublish.PublishServiceSoap.syncInfomationAsync(NORVOVANPublish.syncInfomationRequest request) {
            return base.Channel.syncInfomationAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.syncInfomationResponse> syncInfomationAsync(string Account, string ACpass, string req) {
            NORVOVANPublish.syncInfomationRequest inValue = new NORVOVANPublish.syncInfomationRequest();
            inValue.Body = new NORVOVANPublish.syncInfomationRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.req = req;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).syncInfomationAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.SignInResponse> NORVOVANPublish.PublishServiceSoap.SignInAsync(NORVOVANPublish.SignInRequest request) {
            return base.Channel.SignInAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.SignInResponse> SignInAsync(string userName, string pass) {
            NORVOVANPublish.SignInRequest inValue = new NORVOVANPublish.SignInRequest();
            inValue.Body = new NORVOVANPublish.SignInRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.pass = pass;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).SignInAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.resetPasswordResponse> NORVOVANPublish.PublishServiceSoap.resetPasswordAsync(NORVOVANPublish.resetPasswordRequest request) {
            return base.Channel.resetPasswordAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.resetPasswordResponse> resetPasswordAsync(string Account, string oldPass, string newPass) {
            NORVOVANPublish.resetPasswordRequest inValue = new NORVOVANPublish.resetPasswordRequest();
            inValue.Body = new NORVOVANPublish.resetPasswordRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.oldPass = oldPass;
            inValue.Body.newPass = newPass;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).resetPasswordAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.AppClientSyncInfoSystemResponse> NORVOVANPublish.PublishServiceSoap.AppClientSyncInfoSystemAsync(NORVOVANPublish.AppClientSyncInfoSystemRequest request) {
            return base.Channel.AppClientSyncInfoSystemAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.AppClientSyncInfoSystemResponse> AppClientSyncInfoSystemAsync(string Account, string ACpass, string req) {
            NORVOVANPublish.AppClientSyncInfoSystemRequest inValue = new NORVOVANPublish.AppClientSyncInfoSystemRequest();
            inValue.Body = new NORVOVANPublish.AppClientSyncInfoSystemRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.req = req;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).AppClientSyncInfoSystemAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.getCurrentNoResponse> NORVOVANPublish.PublishServiceSoap.getCurrentNoAsync(NORVOVANPublish.getCurrentNoRequest request) {
            return base.Channel.getCurrentNoAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.getCurrentNoResponse> getCurrentNoAsync(string account, string pass, string pattern, string serial) {
            NORVOVANPublish.getCurrentNoRequest inValue = new NORVOVANPublish.getCurrentNoRequest();
            inValue.Body = new NORVOVANPublish.getCurrentNoRequestBody();
            inValue.Body.account = account;
            inValue.Body.pass = pass;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).getCurrentNoAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.syncClientInvResponse> NORVOVANPublish.PublishServiceSoap.syncClientInvAsync(NORVOVANPublish.syncClientInvRequest request) {
            return base.Channel.syncClientInvAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.syncClientInvResponse> syncClientInvAsync(string username, string password, string xmlInvData, int convert) {
            NORVOVANPublish.syncClientInvRequest inValue = new NORVOVANPublish.syncClientInvRequest();
            inValue.Body = new NORVOVANPublish.syncClientInvRequestBody();
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.xmlInvData = xmlInvData;
            inValue.Body.convert = convert;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).syncClientInvAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.updateInvoiceResponse> NORVOVANPublish.PublishServiceSoap.updateInvoiceAsync(NORVOVANPublish.updateInvoiceRequest request) {
            return base.Channel.updateInvoiceAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.updateInvoiceResponse> updateInvoiceAsync(string username, string password, string xmlInvData) {
            NORVOVANPublish.updateInvoiceRequest inValue = new NORVOVANPublish.updateInvoiceRequest();
            inValue.Body = new NORVOVANPublish.updateInvoiceRequestBody();
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.xmlInvData = xmlInvData;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).updateInvoiceAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.syncDecisionResponse> NORVOVANPublish.PublishServiceSoap.syncDecisionAsync(NORVOVANPublish.syncDecisionRequest request) {
            return base.Channel.syncDecisionAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.syncDecisionResponse> syncDecisionAsync(string Account, string Pass, string xmlDecision) {
            NORVOVANPublish.syncDecisionRequest inValue = new NORVOVANPublish.syncDecisionRequest();
            inValue.Body = new NORVOVANPublish.syncDecisionRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.Pass = Pass;
            inValue.Body.xmlDecision = xmlDecision;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).syncDecisionAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.syncPublishResponse> NORVOVANPublish.PublishServiceSoap.syncPublishAsync(NORVOVANPublish.syncPublishRequest request) {
            return base.Channel.syncPublishAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.syncPublishResponse> syncPublishAsync(string Account, string Pass, string xmlPublish) {
            NORVOVANPublish.syncPublishRequest inValue = new NORVOVANPublish.syncPublishRequest();
            inValue.Body = new NORVOVANPublish.syncPublishRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.Pass = Pass;
            inValue.Body.xmlPublish = xmlPublish;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).syncPublishAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.GetPublishInvResponse> NORVOVANPublish.PublishServiceSoap.GetPublishInvAsync(NORVOVANPublish.GetPublishInvRequest request) {
            return base.Channel.GetPublishInvAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.GetPublishInvResponse> GetPublishInvAsync(string account, string pass, string comtaxCode) {
            NORVOVANPublish.GetPublishInvRequest inValue = new NORVOVANPublish.GetPublishInvRequest();
            inValue.Body = new NORVOVANPublish.GetPublishInvRequestBody();
            inValue.Body.account = account;
            inValue.Body.pass = pass;
            inValue.Body.comtaxCode = comtaxCode;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).GetPublishInvAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.syncInvCancelResponse> NORVOVANPublish.PublishServiceSoap.syncInvCancelAsync(NORVOVANPublish.syncInvCancelRequest request) {
            return base.Channel.syncInvCancelAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.syncInvCancelResponse> syncInvCancelAsync(string Account, string Pass, string xmlInvCancel) {
            NORVOVANPublish.syncInvCancelRequest inValue = new NORVOVANPublish.syncInvCancelRequest();
            inValue.Body = new NORVOVANPublish.syncInvCancelRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.Pass = Pass;
            inValue.Body.xmlInvCancel = xmlInvCancel;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).syncInvCancelAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.getDateTimeServerResponse> NORVOVANPublish.PublishServiceSoap.getDateTimeServerAsync(NORVOVANPublish.getDateTimeServerRequest request) {
            return base.Channel.getDateTimeServerAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.getDateTimeServerResponse> getDateTimeServerAsync(string Account, string Pass) {
            NORVOVANPublish.getDateTimeServerRequest inValue = new NORVOVANPublish.getDateTimeServerRequest();
            inValue.Body = new NORVOVANPublish.getDateTimeServerRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.Pass = Pass;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).getDateTimeServerAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.syncClientInvoiceCancelResponse> NORVOVANPublish.PublishServiceSoap.syncClientInvoiceCancelAsync(NORVOVANPublish.syncClientInvoiceCancelRequest request) {
            return base.Channel.syncClientInvoiceCancelAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.syncClientInvoiceCancelResponse> syncClientInvoiceCancelAsync(string Account, string Pass, string xmlInvoiceCancel) {
            NORVOVANPublish.syncClientInvoiceCancelRequest inValue = new NORVOVANPublish.syncClientInvoiceCancelRequest();
            inValue.Body = new NORVOVANPublish.syncClientInvoiceCancelRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.Pass = Pass;
            inValue.Body.xmlInvoiceCancel = xmlInvoiceCancel;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).syncClientInvoiceCancelAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.ConvertForVerifyResponse> NORVOVANPublish.PublishServiceSoap.ConvertForVerifyAsync(NORVOVANPublish.ConvertForVerifyRequest request) {
            return base.Channel.ConvertForVerifyAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.ConvertForVerifyResponse> ConvertForVerifyAsync(string Account, string Pass, int Id) {
            NORVOVANPublish.ConvertForVerifyRequest inValue = new NORVOVANPublish.ConvertForVerifyRequest();
            inValue.Body = new NORVOVANPublish.ConvertForVerifyRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.Pass = Pass;
            inValue.Body.Id = Id;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).ConvertForVerifyAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.sendEmailResponse> NORVOVANPublish.PublishServiceSoap.sendEmailAsync(NORVOVANPublish.sendEmailRequest request) {
            return base.Channel.sendEmailAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.sendEmailResponse> sendEmailAsync(string username) {
            NORVOVANPublish.sendEmailRequest inValue = new NORVOVANPublish.sendEmailRequest();
            inValue.Body = new NORVOVANPublish.sendEmailRequestBody();
            inValue.Body.username = username;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).sendEmailAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.syncCertResponse> NORVOVANPublish.PublishServiceSoap.syncCertAsync(NORVOVANPublish.syncCertRequest request) {
            return base.Channel.syncCertAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.syncCertResponse> syncCertAsync(string Account, string Pass, string xmlCert) {
            NORVOVANPublish.syncCertRequest inValue = new NORVOVANPublish.syncCertRequest();
            inValue.Body = new NORVOVANPublish.syncCertRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.Pass = Pass;
            inValue.Body.xmlCert = xmlCert;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).syncCertAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.syncInvoicev2Response> NORVOVANPublish.PublishServiceSoap.syncInvoicev2Async(NORVOVANPublish.syncInvoicev2Request request) {
            return base.Channel.syncInvoicev2Async(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.syncInvoicev2Response> syncInvoicev2Async(string username, string password, string comtaxCode, string currentYear, string lastSync) {
            NORVOVANPublish.syncInvoicev2Request inValue = new NORVOVANPublish.syncInvoicev2Request();
            inValue.Body = new NORVOVANPublish.syncInvoicev2RequestBody();
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.comtaxCode = comtaxCode;
            inValue.Body.currentYear = currentYear;
            inValue.Body.lastSync = lastSync;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).syncInvoicev2Async(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.syncInvoiceResponse> NORVOVANPublish.PublishServiceSoap.syncInvoiceAsync(NORVOVANPublish.syncInvoiceRequest request) {
            return base.Channel.syncInvoiceAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.syncInvoiceResponse> syncInvoiceAsync(string username, string password, string comtaxCode, string lastSync) {
            NORVOVANPublish.syncInvoiceRequest inValue = new NORVOVANPublish.syncInvoiceRequest();
            inValue.Body = new NORVOVANPublish.syncInvoiceRequestBody();
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.comtaxCode = comtaxCode;
            inValue.Body.lastSync = lastSync;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).syncInvoiceAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.GetSingleInvoiceResponse> NORVOVANPublish.PublishServiceSoap.GetSingleInvoiceAsync(NORVOVANPublish.GetSingleInvoiceRequest request) {
            return base.Channel.GetSingleInvoiceAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.GetSingleInvoiceResponse> GetSingleInvoiceAsync(string username, string password, string comtaxcode, string pattern, string serial, string notax, int isReSync) {
            NORVOVANPublish.GetSingleInvoiceRequest inValue = new NORVOVANPublish.GetSingleInvoiceRequest();
            inValue.Body = new NORVOVANPublish.GetSingleInvoiceRequestBody();
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.comtaxcode = comtaxcode;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            inValue.Body.notax = notax;
            inValue.Body.isReSync = isReSync;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).GetSingleInvoiceAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.PaymentForVerifyResponse> NORVOVANPublish.PublishServiceSoap.PaymentForVerifyAsync(NORVOVANPublish.PaymentForVerifyRequest request) {
            return base.Channel.PaymentForVerifyAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.PaymentForVerifyResponse> PaymentForVerifyAsync(string Account, string Pass, int Id, int payment, string note) {
            NORVOVANPublish.PaymentForVerifyRequest inValue = new NORVOVANPublish.PaymentForVerifyRequest();
            inValue.Body = new NORVOVANPublish.PaymentForVerifyRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.Pass = Pass;
            inValue.Body.Id = Id;
            inValue.Body.payment = payment;
            inValue.Body.note = note;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).PaymentForVerifyAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.sendEmailAgainResponse> NORVOVANPublish.PublishServiceSoap.sendEmailAgainAsync(NORVOVANPublish.sendEmailAgainRequest request) {
            return base.Channel.sendEmailAgainAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.sendEmailAgainResponse> sendEmailAgainAsync(string username, string pattern, string xmlInvData) {
            NORVOVANPublish.sendEmailAgainRequest inValue = new NORVOVANPublish.sendEmailAgainRequest();
            inValue.Body = new NORVOVANPublish.sendEmailAgainRequestBody();
            inValue.Body.username = username;
            inValue.Body.pattern = pattern;
            inValue.Body.xmlInvData = xmlInvData;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).sendEmailAgainAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.getHashInvWithTokenResponse> NORVOVANPublish.PublishServiceSoap.getHashInvWithTokenAsync(NORVOVANPublish.getHashInvWithTokenRequest request) {
            return base.Channel.getHashInvWithTokenAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.getHashInvWithTokenResponse> getHashInvWithTokenAsync(string Account, string ACpass, string xmlInvData, string username, string password, string serialCert, int type, string invToken, string pattern, string serial, int convert) {
            NORVOVANPublish.getHashInvWithTokenRequest inValue = new NORVOVANPublish.getHashInvWithTokenRequest();
            inValue.Body = new NORVOVANPublish.getHashInvWithTokenRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.xmlInvData = xmlInvData;
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.serialCert = serialCert;
            inValue.Body.type = type;
            inValue.Body.invToken = invToken;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            inValue.Body.convert = convert;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).getHashInvWithTokenAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.publishInvWithTokenResponse> NORVOVANPublish.PublishServiceSoap.publishInvWithTokenAsync(NORVOVANPublish.publishInvWithTokenRequest request) {
            return base.Channel.publishInvWithTokenAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.publishInvWithTokenResponse> publishInvWithTokenAsync(string Account, string ACpass, string xmlInvData, string username, string password, string pattern, string serial) {
            NORVOVANPublish.publishInvWithTokenRequest inValue = new NORVOVANPublish.publishInvWithTokenRequest();
            inValue.Body = new NORVOVANPublish.publishInvWithTokenRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.xmlInvData = xmlInvData;
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).publishInvWithTokenAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.AdjustReplaceInvWithTokenResponse> NORVOVANPublish.PublishServiceSoap.AdjustReplaceInvWithTokenAsync(NORVOVANPublish.AdjustReplaceInvWithTokenRequest request) {
            return base.Channel.AdjustReplaceInvWithTokenAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.AdjustReplaceInvWithTokenResponse> AdjustReplaceInvWithTokenAsync(string Account, string ACpass, string xmlInvData, string username, string password, int type, string pattern, string serial) {
            NORVOVANPublish.AdjustReplaceInvWithTokenRequest inValue = new NORVOVANPublish.AdjustReplaceInvWithTokenRequest();
            inValue.Body = new NORVOVANPublish.AdjustReplaceInvWithTokenRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.xmlInvData = xmlInvData;
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.type = type;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).AdjustReplaceInvWithTokenAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.CancelInvoiceWithTokenResponse> NORVOVANPublish.PublishServiceSoap.CancelInvoiceWithTokenAsync(NORVOVANPublish.CancelInvoiceWithTokenRequest request) {
            return base.Channel.CancelInvoiceWithTokenAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.CancelInvoiceWithTokenResponse> CancelInvoiceWithTokenAsync(string Account, string ACpass, string xmlData, string username, string password, string pattern) {
            NORVOVANPublish.CancelInvoiceWithTokenRequest inValue = new NORVOVANPublish.CancelInvoiceWithTokenRequest();
            inValue.Body = new NORVOVANPublish.CancelInvoiceWithTokenRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.xmlData = xmlData;
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.pattern = pattern;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).CancelInvoiceWithTokenAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.rolBackWithTokenResponse> NORVOVANPublish.PublishServiceSoap.rolBackWithTokenAsync(NORVOVANPublish.rolBackWithTokenRequest request) {
            return base.Channel.rolBackWithTokenAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.rolBackWithTokenResponse> rolBackWithTokenAsync(string Account, string ACpass, string id, string username, string password, string pattern) {
            NORVOVANPublish.rolBackWithTokenRequest inValue = new NORVOVANPublish.rolBackWithTokenRequest();
            inValue.Body = new NORVOVANPublish.rolBackWithTokenRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.id = id;
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.pattern = pattern;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).rolBackWithTokenAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.importCertWithTokenResponse> NORVOVANPublish.PublishServiceSoap.importCertWithTokenAsync(NORVOVANPublish.importCertWithTokenRequest request) {
            return base.Channel.importCertWithTokenAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.importCertWithTokenResponse> importCertWithTokenAsync(string Account, string ACpass, string username, string password, string certStr) {
            NORVOVANPublish.importCertWithTokenRequest inValue = new NORVOVANPublish.importCertWithTokenRequest();
            inValue.Body = new NORVOVANPublish.importCertWithTokenRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.certStr = certStr;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).importCertWithTokenAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.getStatusInvResponse> NORVOVANPublish.PublishServiceSoap.getStatusInvAsync(NORVOVANPublish.getStatusInvRequest request) {
            return base.Channel.getStatusInvAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.getStatusInvResponse> getStatusInvAsync(string Account, string ACpass, string username, string password, string xmlFkeyInv, string pattern) {
            NORVOVANPublish.getStatusInvRequest inValue = new NORVOVANPublish.getStatusInvRequest();
            inValue.Body = new NORVOVANPublish.getStatusInvRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.xmlFkeyInv = xmlFkeyInv;
            inValue.Body.pattern = pattern;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).getStatusInvAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.getHashInvResponse> NORVOVANPublish.PublishServiceSoap.getHashInvAsync(NORVOVANPublish.getHashInvRequest request) {
            return base.Channel.getHashInvAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.getHashInvResponse> getHashInvAsync(string Account, string ACpass, string username, string password, string serialCert, string xmlFkeyInv, string pattern) {
            NORVOVANPublish.getHashInvRequest inValue = new NORVOVANPublish.getHashInvRequest();
            inValue.Body = new NORVOVANPublish.getHashInvRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.serialCert = serialCert;
            inValue.Body.xmlFkeyInv = xmlFkeyInv;
            inValue.Body.pattern = pattern;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).getHashInvAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.GetInvoiceByFkeyResponse> NORVOVANPublish.PublishServiceSoap.GetInvoiceByFkeyAsync(NORVOVANPublish.GetInvoiceByFkeyRequest request) {
            return base.Channel.GetInvoiceByFkeyAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.GetInvoiceByFkeyResponse> GetInvoiceByFkeyAsync(string username, string password, string comtaxcode, string pattern, string serial, string notax, string fkey) {
            NORVOVANPublish.GetInvoiceByFkeyRequest inValue = new NORVOVANPublish.GetInvoiceByFkeyRequest();
            inValue.Body = new NORVOVANPublish.GetInvoiceByFkeyRequestBody();
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.comtaxcode = comtaxcode;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            inValue.Body.notax = notax;
            inValue.Body.fkey = fkey;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).GetInvoiceByFkeyAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.GetInvoiceByFkeysResponse> NORVOVANPublish.PublishServiceSoap.GetInvoiceByFkeysAsync(NORVOVANPublish.GetInvoiceByFkeysRequest request) {
            return base.Channel.GetInvoiceByFkeysAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.GetInvoiceByFkeysResponse> GetInvoiceByFkeysAsync(string username, string password, string comtaxcode, NORVOVANPublish.ArrayOfString fkeys) {
            NORVOVANPublish.GetInvoiceByFkeysRequest inValue = new NORVOVANPublish.GetInvoiceByFkeysRequest();
            inValue.Body = new NORVOVANPublish.GetInvoiceByFkeysRequestBody();
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.comtaxcode = comtaxcode;
            inValue.Body.fkeys = fkeys;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).GetInvoiceByFkeysAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.GetInForPublishComResponse> NORVOVANPublish.PublishServiceSoap.GetInForPublishComAsync(NORVOVANPublish.GetInForPublishComRequest request) {
            return base.Channel.GetInForPublishComAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.GetInForPublishComResponse> GetInForPublishComAsync(string usernameService, string passwordService, string Pattern, string Serial, string DateFrom, string DateTo) {
            NORVOVANPublish.GetInForPublishComRequest inValue = new NORVOVANPublish.GetInForPublishComRequest();
            inValue.Body = new NORVOVANPublish.GetInForPublishComRequestBody();
            inValue.Body.usernameService = usernameService;
            inValue.Body.passwordService = passwordService;
            inValue.Body.Pattern = Pattern;
            inValue.Body.Serial = Serial;
            inValue.Body.DateFrom = DateFrom;
            inValue.Body.DateTo = DateTo;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).GetInForPublishComAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.SendAgainEmailServResponse> NORVOVANPublish.PublishServiceSoap.SendAgainEmailServAsync(NORVOVANPublish.SendAgainEmailServRequest request) {
            return base.Channel.SendAgainEmailServAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.SendAgainEmailServResponse> SendAgainEmailServAsync(string Account, string ACpass, string username, string password, string xmlDataInvoiceEmail, string hdPattern, string Serial) {
            NORVOVANPublish.SendAgainEmailServRequest inValue = new NORVOVANPublish.SendAgainEmailServRequest();
            inValue.Body = new NORVOVANPublish.SendAgainEmailServRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.xmlDataInvoiceEmail = xmlDataInvoiceEmail;
            inValue.Body.hdPattern = hdPattern;
            inValue.Body.Serial = Serial;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).SendAgainEmailServAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.GetDataInvHsmResponse> NORVOVANPublish.PublishServiceSoap.GetDataInvHsmAsync(NORVOVANPublish.GetDataInvHsmRequest request) {
            return base.Channel.GetDataInvHsmAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.GetDataInvHsmResponse> GetDataInvHsmAsync(string Account, string ACpass, string pattern, string serial, decimal no, decimal noNew, string publishDate, string arisingDate, string serialO, int noO, int type, string key, int isUpdate) {
            NORVOVANPublish.GetDataInvHsmRequest inValue = new NORVOVANPublish.GetDataInvHsmRequest();
            inValue.Body = new NORVOVANPublish.GetDataInvHsmRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            inValue.Body.no = no;
            inValue.Body.noNew = noNew;
            inValue.Body.publishDate = publishDate;
            inValue.Body.arisingDate = arisingDate;
            inValue.Body.serialO = serialO;
            inValue.Body.noO = noO;
            inValue.Body.type = type;
            inValue.Body.key = key;
            inValue.Body.isUpdate = isUpdate;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).GetDataInvHsmAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPublish.ImportAndPublishInvSignServiceResponse> NORVOVANPublish.PublishServiceSoap.ImportAndPublishInvSignServiceAsync(NORVOVANPublish.ImportAndPublishInvSignServiceRequest request) {
            return base.Channel.ImportAndPublishInvSignServiceAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPublish.ImportAndPublishInvSignServiceResponse> ImportAndPublishInvSignServiceAsync(string Account, string ACpass, string xmlInvData, string username, string password, int type, string invToken, string pattern, string serial, int convert) {
            NORVOVANPublish.ImportAndPublishInvSignServiceRequest inValue = new NORVOVANPublish.ImportAndPublishInvSignServiceRequest();
            inValue.Body = new NORVOVANPublish.ImportAndPublishInvSignServiceRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.xmlInvData = xmlInvData;
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.type = type;
            inValue.Body.invToken = invToken;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            inValue.Body.convert = convert;
            return ((NORVOVANPublish.PublishServiceSoap)(this)).ImportAndPublishInvSignServiceAsync(inValue);
        }
        
        public virtual System.Threading.Tasks.Task OpenAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }
        
        public virtual System.Threading.Tasks.Task CloseAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginClose(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndClose));
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.PublishServiceSoap)) {
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = int.MaxValue;
                result.AllowCookies = true;
                result.Security.Mode = System.ServiceModel.BasicHttpSecurityMode.Transport;
                return result;
            }
            if ((endpointConfiguration == EndpointConfiguration.PublishServiceSoap12)) {
                System.ServiceModel.Channels.CustomBinding result = new System.ServiceModel.Channels.CustomBinding();
                System.ServiceModel.Channels.TextMessageEncodingBindingElement textBindingElement = new System.ServiceModel.Channels.TextMessageEncodingBindingElement();
                textBindingElement.MessageVersion = System.ServiceModel.Channels.MessageVersion.CreateVersion(System.ServiceModel.EnvelopeVersion.Soap12, System.ServiceModel.Channels.AddressingVersion.None);
                result.Elements.Add(textBindingElement);
                System.ServiceModel.Channels.HttpsTransportBindingElement httpsBindingElement = new System.ServiceModel.Channels.HttpsTransportBindingElement();
                httpsBindingElement.AllowCookies = true;
                httpsBindingElement.MaxBufferSize = int.MaxValue;
                httpsBindingElement.MaxReceivedMessageSize = int.MaxValue;
                result.Elements.Add(httpsBindingElement);
                return result;
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.PublishServiceSoap)) {
                return new System.ServiceModel.EndpointAddress("https://tenant.publish-host.example/PublishService.asmx");
            }
            if ((endpointConfiguration == EndpointConfiguration.PublishServiceSoap12)) {
                return new System.ServiceModel.EndpointAddress("https://tenant.publish-host.example/PublishService.asmx");
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        public enum EndpointConfiguration {
            
            PublishServiceSoap,
            
            PublishServiceSoap12,
        }
    }
}
