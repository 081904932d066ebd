using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Xml;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {

        private void S3TSOFT_DMDT_Running(string datainvoice)
        {
            // Picks the buyer node for outgoing invoices and the seller node otherwise, so every
            // lookup below reads the counterparty.
            var s = Excel_OutInvoice ? "NMua" : "NBan";
            try
            {
                XmlDocument xmldocument = new XmlDocument();
                xmldocument.LoadXml(datainvoice);
                // Duplicates are detected by name (Ten) and tax code. Two parties with the same
                // name but different codes get a row each; a party without Ten is known by its
                // tax code alone.
                var key = xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//Ten")?.InnerText + "|" + (xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//MST") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//MST").InnerText : "");
                if (CodeItems.Contains(key))
                {
                    return;
                }
                // The key is recorded before any cell is written. If a later write throws, the
                // error is passed on to the caller and ends the export.
                CodeItems.Add(key);
                // Column 1 prefers MKHang in upper case, falls back to MST, and is left empty when
                // neither node exists.
                m_Sheet.Cells[m_LastRow, 1] = xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//MKHang") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//MKHang").InnerText.ToUpper() : (xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//MST") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//MST").InnerText : "");
                m_Sheet.Cells[m_LastRow, 2] = (xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//Ten") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//Ten").InnerText : "");
                m_Sheet.Cells[m_LastRow, 4] = (xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//DChi") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//DChi").InnerText : "");
                m_Sheet.Cells[m_LastRow, 6] = (xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//MST") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//MST").InnerText : "");
                m_Sheet.Cells[m_LastRow, 9] = (xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//Website") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//Website").InnerText : "");
                m_Sheet.Cells[m_LastRow, 10] = (xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//DCTDTu") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//DCTDTu").InnerText : "");
                m_Sheet.Cells[m_LastRow, 11] = (xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//SDThoai") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//SDThoai").InnerText : "");
                m_Sheet.Cells[m_LastRow, 12] = (xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//Fax") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//Fax").InnerText : "");
                m_Sheet.Cells[m_LastRow, 13] = (xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//STKNHang") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//STKNHang").InnerText : "");
                // Column 14 repeats the party name that column 2 already holds.
                m_Sheet.Cells[m_LastRow, 14] = (xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//Ten") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//Ten").InnerText : "");
                m_Sheet.Cells[m_LastRow, 15] = (xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//TNHang") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + s + "//TNHang").InnerText : "");
                // Writes "1" for outgoing invoices and "2" for incoming ones.
                m_Sheet.Cells[m_LastRow, 17] = (Excel_OutInvoice ? "1" : "2");
                // Advances only after every cell has been written.
                m_LastRow++;
            }
            catch (System.Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Lays out the product catalogue header in row 1, 36 columns in all. It also resets the
        /// row cursor and the name list, so duplicate checks apply per sheet.
        /// </summary>
        private void S3TSOFT_DMVT_Start()
        {
            int column = 1;
            // The "@" text format keeps codes, names and account numbers exactly as typed, so
            // Excel does not strip leading zeros or turn them into numbers. It must be set before
            // values are written.
            m_Sheet.Columns[1, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[2, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[4, Type.Missing].NumberFormat = "@";
            // Columns 6 and 7 hold the base purchase and sale prices. Columns 35 and 36 hold the
            // tax rate and discount.
            m_Sheet.Columns[6, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[7, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[24, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[28, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[29, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[30, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[31, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[32, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[35, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[36, Type.Missing].NumberFormat = "#,##0.00";
            // The colour is applied to the current column before the header write below increments
            // the counter. Swapping these two lines would colour the neighbouring column instead.
            m_Sheet.Columns[column, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[1, column++] = "MÃ VẬT TƯ";
            m_Sheet.Columns[column, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[1, column++] = "TÊN VẬT TƯ";
            m_Sheet.Cells[1, column++] = "TÊN TIẾNG ANH";
            m_Sheet.Columns[column, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[1, column++] = "ĐƠN VỊ TÍNH";
            m_Sheet.Cells[1, column++] = "ĐƠN VỊ TIẾNG ANH";
            m_Sheet.Cells[1, column++] = "GIÁ MUA";
            m_Sheet.Cells[1, column++] = "GIÁ BÁN";
            m_Sheet.Cells[1, column++] = "ĐƠN VỊ QUY ĐỔI 1";
            m_Sheet.Cells[1, column++] = "HỆ SỐ 1";
            m_Sheet.Cells[1, column++] = "GIÁ MUA 1";
            m_Sheet.Cells[1, column++] = "GIÁ BÁN 1";
            m_Sheet.Cells[1, column++] = "ĐƠN VỊ QUY ĐỔI 2";
            m_Sheet.Cells[1, column++] = "HỆ SỐ 2";
            m_Sheet.Cells[1, column++] = "GIÁ MUA 2";
            m_Sheet.Cells[1, column++] = "GIÁ BÁN 2";
            m_Sheet.Cells[1, column++] = "ĐƠN VỊ QUY ĐỔI 3";
            m_Sheet.Cells[1, column++] = "HỆ SỐ 3";
            m_Sheet.Cells[1, column++] = "GIÁ MUA 3";
            m_Sheet.Cells[1, column++] = "GIÁ BÁN 3";
            m_Sheet.Cells[1, column++] = "ĐƠN VỊ QUY ĐỔI 4";
            m_Sheet.Cells[1, column++] = "HỆ SỐ 4";
            m_Sheet.Cells[1, column++] = "GIÁ MUA 4";
            m_Sheet.Cells[1, column++] = "GIÁ BÁN 4";
            m_Sheet.Columns[column, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[1, column++] = "LOẠI VẬT TƯ";
            m_Sheet.Columns[column, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[1, column++] = "MÃ NHÓM VẬT TƯ";
            m_Sheet.Cells[1, column++] = "SỐ LƯỢNG TỒN TỐI THIỂU";
            m_Sheet.Cells[1, column++] = "SỐ LƯỢNG TỒN TỐI ĐA";
            m_Sheet.Columns[column, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[1, column++] = "TÀI KHOẢN VẬT TƯ";
            m_Sheet.Columns[column, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[1, column++] = "TÀI KHOẢN GIÁ VỐN";
            m_Sheet.Columns[column, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[1, column++] = "TÀI KHOẢN DOANH THU";
            m_Sheet.Columns[column, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[1, column++] = "TÀI KHOẢN CHIẾT KHẤU";
            m_Sheet.Columns[column, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[1, column++] = "TÀI KHOẢN HÀNG BÁN BỊ TRẢ LẠI";
            // Column 33 is the only one set in blue.
            m_Sheet.Columns[column, Type.Missing].Font.Color = XlRgbColor.rgbBlue;
            m_Sheet.Cells[1, column++] = "MÃ SẢN PHẨM";
            m_Sheet.Cells[1, column++] = "NHÓM ĐỊNH MỨC SẢN PHẨM";
            m_Sheet.Cells[1, column++] = "THUẾ SUẤT";
            m_Sheet.Cells[1, column++] = "CHIẾT KHẤU";
            // After the last header, the column counter sits one past it, so column - 1 is 36 and
            // centring covers exactly the header cells.
            m_Sheet.Range[m_Sheet.Cells[1, 1], m_Sheet.Cells[1, column - 1]].VerticalAlignment = XlVAlign.xlVAlignCenter;
            m_Sheet.Range[m_Sheet.Cells[1, 1], m_Sheet.Cells[1, column - 1]].HorizontalAlignment = XlHAlign.xlHAlignCenter;
            // Row 1 holds the headers, so data starts at row 2.
            m_LastRow = 2;
            CodeItems = new List<string>();
        }
    }
}
