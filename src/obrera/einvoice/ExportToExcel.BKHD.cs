/*
 * Writes an invoice list to an Excel sheet with nine columns. BKHD_Start formats the columns,
 * builds a two-row header and sets m_LastRow, the next free row, to 3. BKHD_Header and
 * BKHD_Running then append rows at m_LastRow and advance it. BKHD_Stop ends the export through
 * Excel2Close. Start must run before the other calls, because the row counter and column formats
 * are only set there.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using obrera.einvoice.Models;
using Excel = Microsoft.Office.Interop.Excel;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        /// <summary>
        /// Column 1 holds the status text and columns 3 to 6 hold text. The "@" format keeps the
        /// zero-padded invoice numbers written by BKHD_Running from being turned into plain
        /// numbers.
        /// </summary>
        private void BKHD_Start()
        {
            // index is the next header column and is advanced after each title is written.
            int index = 1;
            ((Excel.Range)m_Sheet.Columns[1, Missing.Value]).NumberFormat = "@";
            ((Excel.Range)m_Sheet.Columns[2, Missing.Value]).NumberFormat = "dd/MM/yyyy";
            ((Excel.Range)m_Sheet.Columns[3, Missing.Value]).NumberFormat = "@";
            ((Excel.Range)m_Sheet.Columns[4, Missing.Value]).NumberFormat = "@";
            ((Excel.Range)m_Sheet.Columns[5, Missing.Value]).NumberFormat = "@";
            ((Excel.Range)m_Sheet.Columns[6, Missing.Value]).NumberFormat = "@";
            ((Excel.Range)m_Sheet.Columns[7, Missing.Value]).NumberFormat = "#,##0.00";
            ((Excel.Range)m_Sheet.Columns[8, Missing.Value]).NumberFormat = "#,##0.00";
            ((Excel.Range)m_Sheet.Columns[9, Missing.Value]).NumberFormat = "#,##0.00";

            // Column 1 is merged over rows 1 and 2 and left blank, so it has no title.
            m_Sheet.get_Range(m_Sheet.Cells[1, index], m_Sheet.Cells[2, index]).MergeCells = true;
            m_Sheet.Cells[1, index++] = "";
            
            // The first title spans columns 2 to 4 on row 1, and its three sub-titles fill row 2.
            // Trace: index is 2 here and becomes 5 after the sub-titles.
            m_Sheet.get_Range(m_Sheet.Cells[1, index], m_Sheet.Cells[1, index+2]).MergeCells = true;
            m_Sheet.Cells[1, index] = "Hóa đơn";
            m_Sheet.Cells[2, index++] = "Ngày";
            m_Sheet.Cells[2, index++] = "Số";
            m_Sheet.Cells[2, index++] = "Ký hiệu";

            // Columns 5 to 9 each merge rows 1 and 2 under a single title.
            m_Sheet.get_Range(m_Sheet.Cells[1, index], m_Sheet.Cells[2, index]).MergeCells = true;
            m_Sheet.Cells[1, index++] = "Tên đơn vị";
            
            m_Sheet.get_Range(m_Sheet.Cells[1, index], m_Sheet.Cells[2, index]).MergeCells = true;
            m_Sheet.Cells[1, index++] = "Mã số thuế";
            
            m_Sheet.get_Range(m_Sheet.Cells[1, index], m_Sheet.Cells[2, index]).MergeCells = true;
            m_Sheet.Cells[1, index++] = "Tiền hàng";
            
            m_Sheet.get_Range(m_Sheet.Cells[1, index], m_Sheet.Cells[2, index]).MergeCells = true;
            m_Sheet.Cells[1, index++] = "Tiền thuế";
            
            m_Sheet.get_Range(m_Sheet.Cells[1, index], m_Sheet.Cells[2, index]).MergeCells = true;
            m_Sheet.Cells[1, index++] = "Tổng tiền";

            // After the last title index is 10, so index - 1 covers exactly columns 1 to 9.
            m_Sheet.get_Range(m_Sheet.Cells[1, 1], m_Sheet.Cells[2, index - 1]).VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
            m_Sheet.get_Range(m_Sheet.Cells[1, 1], m_Sheet.Cells[2, index - 1]).HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;

            m_LastRow = 3;
        }

        /// <summary>
        /// Adds a yellow, bold, centred group title merged across all nine columns.
        /// </summary>
        public void BKHD_Header(string header)
        {
            // Increments before writing, which leaves a blank row above the title. Example:
            // starting from 3, the title lands on row 4 and data resumes on row 5.
            m_LastRow++;

            m_Sheet.get_Range(m_Sheet.Cells[m_LastRow, 1], m_Sheet.Cells[m_LastRow, 9]).MergeCells = true;
            m_Sheet.Cells[m_LastRow, 1] = header.ToUpper();
            m_Sheet.get_Range(m_Sheet.Cells[m_LastRow, 1], m_Sheet.Cells[m_LastRow, 1]).Font.Bold = true;
            m_Sheet.get_Range(m_Sheet.Cells[m_LastRow, 1], m_Sheet.Cells[m_LastRow, 9]).Cells.Interior.Color = System.Drawing.Color.Yellow;
            m_Sheet.get_Range(m_Sheet.Cells[m_LastRow, 1], m_Sheet.Cells[m_LastRow, 9]).VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
            m_Sheet.get_Range(m_Sheet.Cells[m_LastRow, 1], m_Sheet.Cells[m_LastRow, 9]).HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            m_LastRow++;
        }

        /// <summary>
        /// Writes one invoice on row m_LastRow, with empty text for each null field, then moves to
        /// the next row.
        /// </summary>
        public void BKHD_Running(HoaDon row, string success)
        {
            // A failure while writing cells is passed on to the caller, which ends the export.
            try
            {
                m_Sheet.Cells[m_LastRow, 1] = success;
                m_Sheet.Cells[m_LastRow, 2] = row.ngayhd != null ? row.ngayhd.Value.ToString("MM/dd/yyyy") : "";
                // Pads the number to eight digits, so 123 becomes "00000123".
                m_Sheet.Cells[m_LastRow, 3] = row.shdon != null ? row.shdon.ToString().PadLeft(8, '0') : "";
                m_Sheet.Cells[m_LastRow, 4] = row.khhdon != null ? row.khhdon : "";
                // For outgoing invoices the partner is the buyer (NMua); otherwise it is the
                // seller (NBan). The next line follows the same rule for the tax code.
                m_Sheet.Cells[m_LastRow, 5] = Excel_OutInvoice ? (row.nmten != null ? row.nmten : "") : (row.nbten != null ? row.nbten : "");
                m_Sheet.Cells[m_LastRow, 6] = Excel_OutInvoice ? (row.nmmst != null ? row.nmmst : "") : (row.nbmst != null ? row.nbmst : "");
                // Uses tgtcthue unless it is null or zero, and otherwise falls back to tgtttbso.
                // Example: tgtcthue 0 and tgtttbso 1100 write 1100.
                m_Sheet.Cells[m_LastRow, 7] = row.tgtcthue != null && row.tgtcthue.Value != 0 ? row.tgtcthue.ToString() : (row.tgtttbso != null ? row.tgtttbso.ToString() : "");
                m_Sheet.Cells[m_LastRow, 8] = row.tgtthue != null ? row.tgtthue.ToString() : "";
                m_Sheet.Cells[m_LastRow, 9] = row.tgtttbso != null ? row.tgtttbso.ToString() : "";
                m_LastRow++;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Should be the last call, since it closes the workbook through Excel2Close.
        /// </summary>
        void BKHD_Stop()
        {
            this.Excel2Close();
        }
    }
}
