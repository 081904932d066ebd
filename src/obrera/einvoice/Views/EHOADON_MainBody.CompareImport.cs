/*
 * Reads invoice rows from the first worksheet of an Excel workbook through Excel interop and turns
 * each readable row into a HoaDon. The caller's dataout names the file and, in its A to H members,
 * the column letter of each field. Rows are read from the top, one at a time, until more than 30
 * rows in a row fail to parse. Each parsed invoice is collected in an InvoiceViewModels. Excel is
 * then closed, and the collection is handed to Compare unless it is empty.
 */
using obrera.einvoice.Models;
using obrera.einvoice.ViewModels;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using Excel = Microsoft.Office.Interop.Excel;

namespace obrera.einvoice.Views
{
    public partial class EHOADON_MainBody : UserControl
    {
        #region dưới client
        private void Import(dynamic dataout)
        {

            Excel.Application application = new Excel.Application();
            if (application == null)
            {
                InvoiceModel.IsWaiting = false;
                MessageBox.Show("Kiểm tra lại Microsoft Excel!", "Thông báo", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            int errorCount = 0;
            int row = 0;
            bool reading = true;
            Excel.Range range = null;
            Array rowValues = null;
            // Collects every invoice that parsed; its count decides whether Compare runs at all.
            InvoiceViewModels invoiceViewModels = new InvoiceViewModels();
            try
            {
                Excel.Workbook workbook = application.Workbooks.Open(dataout.File, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                Excel.Worksheet worksheet = (Excel.Worksheet)workbook.Sheets[1];
                // The loop has no other exit than the break below, so it keeps reading until it
                // meets a long enough run of rows that fail to parse, such as the blank rows past
                // the data.
                while (reading)
                {
                    row++;
                    // Each row is read over columns A to Z, so the column letters in dataout
                    // address 26 cells.
                    range = worksheet.Range["A" + row.ToString(), "Z" + row.ToString()];
                    // Value over a multi-cell range is a 1-based two-dimensional array, so each
                    // cell is read as GetValue(1, column).
                    rowValues = (Array)range.Cells.Value;
                    try
                    {
                        // A column letter becomes an index by subtracting 64 from its character
                        // code: 'D' is 68, giving the fourth cell. An empty required cell makes
                        // ToString or Parse throw, so the row is counted as an error rather than
                        // stored.
                        HoaDon hoaDon = new HoaDon
                        {
                            Code = 1,
                            khmshdon = int.Parse(rowValues.GetValue(1, (int)dataout.A[0] - 64).ToString().Trim()),
                            khhdon = rowValues.GetValue(1, (int)dataout.B[0] - 64).ToString().Trim(),
                            shdon = int.Parse(rowValues.GetValue(1, (int)dataout.C[0] - 64).ToString().Trim()),
                            ngayhd = DateTime.Parse(rowValues.GetValue(1, (int)dataout.D[0] - 64).ToString().Trim())
                        };
                        // The filter's tax code fills one party of the invoice: the seller when
                        // Type is 1, the buyer otherwise. Columns E and F fill the other party,
                        // and an empty cell there becomes an empty string.
                        if (FilterModel.Type == 1)
                        {
                            hoaDon.nbten = FilterModel.Ms_Thue;
                            hoaDon.nbmst = FilterModel.Ms_Thue;
                            hoaDon.nmten = ((rowValues.GetValue(1, (int)dataout.E[0] - 64) == null) ? "" : (rowValues.GetValue(1, (int)dataout.E[0] - 64).ToString().Trim()));
                            hoaDon.nmmst = ((rowValues.GetValue(1, (int)dataout.F[0] - 64) == null) ? "" : (rowValues.GetValue(1, (int)dataout.F[0] - 64).ToString().Trim()));
                        }
                        else
                        {
                            hoaDon.nbten = ((rowValues.GetValue(1, (int)dataout.E[0] - 64) == null) ? "" : (rowValues.GetValue(1, (int)dataout.E[0] - 64).ToString().Trim()));
                            hoaDon.nbmst = ((rowValues.GetValue(1, (int)dataout.F[0] - 64) == null) ? "" : (rowValues.GetValue(1, (int)dataout.F[0] - 64).ToString().Trim()));
                            hoaDon.nmten = FilterModel.Ms_Thue;
                            hoaDon.nmmst = FilterModel.Ms_Thue;

                        }
                        // Empty amount cells count as 0, but text that isn't a number still throws
                        // and fails the row.
                        hoaDon.tgtcthue = ((rowValues.GetValue(1, (int)dataout.G[0] - 64) != null) && !string.IsNullOrEmpty(rowValues.GetValue(1, (int)dataout.G[0] - 64).ToString().Trim())) ? double.Parse(rowValues.GetValue(1, (int)dataout.G[0] - 64).ToString().Trim()) : 0.0;
                        hoaDon.tgtthue = ((rowValues.GetValue(1, (int)dataout.H[0] - 64) != null) && !string.IsNullOrEmpty(rowValues.GetValue(1, (int)dataout.H[0] - 64).ToString().Trim())) ? double.Parse(rowValues.GetValue(1, (int)dataout.H[0] - 64).ToString().Trim()) : 0.0;
                        // The total is the pre-tax amount plus the tax, for example 1000 + 100 =
                        // 1100.
                        hoaDon.tgtttbso = hoaDon.tgtcthue + hoaDon.tgtthue;
                        // For seller tax code 0101, form number 1, series AB and invoice number
                        // 123, the name passed in is 0101_1AB_00000123.
                        hoaDon.SetXMLFilename(FilterModel.Ms_Thue, FilterModel.Type == 1, hoaDon.nbmst + "_" + hoaDon.khmshdon + hoaDon.khhdon + "_" + hoaDon.shdon.ToString().PadLeft(8, '0'));
                        invoiceViewModels.Update(hoaDon);
                        // Only consecutive failures count, so a header row or a single bad row
                        // does not stop the import.
                        errorCount = 0;
                    }
                    catch
                    {
                        errorCount++;
                        // Reading stops on the 31st failed row in a row.
                        if (errorCount > 30)
                        {
                            reading = false;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A workbook that could not be opened or read reports why, and a failed row its
                // number only when the invoice-number cell has text. Otherwise the workbook is
                // closed below and the rows read so far are still checked.
                if (rowValues == null || !string.IsNullOrEmpty(rowValues.GetValue(1, (int)dataout.C[0] - 64).ToString().Trim()))
                {
                    application.Workbooks.Close();
                    application.Quit();
                    InvoiceModel.IsWaiting = false;
                    MessageBox.Show(rowValues == null ? "Không mở được file excel bảng kê hóa đơn!\n\nLý do: " + ex.Message : "Hãy kiểm tra lại dòng số " + row.ToString() + ".\nSố hóa đơn là " + rowValues.GetValue(1, (int)dataout.C[0] - 64).ToString().Trim() + "!", "Thông báo", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
            }
            // Reached once reading ends, and also when the error above was not reported.
            application.Workbooks.Close();
            application.Quit();
            // An empty collection ends the import with a message and clears the waiting flag
            // without comparing.
            if (invoiceViewModels.Invoices.Count == 0)
            {
                InvoiceModel.IsWaiting = false;
                MessageBox.Show("Không có dữ liệu cần kiểm tra!", "Thông báo", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            Compare(invoiceViewModels);
        }
        #endregion
    }
}
