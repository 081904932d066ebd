using System;
using System.Collections.Generic;
using System.Xml;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        private void MISA_CTMH_Running(string datainvoice)
        {

            // Any exception, such as a missing TChat or unparsable number, is passed on to the
            // caller, which ends the export.
            try
            {
                XmlDocument xmlDoc2 = new XmlDocument();
                xmlDoc2.LoadXml(datainvoice);
                // Falls back to 1 when TGia is missing or empty. It is the divisor for every
                // converted column, so ThTien 2300000 with TGia 23000 writes 100.00 in column 29.
                // A TGia of 0 makes those divisions throw.
                decimal VCurrencyRate = xmlDoc2.SelectSingleNode(".//DLHDon//TTChung//TGia") != null && !string.IsNullOrEmpty(xmlDoc2.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText) ? decimal.Parse(xmlDoc2.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText) : 1;
                // When TgTThue is missing or empty, TgTTTBSo is used, else 0. When TgTThue has
                // text, TgTCThue is used, else 0. The result only gates the Allocate step and is
                // its second argument.
                decimal TgXuLyThueToanHoaDonTienVND = (xmlDoc2.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue") == null || string.IsNullOrEmpty(xmlDoc2.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText))
                    ? ((xmlDoc2.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo") != null && !string.IsNullOrEmpty(xmlDoc2.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText)) ? decimal.Parse(xmlDoc2.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText) : 0)
                    : ((xmlDoc2.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue") != null && !string.IsNullOrEmpty(xmlDoc2.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue").InnerText)) ? decimal.Parse(xmlDoc2.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue").InnerText) : 0);

                // Passed to Allocate twice: as read, and reduced by the summed ThTien of the "3"
                // lines. TTCKTMai 500 with "3" lines totalling 200 passes 500 and 300.
                decimal invoiceDiscount = (xmlDoc2.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai") != null && !string.IsNullOrEmpty(xmlDoc2.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai").InnerText)) ? decimal.Parse(xmlDoc2.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai").InnerText) : 0;
                decimal v_invTaxAmount = (xmlDoc2.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue") != null && !string.IsNullOrEmpty(xmlDoc2.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText)) ? decimal.Parse(xmlDoc2.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText) : 0;
                decimal totalLineVat = 0;
                decimal discountOfRow = 0;
                IList<ItemRow> summaries = new List<ItemRow>();
                // Nodes come back in document order, so worksheet rows and the summaries list
                // follow the XML line order.
                foreach (XmlNode node in xmlDoc2.SelectNodes(".//DLHDon//NDHDon//DSHHDVu//HHDVu"))
                {


                    // Any TChat other than "1", "2" or "3" is skipped and gets no row.
                    if (node.SelectSingleNode("TChat").InnerText is "1" or "2")
                    {
                        m_Sheet.Cells[m_LastRow, 3] = (xmlDoc2.SelectSingleNode(".//DLHDon//TTChung//HTTToan") != null) ? xmlDoc2.SelectSingleNode(".//DLHDon//TTChung//HTTToan").InnerText : "";
                        // DateTime.Parse reads NLap with the current culture. In the format, the
                        // '/' is replaced by that culture's date separator.
                        m_Sheet.Cells[m_LastRow, 5] = (xmlDoc2.SelectSingleNode(".//DLHDon//TTChung//NLap") != null) ? DateTime.Parse(xmlDoc2.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy") : "";
                        m_Sheet.Cells[m_LastRow, 6] = (xmlDoc2.SelectSingleNode(".//DLHDon//TTChung//NLap") != null) ? DateTime.Parse(xmlDoc2.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy") : "";
                        // PadLeft only lengthens: "123" becomes "00000123", and numbers of eight
                        // or more digits are kept as they are.
                        m_Sheet.Cells[m_LastRow, 7] = (xmlDoc2.SelectSingleNode(".//DLHDon//TTChung//SHDon") != null) ? xmlDoc2.SelectSingleNode(".//DLHDon//TTChung//SHDon").InnerText.PadLeft(8, '0') : "";
                        m_Sheet.Cells[m_LastRow, 9] = (xmlDoc2.SelectSingleNode(".//DLHDon//TTChung//KHMSHDon") != null) ? xmlDoc2.SelectSingleNode(".//DLHDon//TTChung//KHMSHDon").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 10] = (xmlDoc2.SelectSingleNode(".//DLHDon//TTChung//KHHDon") != null) ? xmlDoc2.SelectSingleNode(".//DLHDon//TTChung//KHHDon").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 11] = (xmlDoc2.SelectSingleNode(".//DLHDon//TTChung//SHDon") != null) ? xmlDoc2.SelectSingleNode(".//DLHDon//TTChung//SHDon").InnerText.PadLeft(8, '0') : "";
                        m_Sheet.Cells[m_LastRow, 12] = (xmlDoc2.SelectSingleNode(".//DLHDon//TTChung//NLap") != null) ? DateTime.Parse(xmlDoc2.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy") : "";
                        // Prefers MKHang, then MST, both under NBan, then an empty cell.
                        m_Sheet.Cells[m_LastRow, 13] = (xmlDoc2.SelectSingleNode(".//DLHDon//NDHDon//NBan//MKHang") != null) ? xmlDoc2.SelectSingleNode(".//DLHDon//NDHDon//NBan//MKHang").InnerText : xmlDoc2.SelectSingleNode(".//DLHDon//NDHDon//NBan//MST") != null ? xmlDoc2.SelectSingleNode(".//DLHDon//NDHDon//NBan//MST").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 14] = (xmlDoc2.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten") != null) ? xmlDoc2.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 16] = (xmlDoc2.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten") != null) ? "Mua hàng của " + xmlDoc2.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten").InnerText : "";
                        // The "VND" default applies only when DVTTe is absent. An empty DVTTe node
                        // writes an empty cell.
                        m_Sheet.Cells[m_LastRow, 18] = (xmlDoc2.SelectSingleNode(".//DLHDon//TTChung//DVTTe") != null) ? xmlDoc2.SelectSingleNode(".//DLHDon//TTChung//DVTTe").InnerText : "VND";
                        // Writes the raw TGia text under the same fallback rule as VCurrencyRate,
                        // so the shown rate matches the divisor used.
                        m_Sheet.Cells[m_LastRow, 19] = (xmlDoc2.SelectSingleNode(".//DLHDon//TTChung//TGia") != null && !string.IsNullOrEmpty(xmlDoc2.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText)) ? xmlDoc2.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText : "1";
                        m_Sheet.Cells[m_LastRow, 20] = (node.SelectSingleNode("MHHDVu") != null) ? node.SelectSingleNode("MHHDVu").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 21] = (node.SelectSingleNode("THHDVu") != null) ? node.SelectSingleNode("THHDVu").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 24] = "156";
                        m_Sheet.Cells[m_LastRow, 25] = "331";
                        m_Sheet.Cells[m_LastRow, 26] = (node.SelectSingleNode("DVTinh") != null) ? node.SelectSingleNode("DVTinh").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 27] = (node.SelectSingleNode("SLuong") != null) ? node.SelectSingleNode("SLuong").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 28] = (node.SelectSingleNode("DGia") != null) ? node.SelectSingleNode("DGia").InnerText : "";
                        // Columns 29 and 30 pair the divided amount with the raw ThTien text.
                        // Rounding is to 2 places away from zero, so 12.345 becomes 12.35.
                        m_Sheet.Cells[m_LastRow, 29] = (node.SelectSingleNode("ThTien") != null && !String.IsNullOrEmpty(node.SelectSingleNode("ThTien").InnerText)) ? (Math.Round(decimal.Parse(node.SelectSingleNode("ThTien").InnerText) / VCurrencyRate, 2, MidpointRounding.AwayFromZero).ToString()) : "";
                        m_Sheet.Cells[m_LastRow, 30] = (node.SelectSingleNode("ThTien") != null) ? node.SelectSingleNode("ThTien").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 31] = (node.SelectSingleNode("TLCKhau") != null) ? node.SelectSingleNode("TLCKhau").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 32] = (node.SelectSingleNode("STCKhau") != null && !String.IsNullOrEmpty(node.SelectSingleNode("STCKhau").InnerText)) ? (Math.Round(decimal.Parse(node.SelectSingleNode("STCKhau").InnerText) / VCurrencyRate, 2, MidpointRounding.AwayFromZero).ToString()) : "";
                        m_Sheet.Cells[m_LastRow, 33] = (node.SelectSingleNode("STCKhau") != null) ? node.SelectSingleNode("STCKhau").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 35] = (node.SelectSingleNode("TSuat") != null) ? (MISA_TSuat(node.SelectSingleNode("TSuat").InnerText)) : "";
                        m_Sheet.Cells[m_LastRow, 38] = "331";
                        m_Sheet.Cells[m_LastRow, 39] = "1331";
                        // These parsed values treat a missing or empty node as 0. decimal.Parse
                        // uses the current culture and throws on text it cannot read.
                        var thtien = (node.SelectSingleNode("ThTien") != null && !String.IsNullOrEmpty(node.SelectSingleNode("ThTien").InnerText)) ? decimal.Parse(node.SelectSingleNode("ThTien").InnerText) : 0;
                        var thue = (node.SelectSingleNode("TThue") != null && !String.IsNullOrEmpty(node.SelectSingleNode("TThue").InnerText)) ? decimal.Parse(node.SelectSingleNode("TThue").InnerText) : 0;
                        var ckhau = (node.SelectSingleNode("STCKhau") != null && !String.IsNullOrEmpty(node.SelectSingleNode("STCKhau").InnerText)) ? decimal.Parse(node.SelectSingleNode("STCKhau").InnerText) : 0;
                        var tsuat = (node.SelectSingleNode("TSuat") != null && !String.IsNullOrEmpty(node.SelectSingleNode("TSuat").InnerText)) ? decimal.Parse(TSuat(node.SelectSingleNode("TSuat").InnerText)) : 0;
                        // Sums only TThue of "1" and "2" lines. This total is passed to Allocate
                        // as totalLineVat.
                        totalLineVat += thue;
                        // Stores the sheet row before m_LastRow moves on, so the write-back loop
                        // reaches the same row.
                        summaries.Add(new ItemRow(m_LastRow, thtien, ckhau, tsuat, thue));
                        // When the method returns, m_LastRow is left at the first unwritten row.
                        m_LastRow++;
                    }
                    else if (node.SelectSingleNode("TChat").InnerText == "3")
                    {
                        // This adds ThTien of the "3" lines into one total, which is then
                        // subtracted from invoiceDiscount before Allocate.
                        discountOfRow += ((node.SelectSingleNode("ThTien") != null && !String.IsNullOrEmpty(node.SelectSingleNode("ThTien").InnerText)) ? decimal.Parse(node.SelectSingleNode("ThTien").InnerText) : 0);
                    }
                }
                // With a zero total, columns 32 and 33 keep the per-line STCKhau values, and this
                // method writes nothing to columns 36 and 37.
                if (TgXuLyThueToanHoaDonTienVND != 0)
                {
                    // The rows reach Allocate in XML order, with the sum of per-line TThue as
                    // totalLineVat.
                    Allocate(summaries, TgXuLyThueToanHoaDonTienVND, invoiceDiscount, invoiceDiscount - discountOfRow, totalLineVat, v_invTaxAmount);
                    // Reads Discount, Discount2, VatAmount and VatAmount2 from each row after
                    // Allocate has been given the list.
                    foreach (var rowObj in summaries)
                    {
                        // A zero sum writes an empty string, which clears the STCKhau value
                        // written earlier. Columns 32 and 36 are divided by VCurrencyRate, while
                        // columns 33 and 37 keep the undivided sum.
                        m_Sheet.Cells[rowObj.RowIndex, 32] = rowObj.Discount + rowObj.Discount2 != 0 ? Math.Round((rowObj.Discount + rowObj.Discount2) / VCurrencyRate, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        m_Sheet.Cells[rowObj.RowIndex, 33] = rowObj.Discount + rowObj.Discount2 != 0 ? (rowObj.Discount + rowObj.Discount2).ToString() : "";
                        m_Sheet.Cells[rowObj.RowIndex, 36] = rowObj.VatAmount + rowObj.VatAmount2 != 0 ? Math.Round((rowObj.VatAmount + rowObj.VatAmount2) / VCurrencyRate, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        m_Sheet.Cells[rowObj.RowIndex, 37] = rowObj.VatAmount + rowObj.VatAmount2 != 0 ? (rowObj.VatAmount + rowObj.VatAmount2).ToString() : "";
                    }
                }

            }
            catch (Exception)
            {
                // A bare throw passes the same exception on with its original stack trace.
                throw;
            }
        }
    }
}
