using System;
using Excel = Microsoft.Office.Interop.Excel;
using System.Drawing;
using System.Windows.Media;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        /// <summary>
        /// Builds the two-row header (rows 2 and 3) of the sales-detail template and leaves the
        /// next data row at 4. Column positions here must match the number formats set just below.
        /// </summary>
        private void S3TCLOUD_CTBH_Start()
        {
            int I = 1;
            ((Excel.Range)m_Sheet.Columns[1]).NumberFormat = "dd/MM/yyyy";
            ((Excel.Range)m_Sheet.Columns[2]).NumberFormat = "@";
            ((Excel.Range)m_Sheet.Columns[3]).NumberFormat = "@";
            ((Excel.Range)m_Sheet.Columns[4]).NumberFormat = "@";
            ((Excel.Range)m_Sheet.Columns[7]).NumberFormat = "@";
            ((Excel.Range)m_Sheet.Columns[8]).NumberFormat = "@";
            ((Excel.Range)m_Sheet.Columns[10]).NumberFormat = "@";
            ((Excel.Range)m_Sheet.Columns[12]).NumberFormat = "@";
            ((Excel.Range)m_Sheet.Columns[13]).NumberFormat = "@";
            ((Excel.Range)m_Sheet.Columns[16]).NumberFormat = "@";
            ((Excel.Range)m_Sheet.Columns[17]).NumberFormat = "#,##0.00";
            ((Excel.Range)m_Sheet.Columns[18]).NumberFormat = "#,##0.00";
            ((Excel.Range)m_Sheet.Columns[19]).NumberFormat = "#,##0.00";
            ((Excel.Range)m_Sheet.Columns[20]).NumberFormat = "#,##0.00";
            ((Excel.Range)m_Sheet.Columns[21]).NumberFormat = "#,##0.00";
            ((Excel.Range)m_Sheet.Columns[22]).NumberFormat = "#,##0.00";
            ((Excel.Range)m_Sheet.Columns[23]).NumberFormat = "#,##0.00";
            ((Excel.Range)m_Sheet.Columns[24]).NumberFormat = "#,##0.00";
            ((Excel.Range)m_Sheet.Columns[25]).NumberFormat = "#,##0.00";
            ((Excel.Range)m_Sheet.Columns[28]).NumberFormat = "@";
            ((Excel.Range)m_Sheet.Columns[29]).NumberFormat = "#,##0.00";
            ((Excel.Range)m_Sheet.Columns[30]).NumberFormat = "#,##0.00";
            ((Excel.Range)m_Sheet.Columns[31]).NumberFormat = "@";

            // Row 2 of columns 1 to 4 is one merged group title. Columns 2 to 4 carry their own
            // sub-titles in row 3.
            m_Sheet.Range[m_Sheet.Cells[2, I], m_Sheet.Cells[2, I + 3]].MergeCells = true;
            ((Excel.Range)m_Sheet.Columns[I]).Font.Color = Excel.XlRgbColor.rgbRed;
            // Red is applied to the whole column, so both the title and later entered data show
            // red. It marks the required columns.
            m_Sheet.Cells[2, I++] = "NGÀY";
            ((Excel.Range)m_Sheet.Columns[I]).Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Cells[3, I++] = "SỐ";
            m_Sheet.Cells[3, I++] = "KÝ HIỆU";
            m_Sheet.Cells[3, I++] = "MẪU SỐ";
            // Single-level titles merge rows 2 and 3 of one column, so the header keeps a uniform
            // two-row height.
            m_Sheet.Range[m_Sheet.Cells[2, I], m_Sheet.Cells[3, I]].MergeCells = true;
            m_Sheet.Cells[2, I++] = "BỘ PHẬN";
            m_Sheet.Range[m_Sheet.Cells[2, I], m_Sheet.Cells[3, I]].MergeCells = true;
            m_Sheet.Cells[2, I++] = "HỢP ĐỒNG";
            ((Excel.Range)m_Sheet.Columns[I]).Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, I], m_Sheet.Cells[3, I]].MergeCells = true;
            m_Sheet.Cells[2, I++] = "ĐỐI TƯỢNG";
            ((Excel.Range)m_Sheet.Columns[I]).Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, I], m_Sheet.Cells[3, I]].MergeCells = true;
            m_Sheet.Cells[2, I++] = "DIỄN GIẢI TIẾNG VIỆT";
            m_Sheet.Range[m_Sheet.Cells[2, I], m_Sheet.Cells[3, I]].MergeCells = true;
            m_Sheet.Cells[2, I++] = "DIỄN GIẢI TIẾNG ANH";
            ((Excel.Range)m_Sheet.Columns[I]).Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, I], m_Sheet.Cells[3, I]].MergeCells = true;
            // The embedded newline splits the title over two lines inside the cell.
            m_Sheet.Cells[2, I++] = "MÃ\nNHẬP XUẤT";
            ((Excel.Range)m_Sheet.Columns[I]).Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, I], m_Sheet.Cells[3, I]].MergeCells = true;
            m_Sheet.Cells[2, I++] = "KHO XUẤT";
            ((Excel.Range)m_Sheet.Columns[I]).Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, I], m_Sheet.Cells[3, I]].MergeCells = true;
            m_Sheet.Cells[2, I++] = "MÃ\nVẬT TƯ";
            ((Excel.Range)m_Sheet.Columns[I]).Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, I], m_Sheet.Cells[3, I]].MergeCells = true;
            m_Sheet.Cells[2, I++] = "ĐƠN\nVỊ TÍNH";
            m_Sheet.Range[m_Sheet.Cells[2, I], m_Sheet.Cells[3, I]].MergeCells = true;
            m_Sheet.Cells[2, I++] = "LÔ HÀNG";
            m_Sheet.Range[m_Sheet.Cells[2, I], m_Sheet.Cells[3, I]].MergeCells = true;
            m_Sheet.Cells[2, I++] = "HẠN DÙNG";
            ((Excel.Range)m_Sheet.Columns[I]).Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, I], m_Sheet.Cells[3, I]].MergeCells = true;
            m_Sheet.Cells[2, I++] = "MÃ TIỀN TỆ";
            ((Excel.Range)m_Sheet.Columns[I]).Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, I], m_Sheet.Cells[3, I]].MergeCells = true;
            m_Sheet.Cells[2, I++] = "TỶ GIÁ";
            ((Excel.Range)m_Sheet.Columns[I]).Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, I], m_Sheet.Cells[3, I]].MergeCells = true;
            m_Sheet.Cells[2, I++] = "SỐ LƯỢNG";
            // Paired groups write the group title without advancing I. Their sub-titles in row 3
            // then start on the same column. Here GIÁ BÁN takes columns 19 and 20.
            m_Sheet.Range[m_Sheet.Cells[2, I], m_Sheet.Cells[2, I + 1]].MergeCells = true;
            m_Sheet.Cells[2, I] = "GIÁ BÁN";
            m_Sheet.Cells[3, I++] = "NGUYÊN TỆ";
            m_Sheet.Cells[3, I++] = "THÀNH TIỀN";
            m_Sheet.Range[m_Sheet.Cells[2, I], m_Sheet.Cells[2, I + 1]].MergeCells = true;
            m_Sheet.Cells[2, I] = "DOANH THU";
            m_Sheet.Cells[3, I++] = "NGUYÊN TỆ";
            m_Sheet.Cells[3, I++] = "THÀNH TIỀN";
            // Three-column groups (VAT here, discount below) start with a percent sub-column,
            // followed by the original-currency and converted amounts.
            m_Sheet.Range[m_Sheet.Cells[2, I], m_Sheet.Cells[2, I + 2]].MergeCells = true;
            m_Sheet.Cells[2, I] = "THUẾ GTGT";
            m_Sheet.Cells[3, I++] = "%";
            m_Sheet.Cells[3, I++] = "NGUYÊN TỆ";
            m_Sheet.Cells[3, I++] = "THÀNH TIỀN";
            m_Sheet.Range[m_Sheet.Cells[2, I], m_Sheet.Cells[3, I]].MergeCells = true;
            m_Sheet.Cells[2, I++] = "GIÁ VỐN";
            m_Sheet.Range[m_Sheet.Cells[2, I], m_Sheet.Cells[3, I]].MergeCells = true;
            m_Sheet.Cells[2, I++] = "TIỀN VỐN";
            m_Sheet.Range[m_Sheet.Cells[2, I], m_Sheet.Cells[2, I + 2]].MergeCells = true;
            m_Sheet.Cells[2, I] = "CHIẾT KHẤU";
            m_Sheet.Cells[3, I++] = "%";
            m_Sheet.Cells[3, I++] = "NGUYÊN TỆ";
            m_Sheet.Cells[3, I++] = "THÀNH TIỀN";
            m_Sheet.Range[m_Sheet.Cells[2, I], m_Sheet.Cells[3, I]].MergeCells = true;
            m_Sheet.Cells[2, I++] = "TÊN VẬT TƯ";

            // I - 1 is the last header column, 31 after TÊN VẬT TƯ, so alignment covers exactly
            // the written header.
            m_Sheet.Range[m_Sheet.Cells[2, 1], m_Sheet.Cells[3, I - 1]].VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
            m_Sheet.Range[m_Sheet.Cells[2, 1], m_Sheet.Cells[3, I - 1]].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            // Hidden row 1 holds an identifier built from Excel_Code. This lets the sheet be
            // recognised as this template.
            m_Sheet.Cells[1, 1] = Excel_Code + "@sheetvendor.example";
            // Every column is unlocked first, and the header rows are locked afterwards. Reversing
            // the order would unlock the header again. The Locked flags only take effect once the
            // sheet is protected.
            m_Sheet.Columns.EntireColumn.Locked = false;
            ((Excel.Range)m_Sheet.Rows[1]).Hidden = true;
            ((Excel.Range)m_Sheet.Rows[1]).Locked = true;
            m_Sheet.Range["A2:AE3"].Locked = true;
            // Data rows begin right below the two header rows.
            m_LastRow = 4;
        }
    }

}
