/*
 * Turns one e-invoice XML string into at most two rows on the shared worksheet m_Sheet, starting
 * at row m_LastRow. The method reads the grand total, the tax, the discount and the exchange rate
 * from fixed XPath locations. It then uses the Excel_OutInvoice flag to choose between NMua-based
 * and NBan-based party details and between two sets of fixed codes. A goods row is written when
 * the net amount is nonzero, and a tax row when the tax is nonzero. m_LastRow moves down one after
 * each row, so the next call appends below, and m_Sheet must already be set by other members of
 * the class.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using System;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        /// <summary>
        /// LoadXml throws unless datainvoice is well-formed XML. Each `//` step in the paths
        /// matches at any depth, and SelectSingleNode returns the first match in document order.
        /// </summary>
        private void S3TCLOUD_CTKT_Running(string datainvoice)
        {
            // Any exception from parsing or from Excel is passed on to the caller, which ends the
            // export.
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();

                doc.LoadXml(datainvoice);

                // A missing total node throws here to the caller. An invoice with an empty or a
                // zero total writes no rows.
                if (string.IsNullOrEmpty(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText) || decimal.Parse(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText) == 0)
                {
                    return;
                }
                // The rate defaults to 1 when absent or empty, so local-currency invoices divide
                // by 1. A rate of 0 throws to the caller at the division after columns 1 to 11 are
                // filled.
                decimal TGia = doc.SelectSingleNode(".//DLHDon//TTChung//TGia") != null && !string.IsNullOrEmpty(doc.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText) ? decimal.Parse(doc.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText) : 1;
                // When TgTThue is absent or empty, the amount is the grand total TgTTTBSo and
                // taxAmount becomes 0, so only one row follows. Otherwise the amount is TgTCThue,
                // or 0 if that node is absent or empty. Example: TgTCThue 1000000 with TgTThue
                // 100000 gives amount 1000000 and taxAmount 100000, which writes two rows.
                decimal amount = (doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue") == null || string.IsNullOrEmpty(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText)) ? (doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo") != null && !string.IsNullOrEmpty(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText)) ? decimal.Parse(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText) : 0 : (doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue") != null && !string.IsNullOrEmpty(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue").InnerText)) ? decimal.Parse(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue").InnerText) : 0;
                decimal taxAmount = (doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue") != null && !string.IsNullOrEmpty(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText)) ? decimal.Parse(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText) : 0;
                // The discount is subtracted only from the goods row and never from the tax row.
                decimal discount = (doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai") != null && !string.IsNullOrEmpty(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai").InnerText)) ? decimal.Parse(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai").InnerText) : 0;

                // True takes the party code, tax code and name from the NMua nodes; false takes
                // them from NBan. Columns 3, 4 and 7 are never written in either branch.
                if (Excel_OutInvoice == true)
                {
                    if (amount - discount != 0)
                    {
                        // DateTime.Parse uses the current culture, so an NLap node whose text does
                        // not parse throws to the caller. The cell receives the date as MM/dd/yyyy
                        // text.
                        m_Sheet.Cells[m_LastRow, 1] = doc.SelectSingleNode(".//DLHDon//TTChung//NLap") != null ? DateTime.Parse(doc.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy") : "";
                        // PadLeft pads with zeros to 8 characters, so "123" becomes "00000123". A
                        // longer number is kept whole.
                        m_Sheet.Cells[m_LastRow, 2] = doc.SelectSingleNode(".//DLHDon//TTChung//SHDon") != null ? doc.SelectSingleNode(".//DLHDon//TTChung//SHDon").InnerText.PadLeft(8, '0') : "";
                        // MKHang wins over MST when both exist, and only the MKHang value is
                        // upper-cased.
                        m_Sheet.Cells[m_LastRow, 5] = doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//MKHang") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//MKHang").InnerText.ToUpper() : doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//MST") != null ?  doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//MST").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 6] = doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten") != null ? "Bán hàng cho " + doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 8] = "131";
                        m_Sheet.Cells[m_LastRow, 9] = "5111";
                        // The currency is upper-cased only here. The tax row and the other branch
                        // copy it unchanged.
                        m_Sheet.Cells[m_LastRow, 10] = doc.SelectSingleNode(".//DLHDon//TTChung//DVTTe") != null ? doc.SelectSingleNode(".//DLHDon//TTChung//DVTTe").InnerText.ToUpper() : "VND";
                        m_Sheet.Cells[m_LastRow, 11] = TGia.ToString();

                        // Column 12 holds the amount divided by the rate, rounded to 2 places with
                        // halves away from zero. Example: (1000000 − 100000) / 23500 = 38.2978…,
                        // written as 38.30.
                        m_Sheet.Cells[m_LastRow, 12] = Math.Round((amount - discount) / TGia, 2, MidpointRounding.AwayFromZero).ToString();
                        // Column 13 keeps the unconverted amount, so columns 12 and 13 both
                        // describe the same row.
                        m_Sheet.Cells[m_LastRow, 13] = (amount - discount).ToString();
                        // The row advances only after a row has been written, so skipped rows
                        // leave no gaps.
                        m_LastRow += 1;
                    }
                    // This check is independent of the goods row: an invoice whose discount equals
                    // its amount still gets a tax row.
                    if (taxAmount != 0)
                    {
                        m_Sheet.Cells[m_LastRow, 1] = doc.SelectSingleNode(".//DLHDon//TTChung//NLap") != null ? DateTime.Parse(doc.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy") : "";
                        m_Sheet.Cells[m_LastRow, 2] = doc.SelectSingleNode(".//DLHDon//TTChung//SHDon") != null ? doc.SelectSingleNode(".//DLHDon//TTChung//SHDon").InnerText.PadLeft(8, '0') : "";
                        m_Sheet.Cells[m_LastRow, 5] = doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//MKHang") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//MKHang").InnerText.ToUpper() : doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//MST") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//MST").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 6] = doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten") != null ? "Bán hàng cho " + doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 8] = "131";
                        // The date, number, party, currency and rate columns repeat the goods row.
                        // Column 9 differs, and columns 12 and 13 carry the tax.
                        m_Sheet.Cells[m_LastRow, 9] = "33311";
                        m_Sheet.Cells[m_LastRow, 10] = doc.SelectSingleNode(".//DLHDon//TTChung//DVTTe") != null ? doc.SelectSingleNode(".//DLHDon//TTChung//DVTTe").InnerText : "VND";
                        m_Sheet.Cells[m_LastRow, 11] = TGia.ToString();

                        m_Sheet.Cells[m_LastRow, 12] = Math.Round(taxAmount / TGia, 2, MidpointRounding.AwayFromZero).ToString();
                        m_Sheet.Cells[m_LastRow, 13] = taxAmount.ToString();
                        m_LastRow += 1;
                    }
                }
                else
                {
                    // The layout matches the other branch but reads NBan nodes, and column 5 is
                    // not upper-cased here.
                    if (amount - discount != 0)
                    {
                        m_Sheet.Cells[m_LastRow, 1] = doc.SelectSingleNode(".//DLHDon//TTChung//NLap") != null ? DateTime.Parse(doc.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy") : "";
                        m_Sheet.Cells[m_LastRow, 2] = doc.SelectSingleNode(".//DLHDon//TTChung//SHDon") != null ? doc.SelectSingleNode(".//DLHDon//TTChung//SHDon").InnerText.PadLeft(8, '0') : "";
                        m_Sheet.Cells[m_LastRow, 5] = doc.SelectSingleNode(".//DLHDon//NDHDon//NBan//MKHang") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//NBan//MKHang").InnerText : doc.SelectSingleNode(".//DLHDon//NDHDon//NBan//MST") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//NBan//MST").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 6] = doc.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten") != null ? "Nhập hàng của " + doc.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 8] = "156";
                        m_Sheet.Cells[m_LastRow, 9] = "331";
                        m_Sheet.Cells[m_LastRow, 10] = doc.SelectSingleNode(".//DLHDon//TTChung//DVTTe") != null ? doc.SelectSingleNode(".//DLHDon//TTChung//DVTTe").InnerText : "VND";
                        m_Sheet.Cells[m_LastRow, 11] = TGia.ToString();

                        m_Sheet.Cells[m_LastRow, 12] = Math.Round((amount - discount) / TGia, 2, MidpointRounding.AwayFromZero).ToString();
                        m_Sheet.Cells[m_LastRow, 13] = (amount - discount).ToString();
                        m_LastRow += 1;
                    }
                    if (taxAmount != 0)
                    {
                        m_Sheet.Cells[m_LastRow, 1] = doc.SelectSingleNode(".//DLHDon//TTChung//NLap") != null ? DateTime.Parse(doc.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy") : "";
                        m_Sheet.Cells[m_LastRow, 2] = doc.SelectSingleNode(".//DLHDon//TTChung//SHDon") != null ? doc.SelectSingleNode(".//DLHDon//TTChung//SHDon").InnerText.PadLeft(8, '0') : "";
                        m_Sheet.Cells[m_LastRow, 5] = doc.SelectSingleNode(".//DLHDon//NDHDon//NBan//MKHang") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//NBan//MKHang").InnerText : doc.SelectSingleNode(".//DLHDon//NDHDon//NBan//MST") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//NBan//MST").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 6] = doc.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten") != null ? "Nhập hàng của " + doc.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten").InnerText : "";
                        // Both fixed codes in columns 8 and 9 differ from the goods row above. The
                        // other columns follow the same layout.
                        m_Sheet.Cells[m_LastRow, 8] = "1331";
                        m_Sheet.Cells[m_LastRow, 9] = "331";
                        m_Sheet.Cells[m_LastRow, 10] = doc.SelectSingleNode(".//DLHDon//TTChung//DVTTe") != null ? doc.SelectSingleNode(".//DLHDon//TTChung//DVTTe").InnerText : "VND";
                        m_Sheet.Cells[m_LastRow, 11] = TGia.ToString();

                        // The rounding matches the goods row. Example: tax 90000 at rate 23500
                        // gives 3.8297…, written as 3.83.
                        m_Sheet.Cells[m_LastRow, 12] = Math.Round(taxAmount / TGia, 2, MidpointRounding.AwayFromZero).ToString();
                        m_Sheet.Cells[m_LastRow, 13] = taxAmount.ToString();
                        m_LastRow += 1;
                    }
                }

            }
            catch (Exception)
            {
                // A bare throw rethrows the same exception with its original stack trace. Rows
                // already written and the advanced m_LastRow stay as they are.
                throw;
            }
        }
    }
}
