using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Excel = Microsoft.Office.Interop.Excel;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        void S3TCLOUD_CTBH_Running(string datainvoice)
        {
            try
            {
                var temp = new XmlDocument();
                temp.LoadXml(datainvoice);

                // Exchange rate, defaulting to 1 when missing or empty; every foreign-currency
                // column below divides by it.
                decimal TGia = temp.SelectSingleNode(".//DLHDon//TTChung//TGia") != null && !string.IsNullOrEmpty(temp.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText) ? decimal.Parse(temp.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText) : decimal.One;

                // Base for proportional discount shares. TgTCThue is used when TgTThue is present,
                // otherwise TgTTTBSo; 0 if the chosen node is missing or empty.
                decimal m_TTien2 = (temp.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue") == null || string.IsNullOrEmpty(temp.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText)) ? (temp.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo") != null && !string.IsNullOrEmpty(temp.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText) ? decimal.Parse(temp.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText) : decimal.Zero) : (temp.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue") != null && !string.IsNullOrEmpty(temp.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue").InnerText) ? decimal.Parse(temp.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue").InnerText) : decimal.Zero);
                // Invoice-level trade discount total.
                decimal m__TTien4 = temp.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai") != null && !string.IsNullOrEmpty(temp.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai").InnerText) ? decimal.Parse(temp.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai").InnerText) : decimal.Zero;
                // Invoice-level VAT total, compared later with the sum of line VAT in m_TTien3_i.
                decimal m_TTien3 = temp.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue") != null && !string.IsNullOrEmpty(temp.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText) ? decimal.Parse(temp.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText) : decimal.Zero;
                decimal m_TTien3_i = decimal.Zero;
                decimal m__TTien4_i = decimal.Zero;
                // Collects written goods/service rows so discount and VAT can be spread over them
                // after all lines are known.
                IList<ItemRow> m_Rows = new List<ItemRow>();

                foreach (XmlNode node in temp.SelectNodes(".//DLHDon//NDHDon//DSHHDVu//HHDVu"))
                {
                    // Only "1" and "2" match. TChat must exist, or the error is passed on to the
                    // caller.
                    if (node.SelectSingleNode("TChat").InnerText is "1" or "2")
                    {
                        decimal m_TTien = node.SelectSingleNode("ThTien") != null && !string.IsNullOrEmpty(node.SelectSingleNode("ThTien").InnerText) ? decimal.Parse(node.SelectSingleNode("ThTien").InnerText) : decimal.Zero;
                        decimal m_TThue = node.SelectSingleNode("TThue") != null && !string.IsNullOrEmpty(node.SelectSingleNode("TThue").InnerText) ? decimal.Parse(node.SelectSingleNode("TThue").InnerText) : decimal.Zero;
                        decimal m_CKhau = node.SelectSingleNode("STCKhau") != null && !string.IsNullOrEmpty(node.SelectSingleNode("STCKhau").InnerText) ? decimal.Parse(node.SelectSingleNode("STCKhau").InnerText) : decimal.Zero;
                        decimal m_Tsuat = node.SelectSingleNode("TSuat") != null && !string.IsNullOrEmpty(node.SelectSingleNode("TSuat").InnerText) ? decimal.Parse(TSuat(node.SelectSingleNode("TSuat").InnerText)) : decimal.Zero;
                        // Running sum of line VAT, used to detect a gap against the invoice VAT
                        // total.
                        m_TTien3_i += m_TThue;
                        // The row index is captured before m_LastRow advances, so later cell
                        // writes land on this same row.
                        m_Rows.Add(new ItemRow(m_LastRow, m_TTien, m_CKhau, m_Tsuat, m_TThue));
                        // NLap is re-emitted as month/day/year whatever its source format.
                        m_Sheet.Cells[m_LastRow, 1] = temp.SelectSingleNode(".//DLHDon//TTChung//NLap") != null ? DateTime.Parse(temp.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy") : "";
                        // Invoice number left-padded to 8 digits, e.g. "123" becomes "00000123".
                        m_Sheet.Cells[m_LastRow, 2] = temp.SelectSingleNode(".//DLHDon//TTChung//SHDon") != null ? temp.SelectSingleNode(".//DLHDon//TTChung//SHDon").InnerText.PadLeft(8, '0') : "";
                        m_Sheet.Cells[m_LastRow, 3] = temp.SelectSingleNode(".//DLHDon//TTChung//KHHDon") != null ? temp.SelectSingleNode(".//DLHDon//TTChung//KHHDon").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 4] = temp.SelectSingleNode(".//DLHDon//TTChung//KHMSHDon") != null ? temp.SelectSingleNode(".//DLHDon//TTChung//KHMSHDon").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 7] = temp.SelectSingleNode(".//DLHDon//NDHDon//NMua//MKHang") != null ? temp.SelectSingleNode(".//DLHDon//NDHDon//NMua//MKHang").InnerText.ToUpper() : (temp.SelectSingleNode(".//DLHDon//NDHDon//NMua//MST") != null ? temp.SelectSingleNode(".//DLHDon//NDHDon//NMua//MST").InnerText : "");
                        m_Sheet.Cells[m_LastRow, 8] = temp.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten") != null ? "Bán hàng cho " + temp.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 10] = "131";
                        m_Sheet.Cells[m_LastRow, 12] = node.SelectSingleNode("MHHDVu") != null ? node.SelectSingleNode("MHHDVu").InnerText.ToUpper() : "";
                        m_Sheet.Cells[m_LastRow, 13] = node.SelectSingleNode("DVTinh") != null ? node.SelectSingleNode("DVTinh").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 16] = temp.SelectSingleNode(".//DLHDon//TTChung//DVTTe") != null ? temp.SelectSingleNode(".//DLHDon//TTChung//DVTTe").InnerText : "VND";
                        m_Sheet.Cells[m_LastRow, 17] = TGia.ToString();
                        m_Sheet.Cells[m_LastRow, 18] = node.SelectSingleNode("SLuong") != null ? node.SelectSingleNode("SLuong").InnerText : "";
                        // Unit price converted by the exchange rate and rounded to 2 places with
                        // midpoints going up; column 20 keeps the raw value.
                        m_Sheet.Cells[m_LastRow, 19] = node.SelectSingleNode("DGia") != null && !string.IsNullOrEmpty(node.SelectSingleNode("DGia").InnerText) ? Math.Round(decimal.Parse(node.SelectSingleNode("DGia").InnerText) / TGia, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        m_Sheet.Cells[m_LastRow, 20] = node.SelectSingleNode("DGia") != null ? node.SelectSingleNode("DGia").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 21] = node.SelectSingleNode("ThTien") != null && !string.IsNullOrEmpty(node.SelectSingleNode("ThTien").InnerText) ? Math.Round(decimal.Parse(node.SelectSingleNode("ThTien").InnerText) / TGia, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        m_Sheet.Cells[m_LastRow, 22] = node.SelectSingleNode("ThTien") != null ? node.SelectSingleNode("ThTien").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 23] = node.SelectSingleNode("TSuat") != null ? TSuat(node.SelectSingleNode("TSuat").InnerText) : "";
                        m_Sheet.Cells[m_LastRow, 28] = node.SelectSingleNode("TLCKhau") != null ? node.SelectSingleNode("TLCKhau").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 31] = node.SelectSingleNode("THHDVu") != null ? node.SelectSingleNode("THHDVu").InnerText : "";
                        // Only types 1 and 2 consume a sheet row; type 3 lines only feed the
                        // discount sum.
                        m_LastRow++;
                    }
                    else if (node.SelectSingleNode("TChat").InnerText == "3")
                    {
                        // Type 3 lines are summed, not exported; their total is subtracted from
                        // the invoice discount before allocation.
                        m__TTien4_i += node.SelectSingleNode("ThTien") != null && !string.IsNullOrEmpty(node.SelectSingleNode("ThTien").InnerText) ? decimal.Parse(node.SelectSingleNode("ThTien").InnerText) : decimal.Zero;
                    }
                }
                // A zero base skips allocation entirely, so revenue-proportional shares never
                // divide by zero.
                if (m_TTien2 != decimal.Zero)
                {
                    Allocate(m_Rows, m_TTien2, m__TTien4, m__TTien4 - m__TTien4_i, m_TTien3_i, m_TTien3);
                    foreach (ItemRow item in m_Rows)
                    {
                        // Columns 29/30 hold line discount plus allocated discount, in converted
                        // and original currency; blank when the sum is 0.
                        m_Sheet.Cells[item.RowIndex, 29] = item.Discount + item.Discount2 != decimal.Zero ? Math.Round((item.Discount + item.Discount2) / TGia, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        m_Sheet.Cells[item.RowIndex, 30] = item.Discount + item.Discount2 != decimal.Zero ? (item.Discount + item.Discount2).ToString() : "";
                        // Columns 24/25 hold line VAT plus allocated VAT gap; blank when the sum
                        // is 0.
                        m_Sheet.Cells[item.RowIndex, 24] = item.VatAmount + item.VatAmount2 != decimal.Zero ? Math.Round((item.VatAmount + item.VatAmount2) / TGia, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        m_Sheet.Cells[item.RowIndex, 25] = item.VatAmount + item.VatAmount2 != decimal.Zero ? (item.VatAmount + item.VatAmount2).ToString() : "";
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void PushColumnData(int rowStart, int rowTotal, int columnIndex, string cellValue)
        {
            for (var i = 0; i < rowTotal; i++)
            {
                m_Sheet.Cells[rowStart + i, columnIndex] = cellValue;
            }
        }

        private string TSuat(string datain)
        {
            string TSLCB = "0.00";
            switch (datain)
            {
                case "0%":
                case "KCT":
                case "KKKNT": TSLCB = "0.00"; break;
                case "5%": TSLCB = "5.00"; break;
                case "8%": TSLCB = "8.00"; break;
                case "10%": TSLCB = "10.00"; break;
                default:
                    // Custom rates such as "KHAC:7.5%" drop the first five and the last character,
                    // giving "7.5".
                    if (datain.Length > 4 && datain.Substring(0, 4) == "KHAC")
                    {
                        TSLCB = datain.Substring(5, datain.Length - 6);
                    }
                    break;
            }
            return TSLCB;
        }

        private string MISA_TSuat(string datain)
        {
            string TSLCB = "0.00";
            switch (datain)
            {
                case "0%": TSLCB = "0.00"; break;
                case "KCT": TSLCB = "KCT"; break;
                case "KKKNT": TSLCB = "KKKNT"; break;
                case "5%": TSLCB = "5.00"; break;
                case "8%": TSLCB = "8.00"; break;
                case "10%": TSLCB = "10.00"; break;
                default:
                    if (datain.Length > 4 && datain.Substring(0, 4) == "KHAC")
                    {
                        TSLCB = datain.Substring(5, datain.Length - 6);
                    }
                    break;
            }
            return TSLCB;
        }
        #region Công thức tính phân bổ chiết khấu
        /// <summary>
        /// Spreads the invoice discount over the rows and writes each row's total discount into an
        /// STCKhau column that is added on first use.
        /// </summary>
        private void Allocate(IList<ItemRow> m_Rows, decimal m_TTien2, decimal m_TTien4, decimal m__TTien4)
        {
            var total = (decimal)0;
            var max = (decimal)0;
            ItemRow itemMax = null;
            // After this, m_TTien4 holds the amount still to distribute.
            m_TTien4 = m_TTien4 - m__TTien4;
            foreach (ItemRow item in m_Rows)
            {
                // Shares follow each row's own discount when m__TTien4 is nonzero, otherwise each
                // row's revenue over m_TTien2, rounded to whole units. With 100 over three equal
                // revenues, each row gets 33.
                item.Discount2 = m__TTien4 != decimal.Zero ? Math.Round((item.Discount * m_TTien4) / m__TTien4, 0) : Math.Round((item.Revenue * m_TTien4) / m_TTien2, 0);
                total += item.Discount2;
                if (itemMax == null || item.Discount2 > max)
                {
                    itemMax = item;
                    max = item.Discount2;
                }
            }
            // Rounding residue goes to the first row holding the largest share. In the example
            // above, 99 was given out, so that row gets the missing 1. That share may be 0, as
            // when every share rounds to 0.
            if (total != m_TTien4)
            {
                itemMax.Discount2 += m_TTien4 - total;
            }
            // STCKhau sits after all header and buyer columns, so its sheet index is offset by
            // their count.
            var c = TTChung_Columns.Count + TTChung_Others.Count + NMua_Columns.Count + NMua_Others.Count;
            if (!HHDVu_Columns.ContainsKey("STCKhau"))
            {
                // Inserts the column once and marks it as text so amounts are not reformatted.
                HHDVu_Columns.Add("STCKhau", HHDVu_Columns.Count + 1);
                ((Excel.Range)m_Sheet.Columns[(c + HHDVu_Columns["STCKhau"]), Type.Missing]).EntireColumn.Insert(Excel.XlInsertShiftDirection.xlShiftToRight, Excel.XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                m_Sheet.Cells[2, c + HHDVu_Columns["STCKhau"]] = "STCKhau";
                ((Excel.Range)m_Sheet.Columns[(c + HHDVu_Columns["STCKhau"]), Type.Missing]).NumberFormat = "@";
            }
            foreach (ItemRow item in m_Rows)
            {
                m_Sheet.Cells[item.RowIndex, c + HHDVu_Columns["STCKhau"]] = (item.Discount + item.Discount2).ToString();
            }
        }
        /// <summary>
        /// Same discount spreading as above without the sheet column, followed by VAT allocation.
        /// Discount2 must be final before the VAT step, because VAT is computed on the discounted
        /// amount.
        /// </summary>
        private void Allocate(IList<ItemRow> m_Rows, decimal m_TTien2, decimal m_TTien4, decimal m__TTien4, decimal m__TTien3, decimal m_TTien3)
        {
            var total = (decimal)0;
            var max = (decimal)0;
            ItemRow itemMax = null;
            // Equal amounts mean nothing is left to spread, and Discount2 keeps its prior value.
            if (m_TTien4 != m__TTien4)
            {
                m_TTien4 = m_TTien4 - m__TTien4;

                foreach (ItemRow item in m_Rows)
                {
                    item.Discount2 = m__TTien4 != decimal.Zero ? Math.Round((item.Discount * m_TTien4) / m__TTien4, 0) : Math.Round((item.Revenue * m_TTien4) / m_TTien2, 0);
                    total += item.Discount2;
                    if (itemMax == null || item.Discount2 > max)
                    {
                        itemMax = item;
                        max = item.Discount2;
                    }
                }
                // With no goods rows, as on an invoice of discount lines only, there is nothing
                // to spread over.
                if (total != m_TTien4 && itemMax != null)
                {
                    itemMax.Discount2 += m_TTien4 - total;
                }
            }
            // When lines carry no VAT but the invoice does, line VAT is rebuilt from each rate on
            // the discounted amount. For revenue 1000, discount 100 and rate 10, this gives 90.
            if (m__TTien3 == decimal.Zero && m_TTien3 != decimal.Zero)
            {
                foreach (ItemRow item in m_Rows)
                {
                    item.VatAmount = Math.Round(((item.Revenue - item.Discount - item.Discount2) * item.VatRate) / 100, 0);
                    m__TTien3 += item.VatAmount;
                }
            }
            // Any gap between invoice VAT and line VAT is split in proportion to each line's VAT.
            if (m_TTien3 != m__TTien3)
            {
                total = decimal.Zero;
                max = decimal.Zero;
                itemMax = null;
                m_TTien3 = m_TTien3 - m__TTien3;
                foreach (ItemRow item in m_Rows)
                {
                    item.VatAmount2 = m__TTien3 != decimal.Zero ? Math.Round((item.VatAmount * m_TTien3) / m__TTien3, 0) : decimal.Zero;
                    total += item.VatAmount2;
                    // >= makes the last row with the largest VAT absorb the rounding residue,
                    // unlike the discount step, which picks the first.
                    if (itemMax == null || item.VatAmount >= max)
                    {
                        itemMax = item;
                        max = item.VatAmount;
                    }
                }
                if (total != m_TTien3 && itemMax != null)
                {
                    itemMax.VatAmount2 += m_TTien3 - total;
                }
            }
        }
        #endregion
    }
}
