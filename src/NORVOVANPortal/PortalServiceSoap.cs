using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace NORVOVANPortal;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
[ServiceContract(ConfigurationName = "NORVOVANPortal.PortalServiceSoap")]
public interface PortalServiceSoap
{
	[OperationContract(Action = "http://tempuri.org/listInvByCus", ReplyAction = "*")]
	Task<listInvByCusResponse> listInvByCusAsync(listInvByCusRequest request);

	[OperationContract(Action = "http://tempuri.org/SearchInv", ReplyAction = "*")]
	Task<SearchInvResponse> SearchInvAsync(SearchInvRequest request);

	[OperationContract(Action = "http://tempuri.org/getCatalogView", ReplyAction = "*")]
	Task<getCatalogViewResponse> getCatalogViewAsync(getCatalogViewRequest request);

	[OperationContract(Action = "http://tempuri.org/getInvView", ReplyAction = "*")]
	Task<getInvViewResponse> getInvViewAsync(getInvViewRequest request);

	[OperationContract(Action = "http://tempuri.org/getInvViewNoPay", ReplyAction = "*")]
	Task<getInvViewNoPayResponse> getInvViewNoPayAsync(getInvViewNoPayRequest request);

	[OperationContract(Action = "http://tempuri.org/convertForStore", ReplyAction = "*")]
	Task<convertForStoreResponse> convertForStoreAsync(convertForStoreRequest request);

	[OperationContract(Action = "http://tempuri.org/convertForVerify", ReplyAction = "*")]
	Task<convertForVerifyResponse> convertForVerifyAsync(convertForVerifyRequest request);

	[OperationContract(Action = "http://tempuri.org/downloadInv", ReplyAction = "*")]
	Task<downloadInvResponse> downloadInvAsync(downloadInvRequest request);

	[OperationContract(Action = "http://tempuri.org/downloadInvNoPay", ReplyAction = "*")]
	Task<downloadInvNoPayResponse> downloadInvNoPayAsync(downloadInvNoPayRequest request);

	[OperationContract(Action = "http://tempuri.org/downloadInvPDF", ReplyAction = "*")]
	Task<downloadInvPDFResponse> downloadInvPDFAsync(downloadInvPDFRequest request);

	[OperationContract(Action = "http://tempuri.org/downloadInvPDFNoPay", ReplyAction = "*")]
	Task<downloadInvPDFNoPayResponse> downloadInvPDFNoPayAsync(downloadInvPDFNoPayRequest request);

	[OperationContract(Action = "http://tempuri.org/listInvByCusFkey", ReplyAction = "*")]
	Task<listInvByCusFkeyResponse> listInvByCusFkeyAsync(listInvByCusFkeyRequest request);

	[OperationContract(Action = "http://tempuri.org/listInvByCusFkeyVNP", ReplyAction = "*")]
	Task<listInvByCusFkeyVNPResponse> listInvByCusFkeyVNPAsync(listInvByCusFkeyVNPRequest request);

	[OperationContract(Action = "http://tempuri.org/getcatalogViewFkey", ReplyAction = "*")]
	Task<getcatalogViewFkeyResponse> getcatalogViewFkeyAsync(getcatalogViewFkeyRequest request);

	[OperationContract(Action = "http://tempuri.org/downloadInvPDFFkey", ReplyAction = "*")]
	Task<downloadInvPDFFkeyResponse> downloadInvPDFFkeyAsync(downloadInvPDFFkeyRequest request);

	[OperationContract(Action = "http://tempuri.org/downloadInvPDFFkeyNoPay", ReplyAction = "*")]
	Task<downloadInvPDFFkeyNoPayResponse> downloadInvPDFFkeyNoPayAsync(downloadInvPDFFkeyNoPayRequest request);

	[OperationContract(Action = "http://tempuri.org/downloadNewInvPDFFkey", ReplyAction = "*")]
	Task<downloadNewInvPDFFkeyResponse> downloadNewInvPDFFkeyAsync(downloadNewInvPDFFkeyRequest request);

	[OperationContract(Action = "http://tempuri.org/getInvViewFkeyByStaff", ReplyAction = "*")]
	Task<getInvViewFkeyByStaffResponse> getInvViewFkeyByStaffAsync(getInvViewFkeyByStaffRequest request);

