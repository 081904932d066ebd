using Microsoft.Office.Interop.Excel;
using obrera.einvoice.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        public void BKHD_Running(HoaDon row, string success)
        {
            // A failure while writing cells is passed on to the caller, which ends the export.
            try
            {
                m_Sheet.Cells[m_LastRow, 1] = success;
                m_Sheet.Cells[m_LastRow, 2] = row.ngayhd != null ? row.ngayhd.Value.ToString("MM/dd/yyyy") : "";
                // Invoice numbers are zero-padded to 8 characters, for example 123 becomes
                // "00000123".
                m_Sheet.Cells[m_LastRow, 3] = row.shdon != null ? row.shdon.ToString().PadLeft(8, '0') : "";
                m_Sheet.Cells[m_LastRow, 4] = row.khhdon != null ? row.khhdon : "";
                // For outgoing invoices the partner is the buyer (NMua); otherwise it is the
                // seller (NBan). Line 25 follows the same rule for the tax code.
                m_Sheet.Cells[m_LastRow, 5] = Excel_OutInvoice ? (row.nmten != null ? row.nmten : "") : (row.nbten != null ? row.nbten : "");
                m_Sheet.Cells[m_LastRow, 6] = Excel_OutInvoice ? (row.nmmst != null ? row.nmmst : "") : (row.nbmst != null ? row.nbmst : "");
                // The pre-tax amount is used unless it is missing or zero; then the payment total
                // fills the column, so the column never stays blank while a total exists.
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

        void BKHD_Stop()
        {
            this.Excel2Close();
        }

        void DMDT_Start()
        {
            // Row 1 holds the headers that are created as fields are found, so data starts at row
            // 2.
            m_LastRow = 2;
            CodeItems = new List<string>();
            Columns = new Dictionary<string, int>();
            Others = new Dictionary<string, int>();
        }

        void DMDT_Running(string datainvoice)
        {
            int ColumnCount = 0;
            // Selects whether the buyer or the seller block of each invoice feeds the partner
            // catalog.
            string TChat = this.Excel_OutInvoice ? "NMua" : "NBan";
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(datainvoice);

                // Partners are deduplicated by name and tax code, so two partners with the same Ten
                // but different tax codes each get a row.
                string key = xmlDoc.SelectSingleNode(".//DLHDon//NDHDon//" + TChat + "//Ten")?.InnerText + "|" + (xmlDoc.SelectSingleNode(".//DLHDon//NDHDon//" + TChat + "//MST") != null ? xmlDoc.SelectSingleNode(".//DLHDon//NDHDon//" + TChat + "//MST").InnerText : "");
                if (this.CodeItems.Contains(key))
                    return;
                // The key is recorded before any cell is written; a later failure is passed on to
                // the caller and ends the export.
                this.CodeItems.Add(key);

                foreach (XmlNode xn in xmlDoc.SelectSingleNode(".//DLHDon//NDHDon//" + TChat).ChildNodes)
                {
                    // Only leaf elements become columns: an element qualifies when it has no
                    // children or only text children, so nested groups such as TTKhac are handled
                    // separately below.
                    if (!xn.ChildNodes.OfType<XmlNode>().Any(x => x.NodeType != XmlNodeType.Text))
                    {
                        if (!this.Columns.ContainsKey(xn.Name))
                        {
                            // A new field goes in at position Count+1, right after the existing
                            // plain columns. Inserting there shifts every TTKhac column one to the
                            // right, which keeps those columns after the plain ones.
                            this.Columns.Add(xn.Name, this.Columns.Count + 1);
                            (m_Sheet.Columns[this.Columns[xn.Name]] as Microsoft.Office.Interop.Excel.Range).EntireColumn.Insert(XlInsertShiftDirection.xlShiftToRight, XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                            m_Sheet.Cells[1, this.Columns[xn.Name]] = xn.Name;
                            (m_Sheet.Columns[this.Columns[xn.Name]] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "@";
                        }
                        m_Sheet.Cells[m_LastRow, this.Columns[xn.Name]] = xn.InnerText;
                    }
                }
                if (xmlDoc.SelectSingleNode(".//DLHDon//NDHDon//" + TChat + "//TTKhac") != null)
                {
                    // TTKhac columns are addressed as ColumnCount + their own 1-based index. With
                    // 3 plain columns and 2 TTKhac fields, the fields sit in columns 4 and 5. If a
                    // fourth plain column appears later, they move to 5 and 6, and ColumnCount
                    // becomes 4, so the sums still point to them.
                    ColumnCount = Columns.Count;
                    foreach (XmlNode xn in xmlDoc.SelectNodes(".//DLHDon//NDHDon//" + TChat + "//TTKhac//TTin"))
                    {
                        if (!this.Others.ContainsKey(xn.SelectSingleNode("TTruong").InnerText))
                        {
                            this.Others.Add(xn.SelectSingleNode("TTruong").InnerText, this.Others.Count + 1);
                            (m_Sheet.Columns[ColumnCount + this.Others[xn.SelectSingleNode("TTruong").InnerText]] as Microsoft.Office.Interop.Excel.Range).EntireColumn.Insert(XlInsertShiftDirection.xlShiftToRight, XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                            m_Sheet.Cells[1, ColumnCount + this.Others[xn.SelectSingleNode("TTruong").InnerText]] = xn.SelectSingleNode("TTruong").InnerText;
                            // The declared KDLieu type sets the whole column's format once, when
                            // the field is first seen; later rows inherit it.
                            if (xn.SelectSingleNode("KDLieu").InnerText == "numeric")
                                (m_Sheet.Columns[ColumnCount + this.Others[xn.SelectSingleNode("TTruong").InnerText]] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "#,##0.00";
                            else if (xn.SelectSingleNode("KDLieu").InnerText == "datetime")
                                (m_Sheet.Columns[ColumnCount + this.Others[xn.SelectSingleNode("TTruong").InnerText]] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "dd/MM/yyyy";
                            else
                                (m_Sheet.Columns[ColumnCount + this.Others[xn.SelectSingleNode("TTruong").InnerText]] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "@";
                        }
                        m_Sheet.Cells[m_LastRow, ColumnCount + this.Others[xn.SelectSingleNode("TTruong").InnerText]] = xn.SelectSingleNode("DLieu") != null ? xn.SelectSingleNode("DLieu").InnerText : "";
                    }
                }

                // This runs only when the whole invoice is processed; an exception is passed on to
                // the caller.
                m_LastRow++;
            }
            catch (Exception)
            { throw; }
        }

        void DMDT_Stop()
        {
            // The header row spans the plain and TTKhac columns together, because both kinds are
            // laid out in one block from column 1.
            // With no partner written there are no columns, and the range stays on column 1.
            m_Sheet.get_Range(m_Sheet.Cells[1, 1], m_Sheet.Cells[1, Math.Max(1, this.Columns.Count + this.Others.Count)]).VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
            m_Sheet.get_Range(m_Sheet.Cells[1, 1], m_Sheet.Cells[1, Math.Max(1, this.Columns.Count + this.Others.Count)]).HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
            this.Excel2Close();
        }

        void DMVT_Start()
        {
            this.CodeItems = new List<string>();
            m_LastRow = 2;
            Columns = new Dictionary<string, int>();
            Others = new Dictionary<string, int>();
        }

        void DMVT_Running(string datainvoice)
        {
            int ColumnCount = 0;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(datainvoice);
                // Invoices whose TgTTTBSo total is empty or zero add no goods. A value that
                // decimal.Parse rejects throws to the caller.
                if (string.IsNullOrEmpty(xmlDoc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText) || decimal.Parse(xmlDoc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText) == decimal.Zero)
                    return;
                foreach (XmlNode node in xmlDoc.SelectNodes(".//DLHDon//NDHDon//DSHHDVu//HHDVu"))
                {
                    // Only TChat values "1" and "2" pass.
                    if (node.SelectSingleNode("TChat").InnerText is "1" or "2")
                    {
                        // The dedup key joins the code and the name, so the same code with a
                        // different name counts as a separate item.
                        string TChat = (node.SelectSingleNode("MHHDVu") != null ? node.SelectSingleNode("MHHDVu").InnerText : "") + (node.SelectSingleNode("THHDVu") != null ? node.SelectSingleNode("THHDVu").InnerText : "");
                        if (!string.IsNullOrEmpty(TChat))
                        {
                            if (!this.CodeItems.Contains(TChat))
                            {
                                this.CodeItems.Add(TChat);
                                foreach (XmlNode xn in node.ChildNodes)
                                {
                                    if (!xn.ChildNodes.OfType<XmlNode>().Any(x => x.NodeType != XmlNodeType.Text))
                                    {
                                        if (!this.Columns.ContainsKey(xn.Name))
                                        {
                                            this.Columns.Add(xn.Name, this.Columns.Count + 1);
                                            (m_Sheet.Columns[this.Columns[xn.Name]] as Microsoft.Office.Interop.Excel.Range).EntireColumn.Insert(XlInsertShiftDirection.xlShiftToRight, XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                                            m_Sheet.Cells[1, this.Columns[xn.Name]] = xn.Name;
                                            (m_Sheet.Columns[this.Columns[xn.Name]] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "@";
                                        }
                                        m_Sheet.Cells[m_LastRow, this.Columns[xn.Name]] = xn.InnerText;
                                    }
                                }
                                if (node.SelectSingleNode("TTKhac") != null)
                                {
                                    // ColumnCount is refreshed for each item because plain columns
                                    // may have been added for it, which shifts the TTKhac block.
                                    ColumnCount = Columns.Count;
                                    foreach (XmlNode xn in node.SelectNodes("TTKhac//TTin"))
                                    {
                                        if (!this.Others.ContainsKey(xn.SelectSingleNode("TTruong").InnerText))
                                        {
                                            this.Others.Add(xn.SelectSingleNode("TTruong").InnerText, this.Others.Count + 1);
                                            (m_Sheet.Columns[ColumnCount + this.Others[xn.SelectSingleNode("TTruong").InnerText]] as Microsoft.Office.Interop.Excel.Range).EntireColumn.Insert(XlInsertShiftDirection.xlShiftToRight, XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                                            m_Sheet.Cells[1, ColumnCount + this.Others[xn.SelectSingleNode("TTruong").InnerText]] = xn.SelectSingleNode("TTruong").InnerText;
                                            if (xn.SelectSingleNode("KDLieu").InnerText == "numeric")
                                                (m_Sheet.Columns[ColumnCount + this.Others[xn.SelectSingleNode("TTruong").InnerText]] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "#,##0.00";
                                            else if (xn.SelectSingleNode("KDLieu").InnerText == "datetime")
                                                (m_Sheet.Columns[ColumnCount + this.Others[xn.SelectSingleNode("TTruong").InnerText]] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "dd/MM/yyyy";
                                            else
                                                (m_Sheet.Columns[ColumnCount + this.Others[xn.SelectSingleNode("TTruong").InnerText]] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "@";
                                        }
                                        m_Sheet.Cells[m_LastRow, ColumnCount + this.Others[xn.SelectSingleNode("TTruong").InnerText]] = xn.SelectSingleNode("DLieu") != null ? xn.SelectSingleNode("DLieu").InnerText : "";
                                    }
                                }
                                // The row advances per goods line, so one invoice can add several
                                // rows.
                                m_LastRow++;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        void DMVT_Stop()
        {
            m_Sheet.get_Range(m_Sheet.Cells[1, 1], m_Sheet.Cells[1, Math.Max(1, Columns.Count + Others.Count)]).VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
            m_Sheet.get_Range(m_Sheet.Cells[1, 1], m_Sheet.Cells[1, Math.Max(1, Columns.Count + Others.Count)]).HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
            this.Excel2Close();
        }

        void CTKT_Start()
        {
            // Rows 1 and 2 form a two-level header, so data starts at row 3.
            m_LastRow = 3;
            TTChung_Columns = new Dictionary<string, int>();
            TTChung_Others = new Dictionary<string, int>();
            NMua_Columns = new Dictionary<string, int>();
            NMua_Others = new Dictionary<string, int>();
            TToan_Columns = new Dictionary<string, int>();
            TToan_Others = new Dictionary<string, int>();
            Others = new Dictionary<string, int>();
            m_Sheet.Cells[1, 1] = "LTSuat";
            // The top header is merged over the three tax-rate columns filled in row 2.
            m_Sheet.get_Range(m_Sheet.Cells[1, 1], m_Sheet.Cells[1, 3]).MergeCells = true;
            m_Sheet.Cells[2, 1] = "ThTien";
            (m_Sheet.Columns[1] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "#,##0.00";
            m_Sheet.Cells[2, 2] = "TSuat";
            (m_Sheet.Columns[2] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "@";
            m_Sheet.Cells[2, 3] = "TThue";
            (m_Sheet.Columns[3] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "#,##0.00";
        }
    }
}
