namespace NORVOVANPublish {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="NORVOVANPublish.PublishServiceSoap")]
    public interface PublishServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ImportAndPublishInv", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.ImportAndPublishInvResponse> ImportAndPublishInvAsync(NORVOVANPublish.ImportAndPublishInvRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ImportAndPublishAssignedNo", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.ImportAndPublishAssignedNoResponse> ImportAndPublishAssignedNoAsync(NORVOVANPublish.ImportAndPublishAssignedNoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ImportInv", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.ImportInvResponse> ImportInvAsync(NORVOVANPublish.ImportInvRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ImportInvByPattern", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.ImportInvByPatternResponse> ImportInvByPatternAsync(NORVOVANPublish.ImportInvByPatternRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/deleteInvoiceByFkey", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.deleteInvoiceByFkeyResponse> deleteInvoiceByFkeyAsync(NORVOVANPublish.deleteInvoiceByFkeyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/deleteInvoiceByID", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.deleteInvoiceByIDResponse> deleteInvoiceByIDAsync(NORVOVANPublish.deleteInvoiceByIDRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/publishInv", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.publishInvResponse> publishInvAsync(NORVOVANPublish.publishInvRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/PublishInvFkey", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.PublishInvFkeyResponse> PublishInvFkeyAsync(NORVOVANPublish.PublishInvFkeyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/PublishInvByDate", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.PublishInvByDateResponse> PublishInvByDateAsync(NORVOVANPublish.PublishInvByDateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/UpdateCus", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.UpdateCusResponse> UpdateCusAsync(NORVOVANPublish.UpdateCusRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/setCusCert", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.setCusCertResponse> setCusCertAsync(NORVOVANPublish.setCusCertRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ImportFromXml", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.ImportFromXmlResponse> ImportFromXmlAsync(NORVOVANPublish.ImportFromXmlRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetCertInfo", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.GetCertInfoResponse> GetCertInfoAsync(NORVOVANPublish.GetCertInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/syncInfomation", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.syncInfomationResponse> syncInfomationAsync(NORVOVANPublish.syncInfomationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SignIn", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.SignInResponse> SignInAsync(NORVOVANPublish.SignInRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/resetPassword", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.resetPasswordResponse> resetPasswordAsync(NORVOVANPublish.resetPasswordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AppClientSyncInfoSystem", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.AppClientSyncInfoSystemResponse> AppClientSyncInfoSystemAsync(NORVOVANPublish.AppClientSyncInfoSystemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getCurrentNo", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.getCurrentNoResponse> getCurrentNoAsync(NORVOVANPublish.getCurrentNoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/syncClientInv", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.syncClientInvResponse> syncClientInvAsync(NORVOVANPublish.syncClientInvRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/updateInvoice", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.updateInvoiceResponse> updateInvoiceAsync(NORVOVANPublish.updateInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/syncDecision", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.syncDecisionResponse> syncDecisionAsync(NORVOVANPublish.syncDecisionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/syncPublish", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.syncPublishResponse> syncPublishAsync(NORVOVANPublish.syncPublishRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetPublishInv", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.GetPublishInvResponse> GetPublishInvAsync(NORVOVANPublish.GetPublishInvRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/syncInvCancel", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.syncInvCancelResponse> syncInvCancelAsync(NORVOVANPublish.syncInvCancelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getDateTimeServer", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.getDateTimeServerResponse> getDateTimeServerAsync(NORVOVANPublish.getDateTimeServerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/syncClientInvoiceCancel", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.syncClientInvoiceCancelResponse> syncClientInvoiceCancelAsync(NORVOVANPublish.syncClientInvoiceCancelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ConvertForVerify", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.ConvertForVerifyResponse> ConvertForVerifyAsync(NORVOVANPublish.ConvertForVerifyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/sendEmail", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.sendEmailResponse> sendEmailAsync(NORVOVANPublish.sendEmailRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/syncCert", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.syncCertResponse> syncCertAsync(NORVOVANPublish.syncCertRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/syncInvoicev2", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.syncInvoicev2Response> syncInvoicev2Async(NORVOVANPublish.syncInvoicev2Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/syncInvoice", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.syncInvoiceResponse> syncInvoiceAsync(NORVOVANPublish.syncInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetSingleInvoice", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.GetSingleInvoiceResponse> GetSingleInvoiceAsync(NORVOVANPublish.GetSingleInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/PaymentForVerify", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.PaymentForVerifyResponse> PaymentForVerifyAsync(NORVOVANPublish.PaymentForVerifyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/sendEmailAgain", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.sendEmailAgainResponse> sendEmailAgainAsync(NORVOVANPublish.sendEmailAgainRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getHashInvWithToken", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.getHashInvWithTokenResponse> getHashInvWithTokenAsync(NORVOVANPublish.getHashInvWithTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/publishInvWithToken", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.publishInvWithTokenResponse> publishInvWithTokenAsync(NORVOVANPublish.publishInvWithTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AdjustReplaceInvWithToken", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.AdjustReplaceInvWithTokenResponse> AdjustReplaceInvWithTokenAsync(NORVOVANPublish.AdjustReplaceInvWithTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/CancelInvoiceWithToken", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.CancelInvoiceWithTokenResponse> CancelInvoiceWithTokenAsync(NORVOVANPublish.CancelInvoiceWithTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/rolBackWithToken", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.rolBackWithTokenResponse> rolBackWithTokenAsync(NORVOVANPublish.rolBackWithTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/importCertWithToken", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.importCertWithTokenResponse> importCertWithTokenAsync(NORVOVANPublish.importCertWithTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getStatusInv", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.getStatusInvResponse> getStatusInvAsync(NORVOVANPublish.getStatusInvRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getHashInv", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.getHashInvResponse> getHashInvAsync(NORVOVANPublish.getHashInvRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetInvoiceByFkey", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.GetInvoiceByFkeyResponse> GetInvoiceByFkeyAsync(NORVOVANPublish.GetInvoiceByFkeyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetInvoiceByFkeys", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.GetInvoiceByFkeysResponse> GetInvoiceByFkeysAsync(NORVOVANPublish.GetInvoiceByFkeysRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetInForPublishCom", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.GetInForPublishComResponse> GetInForPublishComAsync(NORVOVANPublish.GetInForPublishComRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SendAgainEmailServ", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.SendAgainEmailServResponse> SendAgainEmailServAsync(NORVOVANPublish.SendAgainEmailServRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetDataInvHsm", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.GetDataInvHsmResponse> GetDataInvHsmAsync(NORVOVANPublish.GetDataInvHsmRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ImportAndPublishInvSignService", ReplyAction="*")]
        System.Threading.Tasks.Task<NORVOVANPublish.ImportAndPublishInvSignServiceResponse> ImportAndPublishInvSignServiceAsync(NORVOVANPublish.ImportAndPublishInvSignServiceRequest request);
    }
}
