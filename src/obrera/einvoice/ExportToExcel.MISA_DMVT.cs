using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml;
using ClosedXML.Excel;
using ex = Microsoft.Office.Interop.Excel;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        #region MISA

        private void MISA_DMVT_Start()
        {
            int i = 1;
            // Code, name and unit columns are set to text before any value is written, so codes
            // such as "007" keep their leading zeros instead of turning into numbers. The price
            // and rate columns get two decimals.
            m_Sheet.Columns[1].NumberFormat = "@";
            m_Sheet.Columns[2].NumberFormat = "@";
            m_Sheet.Columns[4].NumberFormat = "@";
            m_Sheet.Columns[11].NumberFormat = "#,##0.00";
            m_Sheet.Columns[12].NumberFormat = "#,##0.00";
            m_Sheet.Columns[13].NumberFormat = "#,##0.00";
            m_Sheet.Columns[14].NumberFormat = "#,##0.00";
            m_Sheet.Columns[15].NumberFormat = "@";
            m_Sheet.Columns[16].NumberFormat = "@";
            m_Sheet.Columns[17].NumberFormat = "#,##0.00";

            // The header order fixes the column numbers used in MISA_DMVT_Running; inserting a
            // header here shifts every later column.
            m_Sheet.Cells[1, i++] = "Mã(*)";
            m_Sheet.Cells[1, i++] = "Tên(*)";
            m_Sheet.Cells[1, i++] = "Tính chất";
            m_Sheet.Cells[1, i++] = "Đơn vị tính chính";
            m_Sheet.Cells[1, i++] = "Tồn tối thiểu";
            m_Sheet.Cells[1, i++] = "Nhóm VTHH";
            m_Sheet.Cells[1, i++] = "Kho ngầm định";
            m_Sheet.Cells[1, i++] = "TK kho";
            m_Sheet.Cells[1, i++] = "TK doanh thu";
            m_Sheet.Cells[1, i++] = "TK chi phí";
            m_Sheet.Cells[1, i++] = "Tỷ lệ CKMH(%)";
            m_Sheet.Cells[1, i++] = "Đơn giá mua gần nhất";
            m_Sheet.Cells[1, i++] = "Đơn giá bán ";
            m_Sheet.Cells[1, i++] = "Thuế suất GTGT";
            m_Sheet.Cells[1, i++] = "Loại tiền";
            m_Sheet.Cells[1, i++] = "Đơn vị tính";
            m_Sheet.Cells[1, i++] = "Đơn giá mua cố định";
            m_Sheet.Cells[1, i++] = "Đơn vị chuyển đổi";
            m_Sheet.Cells[1, i++] = "Tỷ lệ chuyển đổi";
            m_Sheet.Cells[1, i++] = "Toán tử";
            m_Sheet.Cells[1, i++] = "Mã nguyên vật liệu";
            m_Sheet.Cells[1, i++] = "Tên nguyên vật liệu";
            m_Sheet.Cells[1, i++] = "Đơn vị tính NVL";
            m_Sheet.Cells[1, i++] = "Số lượng";
            m_Sheet.Cells[1, i++] = "Đặc tính";
            m_Sheet.Cells[1, i++] = "Theo dõi vật tư hàng hóa theo mã quy cách";
            m_Sheet.Cells[1, i++] = "Mã quy cách";
            m_Sheet.Cells[1, i++] = "Tên quy cách";
            m_Sheet.Cells[1, i++] = "Cho phép trùng";
            // After the last header i is 30, so i - 1 = 29 covers all header cells.
            m_Sheet.Range[m_Sheet.Cells[1, 1], m_Sheet.Cells[1, i - 1]].VerticalAlignment = ex.XlVAlign.xlVAlignCenter;
            m_Sheet.Range[m_Sheet.Cells[1, 1], m_Sheet.Cells[1, i - 1]].HorizontalAlignment = ex.XlHAlign.xlHAlignCenter;
            m_LastRow = 2;
            // This resets the duplicate list, so items are de-duplicated across every invoice
            // passed to MISA_DMVT_Running after this call.
            CodeItems = new List<string>();
        }
        private void MISA_DMVT_Running (string datainvoice)
        {
            try
            {

                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(datainvoice);
                foreach (XmlNode currNode in xmlDocument.SelectNodes(".//DLHDon//NDHDon//DSHHDVu//HHDVu"))
                {
                    // Only goods and service lines whose TChat is "1" or "2" are listed.
                    if (currNode.SelectSingleNode("TChat").InnerText is "1" or "2")
                    {
                        // The de-duplication key is code plus name. For example, code "A1" and
                        // name "Pen" give "A1Pen". A line with neither code nor name gives an
                        // empty key and is skipped.
                        String key = (currNode.SelectSingleNode("MHHDVu") != null ? currNode.SelectSingleNode("MHHDVu").InnerText : "") +
                            (currNode.SelectSingleNode("THHDVu") != null ? currNode.SelectSingleNode("THHDVu").InnerText : "");
                        if (!String.IsNullOrEmpty(key) && !CodeItems.Contains(key))
                        {
                            CodeItems.Add(key);
                            m_Sheet.Cells[m_LastRow, 1] = currNode.SelectSingleNode("MHHDVu") != null ? currNode.SelectSingleNode("MHHDVu").InnerText : "";
                            m_Sheet.Cells[m_LastRow, 2] = currNode.SelectSingleNode("THHDVu") != null ? currNode.SelectSingleNode("THHDVu").InnerText : "";
                            // The unit goes both to the main unit column (4) and to the unit
                            // column (16).
                            m_Sheet.Cells[m_LastRow, 4] = currNode.SelectSingleNode("DVTinh") != null ? currNode.SelectSingleNode("DVTinh").InnerText : "";
                            m_Sheet.Cells[m_LastRow, 11] = currNode.SelectSingleNode("TLCKhau") != null ? currNode.SelectSingleNode("TLCKhau").InnerText : "";
                            // DGia goes to the last purchase price column (12) when
                            // Excel_OutInvoice is false, and to the sales price column (13) when
                            // it is true. The other column is left blank.
                            m_Sheet.Cells[m_LastRow, 12] = (!Excel_OutInvoice) && currNode.SelectSingleNode("DGia") != null ? currNode.SelectSingleNode("DGia").InnerText : "";
                            m_Sheet.Cells[m_LastRow, 13] = (Excel_OutInvoice) && currNode.SelectSingleNode("DGia") != null ? currNode.SelectSingleNode("DGia").InnerText : "";
                            m_Sheet.Cells[m_LastRow, 14] = currNode.SelectSingleNode("TSuat") != null ? MISA_TSuat(currNode.SelectSingleNode("TSuat").InnerText) : "";
                            // The currency comes from the invoice header, so every row from one
                            // invoice gets the same value.
                            m_Sheet.Cells[m_LastRow, 15] = xmlDocument.SelectSingleNode(".//DLHDon//TTChung//DVTTe") != null ? xmlDocument.SelectSingleNode(".//DLHDon//TTChung//DVTTe").InnerText : "";
                            m_Sheet.Cells[m_LastRow, 16] = currNode.SelectSingleNode("DVTinh") != null ? currNode.SelectSingleNode("DVTinh").InnerText : "";
                            // The fixed purchase price (17) repeats column 12.
                            m_Sheet.Cells[m_LastRow, 17] = (!Excel_OutInvoice) && currNode.SelectSingleNode("DGia") != null ? currNode.SelectSingleNode("DGia").InnerText : "";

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
        #endregion
    }
}
