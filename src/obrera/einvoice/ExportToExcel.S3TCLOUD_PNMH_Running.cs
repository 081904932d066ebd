/*
 * Turns one e-invoice XML string into rows on the Excel sheet, one row per goods line, starting at
 * m_LastRow. It advances m_LastRow so the next free row carries over to later calls on the same
 * sheet. Invoice-level header values are repeated on every row, and source-currency prices are
 * divided by the exchange rate and rounded to two places. Lines with TChat "3" are only summed as
 * discounts. After the loop, Allocate works on the collected ItemRow list, and the net and VAT
 * columns are then written back to each row by its RowIndex.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        private void S3TCLOUD_PNMH_Running(string datainvoice)
        {
            // Any exception, from parsing, a missing node or Excel, is passed on to the caller,
            // which ends the export.
            try
            {
                XmlDocument _doc = new XmlDocument();
                _doc.LoadXml(datainvoice);
                // The exchange rate defaults to 1, so dividing by it leaves amounts unchanged when
                // no rate is given. A rate of 0 throws DivideByZeroException to the caller at the
                // first division.
                var exchangeRate = _doc.SelectSingleNode(".//DLHDon//TTChung//TGia") != null && !string.IsNullOrEmpty(_doc.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText) ? decimal.Parse(_doc.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText) : decimal.One;
                // When TgTThue is missing or empty, the taxable base comes from TgTTTBSo;
                // otherwise it comes from TgTCThue. Either way, a missing chosen node gives 0. For
                // example, with no TgTThue and TgTTTBSo of 1000, taxableAmount is 1000.
                var taxableAmount = _doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue") == null || string.IsNullOrEmpty(_doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText) ?
                    (_doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo") != null && !string.IsNullOrEmpty(_doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText) ? decimal.Parse(_doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText) : decimal.Zero) :
                    (_doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue") != null && !string.IsNullOrEmpty(_doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue").InnerText) ? decimal.Parse(_doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue").InnerText) : decimal.Zero);
                var chietkhauHoaDon = _doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai") != null && !string.IsNullOrEmpty(_doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai").InnerText) ? decimal.Parse(_doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai").InnerText) : decimal.Zero;
                // The invoice's total tax; 0 when TgTThue is absent or empty.
                var tongThue = _doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue") != null && !string.IsNullOrEmpty(_doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText) ? decimal.Parse(_doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText) : decimal.Zero;
                // Running sum of the VAT on goods lines, which is passed to Allocate with the
                // invoice total tax.
                decimal totalLineVat = 0;
                // Running sum of ThTien over TChat "3" lines.
                decimal ttcktm = 0;
                IList<ItemRow> list = new List<ItemRow>();
                foreach (XmlNode item in _doc.SelectNodes(".//DLHDon//NDHDon//DSHHDVu//HHDVu"))
                {
                    // Only a TChat of "1" or "2" is treated as a goods line. A missing TChat node
                    // throws to the caller.
                    if (item.SelectSingleNode("TChat").InnerText is "1" or "2")
                    {
                        decimal revenue = item.SelectSingleNode("ThTien") != null && !string.IsNullOrEmpty(item.SelectSingleNode("ThTien").InnerText) ? decimal.Parse(item.SelectSingleNode("ThTien").InnerText) : decimal.Zero;
                        decimal vatAmount = item.SelectSingleNode("TThue") != null && !string.IsNullOrEmpty(item.SelectSingleNode("TThue").InnerText) ? decimal.Parse(item.SelectSingleNode("TThue").InnerText) : decimal.Zero;
                        decimal discount = item.SelectSingleNode("STCKhau") != null && !string.IsNullOrEmpty(item.SelectSingleNode("STCKhau").InnerText) ? decimal.Parse(item.SelectSingleNode("STCKhau").InnerText) : decimal.Zero;
                        // The TSuat text passes through TSuat before parsing, and decimal.Parse
                        // throws to the caller if the result is not a decimal.
                        decimal vatRate = item.SelectSingleNode("TSuat") != null && !string.IsNullOrEmpty(item.SelectSingleNode("TSuat").InnerText) ? decimal.Parse(TSuat(item.SelectSingleNode("TSuat").InnerText)) : decimal.Zero;
                        totalLineVat += vatAmount;
                        // The row index is kept with the amounts so the net and VAT columns can be
                        // filled in after allocation, when later lines are known.
                        list.Add(new ItemRow(m_LastRow, revenue, discount, vatRate, vatAmount));
                        // Columns 1 and 3 both hold the NLap date as MM/dd/yyyy. DateTime.Parse
                        // uses the current culture, and an unparsable NLap throws.
                        m_Sheet.Cells[m_LastRow, 1] = _doc.SelectSingleNode(".//DLHDon//TTChung//NLap") != null ? DateTime.Parse(_doc.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy") : "";
                        // The invoice number is left-padded with zeros to eight characters, e.g.
                        // "123" becomes "00000123". Columns 2 and 4 both hold it.
                        m_Sheet.Cells[m_LastRow, 2] = _doc.SelectSingleNode(".//DLHDon//TTChung//SHDon") != null ? _doc.SelectSingleNode(".//DLHDon//TTChung//SHDon").InnerText.PadLeft(8, '0') : "";
                        m_Sheet.Cells[m_LastRow, 3] = _doc.SelectSingleNode(".//DLHDon//TTChung//NLap") != null ? DateTime.Parse(_doc.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy") : "";
                        m_Sheet.Cells[m_LastRow, 4] = _doc.SelectSingleNode(".//DLHDon//TTChung//SHDon") != null ? _doc.SelectSingleNode(".//DLHDon//TTChung//SHDon").InnerText.PadLeft(8, '0') : "";
                        m_Sheet.Cells[m_LastRow, 5] = _doc.SelectSingleNode(".//DLHDon//TTChung//KHHDon") != null ? _doc.SelectSingleNode(".//DLHDon//TTChung//KHHDon").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 6] = _doc.SelectSingleNode(".//DLHDon//TTChung//KHMSHDon") != null ? _doc.SelectSingleNode(".//DLHDon//TTChung//KHMSHDon").InnerText : "";
                        // MKHang, upper-cased, is preferred; MST is used only when MKHang is
                        // absent.
                        m_Sheet.Cells[m_LastRow, 9] = _doc.SelectSingleNode(".//DLHDon//NDHDon//NBan//MKHang") != null ? _doc.SelectSingleNode(".//DLHDon//NDHDon//NBan//MKHang").InnerText.ToUpper() :
                                                        _doc.SelectSingleNode(".//DLHDon//NDHDon//NBan//MST") != null ? _doc.SelectSingleNode(".//DLHDon//NDHDon//NBan//MST").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 10] = _doc.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten") != null ? "Mua hàng của " + _doc.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 12] = "331TN";
                        m_Sheet.Cells[m_LastRow, 13] = "0";
                        m_Sheet.Cells[m_LastRow, 15] = item.SelectSingleNode("MHHDVu") != null ? item.SelectSingleNode("MHHDVu").InnerText.ToUpper() : "";
                        m_Sheet.Cells[m_LastRow, 16] = item.SelectSingleNode("DVTinh") != null ? item.SelectSingleNode("DVTinh").InnerText : "";
                        // Currency falls back to "VND" when DVTTe is absent.
                        m_Sheet.Cells[m_LastRow, 19] = _doc.SelectSingleNode(".//DLHDon//TTChung//DVTTe") != null ? _doc.SelectSingleNode(".//DLHDon//TTChung//DVTTe").InnerText : "VND";
                        m_Sheet.Cells[m_LastRow, 20] = exchangeRate.ToString();
                        m_Sheet.Cells[m_LastRow, 21] = item.SelectSingleNode("SLuong") != null ? item.SelectSingleNode("SLuong").InnerText : "";
                        // Column 22 is the unit price converted by the exchange rate, rounded half
                        // away from zero; e.g. DGia 47000 at rate 23500 gives 2.00. Column 23
                        // keeps the raw text.
                        m_Sheet.Cells[m_LastRow, 22] = item.SelectSingleNode("DGia") != null && !string.IsNullOrEmpty(item.SelectSingleNode("DGia").InnerText) ? Math.Round(decimal.Parse(item.SelectSingleNode("DGia").InnerText) / exchangeRate, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        m_Sheet.Cells[m_LastRow, 23] = item.SelectSingleNode("DGia") != null ? item.SelectSingleNode("DGia").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 26] = item.SelectSingleNode("TSuat") != null ? TSuat(item.SelectSingleNode("TSuat").InnerText) : "";
                        m_Sheet.Cells[m_LastRow, 32] = item.SelectSingleNode("THHDVu") != null ? item.SelectSingleNode("THHDVu").InnerText : "";
                        // Only goods lines take a sheet row, so TChat "3" lines leave no gap.
                        m_LastRow++;
                    }
                    else if (item.SelectSingleNode("TChat").InnerText == "3")
                    {
                        // These amounts are not written anywhere. Their total lowers the discount
                        // handed to Allocate.
                        ttcktm += item.SelectSingleNode("ThTien") != null && !string.IsNullOrEmpty(item.SelectSingleNode("ThTien").InnerText) ? decimal.Parse(item.SelectSingleNode("ThTien").InnerText) : decimal.Zero;
                    }
                }
                // With a zero taxable base, Allocate is skipped and columns 24, 25, 27 and 28 stay
                // blank for every row.
                if (taxableAmount != decimal.Zero)
                {
                    // Both the invoice discount and that discount minus the TChat "3" total are
                    // passed. For example, TTCKTMai 500 with TChat "3" lines totalling 300 gives
                    // 200.
                    Allocate(list, taxableAmount, chietkhauHoaDon, chietkhauHoaDon - ttcktm, totalLineVat, tongThue);
                    foreach (var item in list)
                    {
                        // Net amount is Revenue less Discount and Discount2. Column 24 shows it
                        // divided by the rate and column 25 shows it unconverted. A net of exactly
                        // zero leaves both cells blank.
                        m_Sheet.Cells[item.RowIndex, 24] = (item.Revenue - item.Discount - item.Discount2) != decimal.Zero ? Math.Round((item.Revenue - item.Discount - item.Discount2) / exchangeRate, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        m_Sheet.Cells[item.RowIndex, 25] = (item.Revenue - item.Discount - item.Discount2) != decimal.Zero ? (item.Revenue - item.Discount - item.Discount2).ToString() : "";
                        // Line VAT plus VatAmount2 follows the same pattern: converted in column
                        // 27, raw in column 28, blank when the sum is zero.
                        m_Sheet.Cells[item.RowIndex, 27] = (item.VatAmount + item.VatAmount2) != decimal.Zero ? Math.Round((item.VatAmount + item.VatAmount2) / exchangeRate, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        m_Sheet.Cells[item.RowIndex, 28] = (item.VatAmount + item.VatAmount2) != decimal.Zero ? (item.VatAmount + item.VatAmount2).ToString() : "";
                    }
                }
            }catch (Exception)
            {
                // A bare throw keeps the original stack trace.
                throw;
            }
        }
    }
}
