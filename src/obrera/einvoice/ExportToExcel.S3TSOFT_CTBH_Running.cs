/*
 * Reads invoice-level totals from the XML first: the exchange rate, a pre-tax total, the
 * commercial discount and the stated VAT. It then walks the goods and service lines in document
 * order. Each TChat 1 or 2 line gets one row on m_Sheet, and an ItemRow remembers that row's index
 * and amounts. m_LastRow is shared state: it advances once per written row, so later output
 * continues below. A second pass runs only when the pre-tax total is nonzero; Allocate splits
 * discount and VAT across the remembered rows, and the results are written back by row index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Excel=Microsoft.Office.Interop.Excel;
namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        /// <summary>
        /// Converts one sales e-invoice XML into voucher rows on m_Sheet starting at m_LastRow, one
        /// row per goods or service line, then fills discount and VAT columns once all lines are
        /// known. Any parse or sheet failure is passed on to the caller, which ends the export.
        /// </summary>
        private void S3TSOFT_CTBH_Running(string datainvoice)
        {
            try
            {
				XmlDocument xdoc = new XmlDocument();
                xdoc.LoadXml(datainvoice);

				// The exchange rate defaults to 1 when TGia is missing or empty, so the divisions
				// below leave amounts unchanged; a TGia of 0 makes those divisions throw
				// DivideByZeroException.
				decimal tgia = (xdoc.SelectSingleNode(".//DLHDon//TTChung//TGia") != null && !string.IsNullOrEmpty(xdoc.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText)) ? decimal.Parse(xdoc.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText) : 1;
				// A present, non-empty TgTThue selects TgTCThue; otherwise TgTTTBSo is used.
				// Whichever node is chosen yields 0 when it is missing or empty.
				decimal hdspt = xdoc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue") == null || string.IsNullOrEmpty(xdoc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText)
					? (xdoc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo") != null && !string.IsNullOrEmpty(xdoc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText)
					? decimal.Parse(xdoc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText) : 0) : (
					xdoc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue") != null && !string.IsNullOrEmpty(xdoc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue").InnerText)
					? decimal.Parse(xdoc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue").InnerText) : 0);
				decimal cktm = (xdoc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai") != null
						&& !string.IsNullOrEmpty(xdoc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai").InnerText))
					? decimal.Parse(xdoc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai").InnerText) : 0;
				// This is the invoice-level VAT figure, passed to Allocate beside tgtgt, the sum
				// of the line TThue values.
				decimal tgtgtcd = (xdoc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue") != null && !string.IsNullOrEmpty(xdoc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText)) ? decimal.Parse(xdoc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText) : 0;
				decimal tgtgt= 0;
				decimal tn= 0;
				// Each entry keeps the sheet row it was written to, so the allocation pass can
				// fill discount and VAT cells after all lines are known.
				IList<ItemRow> itemrows = new List<ItemRow>();
				foreach (XmlNode hitem in xdoc.SelectNodes(".//DLHDon//NDHDon//DSHHDVu//HHDVu"))
				{
                    // TChat 1 and 2 become voucher rows and TChat 3 lines are summed as discount;
                    // a missing TChat node throws to the caller.
                    if (hitem.SelectSingleNode("TChat").InnerText is "1" or "2")
                    {
                        decimal tt = (hitem.SelectSingleNode("ThTien") != null && !string.IsNullOrEmpty(hitem.SelectSingleNode("ThTien").InnerText)) ? decimal.Parse(hitem.SelectSingleNode("ThTien").InnerText) : 0;
                        decimal tv = (hitem.SelectSingleNode("TThue") != null && !string.IsNullOrEmpty(hitem.SelectSingleNode("TThue").InnerText)) ? decimal.Parse(hitem.SelectSingleNode("TThue").InnerText) : 0;
                        decimal stck = (hitem.SelectSingleNode("STCKhau") != null && !string.IsNullOrEmpty(hitem.SelectSingleNode("STCKhau").InnerText)) ? decimal.Parse(hitem.SelectSingleNode("STCKhau").InnerText) : 0;
                        // The TSuat text goes through the TSuat helper before parsing, and the
                        // same converted text is written to column 19.
                        decimal ts = (hitem.SelectSingleNode("TSuat") != null && !string.IsNullOrEmpty(hitem.SelectSingleNode("TSuat").InnerText)) ? decimal.Parse(TSuat(hitem.SelectSingleNode("TSuat").InnerText)) : 0;
                        tgtgt += tv;
                        // The ItemRow is created before m_LastRow is incremented, so RowIndex is
                        // the row being filled here.
                        itemrows.Add(new ItemRow(m_LastRow, tt, stck, ts, tv));
                        // DateTime.Parse throws on an unparseable NLap, which ends the whole
                        // export through the rethrow.
                        m_Sheet.Cells[m_LastRow, 1] = (xdoc.SelectSingleNode(".//DLHDon//TTChung//NLap") != null) ? DateTime.Parse(xdoc.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy") : "";
                        // A number such as "123" becomes "00000123"; numbers of 8 or more digits
                        // are left as they are.
                        m_Sheet.Cells[m_LastRow, 2] = (xdoc.SelectSingleNode(".//DLHDon//TTChung//SHDon") != null) ? xdoc.SelectSingleNode(".//DLHDon//TTChung//SHDon").InnerText.PadLeft(8, '0') : "";
                        m_Sheet.Cells[m_LastRow, 3] = (xdoc.SelectSingleNode(".//DLHDon//TTChung//KHHDon") != null) ? xdoc.SelectSingleNode(".//DLHDon//TTChung//KHHDon").InnerText : "";
                        // MKHang is preferred and upper-cased; MST is the fallback, and the cell
                        // is empty when neither node exists.
                        m_Sheet.Cells[m_LastRow, 6] = (xdoc.SelectSingleNode(".//DLHDon//NDHDon//NMua//MKHang") != null) ? xdoc.SelectSingleNode(".//DLHDon//NDHDon//NMua//MKHang").InnerText.ToUpper() : (xdoc.SelectSingleNode(".//DLHDon//NDHDon//NMua//MST") != null) ? xdoc.SelectSingleNode(".//DLHDon//NDHDon//NMua//MST").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 7] = (xdoc.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten") != null) ? "Bán hàng cho " + xdoc.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 8] = "131";
                        m_Sheet.Cells[m_LastRow, 10] = (hitem.SelectSingleNode("MHHDVu") != null) ? hitem.SelectSingleNode("MHHDVu").InnerText.ToUpper() : "";
                        m_Sheet.Cells[m_LastRow, 11] = (hitem.SelectSingleNode("DVTinh") != null) ? hitem.SelectSingleNode("DVTinh").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 12] = (xdoc.SelectSingleNode(".//DLHDon//TTChung//DVTTe") != null) ? xdoc.SelectSingleNode(".//DLHDon//TTChung//DVTTe").InnerText : "VND";
                        m_Sheet.Cells[m_LastRow, 13] = tgia.ToString();
                        m_Sheet.Cells[m_LastRow, 14] = (hitem.SelectSingleNode("SLuong") != null) ? hitem.SelectSingleNode("SLuong").InnerText : "";
                        // The unit price is divided by the rate and rounded to 2 places away from
                        // zero, e.g. DGia 2500000 at rate 25000 gives 100. Column 16 keeps the
                        // unconverted text.
                        m_Sheet.Cells[m_LastRow, 15] = (hitem.SelectSingleNode("DGia") != null && !string.IsNullOrEmpty(hitem.SelectSingleNode("DGia").InnerText)) ? Math.Round(decimal.Parse(hitem.SelectSingleNode("DGia").InnerText) / tgia, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        m_Sheet.Cells[m_LastRow, 16] = (hitem.SelectSingleNode("DGia") != null) ? hitem.SelectSingleNode("DGia").InnerText : "";
                        // The line amount is converted the same way; an empty ThTien leaves the
                        // cell empty instead of throwing.
                        m_Sheet.Cells[m_LastRow, 17] = (hitem.SelectSingleNode("ThTien") != null && !string.IsNullOrEmpty(hitem.SelectSingleNode("ThTien").InnerText)) ? Math.Round(decimal.Parse(hitem.SelectSingleNode("ThTien").InnerText) / tgia, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        m_Sheet.Cells[m_LastRow, 18] = (hitem.SelectSingleNode("ThTien") != null) ? hitem.SelectSingleNode("ThTien").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 19] = (hitem.SelectSingleNode("TSuat") != null) ? TSuat(hitem.SelectSingleNode("TSuat").InnerText) : "";
                        m_Sheet.Cells[m_LastRow, 24] = "0";
                        m_Sheet.Cells[m_LastRow, 27] = (hitem.SelectSingleNode("THHDVu") != null) ? hitem.SelectSingleNode("THHDVu").InnerText : "";
                        // Only written lines advance the row, so TChat 3 lines leave no gaps on
                        // the sheet.
                        m_LastRow++;
                    } else if (hitem.SelectSingleNode("TChat").InnerText == "3")
                    {
                        // TChat 3 amounts are only summed here; they reach the rows through the
                        // cktm - tn argument to Allocate.
                        tn += (hitem.SelectSingleNode("ThTien") != null && !string.IsNullOrEmpty(hitem.SelectSingleNode("ThTien").InnerText)) ? decimal.Parse(hitem.SelectSingleNode("ThTien").InnerText) : 0;
                    }
                }
                // When the pre-tax total is 0, Allocate is not called and columns 20, 21, 25 and
                // 26 stay unwritten for this invoice's rows.
                if (hdspt != 0)
                {
                    // cktm - tn is the part of the invoice commercial discount the lines carry
                    // themselves, e.g. 50000 - 30000 = 20000; the TChat 3 lines' 30000 is spread.
                    Allocate(itemrows, hdspt, cktm, cktm - tn, tgtgt, tgtgtcd);
                    foreach(ItemRow t in itemrows)
                    {
                        // The two discount parts Allocate sets are added. Columns 25 and 26 hold
                        // the converted and unconverted sums, and both are left empty when the sum
                        // is zero.
                        m_Sheet.Cells[t.RowIndex, 25] = ((t.Discount + t.Discount2) != 0) ? Math.Round((t.Discount + t.Discount2) / tgia, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        m_Sheet.Cells[t.RowIndex, 26] = ((t.Discount + t.Discount2) != 0) ? (t.Discount + t.Discount2).ToString() : "";
                        // The VAT parts are combined the same way into columns 20 and 21.
                        m_Sheet.Cells[t.RowIndex, 20] = ((t.VatAmount + t.VatAmount2) != 0) ? Math.Round((t.VatAmount + t.VatAmount2) / tgia, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        m_Sheet.Cells[t.RowIndex, 21] = ((t.VatAmount + t.VatAmount2) != 0) ? (t.VatAmount + t.VatAmount2).ToString() : "";
                    }
                }
            }
			catch(Exception)
            {
                // A bare throw passes the original exception on with its stack trace intact.
                throw;
            }
        }
	}
}
