/*
 * Lays out the header of an Excel template for accounting entries: it sets per-column number
 * formats, writes two-row captions across columns A to O, colours some columns red, and stores a
 * code in a hidden first row. The counter num moves one column per caption, so the formats set by
 * fixed index before the captions must match the caption order. Only row 1 and the header rows
 * stay locked. It ends by pointing m_LastRow at row 4, the first row below the header.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        private void S3TCLOUD_CTKT_Start()
        {
            // num is the current column; each num++ after a caption moves on, so the captions fill
            // columns 1 through 15 in order.
            int num = 1;
            // Formats go by fixed index: column 1 holds dates, the "@" columns keep codes as text
            // so leading zeros survive, and columns 11 to 13 (rate, original-currency amount,
            // amount) show two decimals.
            m_Sheet.Columns[1].NumberFormat = "dd/MM/yyyy";
            m_Sheet.Columns[2].NumberFormat = "@";
            m_Sheet.Columns[5].NumberFormat = "@";
            m_Sheet.Columns[6].NumberFormat = "@";
            m_Sheet.Columns[8].NumberFormat = "@";
            m_Sheet.Columns[9].NumberFormat = "@";
            m_Sheet.Columns[10].NumberFormat = "@";
            m_Sheet.Columns[11].NumberFormat = "#,##0.00";
            m_Sheet.Columns[12].NumberFormat = "#,##0.00";
            m_Sheet.Columns[13].NumberFormat = "#,##0.00";
            // The colour is set on the whole column, so values entered below the header also show
            // red.
            m_Sheet.Columns[num].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, num], m_Sheet.Cells[3, num]].MergeCells = true;
            m_Sheet.Cells[2, num++] = "NGÀY\nCHỨNG TỪ";
            m_Sheet.Columns[num].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, num], m_Sheet.Cells[3, num]].MergeCells = true;
            m_Sheet.Cells[2, num++] = "SỐ\nCHỨNG TỪ";
            m_Sheet.Range[m_Sheet.Cells[2, num], m_Sheet.Cells[3, num]].MergeCells = true;
            m_Sheet.Cells[2, num++] = "BỘ PHẬN";
            m_Sheet.Range[m_Sheet.Cells[2, num], m_Sheet.Cells[3, num]].MergeCells = true;
            m_Sheet.Cells[2, num++] = "HỢP ĐỒNG";
            m_Sheet.Columns[num].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, num], m_Sheet.Cells[3, num]].MergeCells = true;
            m_Sheet.Cells[2, num++] = "MÃ ĐỐI TƯỢNG";
            m_Sheet.Columns[num].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, num], m_Sheet.Cells[3, num]].MergeCells = true;
            m_Sheet.Cells[2, num++] = "DIỄN GIẢI TIẾNG VIỆT";
            m_Sheet.Range[m_Sheet.Cells[2, num], m_Sheet.Cells[3, num]].MergeCells = true;
            m_Sheet.Cells[2, num++] = "DIỄN GIẢI TIẾNG ANH";
            // The account caption spans columns 8 and 9 in row 2. num is not advanced here, so the
            // debit and credit sub-captions land in row 3 of those two columns.
            m_Sheet.Range[m_Sheet.Cells[2, num], m_Sheet.Cells[2, num + 1]].MergeCells = true;
            m_Sheet.Cells[2, num] = "TÀI KHOẢN";
            m_Sheet.Columns[num].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[3, num++] = "NỢ";
            m_Sheet.Columns[num].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[3, num++] = "CÓ";
            m_Sheet.Columns[num].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, num], m_Sheet.Cells[3, num]].MergeCells = true;
            m_Sheet.Cells[2, num++] = "MÃ TIỀN TỆ";
            m_Sheet.Columns[num].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, num], m_Sheet.Cells[3, num]].MergeCells = true;
            m_Sheet.Cells[2, num++] = "TỶ GIÁ";
            m_Sheet.Columns[num].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, num], m_Sheet.Cells[3, num]].MergeCells = true;
            m_Sheet.Cells[2, num++] = "NGUYÊN TỆ";
            m_Sheet.Columns[num].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Range[m_Sheet.Cells[2, num], m_Sheet.Cells[3, num]].MergeCells = true;
            m_Sheet.Cells[2, num++] = "THÀNH TIỀN";
            m_Sheet.Range[m_Sheet.Cells[2, num], m_Sheet.Cells[3, num]].MergeCells = true;
            m_Sheet.Cells[2, num++] = "MÃ SẢN PHẨM, CÔNG TRÌNH";
            m_Sheet.Range[m_Sheet.Cells[2, num], m_Sheet.Cells[3, num]].MergeCells = true;
            m_Sheet.Cells[2, num++] = "KHOẢN MỤC";
            // After the last caption num is 16, so num - 1 is column 15 (O), the same span locked
            // below.
            m_Sheet.Range[m_Sheet.Cells[2, 1], m_Sheet.Cells[3, num - 1]].VerticalAlignment = XlVAlign.xlVAlignCenter;
            m_Sheet.Range[m_Sheet.Cells[2, 1], m_Sheet.Cells[3, num - 1]].HorizontalAlignment = XlHAlign.xlHAlignCenter;
            m_Sheet.Cells[1, 1] = Excel_Code + "@soldeLin.vn";
            // Every column is unlocked first and then row 1 and the header are relocked, so under
            // sheet protection only the data rows can be edited.
            m_Sheet.Columns.EntireColumn.Locked = false;
            m_Sheet.Rows[1].Hidden = true;
            m_Sheet.Rows[1].Locked = true;
            m_Sheet.Range["A2:O3"].Locked = true;
            // Rows 2 and 3 hold the header, so data starts at row 4.
            m_LastRow = 4;
        }
    }
}
