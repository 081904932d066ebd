/*
 * Prepares an Excel sheet as a header layout for accounting vouchers: it sets number formats on
 * chosen columns, writes 36 Vietnamese captions across row 1 (columns A to AJ), centres them and
 * sets m_LastRow to the row under the header. It works on the m_Sheet and m_LastRow fields of the
 * partial class, so m_Sheet must already refer to a sheet before this runs.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        #region MISA CTKT
        private void MISA_CTKT_Start()
        {
            // c is the 1-based column cursor; each caption write post-increments it, so after the
            // 36th caption c is 37.
            int c = 1;
            // Formats are set on whole columns, so cells filled in later take them too. Columns
            // not listed here (for example 1, 6, 10, 11, 17 to 23 and 33) keep Excel's General
            // format.
            m_Sheet.Columns[2, Type.Missing].NumberFormat = "dd/MM/yyyy";
            m_Sheet.Columns[3, Type.Missing].NumberFormat = "dd/MM/yyyy";
            // "@" is Excel's text format: values in these columns stay as typed, so codes such as
            // voucher or invoice numbers keep leading zeros instead of being read as numbers.
            m_Sheet.Columns[4, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[5, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[7, Type.Missing].NumberFormat = "@";
            // "#,##0.00" shows thousands separators and two decimals, e.g. 1234.5 displays as
            // 1,234.50.
            m_Sheet.Columns[8, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[9, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[12, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[13, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[14, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[15, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[16, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[24, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[25, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[26, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[27, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[28, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[29, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[30, Type.Missing].NumberFormat = "dd/MM/yyyy";
            m_Sheet.Columns[31, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[32, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[34, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[35, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[36, Type.Missing].NumberFormat = "@";
            // Caption order matters: the column letters in the trailing comments come from c's
            // position. Inserting a caption shifts every later column, while the formats above use
            // fixed indexes and would no longer line up.
            m_Sheet.Cells[1, c++] = "Hiển thị trên sổ";
            m_Sheet.Cells[1, c++] = "Ngày chứng từ(*)"; // B
            m_Sheet.Cells[1, c++] = "Ngày hạch toán(*)"; // C
            m_Sheet.Cells[1, c++] = "Số chứng từ(*)"; // D
            m_Sheet.Cells[1, c++] = "Diễn giải"; // E
            m_Sheet.Cells[1, c++] = "Hạn thanh toán"; // F
            m_Sheet.Cells[1, c++] = "Loại tiền"; // G
            m_Sheet.Cells[1, c++] = "Tỷ giá"; // H
            m_Sheet.Cells[1, c++] = "Diễn giải(Hạch toán)"; //I
            m_Sheet.Cells[1, c++] = "TK Nợ(*)"; // J
            m_Sheet.Cells[1, c++] = "TK Có(*)"; // K
            m_Sheet.Cells[1, c++] = "Số tiền"; //L
            m_Sheet.Cells[1, c++] = "Số tiền quy đổi"; //M
            m_Sheet.Cells[1, c++] = "Đối tượng Nợ"; //N
            m_Sheet.Cells[1, c++] = "Đối tượng Có"; //O
            m_Sheet.Cells[1, c++] = "TK ngân hàng"; //P
            m_Sheet.Cells[1, c++] = "Khoản mục CP"; //Q
            m_Sheet.Cells[1, c++] = "Đơn vị"; // R
            m_Sheet.Cells[1, c++] = "Đối tượng THCP"; // S
            m_Sheet.Cells[1, c++] = "Công trình"; // T
            m_Sheet.Cells[1, c++] = "Hợp đồng bán"; // U
            m_Sheet.Cells[1, c++] = "CP không hợp lý"; // V
            m_Sheet.Cells[1, c++] = "Mã thống kê"; // W
            m_Sheet.Cells[1, c++] = "Diễn giải(Thuế)"; // X
            m_Sheet.Cells[1, c++] = "TK thuế GTGT"; // Y
            m_Sheet.Cells[1, c++] = "Tiền thuế GTGT"; // Z
            m_Sheet.Cells[1, c++] = "% thuế GTGT"; // AA
            m_Sheet.Cells[1, c++] = "Giá trị HHDV chưa thuế"; // AB
            m_Sheet.Cells[1, c++] = "Mẫu số HĐ"; // AC
            m_Sheet.Cells[1, c++] = "Ngày hóa đơn"; // AD
            m_Sheet.Cells[1, c++] = "Ký hiệu HĐ"; // AE
            m_Sheet.Cells[1, c++] = "Số hóa đơn"; // AF
            m_Sheet.Cells[1, c++] = "Nhóm HHDV mua vào"; //AG
            m_Sheet.Cells[1, c++] = "Mã đối tượng thuế"; //AH
            m_Sheet.Cells[1, c++] = "Tên đối tượng thuế"; //AI
            m_Sheet.Cells[1, c++] = "Mã số thuế đối tượng thuế"; //AJ
            // c - 1 is 36 here, so the range runs from A1 to AJ1 and covers exactly the captions
            // written.
            m_Sheet.Range[m_Sheet.Cells[1, 1], m_Sheet.Cells[1, c - 1]].VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
            m_Sheet.Range[m_Sheet.Cells[1, 1], m_Sheet.Cells[1, c - 1]].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            // Row 2 is the first row below the header.
            m_LastRow = 2;
        }
        #endregion
    }
}
