/*
 * Builds the two-row, 27-column header of an Excel worksheet in m_Sheet: it sets each column's
 * number format first, then writes the captions with one running column counter, and finally sets
 * m_LastRow. Single-value columns are merged down rows 1 and 2. Grouped columns (sale price,
 * revenue, VAT, discount) get one caption merged across row 1, with sub-captions in row 2. Some
 * columns are coloured red as whole columns, so the colour covers the data rows below as well as
 * the header.
 */
using Microsoft.Office.Interop.Excel;
using System;
using Range = Microsoft.Office.Interop.Excel.Range;


namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        /// <summary>
        /// Writes only into the m_Sheet and m_LastRow fields, so m_Sheet must already refer to a
        /// worksheet before the call.
        /// </summary>
        private void S3TSOFT_CTBH_Start()
        {
            // Running column index, starting at column 1 and advanced once per caption written.
            // The column numbers in the formats below are fixed, so adding or removing a caption
            // shifts every later heading away from the format set for its column.
            int num = 1;
            ((Range)m_Sheet.Columns[1, Type.Missing]).NumberFormat = "dd/MM/yyyy";
            ((Range)m_Sheet.Columns[2, Type.Missing]).NumberFormat = "@";
            ((Range)m_Sheet.Columns[3, Type.Missing]).NumberFormat = "@";
            ((Range)m_Sheet.Columns[6, Type.Missing]).NumberFormat = "@";
            ((Range)m_Sheet.Columns[7, Type.Missing]).NumberFormat = "@";
            ((Range)m_Sheet.Columns[8, Type.Missing]).NumberFormat = "@";
            ((Range)m_Sheet.Columns[10, Type.Missing]).NumberFormat = "@";
            ((Range)m_Sheet.Columns[11, Type.Missing]).NumberFormat = "@";
            ((Range)m_Sheet.Columns[12, Type.Missing]).NumberFormat = "@";
            ((Range)m_Sheet.Columns[13, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)m_Sheet.Columns[14, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)m_Sheet.Columns[15, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)m_Sheet.Columns[16, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)m_Sheet.Columns[17, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)m_Sheet.Columns[18, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)m_Sheet.Columns[19, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)m_Sheet.Columns[20, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)m_Sheet.Columns[21, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)m_Sheet.Columns[24, Type.Missing]).NumberFormat = "@";
            ((Range)m_Sheet.Columns[25, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)m_Sheet.Columns[26, Type.Missing]).NumberFormat = "#,##0.00";
            ((Range)m_Sheet.Columns[27, Type.Missing]).NumberFormat = "@";
            ((Range)m_Sheet.Columns[num, Type.Missing]).Font.Color = XlRgbColor.rgbRed;
            // Each single-value column merges rows 1–2 and writes its caption into the top-left
            // cell of that merge. The ++ moves to the next column only after the caption is
            // written.
            m_Sheet.Range[m_Sheet.Cells[1, num], m_Sheet.Cells[2, num]].MergeCells = true;
            m_Sheet.Cells[1, num++] = "NGÀY GHI SỔ";
            ((Range)m_Sheet.Columns[num, Type.Missing]).Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, num], m_Sheet.Cells[2, num]].MergeCells = true;
            m_Sheet.Cells[1, num++] = "SỐ CHỨNG TỪ";
            m_Sheet.Range[m_Sheet.Cells[1, num], m_Sheet.Cells[2, num]].MergeCells = true;
            m_Sheet.Cells[1, num++] = "KÝ HIỆU";
            m_Sheet.Range[m_Sheet.Cells[1, num], m_Sheet.Cells[2, num]].MergeCells = true;
            m_Sheet.Cells[1, num++] = "BỘ PHẬN";
            m_Sheet.Range[m_Sheet.Cells[1, num], m_Sheet.Cells[2, num]].MergeCells = true;
            m_Sheet.Cells[1, num++] = "HỢP ĐỒNG";
            ((Range)m_Sheet.Columns[num, Type.Missing]).Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, num], m_Sheet.Cells[2, num]].MergeCells = true;
            m_Sheet.Cells[1, num++] = "ĐỐI TƯỢNG";
            m_Sheet.Range[m_Sheet.Cells[1, num], m_Sheet.Cells[2, num]].MergeCells = true;
            m_Sheet.Cells[1, num++] = "DIỄN GIẢI";
            ((Range)m_Sheet.Columns[num, Type.Missing]).Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, num], m_Sheet.Cells[2, num]].MergeCells = true;
            m_Sheet.Cells[1, num++] = "MÃ NHẬP XUẤT";
            ((Range)m_Sheet.Columns[num, Type.Missing]).Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, num], m_Sheet.Cells[2, num]].MergeCells = true;
            m_Sheet.Cells[1, num++] = "KHO XUẤT";
            ((Range)m_Sheet.Columns[num, Type.Missing]).Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, num], m_Sheet.Cells[2, num]].MergeCells = true;
            m_Sheet.Cells[1, num++] = "MÃ VẬT TƯ";
            ((Range)m_Sheet.Columns[num, Type.Missing]).Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, num], m_Sheet.Cells[2, num]].MergeCells = true;
            m_Sheet.Cells[1, num++] = "ĐƠN VỊ TÍNH";
            ((Range)m_Sheet.Columns[num, Type.Missing]).Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, num], m_Sheet.Cells[2, num]].MergeCells = true;
            m_Sheet.Cells[1, num++] = "MÃ TIỀN TỆ";
            ((Range)m_Sheet.Columns[num, Type.Missing]).Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, num], m_Sheet.Cells[2, num]].MergeCells = true;
            m_Sheet.Cells[1, num++] = "TỶ GIÁ";
            ((Range)m_Sheet.Columns[num, Type.Missing]).Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, num], m_Sheet.Cells[2, num]].MergeCells = true;
            m_Sheet.Cells[1, num++] = "SỐ LƯỢNG";
            // Start of a grouped heading: row 1 of columns 15–16 is merged for the group caption,
            // and num is not advanced, so the first sub-caption in row 2 goes under the same
            // column.
            m_Sheet.Range[m_Sheet.Cells[1, num], m_Sheet.Cells[1, num + 1]].MergeCells = true;
            m_Sheet.Cells[1, num] = "GIÁ BÁN";
            m_Sheet.Cells[2, num++] = "NGUYÊN TỆ";
            m_Sheet.Cells[2, num++] = "THÀNH TIỀN";
            m_Sheet.Range[m_Sheet.Cells[1, num], m_Sheet.Cells[1, num + 1]].MergeCells = true;
            m_Sheet.Cells[1, num] = "DOANH THU";
            m_Sheet.Cells[2, num++] = "NGUYÊN TỆ";
            m_Sheet.Cells[2, num++] = "THÀNH TIỀN";
            // The VAT group spans three columns (19–21); num + 2 covers the percent,
            // original-currency and amount sub-columns. Column 19 has the "#,##0.00" format, so a
            // rate shows as a plain number with two decimals.
            m_Sheet.Range[m_Sheet.Cells[1, num], m_Sheet.Cells[1, num + 2]].MergeCells = true;
            m_Sheet.Cells[1, num] = "THUẾ GTGT";
            m_Sheet.Cells[2, num++] = "%";
            m_Sheet.Cells[2, num++] = "NGUYÊN TỆ";
            m_Sheet.Cells[2, num++] = "THÀNH TIỀN";
            m_Sheet.Range[m_Sheet.Cells[1, num], m_Sheet.Cells[2, num]].MergeCells = true;
            m_Sheet.Cells[1, num++] = "GIÁ VỐN";
            m_Sheet.Range[m_Sheet.Cells[1, num], m_Sheet.Cells[2, num]].MergeCells = true;
            m_Sheet.Cells[1, num++] = "TIỀN VỐN";
            // The discount group covers columns 24–26; of these, only column 24 is text-formatted
            // and coloured red, while 25–26 use the numeric format.
            m_Sheet.Range[m_Sheet.Cells[1, num], m_Sheet.Cells[1, num + 2]].MergeCells = true;
            m_Sheet.Cells[1, num] = "CHIẾT KHẤU";
            ((Range)m_Sheet.Columns[num, Type.Missing]).Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[2, num++] = "ĐỊNH KHOẢN";
            m_Sheet.Cells[2, num++] = "NGUYÊN TỆ";
            m_Sheet.Cells[2, num++] = "THÀNH TIỀN";
            // Last caption, in column 27, which matches the final "@" format set above.
            m_Sheet.Range[m_Sheet.Cells[1, num], m_Sheet.Cells[2, num]].MergeCells = true;
            m_Sheet.Cells[1, num++] = "TÊN VẬT TƯ";
            // After the final increment num is 28, so num - 1 is 27, the last header column.
            // Alignment is centred over the whole header block, rows 1–2 by columns 1–27,
            // including the merged cells.
            m_Sheet.Range[m_Sheet.Cells[1, 1], m_Sheet.Cells[2, num - 1]].VerticalAlignment = XlVAlign.xlVAlignCenter;
            m_Sheet.Range[m_Sheet.Cells[1, 1], m_Sheet.Cells[2, num - 1]].HorizontalAlignment = XlHAlign.xlHAlignCenter;
            // Row 3 is the first row below the two header rows.
            m_LastRow = 3;
        }
    }
}
