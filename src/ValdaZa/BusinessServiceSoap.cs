using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace ValdaZa;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
[ServiceContract(ConfigurationName = "ValdaZa.BusinessServiceSoap")]
public interface BusinessServiceSoap
{
	[OperationContract(Action = "http://tempuri.org/replaceInv", ReplyAction = "*")]
	Task<replaceInvResponse> replaceInvAsync(replaceInvRequest request);

	[OperationContract(Action = "http://tempuri.org/ReplaceInvoiceAction", ReplyAction = "*")]
	Task<ReplaceInvoiceActionResponse> ReplaceInvoiceActionAsync(ReplaceInvoiceActionRequest request);

	[OperationContract(Action = "http://tempuri.org/ReplaceActionAssignedNo", ReplyAction = "*")]
	Task<ReplaceActionAssignedNoResponse> ReplaceActionAssignedNoAsync(ReplaceActionAssignedNoRequest request);

	[OperationContract(Action = "http://tempuri.org/ReplaceInvoice", ReplyAction = "*")]
	Task<ReplaceInvoiceResponse> ReplaceInvoiceAsync(ReplaceInvoiceRequest request);

	[OperationContract(Action = "http://tempuri.org/adjustInv", ReplyAction = "*")]
	Task<adjustInvResponse> adjustInvAsync(adjustInvRequest request);

	[OperationContract(Action = "http://tempuri.org/AdjustInvoiceAction", ReplyAction = "*")]
	Task<AdjustInvoiceActionResponse> AdjustInvoiceActionAsync(AdjustInvoiceActionRequest request);

	[OperationContract(Action = "http://tempuri.org/AdjustActionAssignedNo", ReplyAction = "*")]
	Task<AdjustActionAssignedNoResponse> AdjustActionAssignedNoAsync(AdjustActionAssignedNoRequest request);

	[OperationContract(Action = "http://tempuri.org/AdjustInvoice", ReplyAction = "*")]
	Task<AdjustInvoiceResponse> AdjustInvoiceAsync(AdjustInvoiceRequest request);

	[OperationContract(Action = "http://tempuri.org/cancelInv", ReplyAction = "*")]
	Task<cancelInvResponse> cancelInvAsync(cancelInvRequest request);

	[OperationContract(Action = "http://tempuri.org/cancelInvNoPay", ReplyAction = "*")]
	Task<cancelInvNoPayResponse> cancelInvNoPayAsync(cancelInvNoPayRequest request);

	[OperationContract(Action = "http://tempuri.org/cancelInvSignFile", ReplyAction = "*")]
	Task<cancelInvSignFileResponse> cancelInvSignFileAsync(cancelInvSignFileRequest request);

	[OperationContract(Action = "http://tempuri.org/cancelInvSignFileNoPay", ReplyAction = "*")]
	Task<cancelInvSignFileNoPayResponse> cancelInvSignFileNoPayAsync(cancelInvSignFileNoPayRequest request);

	[OperationContract(Action = "http://tempuri.org/poolingInv", ReplyAction = "*")]
	Task<poolingInvResponse> poolingInvAsync(poolingInvRequest request);

	[OperationContract(Action = "http://tempuri.org/GetInvbyFkey", ReplyAction = "*")]
	Task<GetInvbyFkeyResponse> GetInvbyFkeyAsync(GetInvbyFkeyRequest request);

	[OperationContract(Action = "http://tempuri.org/reportInvUsed", ReplyAction = "*")]
	Task<reportInvUsedResponse> reportInvUsedAsync(reportInvUsedRequest request);

	[OperationContract(Action = "http://tempuri.org/reportMonth", ReplyAction = "*")]
	Task<reportMonthResponse> reportMonthAsync(reportMonthRequest request);

	[OperationContract(Action = "http://tempuri.org/deliverInvFkey", ReplyAction = "*")]
	Task<deliverInvFkeyResponse> deliverInvFkeyAsync(deliverInvFkeyRequest request);

	[OperationContract(Action = "http://tempuri.org/deliverInv", ReplyAction = "*")]
	Task<deliverInvResponse> deliverInvAsync(deliverInvRequest request);

	[OperationContract(Action = "http://tempuri.org/confirmPayment", ReplyAction = "*")]
	Task<confirmPaymentResponse> confirmPaymentAsync(confirmPaymentRequest request);

	[OperationContract(Action = "http://tempuri.org/confirmPaymentDetail", ReplyAction = "*")]
	Task<confirmPaymentDetailResponse> confirmPaymentDetailAsync(confirmPaymentDetailRequest request);

	[OperationContract(Action = "http://tempuri.org/unConfirmPayment", ReplyAction = "*")]
	Task<unConfirmPaymentResponse> unConfirmPaymentAsync(unConfirmPaymentRequest request);

