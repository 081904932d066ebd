/*
 * Builds the two-row column header for the CTMH group on the worksheet held in m_Sheet, then sets
 * m_LastRow so that later writes begin below it. Number formats are applied first by fixed column
 * index. The header is then written left to right, with Col advancing one step per column. Single
 * headings are merged down both rows, and group headings are merged across row 1 with their
 * sub-headings in row 2. The result is 27 columns, from NGÀY GHI SỔ in column 1 to TÊN VẬT TƯ in
 * column 27.
 */
using System;
using System.Reflection;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        #region Nhom CTMH
        //---------------------------------------------------------
        //   Tuyen ham cho Nhom CTMH
        //---------------------------------------------------------
        private void S3TSOFT_CTMH_Start()
        {
            // Col is the next header column to fill; each Col++ moves it right by one after the
            // cell is written.
            int Col = 1;
            // These format indexes are literal and must match the order of the header steps below,
            // so adding or moving a header column means renumbering them too.
            m_Sheet.Columns[1, Type.Missing].NumberFormat = "dd/MM/yyyy";//NGÀY GHI SỔ
            // "@" makes Excel keep cell values as text, so codes and numbers with leading zeros
            // are not turned into numbers.
            m_Sheet.Columns[2, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[3, Type.Missing].NumberFormat = "dd/MM/yyyy";//NGÀY
            m_Sheet.Columns[4, Type.Missing].NumberFormat = "@";//SỐ
            m_Sheet.Columns[5, Type.Missing].NumberFormat = "@";//KÝ HIỆU
            m_Sheet.Columns[8, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[9, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[10, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[12, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[13, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[14, Type.Missing].NumberFormat = "@";
            // Columns 15 to 23 (TỶ GIÁ through the THUẾ GTGT amounts) get two decimals with
            // thousands separators; columns 24 to 26 are left unformatted.
            m_Sheet.Columns[15, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[16, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[17, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[18, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[19, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[20, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[21, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[22, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[23, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[27, Type.Missing].NumberFormat = "@";
            // Font colour is set on the whole column, so data written below the header in a red
            // column also shows in red.
            m_Sheet.Columns[Col, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            // Merging rows 1 and 2 for a single heading keeps it level with the two-row group
            // headings.
            m_Sheet.Range[m_Sheet.Cells[1, Col], m_Sheet.Cells[2, Col]].MergeCells = true;
            m_Sheet.Cells[1, Col++] = "NGÀY GHI SỔ";
            m_Sheet.Columns[Col, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, Col], m_Sheet.Cells[2, Col]].MergeCells = true;
            m_Sheet.Cells[1, Col++] = "SỐ CHỨNG TỪ";
            // HÓA ĐƠN spans columns 3 to 5 in row 1; Col stays on 3 here so that the three
            // sub-headings in row 2 fill 3, 4 and 5.
            m_Sheet.Range[m_Sheet.Cells[1, Col], m_Sheet.Cells[1, Col + 2]].MergeCells = true;
            m_Sheet.Cells[1, Col] = "HÓA ĐƠN";
            m_Sheet.Cells[2, Col++] = "NGÀY";
            m_Sheet.Cells[2, Col++] = "SỐ";
            m_Sheet.Cells[2, Col++] = "KÝ HIỆU";
            m_Sheet.Range[m_Sheet.Cells[1, Col], m_Sheet.Cells[2, Col]].MergeCells = true;
            m_Sheet.Cells[1, Col++] = "BỘ PHẬN";
            m_Sheet.Range[m_Sheet.Cells[1, Col], m_Sheet.Cells[2, Col]].MergeCells = true;
            m_Sheet.Cells[1, Col++] = "HỢP ĐỒNG";
            m_Sheet.Columns[Col, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, Col], m_Sheet.Cells[2, Col]].MergeCells = true;
            m_Sheet.Cells[1, Col++] = "ĐỐI TƯỢNG";
            m_Sheet.Range[m_Sheet.Cells[1, Col], m_Sheet.Cells[2, Col]].MergeCells = true;
            m_Sheet.Cells[1, Col++] = "DIỄN GIẢI";
            m_Sheet.Columns[Col, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, Col], m_Sheet.Cells[2, Col]].MergeCells = true;
            m_Sheet.Cells[1, Col++] = "MÃ NHẬP XUẤT";
            m_Sheet.Columns[Col, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, Col], m_Sheet.Cells[2, Col]].MergeCells = true;
            m_Sheet.Cells[1, Col++] = "KHO NHẬP";
            m_Sheet.Columns[Col, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, Col], m_Sheet.Cells[2, Col]].MergeCells = true;
            m_Sheet.Cells[1, Col++] = "MÃ VẬT TƯ";
            m_Sheet.Columns[Col, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, Col], m_Sheet.Cells[2, Col]].MergeCells = true;
            m_Sheet.Cells[1, Col++] = "ĐƠN VỊ TÍNH";
            m_Sheet.Columns[Col, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, Col], m_Sheet.Cells[2, Col]].MergeCells = true;
            m_Sheet.Cells[1, Col++] = "MÃ TIỀN TỆ";
            m_Sheet.Columns[Col, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, Col], m_Sheet.Cells[2, Col]].MergeCells = true;
            m_Sheet.Cells[1, Col++] = "TỶ GIÁ";
            m_Sheet.Columns[Col, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[1, Col], m_Sheet.Cells[2, Col]].MergeCells = true;
            m_Sheet.Cells[1, Col++] = "SỐ LƯỢNG";
            // ĐƠN GIÁ covers columns 17 and 18, and THÀNH TIỀN next covers 19 and 20, each with a
            // NGUYÊN TỆ and a THÀNH TIỀN sub-heading.
            m_Sheet.Range[m_Sheet.Cells[1, Col], m_Sheet.Cells[1, Col + 1]].MergeCells = true;
            m_Sheet.Cells[1, Col] = "ĐƠN GIÁ";
            m_Sheet.Cells[2, Col++] = "NGUYÊN TỆ";
            m_Sheet.Cells[2, Col++] = "THÀNH TIỀN";
            m_Sheet.Range[m_Sheet.Cells[1, Col], m_Sheet.Cells[1, Col + 1]].MergeCells = true;
            m_Sheet.Cells[1, Col] = "THÀNH TIỀN";
            m_Sheet.Cells[2, Col++] = "NGUYÊN TỆ";
            m_Sheet.Cells[2, Col++] = "THÀNH TIỀN";
            // THUẾ GTGT spans three columns, 21 to 23: rate, foreign amount and converted amount.
            m_Sheet.Range[m_Sheet.Cells[1, Col], m_Sheet.Cells[1, Col + 2]].MergeCells = true;
            m_Sheet.Cells[1, Col] = "THUẾ GTGT";
            m_Sheet.Cells[2, Col++] = "%";
            m_Sheet.Cells[2, Col++] = "NGUYÊN TỆ";
            m_Sheet.Cells[2, Col++] = "THÀNH TIỀN";
            // Column 24 is written in row 1 only and is not merged, so its row 2 cell stays empty.
            m_Sheet.Cells[1, Col++] = "THUẾ NHẬP KHẨU";
            m_Sheet.Range[m_Sheet.Cells[1, Col], m_Sheet.Cells[1, Col + 1]].MergeCells = true;
            m_Sheet.Cells[1, Col] = "CHI PHÍ";
            m_Sheet.Cells[2, Col++] = "NGUYÊN TỆ";
            m_Sheet.Cells[2, Col++] = "THÀNH TIỀN";
            // After TÊN VẬT TƯ, Col is 28, so Col - 1 below is 27, the last header column.
            m_Sheet.Range[m_Sheet.Cells[1, Col], m_Sheet.Cells[2, Col]].MergeCells = true;
            m_Sheet.Cells[1, Col++] = "TÊN VẬT TƯ";
            // Centring covers the whole header block, rows 1 to 2 and columns 1 to 27, and is
            // applied after the merges.
            m_Sheet.Range[m_Sheet.Cells[1, 1], m_Sheet.Cells[2, Col - 1]].VerticalAlignment = XlVAlign.xlVAlignCenter;
            m_Sheet.Range[m_Sheet.Cells[1, 1], m_Sheet.Cells[2, Col - 1]].HorizontalAlignment = XlHAlign.xlHAlignCenter;
            // Rows 1 and 2 hold the header, so row 3 is the first free row.
            m_LastRow = 3;
        }
        #endregion
    }

}
