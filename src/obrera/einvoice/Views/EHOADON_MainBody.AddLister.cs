/*
 * Handles the add button by asking a modal dialog for a lister's settings, then creating an
 * invoice lister with an Excel exporter and docking it at the top of ListOfExcels.
 * CurrentExportLister holds the newest lister; each time a new one is added, the previous one
 * shrinks to its title height and stays in the panel.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Xml.XPath;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Authenticators;
using Serilog;
using obrera.einvoice.Common;

namespace obrera.einvoice.Views;

public partial class EHOADON_MainBody : UserControl
{
	private async void ButtonAdd_Click(object sender, RoutedEventArgs e)
	{
		// Without fetched invoices there is nothing to list, so an error message naming the
		// invoice website is shown and no dialog opens.
		if (InvoiceModel.Invoices.Count <= 0)
		{
			MessageBox.Show("Chưa lấy được hóa đơn từ website\nhttps://hoadondientu.gdt.gov.vn/", "Thông báo", MessageBoxButton.OK, MessageBoxImage.Error);
			return;
		}
		object result = await ChildWindowManager.ShowChildWindowAsync<object>(FormMain, new EHOADON_MakeLister(FilterModel.ACSoftType)
		{
			IsModal = true,
			AllowMove = true
		}, ChildWindowManager.OverlayFillBehavior.WindowContent);
		// The dialog result is read by reflection, so it must expose a bool Status property; if
		// the dialog was closed by its close box, or Status is absent, nothing is added.
		if (result != null && result.GetType().GetProperty("Status") != null && (bool)result.GetType().GetProperty("Status").GetValue(result, null))
		{
			// Collapses the previous lister to its title bar so only the newest one is shown at
			// full height.
			if (CurrentExportLister != null)
			{
				CurrentExportLister.Height = CurrentExportLister.Title.Height;
			}
			// Only Status is checked for existence, so a result that lacks Code, Name, Type or
			// CTKTIsTrue throws here or on the next lines.
			string code = result.GetType().GetProperty("Code").GetValue(result, null).ToString();
			string name = result.GetType().GetProperty("Name").GetValue(result, null).ToString();
			// The dialog's Type property carries the group-by-VAT flag.
			bool groupByVAT = (bool)result.GetType().GetProperty("Type").GetValue(result, null);
			bool ctktIsTrue = (bool)result.GetType().GetProperty("CTKTIsTrue").GetValue(result, null);
			// FilterModel.Type is passed to both the lister and the exporter as a flag that is
			// true only when it equals 1.
			CurrentExportLister = new EHOADON_InvoiceLister(m_Account.Ms_Thue, FilterModel.Type == 1, code, name, ctktIsTrue, groupByVAT);
			CurrentExportLister.ExcelFile = new ExportToExcel(FilterModel.ACSoftType, FilterModel.Type == 1, code, name, groupByVAT);
			DockPanel.SetDock(CurrentExportLister, Dock.Top);
			// Fills the panel less a 14-unit margin; for example, an ActualHeight of 500 gives
			// 486.
			CurrentExportLister.Height = ListOfExcels.ActualHeight - 14.0;
			CurrentExportLister.FormMain = this;
			ListOfExcels.Children.Add(CurrentExportLister);
		}
	}
}