	[OperationContract(Action = "http://tempuri.org/confirmPaymentFkey", ReplyAction = "*")]
	Task<confirmPaymentFkeyResponse> confirmPaymentFkeyAsync(confirmPaymentFkeyRequest request);

	[OperationContract(Action = "http://tempuri.org/confirmPaymentDetailFkey", ReplyAction = "*")]
	Task<confirmPaymentDetailFkeyResponse> confirmPaymentDetailFkeyAsync(confirmPaymentDetailFkeyRequest request);

	[OperationContract(Action = "http://tempuri.org/confirmPaymentFkeyVNP", ReplyAction = "*")]
	Task<confirmPaymentFkeyVNPResponse> confirmPaymentFkeyVNPAsync(confirmPaymentFkeyVNPRequest request);

	[OperationContract(Action = "http://tempuri.org/UnConfirmPaymentFkey", ReplyAction = "*")]
	Task<UnConfirmPaymentFkeyResponse> UnConfirmPaymentFkeyAsync(UnConfirmPaymentFkeyRequest request);

	[OperationContract(Action = "http://tempuri.org/UnConfirmPaymentFkeyVNP", ReplyAction = "*")]
	Task<UnConfirmPaymentFkeyVNPResponse> UnConfirmPaymentFkeyVNPAsync(UnConfirmPaymentFkeyVNPRequest request);

	[OperationContract(Action = "http://tempuri.org/ResetTem", ReplyAction = "*")]
	Task<ResetTemResponse> ResetTemAsync(ResetTemRequest request);

	[OperationContract(Action = "http://tempuri.org/GetAllRolesbyAcc", ReplyAction = "*")]
	Task<GetAllRolesbyAccResponse> GetAllRolesbyAccAsync(GetAllRolesbyAccRequest request);

	[OperationContract(Action = "http://tempuri.org/CreateNewUserbyAcc", ReplyAction = "*")]
	Task<CreateNewUserbyAccResponse> CreateNewUserbyAccAsync(CreateNewUserbyAccRequest request);

	[OperationContract(Action = "http://tempuri.org/getSerialByPattern", ReplyAction = "*")]
	Task<getSerialByPatternResponse> getSerialByPatternAsync(getSerialByPatternRequest request);

	[OperationContract(Action = "http://tempuri.org/getPublishInvs", ReplyAction = "*")]
	Task<getPublishInvsResponse> getPublishInvsAsync(getPublishInvsRequest request);

	[OperationContract(Action = "http://tempuri.org/ReplaceInvoiceNoPublish", ReplyAction = "*")]
	Task<ReplaceInvoiceNoPublishResponse> ReplaceInvoiceNoPublishAsync(ReplaceInvoiceNoPublishRequest request);

	[OperationContract(Action = "http://tempuri.org/AdjustInvoiceNoPublish", ReplyAction = "*")]
	Task<AdjustInvoiceNoPublishResponse> AdjustInvoiceNoPublishAsync(AdjustInvoiceNoPublishRequest request);

	[OperationContract(Action = "http://tempuri.org/AdjustInvoiceMulti", ReplyAction = "*")]
	Task<AdjustInvoiceMultiResponse> AdjustInvoiceMultiAsync(AdjustInvoiceMultiRequest request);

	[OperationContract(Action = "http://tempuri.org/ImportAttachmentByNo", ReplyAction = "*")]
	Task<ImportAttachmentByNoResponse> ImportAttachmentByNoAsync(ImportAttachmentByNoRequest request);

	[OperationContract(Action = "http://tempuri.org/ReplaceAssignedNoNewPattern", ReplyAction = "*")]
	Task<ReplaceAssignedNoNewPatternResponse> ReplaceAssignedNoNewPatternAsync(ReplaceAssignedNoNewPatternRequest request);

	[OperationContract(Action = "http://tempuri.org/AdjustAssignedNoNewPattern", ReplyAction = "*")]
	Task<AdjustAssignedNoNewPatternResponse> AdjustAssignedNoNewPatternAsync(AdjustAssignedNoNewPatternRequest request);

	[OperationContract(Action = "http://tempuri.org/AdjustInvoiceNewPattern", ReplyAction = "*")]
	Task<AdjustInvoiceNewPatternResponse> AdjustInvoiceNewPatternAsync(AdjustInvoiceNewPatternRequest request);

	[OperationContract(Action = "http://tempuri.org/ReplaceInvoiceNewPattern", ReplyAction = "*")]
	Task<ReplaceInvoiceNewPatternResponse> ReplaceInvoiceNewPatternAsync(ReplaceInvoiceNewPatternRequest request);

	[OperationContract(Action = "http://tempuri.org/ImportAttachmentByFkey", ReplyAction = "*")]
	Task<ImportAttachmentByFkeyResponse> ImportAttachmentByFkeyAsync(ImportAttachmentByFkeyRequest request);
}
