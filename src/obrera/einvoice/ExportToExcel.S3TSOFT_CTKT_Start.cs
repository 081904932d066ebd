/*
 * Builds a two-row header for a 14-column sheet on m_Sheet and formats its columns, then leaves
 * m_LastRow at the first row below the header. A running column index i drives the layout, so the
 * order of the header blocks is the order of the columns. Most headers merge rows 1 and 2 of their
 * own column. The one at column 9 instead spans columns 9 and 10 in row 1, with two sub-headers in
 * row 2.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        
        private void S3TSOFT_CTKT_Start()
        {
            // The "@" text format keeps codes such as leading-zero numbers as typed. Column 2 gets
            // a date format and columns 12 to 14 get two decimals with thousands separators.
            // Columns 4 to 6 get no explicit number format.
            m_Sheet.Columns[1, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[2, Type.Missing].NumberFormat = "dd/MM/yyyy";
            m_Sheet.Columns[3, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[7, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[8, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[9, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[10, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[11, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[12, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[13, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[14, Type.Missing].NumberFormat = "#,##0.00";
            // Each block writes at i and then post-increments it, so moving a block shifts every
            // later column; after the last block i is 15.
            int i = 1;
            m_Sheet.Columns[i, Type.Missing].Font.Color = Excel.XlRgbColor.rgbRed;
            // Merging rows 1 and 2 makes a single-level header fill both header rows.
            m_Sheet.Range[m_Sheet.Cells[1, i], m_Sheet.Cells[2, i]].MergeCells = true;
            m_Sheet.Cells[1, i++] = "MÃ CHỨNG TỪ";

            m_Sheet.Columns[i, Type.Missing].Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, i], m_Sheet.Cells[2, i]].MergeCells = true;
            m_Sheet.Cells[1, i++] = "NGÀY GHI SỔ";

            m_Sheet.Columns[i, Type.Missing].Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, i], m_Sheet.Cells[2, i]].MergeCells = true;
            m_Sheet.Cells[1, i++] = "SỐ CHỨNG TỪ";

            // Columns 4 to 6 keep the default font colour; every other header column is set to
            // red.
            m_Sheet.Range[m_Sheet.Cells[1, i], m_Sheet.Cells[2, i]].MergeCells = true;
            m_Sheet.Cells[1, i++] = "BỘ PHẬN";

            m_Sheet.Range[m_Sheet.Cells[1, i], m_Sheet.Cells[2, i]].MergeCells = true;
            m_Sheet.Cells[1, i++] = "HỢP ĐỒNG";

            m_Sheet.Range[m_Sheet.Cells[1, i], m_Sheet.Cells[2, i]].MergeCells = true;
            m_Sheet.Cells[1, i++] = "MÃ SẢN PHẨM, CÔNG TRÌNH";

            m_Sheet.Columns[i, Type.Missing].Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, i], m_Sheet.Cells[2, i]].MergeCells = true;
            m_Sheet.Cells[1, i++] = "MÃ ĐỐI TƯỢNG";

            m_Sheet.Columns[i, Type.Missing].Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, i], m_Sheet.Cells[2, i]].MergeCells = true;
            m_Sheet.Cells[1, i++] = "DIỄN GIẢI";

            m_Sheet.Range[m_Sheet.Cells[1, i], m_Sheet.Cells[1, i + 1]].MergeCells = true;
            m_Sheet.Cells[1, i] = "TÀI KHOẢN";
            m_Sheet.Columns[i, Type.Missing].Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Cells[2, i++] = "NỢ";

            m_Sheet.Columns[i, Type.Missing].Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Cells[2, i++] = "CÓ";

            m_Sheet.Columns[i, Type.Missing].Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, i], m_Sheet.Cells[2, i]].MergeCells = true;
            m_Sheet.Cells[1, i++] = "MÃ TIỀN TỆ";

            m_Sheet.Columns[i, Type.Missing].Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, i], m_Sheet.Cells[2, i]].MergeCells = true;
            m_Sheet.Cells[1, i++] = "TỶ GIÁ";

            m_Sheet.Columns[i, Type.Missing].Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, i], m_Sheet.Cells[2, i]].MergeCells = true;
            m_Sheet.Cells[1, i++] = "NGUYÊN TỆ";

            m_Sheet.Columns[i, Type.Missing].Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, i], m_Sheet.Cells[2, i]].MergeCells = true;
            m_Sheet.Cells[1, i++] = "THÀNH TIỀN";

            // i - 1 is 14, so alignment covers the whole header block A1 through N2.
            m_Sheet.Range[m_Sheet.Cells[1, 1], m_Sheet.Cells[2, i - 1]].VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
            m_Sheet.Range[m_Sheet.Cells[1, 1], m_Sheet.Cells[2, i - 1]].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            // Rows 1 and 2 hold the header, so 3 is the first free row.
            m_LastRow = 3;
        }
    }
}
