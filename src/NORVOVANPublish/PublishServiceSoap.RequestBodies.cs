using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
namespace NORVOVANPublish
{
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://tempuri.org/")]
    public class GetInForPublishComRequestBody
    {

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
        public string usernameService;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
        public string passwordService;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
        public string Pattern;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
        public string Serial;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
        public string DateFrom;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public string DateTo;

        public GetInForPublishComRequestBody()
        {
        }

        public GetInForPublishComRequestBody(string usernameService, string passwordService, string Pattern, string Serial, string DateFrom, string DateTo)
        {
            this.usernameService = usernameService;
            this.passwordService = passwordService;
            this.Pattern = Pattern;
            this.Serial = Serial;
            this.DateFrom = DateFrom;
            this.DateTo = DateTo;
        }
    }
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://tempuri.org/")]
    public class SendAgainEmailServRequestBody
    {

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
        public string Account;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
        public string ACpass;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
        public string username;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
        public string password;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
        public string xmlDataInvoiceEmail;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public string hdPattern;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
        public string Serial;

        public SendAgainEmailServRequestBody()
        {
        }

        public SendAgainEmailServRequestBody(string Account, string ACpass, string username, string password, string xmlDataInvoiceEmail, string hdPattern, string Serial)
        {
            this.Account = Account;
            this.ACpass = ACpass;
            this.username = username;
            this.password = password;
            this.xmlDataInvoiceEmail = xmlDataInvoiceEmail;
            this.hdPattern = hdPattern;
            this.Serial = Serial;
        }
    }
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://tempuri.org/")]
    public class GetDataInvHsmRequestBody
    {

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
        public string Account;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
        public string ACpass;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
        public string pattern;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
        public string serial;

        [System.Runtime.Serialization.DataMemberAttribute(Order = 4)]
        public decimal no;

        [System.Runtime.Serialization.DataMemberAttribute(Order = 5)]
        public decimal noNew;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
        public string publishDate;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 7)]
        public string arisingDate;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 8)]
        public string serialO;

        [System.Runtime.Serialization.DataMemberAttribute(Order = 9)]
        public int noO;

        [System.Runtime.Serialization.DataMemberAttribute(Order = 10)]
        public int type;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 11)]
        public string key;

        [System.Runtime.Serialization.DataMemberAttribute(Order = 12)]
        public int isUpdate;

        public GetDataInvHsmRequestBody()
        {
        }

        public GetDataInvHsmRequestBody(string Account, string ACpass, string pattern, string serial, decimal no, decimal noNew, string publishDate, string arisingDate, string serialO, int noO, int type, string key, int isUpdate)
        {
            this.Account = Account;
            this.ACpass = ACpass;
            this.pattern = pattern;
            this.serial = serial;
            this.no = no;
            this.noNew = noNew;
            this.publishDate = publishDate;
            this.arisingDate = arisingDate;
            this.serialO = serialO;
            this.noO = noO;
            this.type = type;
            this.key = key;
            this.isUpdate = isUpdate;
        }
    }
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://tempuri.org/")]
    public class ImportAndPublishInvSignServiceRequestBody
    {

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
        public string Account;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
        public string ACpass;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
        public string xmlInvData;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
        public string username;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
        public string password;

        [System.Runtime.Serialization.DataMemberAttribute(Order = 5)]
        public int type;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
        public string invToken;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 7)]
        public string pattern;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 8)]
        public string serial;

        [System.Runtime.Serialization.DataMemberAttribute(Order = 9)]
        public int convert;

        public ImportAndPublishInvSignServiceRequestBody()
        {
        }

        public ImportAndPublishInvSignServiceRequestBody(string Account, string ACpass, string xmlInvData, string username, string password, int type, string invToken, string pattern, string serial, int convert)
        {
            this.Account = Account;
            this.ACpass = ACpass;
            this.xmlInvData = xmlInvData;
            this.username = username;
            this.password = password;
            this.type = type;
            this.invToken = invToken;
            this.pattern = pattern;
            this.serial = serial;
            this.convert = convert;
        }
    }
}
