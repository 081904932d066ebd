/*
 * Prepares the shared worksheet m_Sheet through Excel interop for purchase-receipt rows. It sets
 * the number formats of the data columns and builds a two-row header in rows 2 and 3 across
 * columns A to AF. It writes a code string built from Excel_Code into hidden row 1 and locks the
 * header area. Finally it sets m_LastRow to 4, the first row below the header.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Windows;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        #region S3TCLOUD_PNMH   Phiếu nhập mua hàng
        /// <summary>
        /// Header positions come only from the order of the steps below, because each step writes
        /// at the cursor iCol and then advances it.
        /// </summary>
        private void S3TCLOUD_PNMH_Start()
        {
            // The number formats below use fixed column indices that must match the header order.
            // A column given "@" stores typed values as text, for example keeping leading zeros.
            // Inserting or removing a header shifts every later column, so these indices and the
            // A2:AF3 range further down would then point at the wrong columns.
            int iCol = 1;
            ((Range)m_Sheet.Columns[1, Type.Missing]).NumberFormat = "dd/MM/yyyy";
            ((Range)m_Sheet.Columns[2, Type.Missing]).NumberFormat = "@";
            ((Range)m_Sheet.Columns[3, Type.Missing]).NumberFormat = "dd/MM/yyyy";
            ((Range)m_Sheet.Columns[4, Type.Missing]).NumberFormat = "@";
            ((Range)m_Sheet.Columns[5, Type.Missing]).NumberFormat = "@";
            ((Range)m_Sheet.Columns[6, Type.Missing]).NumberFormat = "@";
            ((Range)m_Sheet.Columns[9, Type.Missing]).NumberFormat = "@";
            ((Range)m_Sheet.Columns[10, Type.Missing]).NumberFormat = "@";
            ((Range)m_Sheet.Columns[12, Type.Missing]).NumberFormat = "@";
            ((Range)m_Sheet.Columns[13, Type.Missing]).NumberFormat = "@";
            ((Range)m_Sheet.Columns[15, Type.Missing]).NumberFormat = "@";
            ((Range)m_Sheet.Columns[16, Type.Missing]).NumberFormat = "@";
            ((Range)m_Sheet.Columns[19, Type.Missing]).NumberFormat = "@";
            ((Range)m_Sheet.Columns[20, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)m_Sheet.Columns[21, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)m_Sheet.Columns[22, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)m_Sheet.Columns[23, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)m_Sheet.Columns[24, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)m_Sheet.Columns[25, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)m_Sheet.Columns[26, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)m_Sheet.Columns[27, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)m_Sheet.Columns[28, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)m_Sheet.Columns[32, Type.Missing]).NumberFormat = "@";
            ((Range)m_Sheet.Columns[iCol, Type.Missing]).Font.Color = XlRgbColor.rgbRed;
            // The red font is set on the whole column, so data rows below the header are red too.
            // Rows 2 and 3 are merged so that one label spans both header rows.
            m_Sheet.Range[m_Sheet.Cells[2, iCol], m_Sheet.Cells[3, iCol]].MergeCells = true;
            // The label goes into row 2, the top-left cell of the merged pair. The post-increment
            // writes at column 1 and then moves the cursor to 2.
            m_Sheet.Cells[2, iCol++] = "NGÀY\nCHỨNG TỪ";

            ((Range)m_Sheet.Columns[iCol, Type.Missing]).Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, iCol], m_Sheet.Cells[3, iCol]].MergeCells = true;
            m_Sheet.Cells[2, iCol++] = "SỐ\nCHỨNG TỪ";

            // A group heading is merged across four columns in row 2 (columns 3 to 6, using iCol +
            // 3). Its sub-labels go into row 3 beneath it.
            m_Sheet.Range[m_Sheet.Cells[2, iCol], m_Sheet.Cells[2, iCol + 3]].MergeCells = true;
            // iCol is not advanced here, so the first sub-label on the next line lands in row 3 of
            // the same column.
            m_Sheet.Cells[2, iCol] = "HÓA ĐƠN";
            m_Sheet.Cells[3, iCol++] = "NGÀY";
            m_Sheet.Cells[3, iCol++] = "SỐ";
            m_Sheet.Cells[3, iCol++] = "KÝ HIỆU";
            m_Sheet.Cells[3, iCol++] = "MẪU";

            m_Sheet.Range[m_Sheet.Cells[2, iCol], m_Sheet.Cells[3, iCol]].MergeCells = true;
            m_Sheet.Cells[2, iCol++] = "BỘ PHẬN";

            m_Sheet.Range[m_Sheet.Cells[2, iCol], m_Sheet.Cells[3, iCol]].MergeCells = true;
            m_Sheet.Cells[2, iCol++] = "HỢP ĐỒNG";

            ((Range)m_Sheet.Columns[iCol, Type.Missing]).Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, iCol], m_Sheet.Cells[3, iCol]].MergeCells = true;
            m_Sheet.Cells[2, iCol++] = "ĐỐI TƯỢNG";

            ((Range)m_Sheet.Columns[iCol, Type.Missing]).Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, iCol], m_Sheet.Cells[3, iCol]].MergeCells = true;
            m_Sheet.Cells[2, iCol++] = "DIỄN GIẢI TIẾNG VIỆT";

            m_Sheet.Range[m_Sheet.Cells[2, iCol], m_Sheet.Cells[3, iCol]].MergeCells = true;
            m_Sheet.Cells[2, iCol++] = "DIỄN GIẢI TIẾNG ANH";

            ((Range)m_Sheet.Columns[iCol, Type.Missing]).Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, iCol], m_Sheet.Cells[3, iCol]].MergeCells = true;
            m_Sheet.Cells[2, iCol++] = "MÃ\nNHẬP XUẤT";

            ((Range)m_Sheet.Columns[iCol, Type.Missing]).Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, iCol], m_Sheet.Cells[3, iCol]].MergeCells = true;
            m_Sheet.Cells[2, iCol++] = "XUẤT\nXỨ";

            ((Range)m_Sheet.Columns[iCol, Type.Missing]).Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, iCol], m_Sheet.Cells[3, iCol]].MergeCells = true;
            m_Sheet.Cells[2, iCol++] = "MÃ\nKHO";

            ((Range)m_Sheet.Columns[iCol, Type.Missing]).Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, iCol], m_Sheet.Cells[3, iCol]].MergeCells = true;
            m_Sheet.Cells[2, iCol++] = "MÃ\nVẬT TƯ";

            ((Range)m_Sheet.Columns[iCol, Type.Missing]).Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, iCol], m_Sheet.Cells[3, iCol]].MergeCells = true;
            m_Sheet.Cells[2, iCol++] = "ĐƠN VỊ TÍNH";

            m_Sheet.Range[m_Sheet.Cells[2, iCol], m_Sheet.Cells[3, iCol]].MergeCells = true;
            m_Sheet.Cells[2, iCol++] = "LÔ HÀNG";

            m_Sheet.Range[m_Sheet.Cells[2, iCol], m_Sheet.Cells[3, iCol]].MergeCells = true;
            m_Sheet.Cells[2, iCol++] = "HẠN DÙNG";

            ((Range)m_Sheet.Columns[iCol, Type.Missing]).Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, iCol], m_Sheet.Cells[3, iCol]].MergeCells = true;
            m_Sheet.Cells[2, iCol++] = "MÃ\nTIỀN TỆ";

            ((Range)m_Sheet.Columns[iCol, Type.Missing]).Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, iCol], m_Sheet.Cells[3, iCol]].MergeCells = true;
            m_Sheet.Cells[2, iCol++] = "TỶ GIÁ";

            ((Range)m_Sheet.Columns[iCol, Type.Missing]).Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, iCol], m_Sheet.Cells[3, iCol]].MergeCells = true;
            m_Sheet.Cells[2, iCol++] = "SỐ LƯỢNG";

            // Same group pattern over two columns, 22 and 23, which fall in the "#,##0.00" range
            // set at the top.
            m_Sheet.Range[m_Sheet.Cells[2, iCol], m_Sheet.Cells[2, iCol + 1]].MergeCells = true;
            m_Sheet.Cells[2, iCol] = "ĐƠN GIÁ";
            m_Sheet.Cells[3, iCol++] = "NGUYÊN TỆ";
            m_Sheet.Cells[3, iCol++] = "THÀNH TIỀN";

            m_Sheet.Range[m_Sheet.Cells[2, iCol], m_Sheet.Cells[2, iCol + 1]].MergeCells = true;
            m_Sheet.Cells[2, iCol] = "THÀNH TIỀN";
            m_Sheet.Cells[3, iCol++] = "NGUYÊN TỆ";
            m_Sheet.Cells[3, iCol++] = "THÀNH TIỀN";

            // This group spans three columns, 26 to 28, with its three sub-labels in row 3.
            m_Sheet.Range[m_Sheet.Cells[2, iCol], m_Sheet.Cells[2, iCol + 2]].MergeCells = true;
            m_Sheet.Cells[2, iCol] = "THUẾ GTGT";
            m_Sheet.Cells[3, iCol++] = "%";
            m_Sheet.Cells[3, iCol++] = "NGUYÊN TỆ";
            m_Sheet.Cells[3, iCol++] = "THÀNH TIỀN";
            // Column 29 has a label in row 2 only, with no merge, so its row 3 cell stays empty.
            m_Sheet.Cells[2, iCol++] = "THUẾ NHẬP KHẨU";

            m_Sheet.Range[m_Sheet.Cells[2, iCol], m_Sheet.Cells[2, iCol + 1]].MergeCells = true;
            m_Sheet.Cells[2, iCol] = "CHI PHÍ";
            m_Sheet.Cells[3, iCol++] = "NGUYÊN TỆ";
            m_Sheet.Cells[3, iCol++] = "THÀNH TIỀN";

            m_Sheet.Range[m_Sheet.Cells[2, iCol], m_Sheet.Cells[3, iCol]].MergeCells = true;
            // This is the last header, column 32. It leaves iCol at 33.
            m_Sheet.Cells[2, iCol++] = "TÊN VẬT TƯ";

            // iCol - 1 is 32, which is column AF, so the alignment covers exactly the header
            // block.
            m_Sheet.Range[m_Sheet.Cells[2, 1], m_Sheet.Cells[3, iCol - 1]].VerticalAlignment = XlVAlign.xlVAlignCenter;
            m_Sheet.Range[m_Sheet.Cells[2, 1], m_Sheet.Cells[3, iCol - 1]].HorizontalAlignment = XlHAlign.xlHAlignCenter;

            // Cell A1 gets a marker built from Excel_Code. Row 1 is hidden just below, so the
            // marker is not visible to the user.
            m_Sheet.Cells[1, 1] = Excel_Code + "@soldeLin.vn";

            // Every column is unlocked first, and then only row 1 and the header are locked again.
            // Locked takes effect only once the sheet is protected, so the data rows from 4 down
            // stay editable.
            m_Sheet.Columns.EntireColumn.Locked = false;
            m_Sheet.Rows[1].Hidden = true;
            m_Sheet.Rows[1].Locked = true;
            // This range is hard-coded and matches the computed header width only while there are
            // exactly 32 header columns.
            m_Sheet.Range["A2:AF3"].Locked = true;
            // Row 4 is the first row after the two header rows.
            m_LastRow = 4;
        }
        #endregion S3TCLOUD_PNMH   Phiếu nhập mua hàng
    }
}
