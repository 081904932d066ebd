/*
 * Builds a partner-list worksheet from e-invoice XML: one method writes the header row and resets
 * state, then another is called once per invoice and adds a row for the buyer or seller party
 * found in it. The two methods share m_Sheet, m_LastRow and CodeItems, so the start method must
 * run before any invoice is passed in. Calling it again sends m_LastRow back to row 2 and starts
 * the dedup list over. An invoice whose party key was already recorded adds nothing.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using System.Xml;
using Application = Microsoft.Office.Interop.Excel.Application;


namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        /// <summary>
        /// Writes the 27 header cells on row 1 and prepares the sheet for the rows that follow. The
        /// ten columns set to text format are the same ones the running method fills, so values
        /// such as tax codes or phone numbers with leading zeros are stored as typed instead of
        /// being turned into numbers by Excel.
        /// </summary>
        private void MISA_DMDT_Start()
        {
            // idx is the 1-based column cursor; each header post-increments it, so after the 27
            // headers it holds 28 and idx - 1 is the last header column.
            int idx = 1;
            (m_Sheet.Columns[3, Type.Missing] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "@";
            (m_Sheet.Columns[4, Type.Missing] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "@";
            (m_Sheet.Columns[5, Type.Missing] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "@";
            (m_Sheet.Columns[6, Type.Missing] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "@";
            (m_Sheet.Columns[7, Type.Missing] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "@";
            (m_Sheet.Columns[9, Type.Missing] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "@";
            (m_Sheet.Columns[10, Type.Missing] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "@";
            (m_Sheet.Columns[11, Type.Missing] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "@";
            (m_Sheet.Columns[24, Type.Missing] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "@";
            (m_Sheet.Columns[25, Type.Missing] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "@";

            m_Sheet.Cells[1, idx++] = "Là tổ chức/ cá nhân";
            m_Sheet.Cells[1, idx++] = "Là nhà cung cấp";
            m_Sheet.Cells[1, idx++] = "Mã khách hàng(*)";
            m_Sheet.Cells[1, idx++] = "Tên khách hàng(*)";
            m_Sheet.Cells[1, idx++] = "Địa chỉ";
            m_Sheet.Cells[1, idx++] = "Mã số thuế";
            m_Sheet.Cells[1, idx++] = "Điện thoại";
            m_Sheet.Cells[1, idx++] = "Điện thoại di động";
            m_Sheet.Cells[1, idx++] = "Fax";
            m_Sheet.Cells[1, idx++] = "Email";
            m_Sheet.Cells[1, idx++] = "Website";
            m_Sheet.Cells[1, idx++] = "Nhóm KH / NCC";
            m_Sheet.Cells[1, idx++] = "Số CMND";
            m_Sheet.Cells[1, idx++] = "Ngày cấp";
            m_Sheet.Cells[1, idx++] = "Nơi cấp";
            m_Sheet.Cells[1, idx++] = "Xưng hô";
            m_Sheet.Cells[1, idx++] = "Họ và tên NLH";
            m_Sheet.Cells[1, idx++] = "Chức danh NLH";
            m_Sheet.Cells[1, idx++] = "Địa chỉ người liên hệ";
            m_Sheet.Cells[1, idx++] = "ĐT di động NLH";
            m_Sheet.Cells[1, idx++] = "ĐT di động khác của NLH";
            m_Sheet.Cells[1, idx++] = "ĐT cố định NLH";
            m_Sheet.Cells[1, idx++] = "Email người liên hệ";
            m_Sheet.Cells[1, idx++] = "Số tài khoản";
            m_Sheet.Cells[1, idx++] = "Tên ngân hàng";
            m_Sheet.Cells[1, idx++] = "Chi nhánh";
            m_Sheet.Cells[1, idx++] = "Tỉnh / TP TK ngân hàng";

            // Centres row 1 from column 1 to column 27, the range covered by the headers.
            m_Sheet.get_Range(m_Sheet.Cells[1, 1], m_Sheet.Cells[1, idx - 1]).VerticalAlignment = XlVAlign.xlVAlignCenter;
            m_Sheet.get_Range(m_Sheet.Cells[1, 1], m_Sheet.Cells[1, idx - 1]).HorizontalAlignment = XlHAlign.xlHAlignCenter;

            // Data rows start directly below the header; the key list is replaced, so dedup covers
            // only invoices passed in after this call.
            m_LastRow = 2;
            CodeItems = new List<string>();
        }
        /// <summary>
        /// Parses one invoice and, unless its party was already seen, writes that party's fields
        /// into row m_LastRow. Fields missing from the XML are written as empty strings; columns 1,
        /// 2, 8 and 12 to 23 are never filled here.
        /// </summary>
        private void MISA_DMDT_Running(string datainvoice)
        {
            // Chooses which party element is read: NMua when Excel_OutInvoice is true, otherwise
            // NBan.
            string partner = (Excel_OutInvoice == true) ? "NMua" : "NBan";

            try
            {
                XmlDocument doc = new XmlDocument();
                // LoadXml throws on malformed text, before any key is recorded or cell written.
                doc.LoadXml(datainvoice);

                // The party name and MST are the dedup key, so two parties with the same Ten but
                // different MST get a row each; a party without Ten is known by its MST alone.
                string key = doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Ten")?.InnerText + "|" + ((doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MST") != null) ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MST").InnerText : "");
                // List.Contains is a linear scan, so each check takes longer as the number of
                // distinct parties grows.
                if (CodeItems.Contains(key) == true) return;
                CodeItems.Add(key);

                // Column 3 takes MKHang if present, falls back to MST, and is empty when both are
                // missing; for example a party with MST but no MKHang gets its tax code in both
                // column 3 and column 6.
                m_Sheet.Cells[m_LastRow, 3] = (doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MKHang") != null) ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MKHang").InnerText : ((doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MST") != null) ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MST").InnerText : "");
                // Each lookup uses descendant paths, so SelectSingleNode returns the first
                // matching element in document order anywhere under the chosen party element.
                m_Sheet.Cells[m_LastRow, 4] = (doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Ten") != null) ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Ten").InnerText : "";
                m_Sheet.Cells[m_LastRow, 5] = (doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//DChi") != null) ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//DChi").InnerText : "";
                m_Sheet.Cells[m_LastRow, 6] = (doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MST") != null) ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MST").InnerText : "";
                m_Sheet.Cells[m_LastRow, 7] = (doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//SDThoai") != null) ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//SDThoai").InnerText : "";
                m_Sheet.Cells[m_LastRow, 9] = (doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Fax") != null) ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Fax").InnerText : "";
                m_Sheet.Cells[m_LastRow, 10] = (doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//DCTDTu") != null) ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//DCTDTu").InnerText : "";
                m_Sheet.Cells[m_LastRow, 11] = (doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Website") != null) ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Website").InnerText : "";
                m_Sheet.Cells[m_LastRow, 24] = (doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//STKNHang") != null) ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//STKNHang").InnerText : "";
                m_Sheet.Cells[m_LastRow, 25] = (doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//TNHang") != null) ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//TNHang").InnerText : "";

                // The row advances only after a full write; any exception in this invoice is passed
                // on to the caller.
                m_LastRow++;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
