namespace NORVOVANPortal {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    public partial class PortalServiceSoapClient : System.ServiceModel.ClientBase<NORVOVANPortal.PortalServiceSoap>, NORVOVANPortal.PortalServiceSoap {
        
        /// <summary>
        /// Implement this partial method to configure the service endpoint.
        /// </summary>
        /// <param name="serviceEndpoint">The endpoint to configure</param>
        /// <param name="clientCredentials">The client credentials</param>
        static partial void ConfigureEndpoint(System.ServiceModel.Description.ServiceEndpoint serviceEndpoint, System.ServiceModel.Description.ClientCredentials clientCredentials);
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PortalServiceSoapClient"/> class.
        /// </summary>
        public PortalServiceSoapClient(EndpointConfiguration endpointConfiguration) : 
                base(PortalServiceSoapClient.GetBindingForEndpoint(endpointConfiguration), PortalServiceSoapClient.GetEndpointAddress(endpointConfiguration)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
            ConfigureEndpoint(this.Endpoint, this.ClientCredentials);
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PortalServiceSoapClient"/> class.
        /// </summary>
        public PortalServiceSoapClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(PortalServiceSoapClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
            ConfigureEndpoint(this.Endpoint, this.ClientCredentials);
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PortalServiceSoapClient"/> class.
        /// </summary>
        public PortalServiceSoapClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(PortalServiceSoapClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
            this.Endpoint.Name = endpointConfiguration.ToString();
            ConfigureEndpoint(this.Endpoint, this.ClientCredentials);
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PortalServiceSoapClient"/> class.
        /// </summary>
        public PortalServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.listInvByCusResponse> NORVOVANPortal.PortalServiceSoap.listInvByCusAsync(NORVOVANPortal.listInvByCusRequest request) {
            return base.Channel.listInvByCusAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.listInvByCusResponse> listInvByCusAsync(string cusCode, string fromDate, string toDate, string userName, string userPass) {
            NORVOVANPortal.listInvByCusRequest inValue = new NORVOVANPortal.listInvByCusRequest();
            inValue.Body = new NORVOVANPortal.listInvByCusRequestBody();
            inValue.Body.cusCode = cusCode;
            inValue.Body.fromDate = fromDate;
            inValue.Body.toDate = toDate;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).listInvByCusAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.SearchInvResponse> NORVOVANPortal.PortalServiceSoap.SearchInvAsync(NORVOVANPortal.SearchInvRequest request) {
            return base.Channel.SearchInvAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.SearchInvResponse> SearchInvAsync(string cusCode, string pattern, string serial, string fromDate, string toDate, string invNumber, System.Nullable<int> invStatus, System.Nullable<int> page, System.Nullable<int> cussignStatus, System.Nullable<int> payment, string userName, string userPass) {
            NORVOVANPortal.SearchInvRequest inValue = new NORVOVANPortal.SearchInvRequest();
            inValue.Body = new NORVOVANPortal.SearchInvRequestBody();
            inValue.Body.cusCode = cusCode;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            inValue.Body.fromDate = fromDate;
            inValue.Body.toDate = toDate;
            inValue.Body.invNumber = invNumber;
            inValue.Body.invStatus = invStatus;
            inValue.Body.page = page;
            inValue.Body.cussignStatus = cussignStatus;
            inValue.Body.payment = payment;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).SearchInvAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.getCatalogViewResponse> NORVOVANPortal.PortalServiceSoap.getCatalogViewAsync(NORVOVANPortal.getCatalogViewRequest request) {
            return base.Channel.getCatalogViewAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.getCatalogViewResponse> getCatalogViewAsync(string invToken, string userName, string userPass) {
            NORVOVANPortal.getCatalogViewRequest inValue = new NORVOVANPortal.getCatalogViewRequest();
            inValue.Body = new NORVOVANPortal.getCatalogViewRequestBody();
            inValue.Body.invToken = invToken;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).getCatalogViewAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.getInvViewResponse> NORVOVANPortal.PortalServiceSoap.getInvViewAsync(NORVOVANPortal.getInvViewRequest request) {
            return base.Channel.getInvViewAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.getInvViewResponse> getInvViewAsync(string invToken, string userName, string userPass) {
            NORVOVANPortal.getInvViewRequest inValue = new NORVOVANPortal.getInvViewRequest();
            inValue.Body = new NORVOVANPortal.getInvViewRequestBody();
            inValue.Body.invToken = invToken;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).getInvViewAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.getInvViewNoPayResponse> NORVOVANPortal.PortalServiceSoap.getInvViewNoPayAsync(NORVOVANPortal.getInvViewNoPayRequest request) {
            return base.Channel.getInvViewNoPayAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.getInvViewNoPayResponse> getInvViewNoPayAsync(string invToken, string userName, string userPass) {
            NORVOVANPortal.getInvViewNoPayRequest inValue = new NORVOVANPortal.getInvViewNoPayRequest();
            inValue.Body = new NORVOVANPortal.getInvViewNoPayRequestBody();
            inValue.Body.invToken = invToken;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).getInvViewNoPayAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.convertForStoreResponse> NORVOVANPortal.PortalServiceSoap.convertForStoreAsync(NORVOVANPortal.convertForStoreRequest request) {
            return base.Channel.convertForStoreAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.convertForStoreResponse> convertForStoreAsync(string invToken, string userName, string userPass) {
            NORVOVANPortal.convertForStoreRequest inValue = new NORVOVANPortal.convertForStoreRequest();
            inValue.Body = new NORVOVANPortal.convertForStoreRequestBody();
            inValue.Body.invToken = invToken;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).convertForStoreAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.convertForVerifyResponse> NORVOVANPortal.PortalServiceSoap.convertForVerifyAsync(NORVOVANPortal.convertForVerifyRequest request) {
            return base.Channel.convertForVerifyAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.convertForVerifyResponse> convertForVerifyAsync(string invToken, string userName, string userPass) {
            NORVOVANPortal.convertForVerifyRequest inValue = new NORVOVANPortal.convertForVerifyRequest();
            inValue.Body = new NORVOVANPortal.convertForVerifyRequestBody();
            inValue.Body.invToken = invToken;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).convertForVerifyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.downloadInvResponse> NORVOVANPortal.PortalServiceSoap.downloadInvAsync(NORVOVANPortal.downloadInvRequest request) {
            return base.Channel.downloadInvAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.downloadInvResponse> downloadInvAsync(string invToken, string userName, string userPass) {
            NORVOVANPortal.downloadInvRequest inValue = new NORVOVANPortal.downloadInvRequest();
            inValue.Body = new NORVOVANPortal.downloadInvRequestBody();
            inValue.Body.invToken = invToken;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).downloadInvAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.downloadInvNoPayResponse> NORVOVANPortal.PortalServiceSoap.downloadInvNoPayAsync(NORVOVANPortal.downloadInvNoPayRequest request) {
            return base.Channel.downloadInvNoPayAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.downloadInvNoPayResponse> downloadInvNoPayAsync(string invToken, string userName, string userPass) {
            NORVOVANPortal.downloadInvNoPayRequest inValue = new NORVOVANPortal.downloadInvNoPayRequest();
            inValue.Body = new NORVOVANPortal.downloadInvNoPayRequestBody();
            inValue.Body.invToken = invToken;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).downloadInvNoPayAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.downloadInvPDFResponse> NORVOVANPortal.PortalServiceSoap.downloadInvPDFAsync(NORVOVANPortal.downloadInvPDFRequest request) {
            return base.Channel.downloadInvPDFAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.downloadInvPDFResponse> downloadInvPDFAsync(string token, string userName, string userPass) {
            NORVOVANPortal.downloadInvPDFRequest inValue = new NORVOVANPortal.downloadInvPDFRequest();
            inValue.Body = new NORVOVANPortal.downloadInvPDFRequestBody();
            inValue.Body.token = token;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).downloadInvPDFAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.downloadInvPDFNoPayResponse> NORVOVANPortal.PortalServiceSoap.downloadInvPDFNoPayAsync(NORVOVANPortal.downloadInvPDFNoPayRequest request) {
            return base.Channel.downloadInvPDFNoPayAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.downloadInvPDFNoPayResponse> downloadInvPDFNoPayAsync(string token, string userName, string userPass) {
            NORVOVANPortal.downloadInvPDFNoPayRequest inValue = new NORVOVANPortal.downloadInvPDFNoPayRequest();
            inValue.Body = new NORVOVANPortal.downloadInvPDFNoPayRequestBody();
            inValue.Body.token = token;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).downloadInvPDFNoPayAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.listInvByCusFkeyResponse> NORVOVANPortal.PortalServiceSoap.listInvByCusFkeyAsync(NORVOVANPortal.listInvByCusFkeyRequest request) {
            return base.Channel.listInvByCusFkeyAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.listInvByCusFkeyResponse> listInvByCusFkeyAsync(string key, string fromDate, string toDate, string userName, string userPass) {
            NORVOVANPortal.listInvByCusFkeyRequest inValue = new NORVOVANPortal.listInvByCusFkeyRequest();
            inValue.Body = new NORVOVANPortal.listInvByCusFkeyRequestBody();
            inValue.Body.key = key;
            inValue.Body.fromDate = fromDate;
            inValue.Body.toDate = toDate;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).listInvByCusFkeyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.listInvByCusFkeyVNPResponse> NORVOVANPortal.PortalServiceSoap.listInvByCusFkeyVNPAsync(NORVOVANPortal.listInvByCusFkeyVNPRequest request) {
            return base.Channel.listInvByCusFkeyVNPAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.listInvByCusFkeyVNPResponse> listInvByCusFkeyVNPAsync(string key, string fromDate, string toDate, string userName, string userPass) {
            NORVOVANPortal.listInvByCusFkeyVNPRequest inValue = new NORVOVANPortal.listInvByCusFkeyVNPRequest();
            inValue.Body = new NORVOVANPortal.listInvByCusFkeyVNPRequestBody();
            inValue.Body.key = key;
            inValue.Body.fromDate = fromDate;
            inValue.Body.toDate = toDate;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).listInvByCusFkeyVNPAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.getcatalogViewFkeyResponse> NORVOVANPortal.PortalServiceSoap.getcatalogViewFkeyAsync(NORVOVANPortal.getcatalogViewFkeyRequest request) {
            return base.Channel.getcatalogViewFkeyAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.getcatalogViewFkeyResponse> getcatalogViewFkeyAsync(string fkey, string userName, string userPass) {
            NORVOVANPortal.getcatalogViewFkeyRequest inValue = new NORVOVANPortal.getcatalogViewFkeyRequest();
            inValue.Body = new NORVOVANPortal.getcatalogViewFkeyRequestBody();
            inValue.Body.fkey = fkey;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).getcatalogViewFkeyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.downloadInvPDFFkeyResponse> NORVOVANPortal.PortalServiceSoap.downloadInvPDFFkeyAsync(NORVOVANPortal.downloadInvPDFFkeyRequest request) {
            return base.Channel.downloadInvPDFFkeyAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.downloadInvPDFFkeyResponse> downloadInvPDFFkeyAsync(string fkey, string userName, string userPass) {
            NORVOVANPortal.downloadInvPDFFkeyRequest inValue = new NORVOVANPortal.downloadInvPDFFkeyRequest();
            inValue.Body = new NORVOVANPortal.downloadInvPDFFkeyRequestBody();
            inValue.Body.fkey = fkey;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).downloadInvPDFFkeyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.downloadInvPDFFkeyNoPayResponse> NORVOVANPortal.PortalServiceSoap.downloadInvPDFFkeyNoPayAsync(NORVOVANPortal.downloadInvPDFFkeyNoPayRequest request) {
            return base.Channel.downloadInvPDFFkeyNoPayAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.downloadInvPDFFkeyNoPayResponse> downloadInvPDFFkeyNoPayAsync(string fkey, string userName, string userPass) {
            NORVOVANPortal.downloadInvPDFFkeyNoPayRequest inValue = new NORVOVANPortal.downloadInvPDFFkeyNoPayRequest();
            inValue.Body = new NORVOVANPortal.downloadInvPDFFkeyNoPayRequestBody();
            inValue.Body.fkey = fkey;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).downloadInvPDFFkeyNoPayAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.downloadNewInvPDFFkeyResponse> NORVOVANPortal.PortalServiceSoap.downloadNewInvPDFFkeyAsync(NORVOVANPortal.downloadNewInvPDFFkeyRequest request) {
            return base.Channel.downloadNewInvPDFFkeyAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.downloadNewInvPDFFkeyResponse> downloadNewInvPDFFkeyAsync(string fkey, string userName, string userPass) {
            NORVOVANPortal.downloadNewInvPDFFkeyRequest inValue = new NORVOVANPortal.downloadNewInvPDFFkeyRequest();
            inValue.Body = new NORVOVANPortal.downloadNewInvPDFFkeyRequestBody();
            inValue.Body.fkey = fkey;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).downloadNewInvPDFFkeyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.getInvViewFkeyByStaffResponse> NORVOVANPortal.PortalServiceSoap.getInvViewFkeyByStaffAsync(NORVOVANPortal.getInvViewFkeyByStaffRequest request) {
            return base.Channel.getInvViewFkeyByStaffAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.getInvViewFkeyByStaffResponse> getInvViewFkeyByStaffAsync(string fkey, string userName, string userPass) {
            NORVOVANPortal.getInvViewFkeyByStaffRequest inValue = new NORVOVANPortal.getInvViewFkeyByStaffRequest();
            inValue.Body = new NORVOVANPortal.getInvViewFkeyByStaffRequestBody();
            inValue.Body.fkey = fkey;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).getInvViewFkeyByStaffAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.getInvViewFkeyResponse> NORVOVANPortal.PortalServiceSoap.getInvViewFkeyAsync(NORVOVANPortal.getInvViewFkeyRequest request) {
            return base.Channel.getInvViewFkeyAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.getInvViewFkeyResponse> getInvViewFkeyAsync(string fkey, string userName, string userPass) {
            NORVOVANPortal.getInvViewFkeyRequest inValue = new NORVOVANPortal.getInvViewFkeyRequest();
            inValue.Body = new NORVOVANPortal.getInvViewFkeyRequestBody();
            inValue.Body.fkey = fkey;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).getInvViewFkeyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.getInvViewFkeyNoPayResponse> NORVOVANPortal.PortalServiceSoap.getInvViewFkeyNoPayAsync(NORVOVANPortal.getInvViewFkeyNoPayRequest request) {
            return base.Channel.getInvViewFkeyNoPayAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.getInvViewFkeyNoPayResponse> getInvViewFkeyNoPayAsync(string fkey, string userName, string userPass) {
            NORVOVANPortal.getInvViewFkeyNoPayRequest inValue = new NORVOVANPortal.getInvViewFkeyNoPayRequest();
            inValue.Body = new NORVOVANPortal.getInvViewFkeyNoPayRequestBody();
            inValue.Body.fkey = fkey;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).getInvViewFkeyNoPayAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.getNewInvViewFkeyResponse> NORVOVANPortal.PortalServiceSoap.getNewInvViewFkeyAsync(NORVOVANPortal.getNewInvViewFkeyRequest request) {
            return base.Channel.getNewInvViewFkeyAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.getNewInvViewFkeyResponse> getNewInvViewFkeyAsync(string fkey, string userName, string userPass) {
            NORVOVANPortal.getNewInvViewFkeyRequest inValue = new NORVOVANPortal.getNewInvViewFkeyRequest();
            inValue.Body = new NORVOVANPortal.getNewInvViewFkeyRequestBody();
            inValue.Body.fkey = fkey;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).getNewInvViewFkeyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.convertForStoreFkeyResponse> NORVOVANPortal.PortalServiceSoap.convertForStoreFkeyAsync(NORVOVANPortal.convertForStoreFkeyRequest request) {
            return base.Channel.convertForStoreFkeyAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.convertForStoreFkeyResponse> convertForStoreFkeyAsync(string fkey, string userName, string userPass) {
            NORVOVANPortal.convertForStoreFkeyRequest inValue = new NORVOVANPortal.convertForStoreFkeyRequest();
            inValue.Body = new NORVOVANPortal.convertForStoreFkeyRequestBody();
            inValue.Body.fkey = fkey;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).convertForStoreFkeyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.convertForVerifyFkeyResponse> NORVOVANPortal.PortalServiceSoap.convertForVerifyFkeyAsync(NORVOVANPortal.convertForVerifyFkeyRequest request) {
            return base.Channel.convertForVerifyFkeyAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.convertForVerifyFkeyResponse> convertForVerifyFkeyAsync(string fkey, string userName, string userPass) {
            NORVOVANPortal.convertForVerifyFkeyRequest inValue = new NORVOVANPortal.convertForVerifyFkeyRequest();
            inValue.Body = new NORVOVANPortal.convertForVerifyFkeyRequestBody();
            inValue.Body.fkey = fkey;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).convertForVerifyFkeyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.downloadInvFkeyResponse> NORVOVANPortal.PortalServiceSoap.downloadInvFkeyAsync(NORVOVANPortal.downloadInvFkeyRequest request) {
            return base.Channel.downloadInvFkeyAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.downloadInvFkeyResponse> downloadInvFkeyAsync(string fkey, string userName, string userPass) {
            NORVOVANPortal.downloadInvFkeyRequest inValue = new NORVOVANPortal.downloadInvFkeyRequest();
            inValue.Body = new NORVOVANPortal.downloadInvFkeyRequestBody();
            inValue.Body.fkey = fkey;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).downloadInvFkeyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.downloadInvFkeyNoPayResponse> NORVOVANPortal.PortalServiceSoap.downloadInvFkeyNoPayAsync(NORVOVANPortal.downloadInvFkeyNoPayRequest request) {
            return base.Channel.downloadInvFkeyNoPayAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.downloadInvFkeyNoPayResponse> downloadInvFkeyNoPayAsync(string fkey, string userName, string userPass) {
            NORVOVANPortal.downloadInvFkeyNoPayRequest inValue = new NORVOVANPortal.downloadInvFkeyNoPayRequest();
            inValue.Body = new NORVOVANPortal.downloadInvFkeyNoPayRequestBody();
            inValue.Body.fkey = fkey;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).downloadInvFkeyNoPayAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.getDigestResponse> NORVOVANPortal.PortalServiceSoap.getDigestAsync(NORVOVANPortal.getDigestRequest request) {
            return base.Channel.getDigestAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.getDigestResponse> getDigestAsync(string cusCode, string invToken, string userName, string userPass) {
            NORVOVANPortal.getDigestRequest inValue = new NORVOVANPortal.getDigestRequest();
            inValue.Body = new NORVOVANPortal.getDigestRequestBody();
            inValue.Body.cusCode = cusCode;
            inValue.Body.invToken = invToken;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).getDigestAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.ConfirmSigantureResponse> NORVOVANPortal.PortalServiceSoap.ConfirmSigantureAsync(NORVOVANPortal.ConfirmSigantureRequest request) {
            return base.Channel.ConfirmSigantureAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.ConfirmSigantureResponse> ConfirmSigantureAsync(string signValue, string invToken, string userName, string userPass) {
            NORVOVANPortal.ConfirmSigantureRequest inValue = new NORVOVANPortal.ConfirmSigantureRequest();
            inValue.Body = new NORVOVANPortal.ConfirmSigantureRequestBody();
            inValue.Body.signValue = signValue;
            inValue.Body.invToken = invToken;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).ConfirmSigantureAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.getCusResponse> NORVOVANPortal.PortalServiceSoap.getCusAsync(NORVOVANPortal.getCusRequest request) {
            return base.Channel.getCusAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.getCusResponse> getCusAsync(string cusCode, string userName, string userPass) {
            NORVOVANPortal.getCusRequest inValue = new NORVOVANPortal.getCusRequest();
            inValue.Body = new NORVOVANPortal.getCusRequestBody();
            inValue.Body.cusCode = cusCode;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).getCusAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.getStaffResponse> NORVOVANPortal.PortalServiceSoap.getStaffAsync(NORVOVANPortal.getStaffRequest request) {
            return base.Channel.getStaffAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.getStaffResponse> getStaffAsync(string accountName, string userName, string userPass) {
            NORVOVANPortal.getStaffRequest inValue = new NORVOVANPortal.getStaffRequest();
            inValue.Body = new NORVOVANPortal.getStaffRequestBody();
            inValue.Body.accountName = accountName;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).getStaffAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.listInvFromNoToNoResponse> NORVOVANPortal.PortalServiceSoap.listInvFromNoToNoAsync(NORVOVANPortal.listInvFromNoToNoRequest request) {
            return base.Channel.listInvFromNoToNoAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.listInvFromNoToNoResponse> listInvFromNoToNoAsync(string invFromNo, string invToNo, string invPattern, string invSerial, string userName, string userPass) {
            NORVOVANPortal.listInvFromNoToNoRequest inValue = new NORVOVANPortal.listInvFromNoToNoRequest();
            inValue.Body = new NORVOVANPortal.listInvFromNoToNoRequestBody();
            inValue.Body.invFromNo = invFromNo;
            inValue.Body.invToNo = invToNo;
            inValue.Body.invPattern = invPattern;
            inValue.Body.invSerial = invSerial;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).listInvFromNoToNoAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.loginportalResponse> NORVOVANPortal.PortalServiceSoap.loginportalAsync(NORVOVANPortal.loginportalRequest request) {
            return base.Channel.loginportalAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.loginportalResponse> loginportalAsync(string Account, string ACpass, string userName, string pass, string comid) {
            NORVOVANPortal.loginportalRequest inValue = new NORVOVANPortal.loginportalRequest();
            inValue.Body = new NORVOVANPortal.loginportalRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.userName = userName;
            inValue.Body.pass = pass;
            inValue.Body.comid = comid;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).loginportalAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.forgetpassResponse> NORVOVANPortal.PortalServiceSoap.forgetpassAsync(NORVOVANPortal.forgetpassRequest request) {
            return base.Channel.forgetpassAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.forgetpassResponse> forgetpassAsync(string Account, string userName, string pass, string comid) {
            NORVOVANPortal.forgetpassRequest inValue = new NORVOVANPortal.forgetpassRequest();
            inValue.Body = new NORVOVANPortal.forgetpassRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.userName = userName;
            inValue.Body.pass = pass;
            inValue.Body.comid = comid;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).forgetpassAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.changepasswordResponse> NORVOVANPortal.PortalServiceSoap.changepasswordAsync(NORVOVANPortal.changepasswordRequest request) {
            return base.Channel.changepasswordAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.changepasswordResponse> changepasswordAsync(string Account, string oldpassword, string newpassword, string userName, string pass, string comid) {
            NORVOVANPortal.changepasswordRequest inValue = new NORVOVANPortal.changepasswordRequest();
            inValue.Body = new NORVOVANPortal.changepasswordRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.oldpassword = oldpassword;
            inValue.Body.newpassword = newpassword;
            inValue.Body.userName = userName;
            inValue.Body.pass = pass;
            inValue.Body.comid = comid;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).changepasswordAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.listCompanyResponse> NORVOVANPortal.PortalServiceSoap.listCompanyAsync(NORVOVANPortal.listCompanyRequest request) {
            return base.Channel.listCompanyAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.listCompanyResponse> listCompanyAsync(string userName, string pass, string comid, string comtaxcode) {
            NORVOVANPortal.listCompanyRequest inValue = new NORVOVANPortal.listCompanyRequest();
            inValue.Body = new NORVOVANPortal.listCompanyRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.pass = pass;
            inValue.Body.comid = comid;
            inValue.Body.comtaxcode = comtaxcode;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).listCompanyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.listPatternByComResponse> NORVOVANPortal.PortalServiceSoap.listPatternByComAsync(NORVOVANPortal.listPatternByComRequest request) {
            return base.Channel.listPatternByComAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.listPatternByComResponse> listPatternByComAsync(string userName, string pass, string comid) {
            NORVOVANPortal.listPatternByComRequest inValue = new NORVOVANPortal.listPatternByComRequest();
            inValue.Body = new NORVOVANPortal.listPatternByComRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.pass = pass;
            inValue.Body.comid = comid;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).listPatternByComAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.convertForVerifyBase64HtmlByFkeyResponse> NORVOVANPortal.PortalServiceSoap.convertForVerifyBase64HtmlByFkeyAsync(NORVOVANPortal.convertForVerifyBase64HtmlByFkeyRequest request) {
            return base.Channel.convertForVerifyBase64HtmlByFkeyAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.convertForVerifyBase64HtmlByFkeyResponse> convertForVerifyBase64HtmlByFkeyAsync(string fkey, string userName, string userPass) {
            NORVOVANPortal.convertForVerifyBase64HtmlByFkeyRequest inValue = new NORVOVANPortal.convertForVerifyBase64HtmlByFkeyRequest();
            inValue.Body = new NORVOVANPortal.convertForVerifyBase64HtmlByFkeyRequestBody();
            inValue.Body.fkey = fkey;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).convertForVerifyBase64HtmlByFkeyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<NORVOVANPortal.convertForStoreBase64HtmlByFkeyResponse> NORVOVANPortal.PortalServiceSoap.convertForStoreBase64HtmlByFkeyAsync(NORVOVANPortal.convertForStoreBase64HtmlByFkeyRequest request) {
            return base.Channel.convertForStoreBase64HtmlByFkeyAsync(request);
        }
        
        public System.Threading.Tasks.Task<NORVOVANPortal.convertForStoreBase64HtmlByFkeyResponse> convertForStoreBase64HtmlByFkeyAsync(string fkey, string userName, string userPass) {
            NORVOVANPortal.convertForStoreBase64HtmlByFkeyRequest inValue = new NORVOVANPortal.convertForStoreBase64HtmlByFkeyRequest();
            inValue.Body = new NORVOVANPortal.convertForStoreBase64HtmlByFkeyRequestBody();
            inValue.Body.fkey = fkey;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((NORVOVANPortal.PortalServiceSoap)(this)).convertForStoreBase64HtmlByFkeyAsync(inValue);
        }
        
        public virtual System.Threading.Tasks.Task OpenAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }
        
        public virtual System.Threading.Tasks.Task CloseAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginClose(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndClose));
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.PortalServiceSoap)) {
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = int.MaxValue;
                result.AllowCookies = true;
                result.Security.Mode = System.ServiceModel.BasicHttpSecurityMode.Transport;
                return result;
            }
            if ((endpointConfiguration == EndpointConfiguration.PortalServiceSoap12)) {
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
            if ((endpointConfiguration == EndpointConfiguration.PortalServiceSoap)) {
                return new System.ServiceModel.EndpointAddress("https://demo-portal.example/Portalservice.asmx");
            }
            if ((endpointConfiguration == EndpointConfiguration.PortalServiceSoap12)) {
                return new System.ServiceModel.EndpointAddress("https://demo-portal.example/Portalservice.asmx");
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        public enum EndpointConfiguration {
            
            PortalServiceSoap,
            
            PortalServiceSoap12,
        }
    }
}
