/*
 * Exports invoice data to Excel after the export dialog confirms, doing the work on a
 * BackgroundWorker so the UI stays responsive. The dialog's dynamic result supplies a Status flag,
 * plus DMDT and DMVT flags that decide which extra workbooks are built. The worker collects the
 * non-empty invoice lists on the UI thread. For each list it reads every invoice's saved XML file
 * and feeds it to that list's workbook, the optional DMDT/DMVT workbooks and a BKHD summary
 * workbook. The thread culture is held at a fixed en-US number format meanwhile, and the
 * completion handler re-enables the UI and reports the outcome.
 */
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
using obrera.einvoice.Common;
using obrera.einvoice.Models;
using obrera.einvoice.ViewModels;
using Serilog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace obrera.einvoice.Views
{
    /// <summary>
    /// Interaction logic for EHOADON_MainBody.xaml
    /// </summary>
    public partial class EHOADON_MainBody : UserControl
    {
        private async void ButtonExport_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is given the current list controls and awaited modally; its result is
            // read only through reflection below, so any object with the expected properties
            // works.
            dynamic dataout = await ChildWindowManager.ShowChildWindowAsync<dynamic>(
                window: FormMain,
                customChildWindow: new EHOADON_Export2Excel(ListOfExcels.Children) { IsModal = true, AllowMove = true },
                overlayFillBehavior: ChildWindowManager.OverlayFillBehavior.WindowContent);

            try
            {
                // Both a missing Status property and Status == false end the handler without
                // exporting; any exception in this check is only logged by the outer catch.
                if (dataout.GetType().GetProperty("Status") != null && (bool)dataout.GetType().GetProperty("Status").GetValue(dataout, null))
                {
                    BackgroundWorker ExportWorker = new BackgroundWorker();
                    // Everything here runs off the UI thread; an exception is logged and handed on to
                    // the completion handler, which reports it.
                    ExportWorker.DoWork += (object o, DoWorkEventArgs ea) =>
                    {
                        // fix loi bi thay doi dinh dang => sai file xml
                        string format = Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern;
                        // The current number-format settings are saved here so the finally block
                        // can write them back after the en-US overrides.
                        string decimalSeperator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                        string groupSeperator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberGroupSeparator;
                        string negativeSign = Thread.CurrentThread.CurrentCulture.NumberFormat.NegativeSign;
                        int negativePattern = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberNegativePattern;
                        string currencyDecimal = Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
                        string currencyGroup = Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyGroupSeparator;

                        CultureInfo originalCulture = Thread.CurrentThread.CurrentCulture;
                        // A fresh en-US culture with explicit separators means numbers are
                        // formatted and parsed with "." as decimal and "," as group whatever the
                        // user's locale is; NumberNegativePattern 1 is the "-n" form.
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                        Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator = ".";
                        Thread.CurrentThread.CurrentCulture.NumberFormat.NumberGroupSeparator = ",";
                        Thread.CurrentThread.CurrentCulture.NumberFormat.NegativeSign = "-";
                        Thread.CurrentThread.CurrentCulture.NumberFormat.NumberNegativePattern = 1;
                        Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator = ".";
                        Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyGroupSeparator = ",";

                        // Workbooks started and not yet stopped; a failed run stops them in the catch,
                        // so none is left hidden.
                        List<ExportToExcel> started = new List<ExportToExcel>();
                        try
                        {
                            // When Status is true these flags must also exist; a missing property
                            // throws and, like any error below, is logged and reported to the user.
                            bool IsDMDT = (bool)dataout.GetType().GetProperty("DMDT").GetValue(dataout, null);
                            bool IsDMVT = (bool)dataout.GetType().GetProperty("DMVT").GetValue(dataout, null);

                            // Xuất Excel
                            IList<EHOADON_InvoiceLister> sheets = new List<EHOADON_InvoiceLister>();
                            // ListOfExcels.Children belongs to the UI, so it is read through the
                            // Dispatcher; only lists holding at least one invoice become sheets,
                            // and a list with zero invoices gets no workbook or BKHD header.
                            this.Dispatcher.Invoke(() =>
                            {
                                foreach (EHOADON_InvoiceLister item in this.ListOfExcels.Children)
                                {
                                    if (item.InvoiceModel.Invoices.Count > 0)
                                    {
                                        sheets.Add(item);
                                    }
                                }
                            });

                            ExportToExcel export2Excel_DMDT = null;
                            ExportToExcel export2Excel_DMVT = null;
                            if (IsDMDT)
                            {
                                // The DMDT and DMVT workbooks are only constructed here and
                                // started lazily inside the sheet loop; when the flag is false the
                                // variable stays null, and every later use is guarded by the same
                                // flag.
                                export2Excel_DMDT = new ExportToExcel(FilterModel.ACSoftType, FilterModel.Type == 1, "DMDT", "Danh mục đối tượng",false);
                            }
                            if (IsDMVT)
                            {
                                export2Excel_DMVT = new ExportToExcel(FilterModel.ACSoftType, FilterModel.Type == 1, "DMVT", "Danh mục vật tư, hàng hóa",false);
                            }

                            // The BKHD summary workbook is always started, even with no sheets, so
                            // the unassigned-invoice section below still has somewhere to go.
                            ExportToExcel export2Excel_BKHD = new ExportToExcel(FilterModel.ACSoftType, FilterModel.Type == 1, "BKHD", "Tổng hợp kết quả",false);
                            export2Excel_BKHD.Export2Excel_Start();
                            started.Add(export2Excel_BKHD);

                            foreach (var sheet in sheets)
                            {
                                export2Excel_BKHD.BKHD_Header(sheet.ExcelFile.Excel_Name + " (" + sheet.InvoiceModel.Invoices.Count + ")");

                                // ExcelIsRunning keeps a shared workbook from being started again
                                // on later sheets. DMVT is started only for a sheet whose
                                // CTKTIsTrue is false, so if every sheet has it true, DMVT is
                                // never started and is skipped at the end.
                                if (IsDMDT && !export2Excel_DMDT.ExcelIsRunning) { export2Excel_DMDT.Export2Excel_Start(); started.Add(export2Excel_DMDT); }
                                if (IsDMVT && !sheet.CTKTIsTrue && !export2Excel_DMVT.ExcelIsRunning) { export2Excel_DMVT.Export2Excel_Start(); started.Add(export2Excel_DMVT); }
                                sheet.ExcelFile.Export2Excel_Start();
                                started.Add(sheet.ExcelFile);

                                // Invoices are copied into a new collection sorted by date, then
                                // nbmst, then invoice number, so rows come out in that order and
                                // the loop does not walk the live collection.
                                foreach (var invoice in new ObservableCollection<HoaDon>(sheet.InvoiceModel.Invoices.OrderBy(x => x.ngayhd).ThenBy(x => x.nbmst).ThenBy(x => x.shdon)))
                                {
                                    // The XML path is the account's invoice folder plus the file
                                    // name plus ".xml"; for xmlFilename "A1" it is folder\A1.xml.
                                    // An empty name or a missing file sends the invoice to the
                                    // else branch.
                                    if (!string.IsNullOrEmpty(invoice.xmlFilename) && File.Exists(EZInstance.InvoiceFolder(m_Account.Ms_Thue, FilterModel.Type == 1) + @"\" + invoice.xmlFilename + ".xml"))
                                    {
                                        string xmlInvoice = System.IO.File.ReadAllText(EZInstance.InvoiceFolder(m_Account.Ms_Thue, FilterModel.Type == 1) + @"\" + invoice.xmlFilename + ".xml");
                                        if (IsDMDT)
                                        {
                                            export2Excel_DMDT.Export2Excel_Running(xmlInvoice);
                                        }
                                        if (IsDMVT && !sheet.CTKTIsTrue)
                                        {
                                            export2Excel_DMVT.Export2Excel_Running(xmlInvoice);
                                        }
                                        // BKHD gets one row per invoice, marked "X" when its XML
                                        // was found and passed to the other workbooks, and "E"
                                        // when it was not.
                                        export2Excel_BKHD.BKHD_Running(invoice, "X");
                                        sheet.ExcelFile.Export2Excel_Running(xmlInvoice);
                                    }
                                    else
                                    {
                                        export2Excel_BKHD.BKHD_Running(invoice, "E");
                                    }
                                }
                                // Each sheet's workbook is stopped as soon as its invoices are
                                // done and dropped from started, so the catch block will not stop
                                // it a second time.
                                sheet.ExcelFile.Export2Excel_Stop();
                                started.Remove(sheet.ExcelFile);
                            }
                            // InvoiceModel here is this control's own collection, not a sheet's;
                            // its invoices are listed under a separate BKHD header with an empty
                            // marker and no XML is read for them.
                            if (InvoiceModel.Invoices.Count > 0)
                                {
                                export2Excel_BKHD.BKHD_Header("Hóa đơn chưa được tạo danh sách kết xuất (" + InvoiceModel.Invoices.Count + ")");
                                foreach (var invoice in new ObservableCollection<HoaDon>(InvoiceModel.Invoices.OrderBy(x => x.ngayhd).ThenBy(x => x.nbmst).ThenBy(x => x.shdon)))
                                {
                                    export2Excel_BKHD.BKHD_Running(invoice, "");
                                }
                            }
                            // The shared workbooks are stopped only if they were actually started
                            // in the loop.
                            if (IsDMDT && export2Excel_DMDT.ExcelIsRunning) { export2Excel_DMDT.Export2Excel_Stop(); }
                            if (IsDMVT && export2Excel_DMVT.ExcelIsRunning) { export2Excel_DMVT.Export2Excel_Stop(); }
                            export2Excel_BKHD.Export2Excel_Stop();
                        }
                        catch (Exception ex)
                        {
                            // Every workbook still marked as started is stopped before rethrowing,
                            // so the error reaches RunWorkerCompleted through ea.Error.
                            EZInstance.LogInfo(ex.Message);
                            foreach (ExportToExcel workbook in started) { workbook.Export2Excel_Stop(); }
                            throw;
                        }
                        finally
                        {
                            // trả lại culture cũ
                            Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator = decimalSeperator;
                            // The saved values are written back onto the temporary culture before
                            // the original culture object is reinstated on the thread.
                            Thread.CurrentThread.CurrentCulture.NumberFormat.NumberGroupSeparator = groupSeperator;
                            Thread.CurrentThread.CurrentCulture.NumberFormat.NegativeSign = negativeSign;
                            Thread.CurrentThread.CurrentCulture.NumberFormat.NumberNegativePattern = negativePattern;
                            Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator = currencyDecimal;
                            Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyGroupSeparator = currencyGroup;
                            Thread.CurrentThread.CurrentCulture = originalCulture;
                        }

                    };

                    ExportWorker.RunWorkerCompleted += (object o, RunWorkerCompletedEventArgs ea) =>
                    {
                        // This handler runs after DoWork finishes, whether it succeeded or threw,
                        // and undoes the waiting state set before RunWorkerAsync; ea.Error decides
                        // between the failure text with the exception message and the success
                        // message.
                        InvoiceModel.IsWaiting = false;
                        ButtonTake.IsEnabled = true;
                        ButtonExportRunning.Visibility = System.Windows.Visibility.Hidden;
                        MessageBox.Show(ea.Error != null ? "Kết xuất excel không thành công!\n\nLý do: " + ea.Error.Message : "Đã thực hiện xong.",
                            "Thông báo", MessageBoxButton.OK, ea.Error != null ? MessageBoxImage.Error : MessageBoxImage.Information);
                    };

                    // The waiting flag, the disabled ButtonTake and the visible progress button
                    // are set before the worker starts, so the user cannot start another fetch
                    // while the export runs.
                    InvoiceModel.IsWaiting = true;
                    ButtonTake.IsEnabled = false;
                    ButtonExportRunning.Visibility = System.Windows.Visibility.Visible;
                    ExportWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                // Exceptions raised before the worker starts, including a dialog result that
                // cannot be inspected, are only logged, so the user gets no message in that case.
                EZInstance.LogInfo(ex.Message);
            }
        }
    }
}
