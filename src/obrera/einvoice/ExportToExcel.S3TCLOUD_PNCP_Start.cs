/*
 * Prepares the worksheet m_Sheet for an export by fixing the number formats of its columns and
 * writing a two-row header in rows 2 and 3 across columns A to AC. A running column counter places
 * each heading, so the position of a heading depends only on the order of the blocks that come
 * before it. Some headings are single cells merged over both rows, and others are group titles
 * merged across row 2 with sub-headings in row 3. The method also puts a value built from
 * Excel_Code into a hidden row 1, locks rows 1 to 3 while leaving every other cell unlocked, and
 * sets m_LastRow to the first row below the header.
 */
using System;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {

        #region PNCP

        /// <summary>
        /// Works only through the fields m_Sheet, m_LastRow and Excel_Code, which are shared with
        /// the rest of the partial class, and it returns nothing.
        /// </summary>
        void S3TCLOUD_PNCP_Start()
        {
            // Holds the next free header column and starts at 1 for column A; after the last
            // heading it reaches 30, so ColCount - 1 is 29, which is column AC.
            int ColCount = 1;

            // Columns 1 and 3 are date columns, and "@" turns a column into text so that codes and
            // numbers keep their leading zeros and are not converted. Columns 7, 8, 11, 14, 17,
            // 18, 26, 27 and 28 keep the default format.
            m_Sheet.Columns[1, Type.Missing].NumberFormat = "dd/MM/yyyy";
            m_Sheet.Columns[2, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[3, Type.Missing].NumberFormat = "dd/MM/yyyy";
            m_Sheet.Columns[4, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[5, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[6, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[9, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[10, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[12, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[13, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[15, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[16, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[19, Type.Missing].NumberFormat = "@";
            // Columns 20 to 25 use two decimals with thousands separators, which covers the rate
            // column, the two amount columns and the three tax columns that follow it.
            m_Sheet.Columns[20, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[21, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[22, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[23, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[24, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[25, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[29, Type.Missing].NumberFormat = "@";


            #region Tiêu đề

            // The red font applies to the whole column, so it colours the data cells below as well
            // as the header.
            m_Sheet.Columns[ColCount, Type.Missing].Font.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, ColCount], m_Sheet.Cells[3, ColCount]].MergeCells = true;
            // The post-increment writes to the current column first and then moves on, so this
            // heading lands in column 1 and ColCount becomes 2.
            m_Sheet.Cells[2, ColCount++] = "NGÀY\nCHỨNG TỪ";

            m_Sheet.Columns[ColCount, Type.Missing].Font.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, ColCount], m_Sheet.Cells[3, ColCount]].MergeCells = true;
            m_Sheet.Cells[2, ColCount++] = "SỐ\nCHỨNG TỪ";

            // A group title covers four columns. ColCount is 3 here, so the merge spans C2:F2, the
            // title is written without moving the counter, and the four sub-headings fill C3 to
            // F3.
            m_Sheet.Range[m_Sheet.Cells[2, ColCount], m_Sheet.Cells[2, ColCount + 3]].MergeCells = true;
            m_Sheet.Cells[2, ColCount] = "HÓA ĐƠN";
            m_Sheet.Cells[3, ColCount++] = "NGÀY";
            m_Sheet.Cells[3, ColCount++] = "SỐ";
            m_Sheet.Cells[3, ColCount++] = "KÝ HIỆU";
            m_Sheet.Cells[3, ColCount++] = "MẪU";

            m_Sheet.Range[m_Sheet.Cells[2, ColCount], m_Sheet.Cells[3, ColCount]].MergeCells = true;
            m_Sheet.Cells[2, ColCount++] = "BỘ PHẬN";

            m_Sheet.Range[m_Sheet.Cells[2, ColCount], m_Sheet.Cells[3, ColCount]].MergeCells = true;
            m_Sheet.Cells[2, ColCount++] = "HỢP ĐỒNG";

            m_Sheet.Columns[ColCount, Type.Missing].Font.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, ColCount], m_Sheet.Cells[3, ColCount]].MergeCells = true;
            m_Sheet.Cells[2, ColCount++] = "ĐỐI TƯỢNG";

            m_Sheet.Columns[ColCount, Type.Missing].Font.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, ColCount], m_Sheet.Cells[3, ColCount]].MergeCells = true;
            m_Sheet.Cells[2, ColCount++] = "DIỄN GIẢI TIẾNG VIỆT";

            m_Sheet.Range[m_Sheet.Cells[2, ColCount], m_Sheet.Cells[3, ColCount]].MergeCells = true;
            m_Sheet.Cells[2, ColCount++] = "DIỄN GIẢI TIẾNG ANH";

            m_Sheet.Columns[ColCount, Type.Missing].Font.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, ColCount], m_Sheet.Cells[3, ColCount]].MergeCells = true;
            m_Sheet.Cells[2, ColCount++] = "MÃ\nNHẬP XUẤT";

            m_Sheet.Columns[ColCount, Type.Missing].Font.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, ColCount], m_Sheet.Cells[3, ColCount]].MergeCells = true;
            m_Sheet.Cells[2, ColCount++] = "XUẤT\nXỨ";

            m_Sheet.Columns[ColCount, Type.Missing].Font.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, ColCount], m_Sheet.Cells[3, ColCount]].MergeCells = true;
            m_Sheet.Cells[2, ColCount++] = "MÃ\nKHO";

            m_Sheet.Columns[ColCount, Type.Missing].Font.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, ColCount], m_Sheet.Cells[3, ColCount]].MergeCells = true;
            m_Sheet.Cells[2, ColCount++] = "MÃ\nVẬT TƯ";

            m_Sheet.Columns[ColCount, Type.Missing].Font.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, ColCount], m_Sheet.Cells[3, ColCount]].MergeCells = true;
            m_Sheet.Cells[2, ColCount++] = "ĐƠN VỊ TÍNH";

            m_Sheet.Range[m_Sheet.Cells[2, ColCount], m_Sheet.Cells[3, ColCount]].MergeCells = true;
            m_Sheet.Cells[2, ColCount++] = "LÔ HÀNG";

            m_Sheet.Range[m_Sheet.Cells[2, ColCount], m_Sheet.Cells[3, ColCount]].MergeCells = true;
            m_Sheet.Cells[2, ColCount++] = "HẠN DÙNG";

            m_Sheet.Columns[ColCount, Type.Missing].Font.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, ColCount], m_Sheet.Cells[3, ColCount]].MergeCells = true;
            m_Sheet.Cells[2, ColCount++] = "MÃ\nTIỀN TỆ";

            m_Sheet.Columns[ColCount, Type.Missing].Font.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, ColCount], m_Sheet.Cells[3, ColCount]].MergeCells = true;
            m_Sheet.Cells[2, ColCount++] = "TỶ GIÁ";

            // This two-column group covers columns 21 and 22.
            m_Sheet.Range[m_Sheet.Cells[2, ColCount], m_Sheet.Cells[2, ColCount + 1]].MergeCells = true;
            m_Sheet.Cells[2, ColCount] = "THÀNH TIỀN";
            m_Sheet.Cells[3, ColCount++] = "NGUYÊN TỆ";
            m_Sheet.Cells[3, ColCount++] = "THÀNH TIỀN";

            // This three-column group covers columns 23 to 25.
            m_Sheet.Range[m_Sheet.Cells[2, ColCount], m_Sheet.Cells[2, ColCount + 2]].MergeCells = true;
            m_Sheet.Cells[2, ColCount] = "THUẾ GTGT";
            m_Sheet.Cells[3, ColCount++] = "%";
            m_Sheet.Cells[3, ColCount++] = "NGUYÊN TỆ";
            m_Sheet.Cells[3, ColCount++] = "THÀNH TIỀN";

            // This heading goes in column 26 and is neither merged nor given a sub-heading, so
            // cell Z3 stays empty.
            m_Sheet.Cells[2, ColCount++] = "THUẾ NHẬP KHẨU";

            // This two-column group covers columns 27 and 28.
            m_Sheet.Range[m_Sheet.Cells[2, ColCount], m_Sheet.Cells[2, ColCount + 1]].MergeCells = true;
            m_Sheet.Cells[2, ColCount] = "CHI PHÍ";
            m_Sheet.Cells[3, ColCount++] = "NGUYÊN TỆ";
            m_Sheet.Cells[3, ColCount++] = "THÀNH TIỀN";

            m_Sheet.Range[m_Sheet.Cells[2, ColCount], m_Sheet.Cells[3, ColCount]].MergeCells = true;
            m_Sheet.Cells[2, ColCount++] = "TÊN VẬT TƯ";

            // ColCount - 1 is the last column that received a heading (29), so the centring covers
            // exactly the header block.
            m_Sheet.Range[m_Sheet.Cells[2, 1], m_Sheet.Cells[3, ColCount - 1]].VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
            m_Sheet.Range[m_Sheet.Cells[2, 1], m_Sheet.Cells[3, ColCount - 1]].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
            // Cell A1 gets the Excel_Code value joined to a fixed suffix, and row 1 is hidden
            // below.
            m_Sheet.Cells[1, 1] = Excel_Code + "@cloudvendor.example";
            #endregion

            // Everything is unlocked first, and then the header rows are locked again. Excel
            // enforces Locked only while the sheet is protected.
            m_Sheet.Columns.EntireColumn.Locked = false;
            m_Sheet.Rows[1, Type.Missing].Hidden = true;
            m_Sheet.Rows[1, Type.Missing].Locked = true;
            // The fixed range A2:AC3 matches the 29 header columns only while the heading blocks
            // above stay unchanged.
            m_Sheet.Range["A2:AC3", Type.Missing].Locked = true;
            // Row 4 is the first row below the two header rows.
            m_LastRow = 4;
        }

        #endregion
    }
}
