/*
 * Helpers for an Excel invoice export: filling a column with one value, turning tax-rate labels
 * into rate text, and spreading a document-level discount or VAT difference across goods rows.
 * Allocate splits each difference in proportion and gives the rounding residue to one row so the
 * shares sum exactly. The first overload also writes each row's discount into an STCKhau column,
 * adding that column on first use; the second only updates the rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Excel = Microsoft.Office.Interop.Excel;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        /// <summary>
        /// Writes one value into rowTotal consecutive cells of a column, starting at rowStart; a
        /// rowTotal of zero or less writes nothing.
        /// </summary>
        private void PushColumnData(int rowStart, int rowTotal, int columnIndex, string cellValue)
        {
            for (var i = 0; i < rowTotal; i++)
            {
                m_Sheet.Cells[rowStart + i, columnIndex] = cellValue;
            }
        }

        /// <summary>
        /// Maps a tax-rate label to rate text with two decimals; KCT, KKKNT and any unmatched label
        /// give 0.00.
        /// </summary>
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
                    if (datain.Length > 4 && datain.Substring(0, 4) == "KHAC")
                    {
                        // Drops the first five characters and the last one: "KHAC:7.5%" (length 9)
                        // gives Substring(5, 3), which is "7.5".
                        TSLCB = datain.Substring(5, datain.Length - 6);
                    }
                    break;
            }
            return TSLCB;
        }

        /// <summary>
        /// Same mapping as TSuat, except that KCT and KKKNT are returned as those labels rather
        /// than 0.00.
        /// </summary>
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
        /// Spreads the gap between the document discount m_TTien4 and the rows' discount sum
        /// m__TTien4 in proportion to each row's Discount, or to Revenue over m_TTien2 when the
        /// rows carry no discount. Example: 103 against 3, over three rows of Discount 1, leaves
        /// 100; each share is Math.Round(100 / 3) = 33, so 99 is given out.
        /// </summary>
        private void Allocate(IList<ItemRow> m_Rows, decimal m_TTien2, decimal m_TTien4, decimal m__TTien4)
        {
            var total = (decimal)0;
            var max = (decimal)0;
            ItemRow itemMax = null;
            // From here m_TTien4 holds the amount to spread; it is a value parameter, so the
            // caller's total is unchanged.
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
            // Rounding residue goes to the first row holding the largest share. In the example
            // above, 99 was given out, so that row gets the missing 1. That share may be 0, as
            // when every share rounds to 0.
            if (total != m_TTien4)
            {
                itemMax.Discount2 += m_TTien4 - total;
            }
            var c = TTChung_Columns.Count + TTChung_Others.Count + NMua_Columns.Count + NMua_Others.Count;
            if (!HHDVu_Columns.ContainsKey("STCKhau"))
            {
                // The new column takes the next goods-line index, and inserting it shifts later
                // sheet columns right instead of overwriting them; its header goes in row 2 and
                // the "@" text format keeps the amounts as written.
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
        /// Spreads the discount only when the totals differ, then does the same for VAT, and writes
        /// nothing to the sheet.
        /// </summary>
        private void Allocate(IList<ItemRow> m_Rows, decimal m_TTien2, decimal m_TTien4, decimal m__TTien4, decimal m__TTien3, decimal m_TTien3)
        {
            var total = (decimal)0;
            var max = (decimal)0;
            ItemRow itemMax = null;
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
            // When the rows carry no VAT but the document does, each row's VAT is rebuilt from its
            // net amount: Revenue 1000, Discount 100, Discount2 0 and VatRate 10 give 90.
            if (m__TTien3 == decimal.Zero && m_TTien3 != decimal.Zero)
            {
                foreach (ItemRow item in m_Rows)
                {
                    item.VatAmount = Math.Round(((item.Revenue - item.Discount - item.Discount2) * item.VatRate) / 100, 0);
                    m__TTien3 += item.VatAmount;
                }
            }
            if (m_TTien3 != m__TTien3)
            {
                total = decimal.Zero;
                max = decimal.Zero;
                itemMax = null;
                m_TTien3 = m_TTien3 - m__TTien3;
                foreach (ItemRow item in m_Rows)
                {
                    // With a zero row VAT sum every share is zero, so the residue step hands the
                    // whole difference to one row.
                    item.VatAmount2 = m__TTien3 != decimal.Zero ? Math.Round((item.VatAmount * m_TTien3) / m__TTien3, 0) : decimal.Zero;
                    total += item.VatAmount2;
                    // The residue row is picked by VatAmount with >=, so among ties the last wins:
                    // VAT amounts of 50 and 50 against 101 give shares of Math.Round(0.5) = 0, and
                    // the missing 1 goes to the second row.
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
