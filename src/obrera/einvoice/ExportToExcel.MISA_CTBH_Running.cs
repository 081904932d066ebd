/*
 * Turns one invoice XML string into rows on m_Sheet in two passes. The first pass reads
 * invoice-level totals. For each HHDVu line with TChat 1 or 2, it writes the invoice header fields
 * and that line's values into the row at m_LastRow, and records the row's amounts in an ItemRow;
 * TChat 3 lines only add to a running sum. The second pass runs only when the chosen invoice
 * amount is nonzero: it passes the ItemRow list and the totals to Allocate, then overwrites each
 * recorded row's discount and VAT columns from the ItemRow fields.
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
        /// <summary>
        /// Writes one spreadsheet row per goods or service line of the invoice, starting at
        /// m_LastRow and advancing it. A parse failure is passed on to the caller, which ends the
        /// export.
        /// </summary>
        private void MISA_CTBH_Running(string datainvoice)
        {
            // The catch rethrows with throw;, so an exception keeps its stack trace, and any rows
            // already written for this invoice stay on the sheet.
            try
            {
                var invoice_doc = new XmlDocument();
                // Malformed XML throws here, before any cell is written.
                invoice_doc.LoadXml(datainvoice);
                // The rate is TGia when that node exists and is non-empty, otherwise 1. Every
                // converted column below divides by it, so a TGia of 0 makes those divisions throw
                // DivideByZeroException.
                decimal exchangeRate = invoice_doc.SelectSingleNode(".//DLHDon//TTChung//TGia") != null && !string.IsNullOrEmpty(invoice_doc.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText) ? decimal.Parse(invoice_doc.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText) : 1;
                // Only TgTThue decides the branch. If TgTThue is absent or empty, TgTTTBSo is used
                // (for example "110" gives 110); otherwise TgTCThue is used. If TgTThue is present
                // but TgTCThue is missing, the result is 0, and allocation is skipped.
                decimal invoiceAmount = invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue") == null || string.IsNullOrEmpty(invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText) ? (invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo") != null && !string.IsNullOrEmpty(invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText) ? decimal.Parse(invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText) : 0) : (invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue") != null && !string.IsNullOrEmpty(invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue").InnerText) ? decimal.Parse(invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue").InnerText) : 0);
                decimal totalDiscountAmount = invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai") != null && !string.IsNullOrEmpty(invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai").InnerText) ? decimal.Parse(invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai").InnerText) : 0;
                // TgTThue is read again here as the invoice VAT total; it defaults to 0 when
                // missing or empty.
                decimal totalVatAmount = invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue") != null && !string.IsNullOrEmpty(invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText) ? decimal.Parse(invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText) : 0;
                // The sum of ThTien over lines with TChat 3.
                decimal discountLinesAmount = 0;
                // Accumulates the per-line TThue of written rows and is passed to Allocate as the
                // line tax total.
                decimal totalLineVat = 0;
                // Each entry keeps its sheet row index, so the second pass can rewrite that same
                // row.
                IList<ItemRow> rows = new List<ItemRow>();
                // The descendant search returns the lines in document order, which gives the row
                // order on the sheet.
                foreach (XmlNode node in invoice_doc.SelectNodes(".//DLHDon//NDHDon//DSHHDVu//HHDVu"))
                {
                    // Only TChat "1" and "2" match. A line without a TChat node throws to the
                    // caller.
                    if (node.SelectSingleNode("TChat").InnerText is "1" or "2")
                    {
                        // The invoice-level columns are repeated on every row that this invoice
                        // produces.
                        m_Sheet.Cells[m_LastRow, 3] = invoice_doc.SelectSingleNode(".//DLHDon//TTChung//HTTToan") != null ? invoice_doc.SelectSingleNode(".//DLHDon//TTChung//HTTToan").InnerText : "";
                        // NLap is parsed with the current culture and formatted MM/dd/yyyy.
                        // Columns 8, 9 and 16 get the same text, and an unparsable NLap throws.
                        m_Sheet.Cells[m_LastRow, 8] = invoice_doc.SelectSingleNode(".//DLHDon//TTChung//NLap") != null ? DateTime.Parse(invoice_doc.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy") : "";
                        m_Sheet.Cells[m_LastRow, 9] = invoice_doc.SelectSingleNode(".//DLHDon//TTChung//NLap") != null ? DateTime.Parse(invoice_doc.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy") : "";
                        // SHDon is padded with zeros to 8 characters, so "123" becomes "00000123";
                        // longer values are left unchanged. Column 15 repeats this.
                        m_Sheet.Cells[m_LastRow, 10] = invoice_doc.SelectSingleNode(".//DLHDon//TTChung//SHDon") != null ? invoice_doc.SelectSingleNode(".//DLHDon//TTChung//SHDon").InnerText.PadLeft(8, '0') : "";
                        m_Sheet.Cells[m_LastRow, 13] = invoice_doc.SelectSingleNode(".//DLHDon//TTChung//KHMSHDon") != null ? invoice_doc.SelectSingleNode(".//DLHDon//TTChung//KHMSHDon").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 14] = invoice_doc.SelectSingleNode(".//DLHDon//TTChung//KHHDon") != null ? invoice_doc.SelectSingleNode(".//DLHDon//TTChung//KHHDon").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 15] = invoice_doc.SelectSingleNode(".//DLHDon//TTChung//SHDon") != null ? invoice_doc.SelectSingleNode(".//DLHDon//TTChung//SHDon").InnerText.PadLeft(8, '0') : "";
                        m_Sheet.Cells[m_LastRow, 16] = invoice_doc.SelectSingleNode(".//DLHDon//TTChung//NLap") != null ? DateTime.Parse(invoice_doc.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy") : "";
                        // MKHang is preferred, then MST, then an empty string.
                        m_Sheet.Cells[m_LastRow, 17] = invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//MKHang") != null ? invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//MKHang").InnerText : (invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//MST") != null ? invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//MST").InnerText : "");
                        m_Sheet.Cells[m_LastRow, 18] = invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten") != null ? invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 19] = invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//DChi") != null ? invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//DChi").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 20] = invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//MST") != null ? invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//MST").InnerText : "";
                        // A fixed prefix is followed by the Ten text; the cell is empty when Ten
                        // is missing.
                        m_Sheet.Cells[m_LastRow, 21] = invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten") != null ? "Bán hàng cho " + invoice_doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 24] = invoice_doc.SelectSingleNode(".//DLHDon//TTChung//DVTTe") != null ? invoice_doc.SelectSingleNode(".//DLHDon//TTChung//DVTTe").InnerText : "VND";
                        // The raw TGia text is written here, with the same "1" fallback that
                        // exchangeRate uses.
                        m_Sheet.Cells[m_LastRow, 25] = invoice_doc.SelectSingleNode(".//DLHDon//TTChung//TGia") != null && !string.IsNullOrEmpty(invoice_doc.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText) ? invoice_doc.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText : "1";
                        m_Sheet.Cells[m_LastRow, 26] = node.SelectSingleNode("MHHDVu") != null ? node.SelectSingleNode("MHHDVu").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 27] = node.SelectSingleNode("THHDVu") != null ? node.SelectSingleNode("THHDVu").InnerText : "";
                        // TChat 2 marks column 28 with "1"; TChat 1 leaves it empty.
                        m_Sheet.Cells[m_LastRow, 28] = node.SelectSingleNode("TChat").InnerText == "2" ? "1" : "";
                        // Columns 29, 30, 40, 48, 51 and 52 get the same constant text on every
                        // row.
                        m_Sheet.Cells[m_LastRow, 29] = "131";
                        m_Sheet.Cells[m_LastRow, 30] = "5111";
                        m_Sheet.Cells[m_LastRow, 31] = node.SelectSingleNode("DVTinh") != null ? node.SelectSingleNode("DVTinh").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 32] = node.SelectSingleNode("SLuong") != null ? node.SelectSingleNode("SLuong").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 34] = node.SelectSingleNode("DGia") != null ? node.SelectSingleNode("DGia").InnerText : "";
                        // Column 35 is ThTien divided by the rate and rounded to 2 places, with
                        // midpoints away from zero. For example, ThTien 1000 with TGia 3 gives
                        // 333.33. Column 36 keeps the unconverted text.
                        m_Sheet.Cells[m_LastRow, 35] = node.SelectSingleNode("ThTien") != null && !string.IsNullOrEmpty(node.SelectSingleNode("ThTien").InnerText) ? Math.Round(decimal.Parse(node.SelectSingleNode("ThTien").InnerText) / exchangeRate, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        m_Sheet.Cells[m_LastRow, 36] = node.SelectSingleNode("ThTien") != null ? node.SelectSingleNode("ThTien").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 37] = node.SelectSingleNode("TLCKhau") != null ? node.SelectSingleNode("TLCKhau").InnerText : "";
                        // Columns 38 and 39 get the line's own STCKhau here. The second pass
                        // replaces both whenever invoiceAmount is nonzero.
                        m_Sheet.Cells[m_LastRow, 38] = node.SelectSingleNode("STCKhau") != null && !string.IsNullOrEmpty(node.SelectSingleNode("STCKhau").InnerText) ? Math.Round(decimal.Parse(node.SelectSingleNode("STCKhau").InnerText) / exchangeRate, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        m_Sheet.Cells[m_LastRow, 39] = node.SelectSingleNode("STCKhau") != null ? node.SelectSingleNode("STCKhau").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 40] = "521";
                        m_Sheet.Cells[m_LastRow, 45] = node.SelectSingleNode("TSuat") != null ? MISA_TSuat(node.SelectSingleNode("TSuat").InnerText) : "";
                        m_Sheet.Cells[m_LastRow, 48] = "33311";
                        m_Sheet.Cells[m_LastRow, 51] = "632";
                        m_Sheet.Cells[m_LastRow, 52] = "156";
                        // These numeric copies feed the ItemRow; a missing or empty node counts as
                        // 0.
                        decimal thanhTien = node.SelectSingleNode("ThTien") != null && !string.IsNullOrEmpty(node.SelectSingleNode("ThTien").InnerText) ? decimal.Parse(node.SelectSingleNode("ThTien").InnerText) : 0;
                        decimal tienThue = node.SelectSingleNode("TThue") != null && !string.IsNullOrEmpty(node.SelectSingleNode("TThue").InnerText) ? decimal.Parse(node.SelectSingleNode("TThue").InnerText) : 0;
                        decimal tienChietKhau = node.SelectSingleNode("STCKhau") != null && !string.IsNullOrEmpty(node.SelectSingleNode("STCKhau").InnerText) ? decimal.Parse(node.SelectSingleNode("STCKhau").InnerText) : 0;
                        // The rate is parsed from TSuat(...) output, while column 45 shows
                        // MISA_TSuat(...). A rate string that does not parse as decimal throws to
                        // the caller.
                        decimal vatRate = node.SelectSingleNode("TSuat") != null && !string.IsNullOrEmpty(node.SelectSingleNode("TSuat").InnerText) ? decimal.Parse(TSuat(node.SelectSingleNode("TSuat").InnerText)) : 0;
                        // Only TChat 1 and 2 lines add to this total, because TChat 3 lines never
                        // reach this branch.
                        totalLineVat += tienThue;
                        // The ItemRow is built before the increment, so it holds this line's row
                        // index.
                        rows.Add(new ItemRow(m_LastRow, thanhTien, tienChietKhau, vatRate, tienThue));
                        // Only written lines advance the row, so TChat 3 lines leave no gaps on
                        // the sheet.
                        m_LastRow += 1;
                    }
                    else if (node.SelectSingleNode("TChat").InnerText == "3")
                    {
                        // Amounts from TChat 3 lines are not written as rows. Allocate spreads
                        // their sum over the rows; TTCKTMai minus this sum is what the lines carry.
                        discountLinesAmount += node.SelectSingleNode("ThTien") != null && !string.IsNullOrEmpty(node.SelectSingleNode("ThTien").InnerText) ? decimal.Parse(node.SelectSingleNode("ThTien").InnerText) : 0;
                    }
                }

                // When invoiceAmount is 0, Allocate is skipped. Columns 38 and 39 then keep the
                // per-line STCKhau values, and this method never writes columns 46 and 47.
                if (invoiceAmount != 0)
                {
                    // The third amount is TTCKTMai minus the TChat 3 sum. For example, a TTCKTMai
                    // of 50 with TChat 3 lines summing to 30 passes 20.
                    Allocate(rows, invoiceAmount, totalDiscountAmount, totalDiscountAmount - discountLinesAmount, totalLineVat, totalVatAmount);
                    foreach (ItemRow row in rows)
                    {
                        // The sum of Discount and Discount2 replaces the first-pass values: column
                        // 38 gets it converted and rounded, and column 39 gets it unconverted. A
                        // zero sum writes empty strings, which clears whatever the first pass put
                        // there.
                        m_Sheet.Cells[row.RowIndex, 38] = row.Discount + row.Discount2 != 0 ? Math.Round((row.Discount + row.Discount2) / exchangeRate, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        m_Sheet.Cells[row.RowIndex, 39] = row.Discount + row.Discount2 != 0 ? (row.Discount + row.Discount2).ToString() : "";
                        // The VAT sum follows the same pattern: column 46 gets it converted,
                        // column 47 unconverted, and a zero sum leaves both empty.
                        m_Sheet.Cells[row.RowIndex, 46] = row.VatAmount + row.VatAmount2 != 0 ? Math.Round((row.VatAmount + row.VatAmount2) / exchangeRate, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        m_Sheet.Cells[row.RowIndex, 47] = row.VatAmount + row.VatAmount2 != 0 ? (row.VatAmount + row.VatAmount2).ToString() : "";
                    }
                }
            }
            catch (Exception) { throw; }
        }
    }
}
