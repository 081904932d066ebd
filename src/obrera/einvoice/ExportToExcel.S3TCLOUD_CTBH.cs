/*
 * Builds a sales-detail worksheet from electronic invoice XML through Excel interop.
 * S3TCLOUD_CTBH_Start formats the columns, writes a two-row merged header in rows 2–3 that ends at
 * column AE, and sets m_LastRow to 4, so it must run before S3TCLOUD_CTBH_Running. Each Running
 * call parses one invoice and writes one row for each goods line whose TChat is "1" or "2",
 * starting at m_LastRow. It advances m_LastRow as it goes, so later invoices append below. After
 * the loop, the collected ItemRow list goes to Allocate, and its results fill the VAT and discount
 * columns of those same rows.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Excel = Microsoft.Office.Interop.Excel;
using System.Drawing;
using System.Windows.Media;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        /// <summary>
        /// Sets a number format for each listed column: column 1 as a date, code-like columns as
        /// text ("@") so leading zeros survive, and amount columns with two decimals. Columns not
        /// listed keep the sheet's default format.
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

            // Row 2 across columns 1–4 becomes one merged group cell, and the sub-labels for
            // columns 2–4 go in row 3 below it.
            m_Sheet.Range[m_Sheet.Cells[2, I], m_Sheet.Cells[2, I + 3]].MergeCells = true;
            ((Excel.Range)m_Sheet.Columns[I]).Font.Color = Excel.XlRgbColor.rgbRed;
            // The Font.Color line above a label colours the whole column, data rows included. Red
            // ends up on columns 1, 2, 7, 8, 10–13 and 16–18.
            m_Sheet.Cells[2, I++] = "NGÀY";
            ((Excel.Range)m_Sheet.Columns[I]).Font.Color = Excel.XlRgbColor.rgbRed;
            m_Sheet.Cells[3, I++] = "SỐ";
            m_Sheet.Cells[3, I++] = "KÝ HIỆU";
            m_Sheet.Cells[3, I++] = "MẪU SỐ";
            // A single-column heading merges rows 2 and 3 into one tall cell.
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
            // A group heading merges two or three columns of row 2. The row-2 label does not
            // advance I, so the first row-3 sub-label lands in the same column. GIÁ BÁN spans
            // columns 19–20, and the later groups cover 21–22, 23–25 and 28–30.
            m_Sheet.Range[m_Sheet.Cells[2, I], m_Sheet.Cells[2, I + 1]].MergeCells = true;
            m_Sheet.Cells[2, I] = "GIÁ BÁN";
            m_Sheet.Cells[3, I++] = "NGUYÊN TỆ";
            m_Sheet.Cells[3, I++] = "THÀNH TIỀN";
            m_Sheet.Range[m_Sheet.Cells[2, I], m_Sheet.Cells[2, I + 1]].MergeCells = true;
            m_Sheet.Cells[2, I] = "DOANH THU";
            m_Sheet.Cells[3, I++] = "NGUYÊN TỆ";
            m_Sheet.Cells[3, I++] = "THÀNH TIỀN";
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

            // I - 1 is the last header column, so the alignment covers exactly A2:AE3.
            m_Sheet.Range[m_Sheet.Cells[2, 1], m_Sheet.Cells[3, I - 1]].VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
            m_Sheet.Range[m_Sheet.Cells[2, 1], m_Sheet.Cells[3, I - 1]].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            // Writes Excel_Code followed by a fixed suffix into A1, and row 1 is then hidden
            // below.
            m_Sheet.Cells[1, 1] = Excel_Code + "@sheetvendor.example";
            // Unlocks every column first, so only row 1 and the header block end up locked. Locked
            // has an effect only once the sheet is protected.
            m_Sheet.Columns.EntireColumn.Locked = false;
            ((Excel.Range)m_Sheet.Rows[1]).Hidden = true;
            ((Excel.Range)m_Sheet.Rows[1]).Locked = true;
            m_Sheet.Range["A2:AE3"].Locked = true;
            // Data starts on row 4, directly under the two header rows.
            m_LastRow = 4;
        }

        /// <summary>
        /// Appends the rows of one invoice given as XML text. If an exception propagates, cells
        /// already written for earlier lines stay on the sheet and m_LastRow keeps its advanced
        /// value, while Allocate and the VAT and discount columns are skipped.
        /// </summary>
        void S3TCLOUD_CTBH_Running(string datainvoice)
        {
            try
            {
                var doc = new XmlDocument();
                // LoadXml throws XmlException on malformed text, before anything is written.
                doc.LoadXml(datainvoice);

                // Exchange rate from TGia, or 1 when TGia is absent or empty; with 1 the
                // foreign-currency columns equal the VND ones. A rate of 0 makes the later
                // divisions throw DivideByZeroException. decimal.Parse uses the current culture.
                decimal TGia = doc.SelectSingleNode(".//DLHDon//TTChung//TGia") != null && !string.IsNullOrEmpty(doc.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText) ? decimal.Parse(doc.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText) : decimal.One;

                // Chooses the base passed to Allocate. When TgTThue is missing or empty it takes
                // TgTTTBSo, otherwise TgTCThue, and it uses 0 when the chosen node is missing or
                // empty. For example, no TgTThue and TgTTTBSo "1100000" gives 1100000.
                decimal taxableAmount = (doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue") == null || string.IsNullOrEmpty(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText)) ? (doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo") != null && !string.IsNullOrEmpty(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText) ? decimal.Parse(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText) : decimal.Zero) : (doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue") != null && !string.IsNullOrEmpty(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue").InnerText) ? decimal.Parse(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTCThue").InnerText) : decimal.Zero);
                // Invoice-level discount from TTCKTMai, 0 when absent or empty.
                decimal totalDiscount = doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai") != null && !string.IsNullOrEmpty(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai").InnerText) ? decimal.Parse(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TTCKTMai").InnerText) : decimal.Zero;
                // Invoice-level VAT total, compared later with the sum of line VAT in totalLineVat.
                decimal totalVat = doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue") != null && !string.IsNullOrEmpty(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText) ? decimal.Parse(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTThue").InnerText) : decimal.Zero;
                // Sums TThue over the written lines only and is passed to Allocate together with
                // totalVat.
                decimal totalLineVat = decimal.Zero;
                // Sums ThTien of the TChat "3" lines; those lines get no row of their own.
                decimal discountLinesAmount = decimal.Zero;
                // Holds one ItemRow per written line, keyed by its sheet row, so the pass after
                // the loop can write back into the same rows.
                IList<ItemRow> rows = new List<ItemRow>();

                // ".//" searches at any depth. Lines are processed in document order, which fixes
                // their row order.
                foreach (XmlNode node in doc.SelectNodes(".//DLHDon//NDHDon//DSHHDVu//HHDVu"))
                {
                    // Only "1" and "2" match. TChat must exist, or the error is passed on to the
                    // caller.
                    if (node.SelectSingleNode("TChat").InnerText is "1" or "2")
                    {
                        // A missing or empty amount becomes 0, so the line still gets a row;
                        // non-numeric text throws FormatException.
                        decimal revenue = node.SelectSingleNode("ThTien") != null && !string.IsNullOrEmpty(node.SelectSingleNode("ThTien").InnerText) ? decimal.Parse(node.SelectSingleNode("ThTien").InnerText) : decimal.Zero;
                        decimal vatAmount = node.SelectSingleNode("TThue") != null && !string.IsNullOrEmpty(node.SelectSingleNode("TThue").InnerText) ? decimal.Parse(node.SelectSingleNode("TThue").InnerText) : decimal.Zero;
                        decimal discount = node.SelectSingleNode("STCKhau") != null && !string.IsNullOrEmpty(node.SelectSingleNode("STCKhau").InnerText) ? decimal.Parse(node.SelectSingleNode("STCKhau").InnerText) : decimal.Zero;
                        // TSuat's result must parse as a decimal here, while column 23 writes it
                        // unparsed.
                        decimal vatRate = node.SelectSingleNode("TSuat") != null && !string.IsNullOrEmpty(node.SelectSingleNode("TSuat").InnerText) ? decimal.Parse(TSuat(node.SelectSingleNode("TSuat").InnerText)) : decimal.Zero;
                        totalLineVat += vatAmount;
                        // The row index is captured here, before m_LastRow++ below.
                        rows.Add(new ItemRow(m_LastRow, revenue, discount, vatRate, vatAmount));
                        // Invoice-level fields are repeated on every line row. The date is
                        // rewritten month-first as text; an NLap that is present but not a date
                        // throws.
                        m_Sheet.Cells[m_LastRow, 1] = doc.SelectSingleNode(".//DLHDon//TTChung//NLap") != null ? DateTime.Parse(doc.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy") : "";
                        // Pads the invoice number to 8 digits, so "123" becomes "00000123"; longer
                        // values are kept whole.
                        m_Sheet.Cells[m_LastRow, 2] = doc.SelectSingleNode(".//DLHDon//TTChung//SHDon") != null ? doc.SelectSingleNode(".//DLHDon//TTChung//SHDon").InnerText.PadLeft(8, '0') : "";
                        m_Sheet.Cells[m_LastRow, 3] = doc.SelectSingleNode(".//DLHDon//TTChung//KHHDon") != null ? doc.SelectSingleNode(".//DLHDon//TTChung//KHHDon").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 4] = doc.SelectSingleNode(".//DLHDon//TTChung//KHMSHDon") != null ? doc.SelectSingleNode(".//DLHDon//TTChung//KHMSHDon").InnerText : "";
                        // Upper-cased MKHang, falling back to MST, then to an empty string.
                        m_Sheet.Cells[m_LastRow, 7] = doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//MKHang") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//MKHang").InnerText.ToUpper() : (doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//MST") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//MST").InnerText : "");
                        // "Bán hàng cho " followed by the buyer Ten, or empty when there is no
                        // Ten.
                        m_Sheet.Cells[m_LastRow, 8] = doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten") != null ? "Bán hàng cho " + doc.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 10] = "131";
                        m_Sheet.Cells[m_LastRow, 12] = node.SelectSingleNode("MHHDVu") != null ? node.SelectSingleNode("MHHDVu").InnerText.ToUpper() : "";
                        m_Sheet.Cells[m_LastRow, 13] = node.SelectSingleNode("DVTinh") != null ? node.SelectSingleNode("DVTinh").InnerText : "";
                        // Currency defaults to "VND" when DVTTe is absent.
                        m_Sheet.Cells[m_LastRow, 16] = doc.SelectSingleNode(".//DLHDon//TTChung//DVTTe") != null ? doc.SelectSingleNode(".//DLHDon//TTChung//DVTTe").InnerText : "VND";
                        m_Sheet.Cells[m_LastRow, 17] = TGia.ToString();
                        m_Sheet.Cells[m_LastRow, 18] = node.SelectSingleNode("SLuong") != null ? node.SelectSingleNode("SLuong").InnerText : "";
                        // Foreign-currency unit price is DGia / TGia rounded to 2 places away from
                        // zero. For example, 250000 / 23500 = 10.6383 gives "10.64". Column 20
                        // keeps the raw DGia text, even when it is empty.
                        m_Sheet.Cells[m_LastRow, 19] = node.SelectSingleNode("DGia") != null && !string.IsNullOrEmpty(node.SelectSingleNode("DGia").InnerText) ? Math.Round(decimal.Parse(node.SelectSingleNode("DGia").InnerText) / TGia, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        m_Sheet.Cells[m_LastRow, 20] = node.SelectSingleNode("DGia") != null ? node.SelectSingleNode("DGia").InnerText : "";
                        // Same conversion for the line amount ThTien; column 22 keeps the raw VND
                        // text.
                        m_Sheet.Cells[m_LastRow, 21] = node.SelectSingleNode("ThTien") != null && !string.IsNullOrEmpty(node.SelectSingleNode("ThTien").InnerText) ? Math.Round(decimal.Parse(node.SelectSingleNode("ThTien").InnerText) / TGia, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        m_Sheet.Cells[m_LastRow, 22] = node.SelectSingleNode("ThTien") != null ? node.SelectSingleNode("ThTien").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 23] = node.SelectSingleNode("TSuat") != null ? TSuat(node.SelectSingleNode("TSuat").InnerText) : "";
                        m_Sheet.Cells[m_LastRow, 28] = node.SelectSingleNode("TLCKhau") != null ? node.SelectSingleNode("TLCKhau").InnerText : "";
                        m_Sheet.Cells[m_LastRow, 31] = node.SelectSingleNode("THHDVu") != null ? node.SelectSingleNode("THHDVu").InnerText : "";
                        // Advancing only inside the matched branch means skipped lines and type-3
                        // lines leave no gap between rows.
                        m_LastRow++;
                    }
                    else if (node.SelectSingleNode("TChat").InnerText == "3")
                    {
                        // Example: TTCKTMai 50000 with one type-3 line of 30000 passes 20000 as
                        // Allocate's fourth argument.
                        discountLinesAmount += node.SelectSingleNode("ThTien") != null && !string.IsNullOrEmpty(node.SelectSingleNode("ThTien").InnerText) ? decimal.Parse(node.SelectSingleNode("ThTien").InnerText) : decimal.Zero;
                    }
                }
                // With a zero base, Allocate is skipped and columns 24, 25, 29 and 30 stay blank
                // for this invoice.
                if (taxableAmount != decimal.Zero)
                {
                    // Allocate receives both invoice totals and the line sums. Afterward, each
                    // item's Discount2 and VatAmount2 are read alongside Discount and VatAmount.
                    Allocate(rows, taxableAmount, totalDiscount, totalDiscount - discountLinesAmount, totalLineVat, totalVat);
                    foreach (ItemRow item in rows)
                    {
                        // A zero sum writes an empty cell rather than 0. Otherwise column 29 gets
                        // the sum divided by TGia, rounded to 2 places away from zero, and column
                        // 30 holds the unconverted sum.
                        m_Sheet.Cells[item.RowIndex, 29] = item.Discount + item.Discount2 != decimal.Zero ? Math.Round((item.Discount + item.Discount2) / TGia, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        m_Sheet.Cells[item.RowIndex, 30] = item.Discount + item.Discount2 != decimal.Zero ? (item.Discount + item.Discount2).ToString() : "";
                        // VAT follows the same rule with VatAmount plus VatAmount2: blank when
                        // zero, converted in column 24 and raw in column 25.
                        m_Sheet.Cells[item.RowIndex, 24] = item.VatAmount + item.VatAmount2 != decimal.Zero ? Math.Round((item.VatAmount + item.VatAmount2) / TGia, 2, MidpointRounding.AwayFromZero).ToString() : "";
                        m_Sheet.Cells[item.RowIndex, 25] = item.VatAmount + item.VatAmount2 != decimal.Zero ? (item.VatAmount + item.VatAmount2).ToString() : "";
                    }
                }
            }
            catch (Exception)
            {
                // A bare throw rethrows with the original stack trace, so this block adds no
                // handling.
                throw;
            }
        }
    }

}
