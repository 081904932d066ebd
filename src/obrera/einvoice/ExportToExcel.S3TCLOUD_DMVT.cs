using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Xml;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        #region Implement functions
        /// <summary>
        /// Must run before S3TCLOUD_DMVT_Running, which relies on m_LastRow and CodeItems being
        /// set here.
        /// </summary>
        private void S3TCLOUD_DMVT_Start()
        {
            // i is the 1-based header column. Each header is written at i and then i advances, so
            // a red or blue font set on Columns[i] just before a header applies to that header's
            // column.
            var i = 1;
            // Đặt định dạng cột dữ liệu
            m_Sheet.Columns[1].NumberFormat = "@";   //Mã vật tư
            m_Sheet.Columns[2].NumberFormat = "@";   //Tên vật tư
            m_Sheet.Columns[4].NumberFormat = "@";   //Đơn vị tính
            m_Sheet.Columns[5].NumberFormat = "#,##0.00"; //Giá mua
            m_Sheet.Columns[6].NumberFormat = "#,##0.00"; //Giá bán
            m_Sheet.Columns[23].NumberFormat = "@";   //Loại vật tư
            m_Sheet.Columns[27].NumberFormat = "@";   //Tài khoản vật tư
            m_Sheet.Columns[28].NumberFormat = "@";   //Tài khoản giá vốn
            m_Sheet.Columns[29].NumberFormat = "@";   //Tài khoản doanh thu
            m_Sheet.Columns[30].NumberFormat = "@";   //Tài khoản chiết khấu
            m_Sheet.Columns[31].NumberFormat = "@";   //Tài khoản hàng bán bị trả lại
            m_Sheet.Columns[34].NumberFormat = "#,##0.00"; //Thuế suất
            m_Sheet.Columns[35].NumberFormat = "#,##0.00"; //Chiết khấu
            m_Sheet.Columns[i].Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Cells[2, i++] = "MÃ\nVẬT TƯ";        //Mã vật tư
            m_Sheet.Columns[i].Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Cells[2, i++] = "TÊN VẬT TƯ";      //Tên vật tư
            m_Sheet.Cells[2, i++] = "TÊN TIẾNG ANH";   //Tên tiếng Anh
            m_Sheet.Columns[i].Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Cells[2, i++] = "ĐƠN VỊ TÍNH";     //Đơn vị tính
            m_Sheet.Cells[2, i++] = "GIÁ MUA";         //Giá mua
            m_Sheet.Cells[2, i++] = "GIÁ BÁN";         //Giá bán
            m_Sheet.Cells[2, i++] = "ĐƠN VỊ QUY ĐỔI 1";//Đơn vị quy đổi 1
            m_Sheet.Cells[2, i++] = "HỆ SỐ 1";         //Hệ số 1
            m_Sheet.Cells[2, i++] = "GIÁ MUA 1";       //Giá mua 1
            m_Sheet.Cells[2, i++] = "GIÁ BÁN 1";       //Giá bán 1
            m_Sheet.Cells[2, i++] = "ĐƠN VỊ QUY ĐỔI 2";//Đơn vị quy đổi 2
            m_Sheet.Cells[2, i++] = "HỆ SỐ 2";         //Hệ số 2
            m_Sheet.Cells[2, i++] = "GIÁ MUA 2";       //Giá mua 2
            m_Sheet.Cells[2, i++] = "GIÁ BÁN 2";       //Giá bán 2
            m_Sheet.Cells[2, i++] = "ĐƠN VỊ QUY ĐỔI 3";//Đơn vị quy đổi 3
            m_Sheet.Cells[2, i++] = "HỆ SỐ 3";         //Hệ số 3
            m_Sheet.Cells[2, i++] = "GIÁ MUA 3";       // 	Giá mua 3
            m_Sheet.Cells[2, i++] = "GIÁ BÁN 3";       //Giá bán 3
            m_Sheet.Cells[2, i++] = "ĐƠN VỊ QUY ĐỔI 4";//Đơn vị quy đổi 4
            m_Sheet.Cells[2, i++] = "HỆ SỐ 4";         //Hệ số 4
            m_Sheet.Cells[2, i++] = "GIÁ MUA 4";       //Giá mua 4
            m_Sheet.Cells[2, i++] = "GIÁ BÁN 4";       //Giá bán 4
            m_Sheet.Columns[i].Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Cells[2, i++] = "LOẠI VẬT TƯ";     //Loại vật tư
            m_Sheet.Columns[i].Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Cells[2, i++] = "MÃ NHÓM VẬT TƯ";  //Mã nhóm vật tư
            m_Sheet.Cells[2, i++] = "SỐ LƯỢNG TỒN TỐI THIỂU"; //Số lượng tồn tối thiểu
            m_Sheet.Cells[2, i++] = "SỐ LƯỢNG TỒN TỐI ĐA"; //Số lượng tồn tối đa 
            m_Sheet.Columns[i].Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Cells[2, i++] = "TÀI KHOẢN VẬT TƯ"; //Tài khoản vật tư 
            m_Sheet.Columns[i].Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Cells[2, i++] = "TÀI KHOẢN GIÁ VỐN"; //Tài khoản giá vốn 
            m_Sheet.Columns[i].Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Cells[2, i++] = "TÀI KHOẢN DOANH THU"; //Tài khoản doanh thu 
            m_Sheet.Columns[i].Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Cells[2, i++] = "TÀI KHOẢN CHIẾT KHẤU"; //Tài khoản chiết khấu 
            m_Sheet.Columns[i].Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Cells[2, i++] = "TÀI KHOẢN HÀNG BÁN BỊ TRẢ LẠI"; // Tài khoản hàng bán bị trả lại 
            m_Sheet.Columns[i].Font.Color = Excel.XlRgbColor.rgbBlue;
            m_Sheet.Cells[2, i++] = "MÃ SẢN PHẨM"; // Mã sản phẩm
            m_Sheet.Cells[2, i++] = "NHÓM ĐỊNH MỨC SẢN PHẨM"; // Nhóm định mức sản phẩm
            m_Sheet.Cells[2, i++] = "THUẾ SUẤT"; // Thuế suất
            m_Sheet.Cells[2, i++] = "CHIẾT KHẤU"; // Chiết khấu            
            m_Sheet.Range[m_Sheet.Cells[2, 1], m_Sheet.Cells[2, i - 1]].VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
            m_Sheet.Range[m_Sheet.Cells[2, 1], m_Sheet.Cells[2, i - 1]].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            m_Sheet.Cells[1, 1] = Excel_Code + "@vendor.example";
            // Unlocking every column and then locking rows 1 and 2 means that, once the sheet is
            // protected, only the hidden marker row and the header row are read-only.
            m_Sheet.Columns.EntireColumn.Locked = false;
            m_Sheet.Rows[1].Hidden = true;
            m_Sheet.Rows[1].Locked = true;
            m_Sheet.Rows[2].Locked = true;
            // Data rows start at 3, below the hidden row 1 and the header row 2.
            m_LastRow = 3;
            CodeItems = new List<string>();
        }
        #endregion 

        private void S3TCLOUD_DMVT_Running(string datainvoice)
        {
            // Any failure, including malformed XML, is passed on to the caller, which ends the
            // export.
            try
            {
                var doc = new XmlDocument();
                doc.LoadXml(datainvoice);
                foreach (XmlNode xmlnodeHHDVu in doc.SelectNodes(".//DLHDon//NDHDon//DSHHDVu//HHDVu"))
                {
                    // Only TChat values 1 and 2 pass. A line without a TChat node throws here to
                    // the caller.
                    if (xmlnodeHHDVu.SelectSingleNode("TChat").InnerText is "1" or "2")
                    {
                        // The dedup key is code plus name joined with no separator, so an item
                        // with code "A" and name "BC" collides with code "AB" and name "C", and
                        // the second is skipped. The key is case-sensitive, while column 1 is
                        // written upper-cased.
                        var code = (xmlnodeHHDVu.SelectSingleNode("MHHDVu") != null ? xmlnodeHHDVu.SelectSingleNode("MHHDVu").InnerText : "") + (xmlnodeHHDVu.SelectSingleNode("THHDVu") != null ? xmlnodeHHDVu.SelectSingleNode("THHDVu").InnerText : "");
                        // A line with neither code nor name gives an empty key and writes no row.
                        // CodeItems persists across invoices, so an item already written from an
                        // earlier invoice is not repeated.
                        if (!string.IsNullOrEmpty(code) && !CodeItems.Contains(code))
                        {
                            CodeItems.Add(code);
                            m_Sheet.Cells[m_LastRow, 1] = xmlnodeHHDVu.SelectSingleNode("MHHDVu") != null ? xmlnodeHHDVu.SelectSingleNode("MHHDVu").InnerText.ToUpper() : "";          // Mã vật tư
                            m_Sheet.Cells[m_LastRow, 2] = xmlnodeHHDVu.SelectSingleNode("THHDVu") != null ? xmlnodeHHDVu.SelectSingleNode("THHDVu").InnerText : "";          // Tên vật tư
                            m_Sheet.Cells[m_LastRow, 4] = xmlnodeHHDVu.SelectSingleNode("DVTinh") != null ? xmlnodeHHDVu.SelectSingleNode("DVTinh").InnerText : "";        // Đơn vị tính
                            // DGia goes to the purchase price column only when Excel_OutInvoice is
                            // false, and to the sale price column in the next line only when it is
                            // true, so exactly one of the two cells is filled and the other gets
                            // an empty string.
                            m_Sheet.Cells[m_LastRow, 5] = !Excel_OutInvoice && xmlnodeHHDVu.SelectSingleNode("DGia") != null ? xmlnodeHHDVu.SelectSingleNode("DGia").InnerText : ""; // Giá mua
                            m_Sheet.Cells[m_LastRow, 6] = Excel_OutInvoice && xmlnodeHHDVu.SelectSingleNode("DGia") != null ? xmlnodeHHDVu.SelectSingleNode("DGia").InnerText : "";   // Giá bán
                            m_Sheet.Cells[m_LastRow, 23] = "2";      // Loại vật tư
                            m_Sheet.Cells[m_LastRow, 27] = "156";    // Tài khoản vật tư
                            m_Sheet.Cells[m_LastRow, 28] = "6321";   // Tài khoản giá vốn
                            m_Sheet.Cells[m_LastRow, 29] = "5111";   // Tài khoản doanh thu
                            m_Sheet.Cells[m_LastRow, 30] = "5211";   // Tài khoản chiết khấu
                            m_Sheet.Cells[m_LastRow, 31] = "5311";   // Tài khoản hàng bán bị trả lại
                            m_Sheet.Cells[m_LastRow, 34] = xmlnodeHHDVu.SelectSingleNode("TSuat") != null ? TSuat(xmlnodeHHDVu.SelectSingleNode("TSuat").InnerText) : ""; // Thuế suất
                            m_Sheet.Cells[m_LastRow, 35] = xmlnodeHHDVu.SelectSingleNode("TLCKhau") != null ? xmlnodeHHDVu.SelectSingleNode("TLCKhau").InnerText : ""; // Chiết khấu
                            // m_LastRow advances only after a row is fully written; an exception
                            // in the middle is passed on to the caller.
                            m_LastRow++;
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
