/*
 * Turns one e-invoice XML string into journal rows on the shared worksheet. It reads the grand
 * total, exchange rate, pre-tax amount, tax and trade discount from fixed XPath paths under
 * DLHDon. It then writes up to two rows: a goods row and a VAT row, each with fixed account codes.
 * The rows land at the row cursor m_LastRow, so successive calls append below one another.
 * m_Sheet, Excel_Code and Excel_OutInvoice must be set before the call, and zero amounts produce
 * no row.
 */
using System;
using System.Xml;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        #region Save as excel
        /// <summary>
        /// Writes at most two journal rows for one invoice XML starting at m_LastRow, which
        /// advances once per row written. Excel_OutInvoice picks the sales layout (buyer NMua,
        /// debit 131) or the purchase layout (seller NBan, credit 331). Any parse or XPath failure
        /// is passed on to the caller.
        /// </summary>
        private void S3TSOFT_CTKT_Running(string datainvoice)
        {
            // The catch rethrows with a bare throw, so the caller sees the original exception and
            // stack trace unchanged.
            try
            {
                XmlDocument document = new XmlDocument();
                // LoadXml throws on malformed XML before any cell is written, so a bad document
                // leaves the sheet untouched.
                document.LoadXml(datainvoice);
                // A missing TgTTTBSo node makes InnerText throw to the caller; an empty or zero
                // total skips the invoice.
                if (string.IsNullOrEmpty(document.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText) || decimal.Parse(document.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText) == decimal.Zero)
                {
                    return;
                }

                // The rate falls back to 1 when TGia is absent or empty, so a domestic invoice
                // gives column 13 equal to column 14. A present value such as "23500" is parsed
                // with the current culture.
                decimal rate = ((document.SelectSingleNode(".//DLHDon//TTChung//TGia") == null || string.IsNullOrEmpty(document.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText)) ? decimal.One : decimal.Parse(document.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText));
                // When TgTThue is absent or empty, the whole grand total is the goods amount and
                // no tax is split out. Otherwise the pre-tax TgTCThue is used, or zero if that is
                // missing. For example, totals 1,100,000 / tax 100,000 / pre-tax 1,000,000 give
                // amount 1,000,000, while the same invoice without TgTThue gives amount 1,100,000.
                decimal amount = ((document.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue") == null || string.IsNullOrEmpty(document.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText)) ? ((document.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo") == null || string.IsNullOrEmpty(document.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText)) ? decimal.Zero : decimal.Parse(document.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText)) : ((document.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue") == null || string.IsNullOrEmpty(document.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue").InnerText)) ? decimal.Zero : decimal.Parse(document.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue").InnerText)));
                // A missing tax node yields zero, which is what suppresses the VAT row further
                // down.
                decimal taxAmount = ((document.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue") == null || string.IsNullOrEmpty(document.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText)) ? decimal.Zero : decimal.Parse(document.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText));
                // The discount is taken off the goods row only; the VAT row always uses taxAmount
                // as read. For example, 1,000,000 with a discount of 50,000 nets 950,000.
                decimal discount = ((document.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai") == null || string.IsNullOrEmpty(document.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai").InnerText)) ? decimal.Zero : decimal.Parse(document.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai").InnerText));
                // The sales branch ends in a return, so exactly one of the two layouts is written
                // per call.
                if (Excel_OutInvoice)
                {
                    // The goods row is skipped when the discount cancels the amount exactly,
                    // leaving at most the VAT row.
                    if (amount - discount != decimal.Zero)
                    {
                        m_Sheet.Cells[m_LastRow, 1] = Excel_Code;
                        // NLap is parsed with the current culture and rewritten as MM/dd/yyyy; an
                        // unparseable date throws to the caller.
                        m_Sheet.Cells[m_LastRow, 2] = ((document.SelectSingleNode(".//DLHDon//TTChung//NLap") != null) ? DateTime.Parse(document.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy") : "");
                        // The invoice number is left-padded with zeros to eight characters, so
                        // "123" becomes "00000123"; longer numbers pass through unchanged.
                        m_Sheet.Cells[m_LastRow, 3] = ((document.SelectSingleNode(".//DLHDon//TTChung//SHDon") != null) ? document.SelectSingleNode(".//DLHDon//TTChung//SHDon").InnerText.PadLeft(8, '0') : "");
                        // The customer code wins over the tax code MST, upper-cased here and in
                        // the VAT row below.
                        m_Sheet.Cells[m_LastRow, 7] = ((document.SelectSingleNode(".//DLHDon//NDHDon//NMua//MKHang") != null) ? document.SelectSingleNode(".//DLHDon//NDHDon//NMua//MKHang").InnerText.ToUpper() : ((document.SelectSingleNode(".//DLHDon//NDHDon//NMua//MST") != null) ? document.SelectSingleNode(".//DLHDon//NDHDon//NMua//MST").InnerText : ""));
                        // The description is the fixed prefix plus the buyer name, or empty when
                        // Ten is missing.
                        m_Sheet.Cells[m_LastRow, 8] = ((document.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten") != null) ? ("Bán hàng cho " + document.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten").InnerText) : "");
                        m_Sheet.Cells[m_LastRow, 9] = "131";
                        m_Sheet.Cells[m_LastRow, 10] = "5111";
                        // The currency is upper-cased only in this row; the VAT row and both
                        // purchase rows write DVTTe exactly as read.
                        m_Sheet.Cells[m_LastRow, 11] = ((document.SelectSingleNode(".//DLHDon//TTChung//DVTTe") != null) ? document.SelectSingleNode(".//DLHDon//TTChung//DVTTe").InnerText.ToUpper() : "VND");
                        m_Sheet.Cells[m_LastRow, 12] = rate.ToString();
                        // Column 13 converts back to the original currency, e.g. 950,000 / 23,500
                        // = 40.425531... rounds to 40.43. A TGia of "0" makes this divide by zero
                        // and throw to the caller.
                        m_Sheet.Cells[m_LastRow, 13] = Math.Round((amount - discount) / rate, 2, MidpointRounding.AwayFromZero).ToString();
                        m_Sheet.Cells[m_LastRow, 14] = (amount - discount).ToString();
                        // Advancing here puts the VAT row on the next line rather than over the
                        // goods row.
                        m_LastRow++;
                    }

                    // The VAT row repeats the date, number, party and currency columns of the
                    // goods row, with 33311 as the second account.
                    if (taxAmount != decimal.Zero)
                    {
                        m_Sheet.Cells[m_LastRow, 1] = Excel_Code;
                        m_Sheet.Cells[m_LastRow, 2] = ((document.SelectSingleNode(".//DLHDon//TTChung//NLap") != null) ? DateTime.Parse(document.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy") : "");
                        m_Sheet.Cells[m_LastRow, 3] = ((document.SelectSingleNode(".//DLHDon//TTChung//SHDon") != null) ? document.SelectSingleNode(".//DLHDon//TTChung//SHDon").InnerText.PadLeft(8, '0') : "");
                        m_Sheet.Cells[m_LastRow, 7] = ((document.SelectSingleNode(".//DLHDon//NDHDon//NMua//MKHang") != null) ? document.SelectSingleNode(".//DLHDon//NDHDon//NMua//MKHang").InnerText.ToUpper() : ((document.SelectSingleNode(".//DLHDon//NDHDon//NMua//MST") != null) ? document.SelectSingleNode(".//DLHDon//NDHDon//NMua//MST").InnerText : ""));
                        m_Sheet.Cells[m_LastRow, 8] = ((document.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten") != null) ? ("Bán hàng cho " + document.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten").InnerText) : "");
                        m_Sheet.Cells[m_LastRow, 9] = "131";
                        m_Sheet.Cells[m_LastRow, 10] = "33311";
                        m_Sheet.Cells[m_LastRow, 11] = ((document.SelectSingleNode(".//DLHDon//TTChung//DVTTe") != null) ? document.SelectSingleNode(".//DLHDon//TTChung//DVTTe").InnerText : "VND");
                        m_Sheet.Cells[m_LastRow, 12] = rate.ToString();
                        // The tax is converted the same way as the goods amount, e.g. 100,000 /
                        // 23,500 = 4.2553... rounds to 4.26.
                        m_Sheet.Cells[m_LastRow, 13] = Math.Round(taxAmount / rate, 2, MidpointRounding.AwayFromZero).ToString();
                        m_Sheet.Cells[m_LastRow, 14] = taxAmount.ToString();
                        m_LastRow++;
                    }

                    // Without this return the purchase rows below would also be written for a
                    // sales invoice.
                    return;
                }

                // The purchase layout takes the party from the seller node NBan, prefixes its name
                // with "Nhập hàng của" and pairs accounts 156 and 331.
                if (amount - discount != decimal.Zero)
                {
                    m_Sheet.Cells[m_LastRow, 1] = Excel_Code;
                    m_Sheet.Cells[m_LastRow, 2] = ((document.SelectSingleNode(".//DLHDon//TTChung//NLap") != null) ? DateTime.Parse(document.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy") : "");
                    m_Sheet.Cells[m_LastRow, 3] = ((document.SelectSingleNode(".//DLHDon//TTChung//SHDon") != null) ? document.SelectSingleNode(".//DLHDon//TTChung//SHDon").InnerText.PadLeft(8, '0') : "");
                    // Unlike the sales branch, the seller code is written without upper-casing,
                    // and MST is used only when MKHang is absent.
                    m_Sheet.Cells[m_LastRow, 7] = ((document.SelectSingleNode(".//DLHDon//NDHDon//NBan//MKHang") != null) ? document.SelectSingleNode(".//DLHDon//NDHDon//NBan//MKHang").InnerText : ((document.SelectSingleNode(".//DLHDon//NDHDon//NBan//MST") != null) ? document.SelectSingleNode(".//DLHDon//NDHDon//NBan//MST").InnerText : ""));
                    m_Sheet.Cells[m_LastRow, 8] = ((document.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten") != null) ? ("Nhập hàng của " + document.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten").InnerText) : "");
                    m_Sheet.Cells[m_LastRow, 9] = "156";
                    m_Sheet.Cells[m_LastRow, 10] = "331";
                    m_Sheet.Cells[m_LastRow, 11] = ((document.SelectSingleNode(".//DLHDon//TTChung//DVTTe") != null) ? document.SelectSingleNode(".//DLHDon//TTChung//DVTTe").InnerText : "VND");
                    m_Sheet.Cells[m_LastRow, 12] = rate.ToString();
                    m_Sheet.Cells[m_LastRow, 13] = Math.Round((amount - discount) / rate, 2, MidpointRounding.AwayFromZero).ToString();
                    m_Sheet.Cells[m_LastRow, 14] = (amount - discount).ToString();
                    m_LastRow++;
                }
                // The purchase VAT row pairs 1331 with 331 and carries the undiscounted taxAmount.
                if (taxAmount != decimal.Zero)
                {
                    m_Sheet.Cells[m_LastRow, 1] = Excel_Code;
                    m_Sheet.Cells[m_LastRow, 2] = ((document.SelectSingleNode(".//DLHDon//TTChung//NLap") != null) ? DateTime.Parse(document.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy") : "");
                    m_Sheet.Cells[m_LastRow, 3] = ((document.SelectSingleNode(".//DLHDon//TTChung//SHDon") != null) ? document.SelectSingleNode(".//DLHDon//TTChung//SHDon").InnerText.PadLeft(8, '0') : "");
                    m_Sheet.Cells[m_LastRow, 7] = ((document.SelectSingleNode(".//DLHDon//NDHDon//NBan//MKHang") != null) ? document.SelectSingleNode(".//DLHDon//NDHDon//NBan//MKHang").InnerText : ((document.SelectSingleNode(".//DLHDon//NDHDon//NBan//MST") != null) ? document.SelectSingleNode(".//DLHDon//NDHDon//NBan//MST").InnerText : ""));
                    m_Sheet.Cells[m_LastRow, 8] = ((document.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten") != null) ? ("Nhập hàng của " + document.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten").InnerText) : "");
                    m_Sheet.Cells[m_LastRow, 9] = "1331";
                    m_Sheet.Cells[m_LastRow, 10] = "331";
                    m_Sheet.Cells[m_LastRow, 11] = ((document.SelectSingleNode(".//DLHDon//TTChung//DVTTe") != null) ? document.SelectSingleNode(".//DLHDon//TTChung//DVTTe").InnerText : "VND");
                    m_Sheet.Cells[m_LastRow, 12] = rate.ToString();
                    m_Sheet.Cells[m_LastRow, 13] = Math.Round(taxAmount / rate, 2, MidpointRounding.AwayFromZero).ToString();
                    m_Sheet.Cells[m_LastRow, 14] = taxAmount.ToString();
                    // After both rows m_LastRow sits two past where this call began, ready for the
                    // next invoice.
                    m_LastRow++;
                }
            }
            catch (Exception) { throw; }
        }
        #endregion
    }
}
