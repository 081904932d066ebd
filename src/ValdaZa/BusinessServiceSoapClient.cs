namespace ValdaZa {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    public class BusinessServiceSoapClient : System.ServiceModel.ClientBase<BusinessServiceSoap>, BusinessServiceSoap {
        
        public BusinessServiceSoapClient(EndpointConfiguration endpointConfiguration) : 
                base(BusinessServiceSoapClient.GetBindingForEndpoint(endpointConfiguration), BusinessServiceSoapClient.GetEndpointAddress(endpointConfiguration)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public BusinessServiceSoapClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(BusinessServiceSoapClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public BusinessServiceSoapClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(BusinessServiceSoapClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public BusinessServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<replaceInvResponse> BusinessServiceSoap.replaceInvAsync(replaceInvRequest request) {
            return base.Channel.replaceInvAsync(request);
        }
        
        public System.Threading.Tasks.Task<replaceInvResponse> replaceInvAsync(string Account, string ACpass, string xmlInvData, string username, string pass, string fkey, System.Nullable<int> convert) {
            replaceInvRequest inValue = new replaceInvRequest();
            inValue.Body = new replaceInvRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.xmlInvData = xmlInvData;
            inValue.Body.username = username;
            inValue.Body.pass = pass;
            inValue.Body.fkey = fkey;
            inValue.Body.convert = convert;
            return ((BusinessServiceSoap)(this)).replaceInvAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ReplaceInvoiceActionResponse> BusinessServiceSoap.ReplaceInvoiceActionAsync(ReplaceInvoiceActionRequest request) {
            return base.Channel.ReplaceInvoiceActionAsync(request);
        }
        
        public System.Threading.Tasks.Task<ReplaceInvoiceActionResponse> ReplaceInvoiceActionAsync(string Account, string ACpass, string xmlInvData, string username, string pass, string fkey, string Attachfile, System.Nullable<int> convert, string pattern, string serial) {
            ReplaceInvoiceActionRequest inValue = new ReplaceInvoiceActionRequest();
            inValue.Body = new ReplaceInvoiceActionRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.xmlInvData = xmlInvData;
            inValue.Body.username = username;
            inValue.Body.pass = pass;
            inValue.Body.fkey = fkey;
            inValue.Body.Attachfile = Attachfile;
            inValue.Body.convert = convert;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            return ((BusinessServiceSoap)(this)).ReplaceInvoiceActionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ReplaceActionAssignedNoResponse> BusinessServiceSoap.ReplaceActionAssignedNoAsync(ReplaceActionAssignedNoRequest request) {
            return base.Channel.ReplaceActionAssignedNoAsync(request);
        }
        
        public System.Threading.Tasks.Task<ReplaceActionAssignedNoResponse> ReplaceActionAssignedNoAsync(string Account, string ACpass, string xmlInvData, string username, string pass, string fkey, string Attachfile, System.Nullable<int> convert, string pattern, string serial) {
            ReplaceActionAssignedNoRequest inValue = new ReplaceActionAssignedNoRequest();
            inValue.Body = new ReplaceActionAssignedNoRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.xmlInvData = xmlInvData;
            inValue.Body.username = username;
            inValue.Body.pass = pass;
            inValue.Body.fkey = fkey;
            inValue.Body.Attachfile = Attachfile;
            inValue.Body.convert = convert;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            return ((BusinessServiceSoap)(this)).ReplaceActionAssignedNoAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ReplaceInvoiceResponse> BusinessServiceSoap.ReplaceInvoiceAsync(ReplaceInvoiceRequest request) {
            return base.Channel.ReplaceInvoiceAsync(request);
        }
        
        public System.Threading.Tasks.Task<ReplaceInvoiceResponse> ReplaceInvoiceAsync(string Account, string ACpass, string xmlInvData, string username, string pass, string fkey, string AttachFile, System.Nullable<int> convert) {
            ReplaceInvoiceRequest inValue = new ReplaceInvoiceRequest();
            inValue.Body = new ReplaceInvoiceRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.xmlInvData = xmlInvData;
            inValue.Body.username = username;
            inValue.Body.pass = pass;
            inValue.Body.fkey = fkey;
            inValue.Body.AttachFile = AttachFile;
            inValue.Body.convert = convert;
            return ((BusinessServiceSoap)(this)).ReplaceInvoiceAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<adjustInvResponse> BusinessServiceSoap.adjustInvAsync(adjustInvRequest request) {
            return base.Channel.adjustInvAsync(request);
        }
        
        public System.Threading.Tasks.Task<adjustInvResponse> adjustInvAsync(string Account, string ACpass, string xmlInvData, string username, string pass, string fkey, System.Nullable<int> convert) {
            adjustInvRequest inValue = new adjustInvRequest();
            inValue.Body = new adjustInvRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.xmlInvData = xmlInvData;
            inValue.Body.username = username;
            inValue.Body.pass = pass;
            inValue.Body.fkey = fkey;
            inValue.Body.convert = convert;
            return ((BusinessServiceSoap)(this)).adjustInvAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AdjustInvoiceActionResponse> BusinessServiceSoap.AdjustInvoiceActionAsync(AdjustInvoiceActionRequest request) {
            return base.Channel.AdjustInvoiceActionAsync(request);
        }
        
        public System.Threading.Tasks.Task<AdjustInvoiceActionResponse> AdjustInvoiceActionAsync(string Account, string ACpass, string xmlInvData, string username, string pass, string fkey, string AttachFile, System.Nullable<int> convert, string pattern, string serial) {
            AdjustInvoiceActionRequest inValue = new AdjustInvoiceActionRequest();
            inValue.Body = new AdjustInvoiceActionRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.xmlInvData = xmlInvData;
            inValue.Body.username = username;
            inValue.Body.pass = pass;
            inValue.Body.fkey = fkey;
            inValue.Body.AttachFile = AttachFile;
            inValue.Body.convert = convert;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            return ((BusinessServiceSoap)(this)).AdjustInvoiceActionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AdjustActionAssignedNoResponse> BusinessServiceSoap.AdjustActionAssignedNoAsync(AdjustActionAssignedNoRequest request) {
            return base.Channel.AdjustActionAssignedNoAsync(request);
        }
        
        public System.Threading.Tasks.Task<AdjustActionAssignedNoResponse> AdjustActionAssignedNoAsync(string Account, string ACpass, string xmlInvData, string username, string pass, string fkey, string AttachFile, System.Nullable<int> convert, string pattern, string serial) {
            AdjustActionAssignedNoRequest inValue = new AdjustActionAssignedNoRequest();
            inValue.Body = new AdjustActionAssignedNoRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.xmlInvData = xmlInvData;
            inValue.Body.username = username;
            inValue.Body.pass = pass;
            inValue.Body.fkey = fkey;
            inValue.Body.AttachFile = AttachFile;
            inValue.Body.convert = convert;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            return ((BusinessServiceSoap)(this)).AdjustActionAssignedNoAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AdjustInvoiceResponse> BusinessServiceSoap.AdjustInvoiceAsync(AdjustInvoiceRequest request) {
            return base.Channel.AdjustInvoiceAsync(request);
        }
        
        public System.Threading.Tasks.Task<AdjustInvoiceResponse> AdjustInvoiceAsync(string Account, string ACpass, string xmlInvData, string username, string pass, string fkey, string AttachFile, System.Nullable<int> convert) {
            AdjustInvoiceRequest inValue = new AdjustInvoiceRequest();
            inValue.Body = new AdjustInvoiceRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.xmlInvData = xmlInvData;
            inValue.Body.username = username;
            inValue.Body.pass = pass;
            inValue.Body.fkey = fkey;
            inValue.Body.AttachFile = AttachFile;
            inValue.Body.convert = convert;
            return ((BusinessServiceSoap)(this)).AdjustInvoiceAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<cancelInvResponse> BusinessServiceSoap.cancelInvAsync(cancelInvRequest request) {
            return base.Channel.cancelInvAsync(request);
        }
        
        public System.Threading.Tasks.Task<cancelInvResponse> cancelInvAsync(string Account, string ACpass, string fkey, string userName, string userPass) {
            cancelInvRequest inValue = new cancelInvRequest();
            inValue.Body = new cancelInvRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.fkey = fkey;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((BusinessServiceSoap)(this)).cancelInvAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<cancelInvNoPayResponse> BusinessServiceSoap.cancelInvNoPayAsync(cancelInvNoPayRequest request) {
            return base.Channel.cancelInvNoPayAsync(request);
        }
        
        public System.Threading.Tasks.Task<cancelInvNoPayResponse> cancelInvNoPayAsync(string Account, string ACpass, string fkey, string userName, string userPass) {
            cancelInvNoPayRequest inValue = new cancelInvNoPayRequest();
            inValue.Body = new cancelInvNoPayRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.fkey = fkey;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((BusinessServiceSoap)(this)).cancelInvNoPayAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<cancelInvSignFileResponse> BusinessServiceSoap.cancelInvSignFileAsync(cancelInvSignFileRequest request) {
            return base.Channel.cancelInvSignFileAsync(request);
        }
        
        public System.Threading.Tasks.Task<cancelInvSignFileResponse> cancelInvSignFileAsync(string Account, string ACpass, string fkey, string userName, string userPass, string note) {
            cancelInvSignFileRequest inValue = new cancelInvSignFileRequest();
            inValue.Body = new cancelInvSignFileRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.fkey = fkey;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            inValue.Body.note = note;
            return ((BusinessServiceSoap)(this)).cancelInvSignFileAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<cancelInvSignFileNoPayResponse> BusinessServiceSoap.cancelInvSignFileNoPayAsync(cancelInvSignFileNoPayRequest request) {
            return base.Channel.cancelInvSignFileNoPayAsync(request);
        }
        
        public System.Threading.Tasks.Task<cancelInvSignFileNoPayResponse> cancelInvSignFileNoPayAsync(string Account, string ACpass, string fkey, string userName, string userPass, string note) {
            cancelInvSignFileNoPayRequest inValue = new cancelInvSignFileNoPayRequest();
            inValue.Body = new cancelInvSignFileNoPayRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.fkey = fkey;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            inValue.Body.note = note;
            return ((BusinessServiceSoap)(this)).cancelInvSignFileNoPayAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<poolingInvResponse> BusinessServiceSoap.poolingInvAsync(poolingInvRequest request) {
            return base.Channel.poolingInvAsync(request);
        }
        
        public System.Threading.Tasks.Task<poolingInvResponse> poolingInvAsync(string userName, string passWord, byte[] invData, string pattern) {
            poolingInvRequest inValue = new poolingInvRequest();
            inValue.Body = new poolingInvRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.passWord = passWord;
            inValue.Body.invData = invData;
            inValue.Body.pattern = pattern;
            return ((BusinessServiceSoap)(this)).poolingInvAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetInvbyFkeyResponse> BusinessServiceSoap.GetInvbyFkeyAsync(GetInvbyFkeyRequest request) {
            return base.Channel.GetInvbyFkeyAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetInvbyFkeyResponse> GetInvbyFkeyAsync(string fkey, string username, string pass) {
            GetInvbyFkeyRequest inValue = new GetInvbyFkeyRequest();
            inValue.Body = new GetInvbyFkeyRequestBody();
            inValue.Body.fkey = fkey;
            inValue.Body.username = username;
            inValue.Body.pass = pass;
            return ((BusinessServiceSoap)(this)).GetInvbyFkeyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<reportInvUsedResponse> BusinessServiceSoap.reportInvUsedAsync(reportInvUsedRequest request) {
            return base.Channel.reportInvUsedAsync(request);
        }
        
        public System.Threading.Tasks.Task<reportInvUsedResponse> reportInvUsedAsync(int year, int quarter, int currentQuater, string username, string pass) {
            reportInvUsedRequest inValue = new reportInvUsedRequest();
            inValue.Body = new reportInvUsedRequestBody();
            inValue.Body.year = year;
            inValue.Body.quarter = quarter;
            inValue.Body.currentQuater = currentQuater;
            inValue.Body.username = username;
            inValue.Body.pass = pass;
            return ((BusinessServiceSoap)(this)).reportInvUsedAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<reportMonthResponse> BusinessServiceSoap.reportMonthAsync(reportMonthRequest request) {
            return base.Channel.reportMonthAsync(request);
        }
        
        public System.Threading.Tasks.Task<reportMonthResponse> reportMonthAsync(int year, int month, string username, string pass) {
            reportMonthRequest inValue = new reportMonthRequest();
            inValue.Body = new reportMonthRequestBody();
            inValue.Body.year = year;
            inValue.Body.month = month;
            inValue.Body.username = username;
            inValue.Body.pass = pass;
            return ((BusinessServiceSoap)(this)).reportMonthAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<deliverInvFkeyResponse> BusinessServiceSoap.deliverInvFkeyAsync(deliverInvFkeyRequest request) {
            return base.Channel.deliverInvFkeyAsync(request);
        }
        
        public System.Threading.Tasks.Task<deliverInvFkeyResponse> deliverInvFkeyAsync(string lstFkey, string userName, string userPass) {
            deliverInvFkeyRequest inValue = new deliverInvFkeyRequest();
            inValue.Body = new deliverInvFkeyRequestBody();
            inValue.Body.lstFkey = lstFkey;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((BusinessServiceSoap)(this)).deliverInvFkeyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<deliverInvResponse> BusinessServiceSoap.deliverInvAsync(deliverInvRequest request) {
            return base.Channel.deliverInvAsync(request);
        }
        
        public System.Threading.Tasks.Task<deliverInvResponse> deliverInvAsync(string lstInvToken, string userName, string userPass) {
            deliverInvRequest inValue = new deliverInvRequest();
            inValue.Body = new deliverInvRequestBody();
            inValue.Body.lstInvToken = lstInvToken;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((BusinessServiceSoap)(this)).deliverInvAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<confirmPaymentResponse> BusinessServiceSoap.confirmPaymentAsync(confirmPaymentRequest request) {
            return base.Channel.confirmPaymentAsync(request);
        }
        
        public System.Threading.Tasks.Task<confirmPaymentResponse> confirmPaymentAsync(string lstInvToken, string userName, string userPass) {
            confirmPaymentRequest inValue = new confirmPaymentRequest();
            inValue.Body = new confirmPaymentRequestBody();
            inValue.Body.lstInvToken = lstInvToken;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((BusinessServiceSoap)(this)).confirmPaymentAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<confirmPaymentDetailResponse> BusinessServiceSoap.confirmPaymentDetailAsync(confirmPaymentDetailRequest request) {
            return base.Channel.confirmPaymentDetailAsync(request);
        }
        
        public System.Threading.Tasks.Task<confirmPaymentDetailResponse> confirmPaymentDetailAsync(string lstInvToken, string userName, string userPass) {
            confirmPaymentDetailRequest inValue = new confirmPaymentDetailRequest();
            inValue.Body = new confirmPaymentDetailRequestBody();
            inValue.Body.lstInvToken = lstInvToken;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((BusinessServiceSoap)(this)).confirmPaymentDetailAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<unConfirmPaymentResponse> BusinessServiceSoap.unConfirmPaymentAsync(unConfirmPaymentRequest request) {
            return base.Channel.unConfirmPaymentAsync(request);
        }
        
        public System.Threading.Tasks.Task<unConfirmPaymentResponse> unConfirmPaymentAsync(string lstInvToken, string userName, string userPass) {
            unConfirmPaymentRequest inValue = new unConfirmPaymentRequest();
            inValue.Body = new unConfirmPaymentRequestBody();
            inValue.Body.lstInvToken = lstInvToken;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((BusinessServiceSoap)(this)).unConfirmPaymentAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<confirmPaymentFkeyResponse> BusinessServiceSoap.confirmPaymentFkeyAsync(confirmPaymentFkeyRequest request) {
            return base.Channel.confirmPaymentFkeyAsync(request);
        }
        
        public System.Threading.Tasks.Task<confirmPaymentFkeyResponse> confirmPaymentFkeyAsync(string lstFkey, string userName, string userPass) {
            confirmPaymentFkeyRequest inValue = new confirmPaymentFkeyRequest();
            inValue.Body = new confirmPaymentFkeyRequestBody();
            inValue.Body.lstFkey = lstFkey;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((BusinessServiceSoap)(this)).confirmPaymentFkeyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<confirmPaymentDetailFkeyResponse> BusinessServiceSoap.confirmPaymentDetailFkeyAsync(confirmPaymentDetailFkeyRequest request) {
            return base.Channel.confirmPaymentDetailFkeyAsync(request);
        }
        
        public System.Threading.Tasks.Task<confirmPaymentDetailFkeyResponse> confirmPaymentDetailFkeyAsync(string lstFkey, string userName, string userPass) {
            confirmPaymentDetailFkeyRequest inValue = new confirmPaymentDetailFkeyRequest();
            inValue.Body = new confirmPaymentDetailFkeyRequestBody();
            inValue.Body.lstFkey = lstFkey;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((BusinessServiceSoap)(this)).confirmPaymentDetailFkeyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<confirmPaymentFkeyVNPResponse> BusinessServiceSoap.confirmPaymentFkeyVNPAsync(confirmPaymentFkeyVNPRequest request) {
            return base.Channel.confirmPaymentFkeyVNPAsync(request);
        }
        
        public System.Threading.Tasks.Task<confirmPaymentFkeyVNPResponse> confirmPaymentFkeyVNPAsync(string lstFkey, bool isEmail, string userName, string userPass) {
            confirmPaymentFkeyVNPRequest inValue = new confirmPaymentFkeyVNPRequest();
            inValue.Body = new confirmPaymentFkeyVNPRequestBody();
            inValue.Body.lstFkey = lstFkey;
            inValue.Body.isEmail = isEmail;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((BusinessServiceSoap)(this)).confirmPaymentFkeyVNPAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UnConfirmPaymentFkeyResponse> BusinessServiceSoap.UnConfirmPaymentFkeyAsync(UnConfirmPaymentFkeyRequest request) {
            return base.Channel.UnConfirmPaymentFkeyAsync(request);
        }
        
        public System.Threading.Tasks.Task<UnConfirmPaymentFkeyResponse> UnConfirmPaymentFkeyAsync(string lstFkey, string userName, string userPass) {
            UnConfirmPaymentFkeyRequest inValue = new UnConfirmPaymentFkeyRequest();
            inValue.Body = new UnConfirmPaymentFkeyRequestBody();
            inValue.Body.lstFkey = lstFkey;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((BusinessServiceSoap)(this)).UnConfirmPaymentFkeyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UnConfirmPaymentFkeyVNPResponse> BusinessServiceSoap.UnConfirmPaymentFkeyVNPAsync(UnConfirmPaymentFkeyVNPRequest request) {
            return base.Channel.UnConfirmPaymentFkeyVNPAsync(request);
        }
        
        public System.Threading.Tasks.Task<UnConfirmPaymentFkeyVNPResponse> UnConfirmPaymentFkeyVNPAsync(string lstFkey, string userName, string userPass) {
            UnConfirmPaymentFkeyVNPRequest inValue = new UnConfirmPaymentFkeyVNPRequest();
            inValue.Body = new UnConfirmPaymentFkeyVNPRequestBody();
            inValue.Body.lstFkey = lstFkey;
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((BusinessServiceSoap)(this)).UnConfirmPaymentFkeyVNPAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ResetTemResponse> BusinessServiceSoap.ResetTemAsync(ResetTemRequest request) {
            return base.Channel.ResetTemAsync(request);
        }
        
        public System.Threading.Tasks.Task<ResetTemResponse> ResetTemAsync(string username, string password) {
            ResetTemRequest inValue = new ResetTemRequest();
            inValue.Body = new ResetTemRequestBody();
            inValue.Body.username = username;
            inValue.Body.password = password;
            return ((BusinessServiceSoap)(this)).ResetTemAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllRolesbyAccResponse> BusinessServiceSoap.GetAllRolesbyAccAsync(GetAllRolesbyAccRequest request) {
            return base.Channel.GetAllRolesbyAccAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAllRolesbyAccResponse> GetAllRolesbyAccAsync(string usernameService, string passwordService) {
            GetAllRolesbyAccRequest inValue = new GetAllRolesbyAccRequest();
            inValue.Body = new GetAllRolesbyAccRequestBody();
            inValue.Body.usernameService = usernameService;
            inValue.Body.passwordService = passwordService;
            return ((BusinessServiceSoap)(this)).GetAllRolesbyAccAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CreateNewUserbyAccResponse> BusinessServiceSoap.CreateNewUserbyAccAsync(CreateNewUserbyAccRequest request) {
            return base.Channel.CreateNewUserbyAccAsync(request);
        }
        
        public System.Threading.Tasks.Task<CreateNewUserbyAccResponse> CreateNewUserbyAccAsync(string usernameService, string passwordService, string username, string password, string usernew, string passnew, string retypepassnew, string email, bool IsApproved, bool IsLockedOut, string roles) {
            CreateNewUserbyAccRequest inValue = new CreateNewUserbyAccRequest();
            inValue.Body = new CreateNewUserbyAccRequestBody();
            inValue.Body.usernameService = usernameService;
            inValue.Body.passwordService = passwordService;
            inValue.Body.username = username;
            inValue.Body.password = password;
            inValue.Body.usernew = usernew;
            inValue.Body.passnew = passnew;
            inValue.Body.retypepassnew = retypepassnew;
            inValue.Body.email = email;
            inValue.Body.IsApproved = IsApproved;
            inValue.Body.IsLockedOut = IsLockedOut;
            inValue.Body.roles = roles;
            return ((BusinessServiceSoap)(this)).CreateNewUserbyAccAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getSerialByPatternResponse> BusinessServiceSoap.getSerialByPatternAsync(getSerialByPatternRequest request) {
            return base.Channel.getSerialByPatternAsync(request);
        }
        
        public System.Threading.Tasks.Task<getSerialByPatternResponse> getSerialByPatternAsync(string userName, string userPass, string pattern) {
            getSerialByPatternRequest inValue = new getSerialByPatternRequest();
            inValue.Body = new getSerialByPatternRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            inValue.Body.pattern = pattern;
            return ((BusinessServiceSoap)(this)).getSerialByPatternAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getPublishInvsResponse> BusinessServiceSoap.getPublishInvsAsync(getPublishInvsRequest request) {
            return base.Channel.getPublishInvsAsync(request);
        }
        
        public System.Threading.Tasks.Task<getPublishInvsResponse> getPublishInvsAsync(string userName, string userPass) {
            getPublishInvsRequest inValue = new getPublishInvsRequest();
            inValue.Body = new getPublishInvsRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.userPass = userPass;
            return ((BusinessServiceSoap)(this)).getPublishInvsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ReplaceInvoiceNoPublishResponse> BusinessServiceSoap.ReplaceInvoiceNoPublishAsync(ReplaceInvoiceNoPublishRequest request) {
            return base.Channel.ReplaceInvoiceNoPublishAsync(request);
        }
        
        public System.Threading.Tasks.Task<ReplaceInvoiceNoPublishResponse> ReplaceInvoiceNoPublishAsync(string Account, string ACpass, string xmlInvData, string username, string pass, string fkey, System.Nullable<int> convert, string pattern, string serial, string OldPattern) {
            ReplaceInvoiceNoPublishRequest inValue = new ReplaceInvoiceNoPublishRequest();
            inValue.Body = new ReplaceInvoiceNoPublishRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.xmlInvData = xmlInvData;
            inValue.Body.username = username;
            inValue.Body.pass = pass;
            inValue.Body.fkey = fkey;
            inValue.Body.convert = convert;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            inValue.Body.OldPattern = OldPattern;
            return ((BusinessServiceSoap)(this)).ReplaceInvoiceNoPublishAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AdjustInvoiceNoPublishResponse> BusinessServiceSoap.AdjustInvoiceNoPublishAsync(AdjustInvoiceNoPublishRequest request) {
            return base.Channel.AdjustInvoiceNoPublishAsync(request);
        }
        
        public System.Threading.Tasks.Task<AdjustInvoiceNoPublishResponse> AdjustInvoiceNoPublishAsync(string Account, string ACpass, string xmlInvData, string username, string pass, string fkey, System.Nullable<int> convert, string pattern, string serial, string OldPattern) {
            AdjustInvoiceNoPublishRequest inValue = new AdjustInvoiceNoPublishRequest();
            inValue.Body = new AdjustInvoiceNoPublishRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.xmlInvData = xmlInvData;
            inValue.Body.username = username;
            inValue.Body.pass = pass;
            inValue.Body.fkey = fkey;
            inValue.Body.convert = convert;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            inValue.Body.OldPattern = OldPattern;
            return ((BusinessServiceSoap)(this)).AdjustInvoiceNoPublishAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AdjustInvoiceMultiResponse> BusinessServiceSoap.AdjustInvoiceMultiAsync(AdjustInvoiceMultiRequest request) {
            return base.Channel.AdjustInvoiceMultiAsync(request);
        }
        
        public System.Threading.Tasks.Task<AdjustInvoiceMultiResponse> AdjustInvoiceMultiAsync(string Account, string ACpass, string xmlInvData, string username, string pass, string fkeys, string AttachFile, System.Nullable<int> convert, string pattern, string serial) {
            AdjustInvoiceMultiRequest inValue = new AdjustInvoiceMultiRequest();
            inValue.Body = new AdjustInvoiceMultiRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.xmlInvData = xmlInvData;
            inValue.Body.username = username;
            inValue.Body.pass = pass;
            inValue.Body.fkeys = fkeys;
            inValue.Body.AttachFile = AttachFile;
            inValue.Body.convert = convert;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            return ((BusinessServiceSoap)(this)).AdjustInvoiceMultiAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ImportAttachmentByNoResponse> BusinessServiceSoap.ImportAttachmentByNoAsync(ImportAttachmentByNoRequest request) {
            return base.Channel.ImportAttachmentByNoAsync(request);
        }
        
        public System.Threading.Tasks.Task<ImportAttachmentByNoResponse> ImportAttachmentByNoAsync(string Account, string ACpass, string username, string pass, byte[] bytes, string pattern, string serial, int no) {
            ImportAttachmentByNoRequest inValue = new ImportAttachmentByNoRequest();
            inValue.Body = new ImportAttachmentByNoRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.username = username;
            inValue.Body.pass = pass;
            inValue.Body.bytes = bytes;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            inValue.Body.no = no;
            return ((BusinessServiceSoap)(this)).ImportAttachmentByNoAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ReplaceAssignedNoNewPatternResponse> BusinessServiceSoap.ReplaceAssignedNoNewPatternAsync(ReplaceAssignedNoNewPatternRequest request) {
            return base.Channel.ReplaceAssignedNoNewPatternAsync(request);
        }
        
        public System.Threading.Tasks.Task<ReplaceAssignedNoNewPatternResponse> ReplaceAssignedNoNewPatternAsync(string Account, string ACpass, string xmlInvData, string username, string pass, string fkey, string Attachfile, System.Nullable<int> convert, string pattern, string serial, string OldPattern) {
            ReplaceAssignedNoNewPatternRequest inValue = new ReplaceAssignedNoNewPatternRequest();
            inValue.Body = new ReplaceAssignedNoNewPatternRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.xmlInvData = xmlInvData;
            inValue.Body.username = username;
            inValue.Body.pass = pass;
            inValue.Body.fkey = fkey;
            inValue.Body.Attachfile = Attachfile;
            inValue.Body.convert = convert;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            inValue.Body.OldPattern = OldPattern;
            return ((BusinessServiceSoap)(this)).ReplaceAssignedNoNewPatternAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AdjustAssignedNoNewPatternResponse> BusinessServiceSoap.AdjustAssignedNoNewPatternAsync(AdjustAssignedNoNewPatternRequest request) {
            return base.Channel.AdjustAssignedNoNewPatternAsync(request);
        }
        
        public System.Threading.Tasks.Task<AdjustAssignedNoNewPatternResponse> AdjustAssignedNoNewPatternAsync(string Account, string ACpass, string xmlInvData, string username, string pass, string fkey, string AttachFile, System.Nullable<int> convert, string pattern, string serial, string OldPattern) {
            AdjustAssignedNoNewPatternRequest inValue = new AdjustAssignedNoNewPatternRequest();
            inValue.Body = new AdjustAssignedNoNewPatternRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.xmlInvData = xmlInvData;
            inValue.Body.username = username;
            inValue.Body.pass = pass;
            inValue.Body.fkey = fkey;
            inValue.Body.AttachFile = AttachFile;
            inValue.Body.convert = convert;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            inValue.Body.OldPattern = OldPattern;
            return ((BusinessServiceSoap)(this)).AdjustAssignedNoNewPatternAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AdjustInvoiceNewPatternResponse> BusinessServiceSoap.AdjustInvoiceNewPatternAsync(AdjustInvoiceNewPatternRequest request) {
            return base.Channel.AdjustInvoiceNewPatternAsync(request);
        }
        
        public System.Threading.Tasks.Task<AdjustInvoiceNewPatternResponse> AdjustInvoiceNewPatternAsync(string Account, string ACpass, string xmlInvData, string username, string pass, string fkey, string AttachFile, System.Nullable<int> convert, string pattern, string serial, string OldPattern) {
            AdjustInvoiceNewPatternRequest inValue = new AdjustInvoiceNewPatternRequest();
            inValue.Body = new AdjustInvoiceNewPatternRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.xmlInvData = xmlInvData;
            inValue.Body.username = username;
            inValue.Body.pass = pass;
            inValue.Body.fkey = fkey;
            inValue.Body.AttachFile = AttachFile;
            inValue.Body.convert = convert;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            inValue.Body.OldPattern = OldPattern;
            return ((BusinessServiceSoap)(this)).AdjustInvoiceNewPatternAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ReplaceInvoiceNewPatternResponse> BusinessServiceSoap.ReplaceInvoiceNewPatternAsync(ReplaceInvoiceNewPatternRequest request) {
            return base.Channel.ReplaceInvoiceNewPatternAsync(request);
        }
        
        public System.Threading.Tasks.Task<ReplaceInvoiceNewPatternResponse> ReplaceInvoiceNewPatternAsync(string Account, string ACpass, string xmlInvData, string username, string pass, string fkey, string Attachfile, System.Nullable<int> convert, string pattern, string serial, string OldPattern) {
            ReplaceInvoiceNewPatternRequest inValue = new ReplaceInvoiceNewPatternRequest();
            inValue.Body = new ReplaceInvoiceNewPatternRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.xmlInvData = xmlInvData;
            inValue.Body.username = username;
            inValue.Body.pass = pass;
            inValue.Body.fkey = fkey;
            inValue.Body.Attachfile = Attachfile;
            inValue.Body.convert = convert;
            inValue.Body.pattern = pattern;
            inValue.Body.serial = serial;
            inValue.Body.OldPattern = OldPattern;
            return ((BusinessServiceSoap)(this)).ReplaceInvoiceNewPatternAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ImportAttachmentByFkeyResponse> BusinessServiceSoap.ImportAttachmentByFkeyAsync(ImportAttachmentByFkeyRequest request) {
            return base.Channel.ImportAttachmentByFkeyAsync(request);
        }
        
        public System.Threading.Tasks.Task<ImportAttachmentByFkeyResponse> ImportAttachmentByFkeyAsync(string Account, string ACpass, string username, string pass, byte[] bytes, string fkey) {
            ImportAttachmentByFkeyRequest inValue = new ImportAttachmentByFkeyRequest();
            inValue.Body = new ImportAttachmentByFkeyRequestBody();
            inValue.Body.Account = Account;
            inValue.Body.ACpass = ACpass;
            inValue.Body.username = username;
            inValue.Body.pass = pass;
            inValue.Body.bytes = bytes;
            inValue.Body.fkey = fkey;
            return ((BusinessServiceSoap)(this)).ImportAttachmentByFkeyAsync(inValue);
        }
        
        public virtual System.Threading.Tasks.Task OpenAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }
        
        public virtual System.Threading.Tasks.Task CloseAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginClose(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndClose));
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.BusinessServiceSoap)) {
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = int.MaxValue;
                result.AllowCookies = true;
                result.Security.Mode = System.ServiceModel.BasicHttpSecurityMode.Transport;
                return result;
            }
            if ((endpointConfiguration == EndpointConfiguration.BusinessServiceSoap12)) {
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
            if ((endpointConfiguration == EndpointConfiguration.BusinessServiceSoap)) {
                return new System.ServiceModel.EndpointAddress("https://invoice-demo.example/BusinessService.asmx");
            }
            if ((endpointConfiguration == EndpointConfiguration.BusinessServiceSoap12)) {
                return new System.ServiceModel.EndpointAddress("https://invoice-demo.example/BusinessService.asmx");
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        public enum EndpointConfiguration {
            
            BusinessServiceSoap,
            
            BusinessServiceSoap12,
        }
    }
}
