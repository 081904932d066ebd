/*
 * Reads one XML invoice and appends a spreadsheet row to m_Sheet for each line item whose TChat is
 * 1 or 2, starting at m_LastRow. Invoice-wide values such as date, number, symbols, seller,
 * currency and exchange rate are repeated on every row, and per-line values come from each HHDVu
 * node. Each written row is also kept as an ItemRow. After the loop, when the taxable amount is
 * nonzero, Allocate runs over those rows, and the net amount and VAT columns are written back from
 * them. m_LastRow is shared state that ends one past the last written row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        /// <summary>
        /// Expects datainvoice to be well-formed XML and m_Sheet to be ready. Any parse or format
        /// failure leaves the rows written so far in place and reaches the caller.
        /// </summary>
        private void S3TCLOUD_PNCP_Running(string datainvoice)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // LoadXml throws XmlException on malformed input.
                doc.LoadXml(datainvoice);

                // A missing or empty TGia gives a rate of 1, and the rate divides the amounts in
                // columns 21 and 24. decimal.Parse uses the current culture.
                decimal exchangeRate = doc.SelectSingleNode(".//DLHDon//TTChung//TGia") != null
                    && !string.IsNullOrEmpty(doc.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText)
                    ? decimal.Parse(doc.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText) : decimal.One;
                // If TgTThue is missing or empty, TgTTTBSo is used; otherwise TgTCThue is used,
                // and each falls back to zero. For example, with no TgTThue and TgTTTBSo of 1100,
                // the result is 1100.
                decimal taxableAmount = doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue") == null
                    || string.IsNullOrEmpty(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText)
                    ? (doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo") != null
                    && !string.IsNullOrEmpty(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText)
                    ? decimal.Parse(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText) : decimal.Zero) :
                    (doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue") != null
                    && !string.IsNullOrEmpty(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue").InnerText)
                    ? decimal.Parse(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue").InnerText) : decimal.Zero);
                // A missing or empty TTCKTMai counts as zero.
                decimal totalDiscount = doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai") != null
                    && !string.IsNullOrEmpty(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai").InnerText)
                    ? decimal.Parse(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai").InnerText) : decimal.Zero;
                // Invoice-level VAT is passed to Allocate alongside totalLineVat, the sum of the line
                // VAT.
                decimal totalVat = doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue") != null
                    && !string.IsNullOrEmpty(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText)
                    ? decimal.Parse(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText) : decimal.Zero;

                // These accumulate over the loop and are only passed to Allocate.
                decimal totalLineVat = default;
                decimal discount = default;

                // Each row keeps its sheet row index, so amounts can be written back after
                // Allocate.
                IList<ItemRow> rows = new List<ItemRow>();
                foreach (XmlNode x in doc.SelectNodes(".//DLHDon//NDHDon//DSHHDVu//HHDVu"))
                {
                    // Only TChat 1 or 2 produce a sheet row. TChat 3 lines only add to discount,
                    // and any other value is ignored. If a line has no TChat node, the exception
                    // is passed on to the caller.
                    if (x.SelectSingleNode("TChat").InnerText is "1" or "2")
                    {
                        // In this and the next three reads, a missing or empty field becomes zero,
                        // while non-numeric text throws.
                        decimal revenue = x.SelectSingleNode("ThTien") != null
                                    && !string.IsNullOrEmpty(x.SelectSingleNode("ThTien").InnerText)
                                    ? decimal.Parse(x.SelectSingleNode("ThTien").InnerText) : decimal.Zero;
                        decimal vatAmount = x.SelectSingleNode("TThue") != null
                            && !string.IsNullOrEmpty(x.SelectSingleNode("TThue").InnerText)
                            ? decimal.Parse(x.SelectSingleNode("TThue").InnerText) : decimal.Zero;
                        decimal discount1 = x.SelectSingleNode("STCKhau") != null
                            && !string.IsNullOrEmpty(x.SelectSingleNode("STCKhau").InnerText)
                            ? decimal.Parse(x.SelectSingleNode("STCKhau").InnerText) : decimal.Zero;
                        // The TSuat text goes through the TSuat helper first, so the helper's
                        // output must parse as a decimal.
                        decimal vatRate = x.SelectSingleNode("TSuat") != null
                                && !string.IsNullOrEmpty(x.SelectSingleNode("TSuat").InnerText)
                                ? decimal.Parse(TSuat(x.SelectSingleNode("TSuat").InnerText)) : decimal.Zero;

                        // totalLineVat only counts TChat 1 and 2 lines.
                        totalLineVat += vatAmount;
                        // m_LastRow is captured before it is incremented below, so RowIndex
                        // matches the cells written next.
                        rows.Add(new ItemRow(m_LastRow, revenue, discount1, vatRate, vatAmount));

                        // Columns 1 and 3 get the same MM/dd/yyyy date. If NLap is present but
                        // empty or unparsable, DateTime.Parse throws.
                        m_Sheet.Cells[m_LastRow, 1] = doc.SelectSingleNode(".//DLHDon//TTChung//NLap") != null ?
                            DateTime.Parse(doc.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy")
                            : "";
                        // Columns 2 and 4 get the number zero-padded to 8 characters, so "123"
                        // becomes "00000123", while longer values are unchanged.
                        m_Sheet.Cells[m_LastRow, 2] = doc.SelectSingleNode(".//DLHDon//TTChung//SHDon") != null ?
                            doc.SelectSingleNode(".//DLHDon//TTChung//SHDon").InnerText.PadLeft(8, '0') : "";
                        m_Sheet.Cells[m_LastRow, 3] = doc.SelectSingleNode(".//DLHDon//TTChung//NLap") != null ?
                            DateTime.Parse(doc.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy")
                            : "";
                        m_Sheet.Cells[m_LastRow, 4] = doc.SelectSingleNode(".//DLHDon//TTChung//SHDon") != null ?
                            doc.SelectSingleNode(".//DLHDon//TTChung//SHDon").InnerText.PadLeft(8, '0') : "";
                        m_Sheet.Cells[m_LastRow, 5] = doc.SelectSingleNode(".//DLHDon//TTChung//KHHDon") != null ?
                            doc.SelectSingleNode(".//DLHDon//TTChung//KHHDon").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 6] = doc.SelectSingleNode(".//DLHDon//TTChung//KHMSHDon") != null ?
                            doc.SelectSingleNode(".//DLHDon//TTChung//KHMSHDon").InnerText : "";
                        // MKHang is preferred and upper-cased, then MST, then an empty cell.
                        m_Sheet.Cells[m_LastRow, 9] = doc.SelectSingleNode(".//DLHDon//NDHDon//NBan//MKHang") != null ?
                            doc.SelectSingleNode(".//DLHDon//NDHDon//NBan//MKHang").InnerText.ToUpper() :
                            doc.SelectSingleNode(".//DLHDon//NDHDon//NBan//MST") != null ?
                            doc.SelectSingleNode(".//DLHDon//NDHDon//NBan//MST").InnerText : "";
                        // The seller name gets a fixed text prefix; with no Ten node the cell is
                        // empty.
                        m_Sheet.Cells[m_LastRow, 10] = doc.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten") != null ?
                            "Mua hàng của " + doc.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten").InnerText : "";
                        // These two columns get the same constant on every row.
                        m_Sheet.Cells[m_LastRow, 12] = "331TN";
                        m_Sheet.Cells[m_LastRow, 13] = "0";
                        m_Sheet.Cells[m_LastRow, 15] = x.SelectSingleNode("MHHDVu") != null ?
                            x.SelectSingleNode("MHHDVu").InnerText.ToUpper() : "";
                        m_Sheet.Cells[m_LastRow, 16] = x.SelectSingleNode("DVTinh") != null ?
                            x.SelectSingleNode("DVTinh").InnerText : "";
                        // With no DVTTe node, "VND" is written.
                        m_Sheet.Cells[m_LastRow, 19] = doc.SelectSingleNode(".//DLHDon//TTChung//DVTTe") != null ?
                            doc.SelectSingleNode(".//DLHDon//TTChung//DVTTe").InnerText : "VND";
                        // Written with current-culture formatting, even when it is the default of
                        // 1.
                        m_Sheet.Cells[m_LastRow, 20] = exchangeRate.ToString();
                        // Column 23 gets the TSuat helper's text, the same value parsed into
                        // vatRate above.
                        m_Sheet.Cells[m_LastRow, 23] = x.SelectSingleNode("TSuat") != null ?
                            TSuat(x.SelectSingleNode("TSuat").InnerText) : "";
                        m_Sheet.Cells[m_LastRow, 29] = x.SelectSingleNode("THHDVu") != null ?
                            x.SelectSingleNode("THHDVu").InnerText : "";
                        // Advanced only for written rows, so TChat 3 lines leave no gap.
                        m_LastRow++;
                    }
                    else if (x.SelectSingleNode("TChat").InnerText == "3")
                    {
                        // TChat 3 amounts are summed here; Allocate then receives totalDiscount
                        // minus this sum, so a total of 100 with lines of 30 passes 70.
                        discount += x.SelectSingleNode("ThTien") != null
                            && !string.IsNullOrEmpty(x.SelectSingleNode("ThTien").InnerText)
                                    ? decimal.Parse(x.SelectSingleNode("ThTien").InnerText) : decimal.Zero;
                    }
                }

                // When taxableAmount is zero, Allocate is skipped and columns 21, 22, 24 and 25
                // stay unwritten.
                if (taxableAmount != decimal.Zero)
                {
                    // The rows are read only after this call, including their Discount2 and
                    // VatAmount2 fields.
                    Allocate(rows, taxableAmount, totalDiscount, totalDiscount - discount, totalLineVat, totalVat);
                    foreach (ItemRow item in rows)
                    {
                        // Net equals Revenue minus Discount minus Discount2. Column 21 is net
                        // divided by the rate, rounded to 2 places away from zero, so 2,500,000 /
                        // 25,000 gives 100 and 10 / 3 gives 3.33. A zero net leaves both cells
                        // empty.
                        m_Sheet.Cells[item.RowIndex, 21] = item.Revenue - item.Discount - item.Discount2 != decimal.Zero ?
                            Math.Round((item.Revenue - item.Discount - item.Discount2) / exchangeRate, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        // Column 22 holds the unconverted net.
                        m_Sheet.Cells[item.RowIndex, 22] = item.Revenue - item.Discount - item.Discount2 != decimal.Zero ?
                            (item.Revenue - item.Discount - item.Discount2).ToString() : "";
                        // VAT is VatAmount plus VatAmount2, converted and rounded the same way
                        // into column 24 and written raw into column 25.
                        m_Sheet.Cells[item.RowIndex, 24] = item.VatAmount + item.VatAmount2 != decimal.Zero ?
                            Math.Round((item.VatAmount + item.VatAmount2) / exchangeRate, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        m_Sheet.Cells[item.RowIndex, 25] = item.VatAmount + item.VatAmount2 != decimal.Zero ?
                            (item.VatAmount + item.VatAmount2).ToString() : "";
                    }
                }
            }
            catch (Exception)
            {
                // The bare throw keeps the original stack trace, and the catch adds no handling.
                throw;
            }
        }
    }
}