	[OperationContract(Action = "http://tempuri.org/getInvViewFkey", ReplyAction = "*")]
	Task<getInvViewFkeyResponse> getInvViewFkeyAsync(getInvViewFkeyRequest request);

	[OperationContract(Action = "http://tempuri.org/getInvViewFkeyNoPay", ReplyAction = "*")]
	Task<getInvViewFkeyNoPayResponse> getInvViewFkeyNoPayAsync(getInvViewFkeyNoPayRequest request);

	[OperationContract(Action = "http://tempuri.org/getNewInvViewFkey", ReplyAction = "*")]
	Task<getNewInvViewFkeyResponse> getNewInvViewFkeyAsync(getNewInvViewFkeyRequest request);

	[OperationContract(Action = "http://tempuri.org/convertForStoreFkey", ReplyAction = "*")]
	Task<convertForStoreFkeyResponse> convertForStoreFkeyAsync(convertForStoreFkeyRequest request);

	[OperationContract(Action = "http://tempuri.org/convertForVerifyFkey", ReplyAction = "*")]
	Task<convertForVerifyFkeyResponse> convertForVerifyFkeyAsync(convertForVerifyFkeyRequest request);

	[OperationContract(Action = "http://tempuri.org/downloadInvFkey", ReplyAction = "*")]
	Task<downloadInvFkeyResponse> downloadInvFkeyAsync(downloadInvFkeyRequest request);

	[OperationContract(Action = "http://tempuri.org/downloadInvFkeyNoPay", ReplyAction = "*")]
	Task<downloadInvFkeyNoPayResponse> downloadInvFkeyNoPayAsync(downloadInvFkeyNoPayRequest request);

	[OperationContract(Action = "http://tempuri.org/getDigest", ReplyAction = "*")]
	Task<getDigestResponse> getDigestAsync(getDigestRequest request);

	[OperationContract(Action = "http://tempuri.org/ConfirmSiganture", ReplyAction = "*")]
	Task<ConfirmSigantureResponse> ConfirmSigantureAsync(ConfirmSigantureRequest request);

	[OperationContract(Action = "http://tempuri.org/getCus", ReplyAction = "*")]
	Task<getCusResponse> getCusAsync(getCusRequest request);

	[OperationContract(Action = "http://tempuri.org/getStaff", ReplyAction = "*")]
	Task<getStaffResponse> getStaffAsync(getStaffRequest request);

	[OperationContract(Action = "http://tempuri.org/listInvFromNoToNo", ReplyAction = "*")]
	Task<listInvFromNoToNoResponse> listInvFromNoToNoAsync(listInvFromNoToNoRequest request);

	[OperationContract(Action = "http://tempuri.org/loginportal", ReplyAction = "*")]
	Task<loginportalResponse> loginportalAsync(loginportalRequest request);

	[OperationContract(Action = "http://tempuri.org/forgetpass", ReplyAction = "*")]
	Task<forgetpassResponse> forgetpassAsync(forgetpassRequest request);

	[OperationContract(Action = "http://tempuri.org/changepassword", ReplyAction = "*")]
	Task<changepasswordResponse> changepasswordAsync(changepasswordRequest request);

	[OperationContract(Action = "http://tempuri.org/listCompany", ReplyAction = "*")]
	Task<listCompanyResponse> listCompanyAsync(listCompanyRequest request);

	[OperationContract(Action = "http://tempuri.org/listPatternByCom", ReplyAction = "*")]
	Task<listPatternByComResponse> listPatternByComAsync(listPatternByComRequest request);

	[OperationContract(Action = "http://tempuri.org/convertForVerifyBase64HtmlByFkey", ReplyAction = "*")]
	Task<convertForVerifyBase64HtmlByFkeyResponse> convertForVerifyBase64HtmlByFkeyAsync(convertForVerifyBase64HtmlByFkeyRequest request);

	[OperationContract(Action = "http://tempuri.org/convertForStoreBase64HtmlByFkey", ReplyAction = "*")]
	Task<convertForStoreBase64HtmlByFkeyResponse> convertForStoreBase64HtmlByFkeyAsync(convertForStoreBase64HtmlByFkeyRequest request);
}
