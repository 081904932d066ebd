/*
 * Writes one invoice's XML into the shared worksheet, one row for each goods line, and then fills
 * in the net and VAT amount columns for those rows. It reads the header totals and the exchange
 * rate once. For each item with TChat 1 or 2, it writes the descriptive columns at m_LastRow,
 * records an ItemRow for that row and moves m_LastRow down. When the taxable total is non-zero, it
 * hands the rows and totals to Allocate and then writes columns 19 to 23 from each ItemRow.
 * Because m_LastRow is left after the last row written, the next call continues below it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Application = Microsoft.Office.Interop.Excel.Application;
using Excel = Microsoft.Office.Interop.Excel;
using ExcelIO = System.IO.File;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        #region Xuat hoa don gia tri gia tang ra excel CTMH


        /// <summary>
        /// Any exception is passed on to the caller, so a malformed invoice ends the export with
        /// its error.
        /// </summary>
        private void S3TSOFT_CTMH_Running(string datainvoice)
        {
            try
            {
                XmlDocument docClient = new XmlDocument();
                // LoadXml throws XmlException on malformed text; every later lookup searches
                // descendants of this one parsed document.
                docClient.LoadXml(datainvoice);
                //CHUNG
                decimal TGia = docClient.SelectSingleNode(".//DLHDon//TTChung//TGia") != null && !string.IsNullOrEmpty(docClient.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText) ? decimal.Parse(docClient.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText) : decimal.One;

                //LAY TONG TIEN HANG KHONG CO THUE 
                decimal taxableAmount = (docClient.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue")?.InnerText != null && !string.IsNullOrEmpty(docClient.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue")?.InnerText)) ? ((docClient.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue")?.InnerText != null && !string.IsNullOrEmpty(docClient.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue").InnerText)) ? decimal.Parse(docClient.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue").InnerText) : decimal.Zero) :
                          (docClient.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo")?.InnerText != null && !string.IsNullOrEmpty(docClient.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText)) ? decimal.Parse(docClient.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText) : decimal.Zero;
                //Chiet khau
                decimal discount = (docClient.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai")?.InnerText != null && !string.IsNullOrEmpty(docClient.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai")?.InnerText)) ? decimal.Parse(docClient.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai").InnerText) : decimal.Zero;
                //Tong tien thue
                decimal tToanTThue = docClient.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue") != null && !string.IsNullOrEmpty(docClient.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue")?.InnerText) ? decimal.Parse(docClient.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText) : decimal.Zero;
                //HANG HOA/ DICH VU
                decimal TThueTotal = decimal.Zero;
                // Totals ThTien over TChat 3 lines only; with header discount 100 and a sum of 30,
                // Allocate receives 70 as its fourth argument.
                decimal SumTchat3 = decimal.Zero;
                // Each ItemRow keeps the sheet row it was written to, so the amount columns can be
                // written back to the same rows after the loop.
                IList<ItemRow> list = new List<ItemRow>();
                // Only TChat "1" and "2" take the goods branch, and "3" the discount branch.
                foreach (XmlNode itemNode in docClient.SelectNodes(".//DLHDon//NDHDon//DSHHDVu//HHDVu"))
                {
                    //HANG HOA
                    if (itemNode.SelectSingleNode("TChat").InnerText is "1" or "2")
                    {
                        // Missing or empty money nodes count as zero, but text that is present and
                        // not numeric makes decimal.Parse throw to the caller.
                        decimal thTien = itemNode.SelectSingleNode("ThTien") != null && !string.IsNullOrEmpty(itemNode.SelectSingleNode("ThTien").InnerText) ? decimal.Parse(itemNode.SelectSingleNode("ThTien").InnerText) : decimal.Zero;
                        decimal tThue = itemNode.SelectSingleNode("TThue") != null && !string.IsNullOrEmpty(itemNode.SelectSingleNode("TThue").InnerText) ? decimal.Parse(itemNode.SelectSingleNode("TThue").InnerText) : decimal.Zero;
                        decimal sTCKhau = itemNode.SelectSingleNode("STCKhau") != null && !string.IsNullOrEmpty(itemNode.SelectSingleNode("STCKhau").InnerText) ? decimal.Parse(itemNode.SelectSingleNode("STCKhau").InnerText) : decimal.Zero;
                        // The rate text is converted by TSuat before parsing, the same conversion
                        // that column 21 displays.
                        decimal tSuat = itemNode.SelectSingleNode("TSuat") != null && !string.IsNullOrEmpty(itemNode.SelectSingleNode("TSuat").InnerText) ? decimal.Parse(TSuat(itemNode.SelectSingleNode("TSuat").InnerText)) : decimal.Zero;

                        // Only goods lines add to this tax sum, which goes to Allocate beside the
                        // header tax total.
                        TThueTotal += tThue;
                        // The row index is taken before m_LastRow is incremented below, so it
                        // points at the row being filled now.
                        list.Add(new ItemRow(m_LastRow, thTien, sTCKhau, tSuat, tThue));

                        //Fill Dữ liệu
                        m_Sheet.Cells[m_LastRow, 1] = docClient.SelectSingleNode(".//DLHDon//TTChung//NLap") != null ? DateTime.Parse(docClient.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy") : "";
                        // The invoice number is left-padded with zeros to 8 characters, so "123"
                        // becomes "00000123". Columns 3 and 4 repeat the date and number from
                        // columns 1 and 2.
                        m_Sheet.Cells[m_LastRow, 2] = docClient.SelectSingleNode(".//DLHDon//TTChung//SHDon") != null ? docClient.SelectSingleNode(".//DLHDon//TTChung//SHDon").InnerText.PadLeft(8, '0') : "";
                        m_Sheet.Cells[m_LastRow, 3] = docClient.SelectSingleNode(".//DLHDon//TTChung//NLap") != null ? DateTime.Parse(docClient.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy") : "";
                        m_Sheet.Cells[m_LastRow, 4] = docClient.SelectSingleNode(".//DLHDon//TTChung//SHDon") != null ? docClient.SelectSingleNode(".//DLHDon//TTChung//SHDon").InnerText.PadLeft(8, '0') : "";
                        m_Sheet.Cells[m_LastRow, 5] = docClient.SelectSingleNode(".//DLHDon//TTChung//KHHDon") != null ? docClient.SelectSingleNode(".//DLHDon//TTChung//KHHDon").InnerText : "";
                        // The seller code is uppercased when MKHang exists; otherwise the tax code
                        // MST is used, and if neither exists the cell is empty.
                        m_Sheet.Cells[m_LastRow, 8] = docClient.SelectSingleNode(".//DLHDon//NDHDon//NBan//MKHang") != null ? docClient.SelectSingleNode(".//DLHDon//NDHDon//NBan//MKHang").InnerText.ToUpper() : docClient.SelectSingleNode(".//DLHDon//NDHDon//NBan//MST") != null ? docClient.SelectSingleNode(".//DLHDon//NDHDon//NBan//MST").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 9] = docClient.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten") != null ? "Mua hàng của " + docClient.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 10] = "331TN";
                        m_Sheet.Cells[m_LastRow, 12] = itemNode.SelectSingleNode("MHHDVu") != null ? itemNode.SelectSingleNode("MHHDVu").InnerText.ToUpper() : ""; //Mã hàng
                        m_Sheet.Cells[m_LastRow, 13] = itemNode.SelectSingleNode("DVTinh") != null ? itemNode.SelectSingleNode("DVTinh").InnerText : ""; //Đơn vị tính
                        // The currency falls back to "VND" when the invoice has no DVTTe node.
                        m_Sheet.Cells[m_LastRow, 14] = docClient.SelectSingleNode(".//DLHDon//TTChung//DVTTe") != null ? docClient.SelectSingleNode(".//DLHDon//TTChung//DVTTe").InnerText : "VND"; //Đơn vị tiền
                        // TGia defaults to 1 when its node is missing or empty, so the converted
                        // columns then equal the raw amounts.
                        m_Sheet.Cells[m_LastRow, 15] = TGia.ToString();
                        m_Sheet.Cells[m_LastRow, 16] = itemNode.SelectSingleNode("SLuong") != null ? itemNode.SelectSingleNode("SLuong").InnerText : "";
                        // The unit price is divided by the exchange rate and rounded to 2 places
                        // away from zero; DGia 230000 with TGia 23000 gives 10.00.
                        m_Sheet.Cells[m_LastRow, 17] = itemNode.SelectSingleNode("DGia") != null && !string.IsNullOrEmpty(itemNode.SelectSingleNode("DGia").InnerText) ? Math.Round(decimal.Parse(itemNode.SelectSingleNode("DGia").InnerText) / TGia, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        // The raw DGia text is written unconverted beside the converted value.
                        m_Sheet.Cells[m_LastRow, 18] = itemNode.SelectSingleNode("DGia") != null ? itemNode.SelectSingleNode("DGia").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 21] = itemNode.SelectSingleNode("TSuat") != null ? TSuat(itemNode.SelectSingleNode("TSuat").InnerText) : "";
                        m_Sheet.Cells[m_LastRow, 27] = itemNode.SelectSingleNode("THHDVu") != null ? itemNode.SelectSingleNode("THHDVu").InnerText : "";

                        // Only goods lines advance the row, so TChat 3 lines and other values
                        // produce no sheet row.
                        m_LastRow++;
                    }
                    //khac
                    else if (itemNode.SelectSingleNode("TChat").InnerText == "3")
                    {
                        // A missing or empty ThTien adds zero, while non-numeric text throws to
                        // the caller.
                        SumTchat3 += itemNode.SelectSingleNode("ThTien") != null && !string.IsNullOrEmpty(itemNode.SelectSingleNode("ThTien").InnerText) ? decimal.Parse(itemNode.SelectSingleNode("ThTien").InnerText) : decimal.Zero;//Tong tien chiet khau
                    }
                }
                //Ghi lai kiem tra tiền phân bổ
                if (taxableAmount != decimal.Zero)
                {
                    // taxableAmount comes from TgTCThue when a non-empty TgTThue exists, and from
                    // TgTTTBSo otherwise. When it is zero, this step is skipped and columns 19 to
                    // 23 stay unwritten. The item values below are read only after this call.
                    Allocate(list, taxableAmount, discount, discount - SumTchat3, TThueTotal, tToanTThue);

                    foreach (ItemRow item in list)
                    {
                        // The net amount is Revenue minus both discounts; a net of zero leaves an
                        // empty string. Column 19 divides by TGia with two-place rounding, so
                        // 1,150,000 at rate 23000 gives 50.00, and column 20 holds the unconverted
                        // net.
                        m_Sheet.Cells[item.RowIndex, 19] = (item.Revenue - item.Discount - item.Discount2) != decimal.Zero ? Math.Round((item.Revenue - item.Discount - item.Discount2) / TGia, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        m_Sheet.Cells[item.RowIndex, 20] = (item.Revenue - item.Discount - item.Discount2) != decimal.Zero ? (item.Revenue - item.Discount - item.Discount2).ToString() : "";
                        // VAT uses the same pattern as the net amount, with the sum of both VAT
                        // parts converted in column 22 and unconverted in column 23.
                        m_Sheet.Cells[item.RowIndex, 22] = (item.VatAmount + item.VatAmount2) != decimal.Zero ? Math.Round((item.VatAmount + item.VatAmount2) / TGia, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        m_Sheet.Cells[item.RowIndex, 23] = (item.VatAmount + item.VatAmount2) != decimal.Zero ? (item.VatAmount + item.VatAmount2).ToString() : "";
                    }
                }
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }

        #endregion
    }
}
