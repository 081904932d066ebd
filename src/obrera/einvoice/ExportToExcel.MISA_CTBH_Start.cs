/*
 * Prepares the Excel worksheet in m_Sheet for a sales-voucher export. It sets number formats on
 * chosen columns, writes a Vietnamese header row across row 1 and centers that row. It then sets
 * m_LastRow to the first row below the header. The only shared state it touches is m_Sheet and
 * m_LastRow, so m_Sheet must already refer to a worksheet before this runs.
 */
using Microsoft.Office.Interop.Excel;
using System;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        /// <summary>
        /// Overwrites row 1 and resets m_LastRow to 2, so calling it after data rows have been
        /// written would move the row position back under the header.
        /// </summary>
        private void MISA_CTBH_Start()
        {
            // Running header column index. Each header assignment uses it and then adds one, so
            // after the 55 headers it ends at 56.
            int num = 1;
            ((Range)this.m_Sheet.Columns[3, Type.Missing]).NumberFormat = "@";
            ((Range)this.m_Sheet.Columns[8, Type.Missing]).NumberFormat = "dd/MM/yyyy";
            ((Range)this.m_Sheet.Columns[9, Type.Missing]).NumberFormat = "dd/MM/yyyy";
            ((Range)this.m_Sheet.Columns[10, Type.Missing]).NumberFormat = "@";
            ((Range)this.m_Sheet.Columns[13, Type.Missing]).NumberFormat = "@";
            ((Range)this.m_Sheet.Columns[14, Type.Missing]).NumberFormat = "@";
            ((Range)this.m_Sheet.Columns[15, Type.Missing]).NumberFormat = "@";
            ((Range)this.m_Sheet.Columns[16, Type.Missing]).NumberFormat = "dd/MM/yyyy";
            ((Range)this.m_Sheet.Columns[17, Type.Missing]).NumberFormat = "@";
            ((Range)this.m_Sheet.Columns[18, Type.Missing]).NumberFormat = "@";
            ((Range)this.m_Sheet.Columns[19, Type.Missing]).NumberFormat = "@";
            ((Range)this.m_Sheet.Columns[20, Type.Missing]).NumberFormat = "@";
            ((Range)this.m_Sheet.Columns[21, Type.Missing]).NumberFormat = "@";
            ((Range)this.m_Sheet.Columns[24, Type.Missing]).NumberFormat = "@";
            ((Range)this.m_Sheet.Columns[25, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)this.m_Sheet.Columns[26, Type.Missing]).NumberFormat = "@";
            ((Range)this.m_Sheet.Columns[27, Type.Missing]).NumberFormat = "@";
            ((Range)this.m_Sheet.Columns[28, Type.Missing]).NumberFormat = "@";
            ((Range)this.m_Sheet.Columns[29, Type.Missing]).NumberFormat = "@";
            ((Range)this.m_Sheet.Columns[30, Type.Missing]).NumberFormat = "@";
            ((Range)this.m_Sheet.Columns[31, Type.Missing]).NumberFormat = "@";
            ((Range)this.m_Sheet.Columns[32, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)this.m_Sheet.Columns[33, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)this.m_Sheet.Columns[34, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)this.m_Sheet.Columns[35, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)this.m_Sheet.Columns[36, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)this.m_Sheet.Columns[37, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)this.m_Sheet.Columns[38, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)this.m_Sheet.Columns[39, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)this.m_Sheet.Columns[40, Type.Missing]).NumberFormat = "@";
            ((Range)this.m_Sheet.Columns[45, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)this.m_Sheet.Columns[46, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)this.m_Sheet.Columns[47, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)this.m_Sheet.Columns[48, Type.Missing]).NumberFormat = "@";
            ((Range)this.m_Sheet.Columns[51, Type.Missing]).NumberFormat = "@";
            ((Range)this.m_Sheet.Columns[52, Type.Missing]).NumberFormat = "@";
            // Headers are written left to right in this exact order, and the index-based formats
            // above depend on it. For example, the 32nd header "Số lượng" lands in column 32, one
            // of the #,##0.00 columns. Inserting or removing a header here shifts every later
            // header away from its format.
            this.m_Sheet.Cells[1, num++] = "Hiển thị trên sổ";
            this.m_Sheet.Cells[1, num++] = "Hình thức bán hàng";
            this.m_Sheet.Cells[1, num++] = "Phương thức thanh toán";
            this.m_Sheet.Cells[1, num++] = "Kiêm phiếu xuất kho";
            this.m_Sheet.Cells[1, num++] = "XK vào khu phi thuế quan và các TH được coi như XK";
            this.m_Sheet.Cells[1, num++] = "Lập kèm hóa đơn";
            this.m_Sheet.Cells[1, num++] = "Đã lập hóa đơn";
            this.m_Sheet.Cells[1, num++] = "Ngày hạch toán(*)";
            this.m_Sheet.Cells[1, num++] = "Ngày chứng từ(*)";
            this.m_Sheet.Cells[1, num++] = "Số chứng từ(*)";
            this.m_Sheet.Cells[1, num++] = "Số phiếu xuất";
            this.m_Sheet.Cells[1, num++] = "Lý do xuất";
            this.m_Sheet.Cells[1, num++] = "Mẫu số HĐ";
            this.m_Sheet.Cells[1, num++] = "Ký hiệu HĐ";
            this.m_Sheet.Cells[1, num++] = "Số hóa đơn";
            this.m_Sheet.Cells[1, num++] = "Ngày hóa đơn";
            this.m_Sheet.Cells[1, num++] = "Mã khách hàng";
            this.m_Sheet.Cells[1, num++] = "Tên khách hàng";
            this.m_Sheet.Cells[1, num++] = "Địa chỉ";
            this.m_Sheet.Cells[1, num++] = "Mã số thuế";
            this.m_Sheet.Cells[1, num++] = "Diễn giải";
            this.m_Sheet.Cells[1, num++] = "Nộp vào TK";
            this.m_Sheet.Cells[1, num++] = "NV bán hàng";
            this.m_Sheet.Cells[1, num++] = "Loại tiền";
            this.m_Sheet.Cells[1, num++] = "Tỷ giá";
            this.m_Sheet.Cells[1, num++] = "Mã hàng(*)";
            this.m_Sheet.Cells[1, num++] = "Tên hàng";
            this.m_Sheet.Cells[1, num++] = "Hàng khuyến mại";
            this.m_Sheet.Cells[1, num++] = "TK Tiền / Chi phí / Nợ(*)";
            this.m_Sheet.Cells[1, num++] = "TK Doanh thu/ Có(*)";
            this.m_Sheet.Cells[1, num++] = "ĐVT";
            this.m_Sheet.Cells[1, num++] = "Số lượng";
            this.m_Sheet.Cells[1, num++] = "Đơn giá sau thuế";
            this.m_Sheet.Cells[1, num++] = "Đơn giá";
            this.m_Sheet.Cells[1, num++] = "Thành tiền";
            this.m_Sheet.Cells[1, num++] = "Thành tiền quy đổi";
            this.m_Sheet.Cells[1, num++] = "Tỷ lệ CK(%)";
            this.m_Sheet.Cells[1, num++] = "Tiền chiết khấu";
            this.m_Sheet.Cells[1, num++] = "Tiền chiết khấu quy đổi";
            this.m_Sheet.Cells[1, num++] = "TK chiết khấu";
            this.m_Sheet.Cells[1, num++] = "Giá tính thuế XK";
            this.m_Sheet.Cells[1, num++] = "% thuế XK";
            this.m_Sheet.Cells[1, num++] = "Tiền thuế XK";
            this.m_Sheet.Cells[1, num++] = "TK thuế XK";
            this.m_Sheet.Cells[1, num++] = "% thuế GTGT";
            this.m_Sheet.Cells[1, num++] = "Tiền thuế GTGT";
            this.m_Sheet.Cells[1, num++] = "Tiền thuế GTGT quy đổi";
            this.m_Sheet.Cells[1, num++] = "TK thuế GTGT";
            this.m_Sheet.Cells[1, num++] = "HH không TH trên tờ khai thuế GTGT";
            this.m_Sheet.Cells[1, num++] = "Kho";
            this.m_Sheet.Cells[1, num++] = "TK giá vốn";
            this.m_Sheet.Cells[1, num++] = "TK Kho";
            this.m_Sheet.Cells[1, num++] = "Đơn giá vốn";
            this.m_Sheet.Cells[1, num++] = "Tiền vốn";
            this.m_Sheet.Cells[1, num++] = "Hàng hóa giữ hộ / bán hộ";
            // num - 1 is the last header column, 55 here. This lets the alignment cover exactly
            // the header cells, however many headers there are.
            this.m_Sheet.Range[(Range)this.m_Sheet.Cells[1, 1], (Range)this.m_Sheet.Cells[1, num - 1]].VerticalAlignment = XlVAlign.xlVAlignCenter;
            this.m_Sheet.Range[(Range)this.m_Sheet.Cells[1, 1], (Range)this.m_Sheet.Cells[1, num - 1]].HorizontalAlignment = XlHAlign.xlHAlignCenter;
            // Row 1 now holds the header, so the next free row is 2.
            this.m_LastRow = 2;
        }
    }
}
