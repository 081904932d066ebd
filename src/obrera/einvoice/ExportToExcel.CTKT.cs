/*
 * Builds an Excel worksheet from e-invoice XML, adding a column the first time each field name
 * appears. CTKT_Start clears the column maps and writes the three tax headers. CTKT_Running then
 * handles one invoice XML string per call: it writes that invoice's tax cells and field values
 * starting at m_LastRow, then moves m_LastRow past them. CTKT_Stop runs last and writes the merged
 * group titles in row 1 from the final column counts. The dictionaries map field names to
 * positions within their group and are kept across invoices, so a field keeps the same column in
 * every row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        /// <summary>
        /// Must run before CTKT_Running, which indexes these dictionaries. Data starts at row 3
        /// because rows 1 and 2 hold group titles and field headers. Columns 1 to 3 begin as the
        /// tax columns. General and party columns are later inserted to their left, so these
        /// headers, the merged title and the number formats move right along with them.
        /// </summary>
        void CTKT_Start()
        {
            m_LastRow = 3;
            TTChung_Columns = new Dictionary<string, int>();
            TTChung_Others = new Dictionary<string, int>();
            NMua_Columns = new Dictionary<string, int>();
            NMua_Others = new Dictionary<string, int>();
            TToan_Columns = new Dictionary<string, int>();
            TToan_Others = new Dictionary<string, int>();
            Others = new Dictionary<string, int>();
            // The LTSuat title spans the three tax columns and moves right with them as columns
            // are inserted before it.
            m_Sheet.Cells[1, 1] = "LTSuat";
            m_Sheet.get_Range(m_Sheet.Cells[1, 1], m_Sheet.Cells[1, 3]).MergeCells = true;
            m_Sheet.Cells[2, 1] = "ThTien";
            (m_Sheet.Columns[1] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "#,##0.00";
            // Text format keeps rate strings exactly as they appear in the XML.
            m_Sheet.Cells[2, 2] = "TSuat";
            (m_Sheet.Columns[2] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "@";
            m_Sheet.Cells[2, 3] = "TThue";
            (m_Sheet.Columns[3] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "#,##0.00";
        }

        /// <summary>
        /// Writes one invoice: first the tax cells, then the general, party and invoice-level
        /// fields. Each group is placed after the groups before it by the running offset count.
        /// rows is the number of sheet rows this invoice takes. It is passed with every field value
        /// to PushColumnData and added to m_LastRow at the end.
        /// </summary>
        private void CTKT_Running(string datainvoice)
        {
            var count = 0;
            // Selects which party element, NMua or NBan, fills the party columns. Both share the
            // NMua_ dictionaries.
            var regionName = Excel_OutInvoice ? "NMua" : "NBan";
            try
            {
                XmlDocument datainvoiceXml = new XmlDocument();
                datainvoiceXml.LoadXml(datainvoice);

                // Invoices whose total is empty or zero are skipped, so they add no row.
                // decimal.Parse uses the current culture. Any parse or lookup failure, a missing
                // total among them, is passed on to the caller.
                if (string.IsNullOrEmpty(datainvoiceXml.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText) || decimal.Parse(datainvoiceXml.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText) == 0)
                    return;
                // Stays 0 when Excel_Type is set and no rate line has a nonzero ThTien. In that
                // case m_LastRow does not advance.
                var rows = 0;

                // The worksheet columns run in this order: general fields, general extra fields,
                // party fields, party extra fields, then the three tax columns, then the
                // invoice-level extra fields. For example, with counts 5, 2, 4 and 1, taxOffset is 12,
                // the tax columns are 13 to 15 and the extra fields start at 16. taxOffset uses the
                // counts from before this invoice. Columns inserted later shift the tax cells
                // written here to the right along with their column.
                var taxOffset = TTChung_Columns.Count + TTChung_Others.Count + NMua_Columns.Count + NMua_Others.Count;

                // When Excel_Type is true, each rate line with a nonzero ThTien gets its own row.
                // For example, lines with 100, 0 and 50 give two rows. Otherwise all lines are
                // folded into a single row.
                if (Excel_Type)
                {
                    foreach (XmlNode oInv in datainvoiceXml.SelectNodes(".//DLHDon//NDHDon//TToan//THTTLTSuat//LTSuat"))
                    {
                        // ThTien, TSuat and TThue must all be present in each line, since
                        // InnerText is read on each without a null check.
                        if (!string.IsNullOrEmpty(oInv.SelectSingleNode("ThTien").InnerText) && decimal.Parse(oInv.SelectSingleNode("ThTien").InnerText) != 0)
                        {
                            m_Sheet.Cells[m_LastRow + rows, taxOffset + 1] = oInv.SelectSingleNode("ThTien").InnerText;

                            m_Sheet.Cells[m_LastRow + rows, taxOffset + 2] = oInv.SelectSingleNode("TSuat").InnerText;

                            m_Sheet.Cells[m_LastRow + rows, taxOffset + 3] = oInv.SelectSingleNode("TThue").InnerText;
                            rows += 1;
                        }
                    }
                }
                else
                {
                    // Adds up ThTien and TThue over every rate line, counting a missing or empty
                    // element as 0. For example, lines of 100/10 and 200/20 give 300 and 30.
                    // TSuatText keeps only the last line's TSuat, passed through TSuat, or an
                    // empty string if that line has no TSuat.
                    decimal ThTien = 0;
                    decimal TThue = 0;
                    var TSuatText = "";
                    foreach (XmlNode oInv in datainvoiceXml.SelectNodes(".//DLHDon//NDHDon//TToan//THTTLTSuat//LTSuat"))
                    {
                        TSuatText = oInv.SelectSingleNode("TSuat") != null ? TSuat(oInv.SelectSingleNode("TSuat").InnerText) : "";
                        ThTien += oInv.SelectSingleNode("ThTien") != null && !string.IsNullOrEmpty(oInv.SelectSingleNode("ThTien").InnerText) ? decimal.Parse(oInv.SelectSingleNode("ThTien").InnerText) : 0;
                        TThue += oInv.SelectSingleNode("TThue") != null && !string.IsNullOrEmpty(oInv.SelectSingleNode("TThue").InnerText) ? decimal.Parse(oInv.SelectSingleNode("TThue").InnerText) : 0;
                    }
                    m_Sheet.Cells[m_LastRow + rows, taxOffset + 1] = ThTien.ToString();
                    m_Sheet.Cells[m_LastRow + rows, taxOffset + 2] = TSuatText;
                    m_Sheet.Cells[m_LastRow + rows, taxOffset + 3] = TThue;
                    // Always one row, even with no rate lines; then the tax cells get "0", an
                    // empty string and 0.
                    rows = 1;
                }

                // Each leaf child of TTChung becomes a column keyed by element name. TTChung must
                // exist, or this throws. count is 0 here, so a field's column equals its
                // dictionary index.
                foreach (XmlNode oTTChungChild in datainvoiceXml.SelectSingleNode(".//DLHDon//TTChung").ChildNodes)
                {
                    // Skips children that contain any non-text node, such as nested elements, so
                    // only simple values become columns. An empty element has no children and is
                    // kept.
                    if (oTTChungChild.OfType<XmlNode>().Any(x => x.NodeType != XmlNodeType.Text))
                        continue;
                    
                    if (!TTChung_Columns.ContainsKey(oTTChungChild.Name))
                    {
                        // A new name gets the next index. A column is inserted just after the
                        // group's existing columns, which shifts every later group one place
                        // right, including the tax columns and any cells already written. Rows
                        // from earlier invoices stay empty in the new column.
                        TTChung_Columns.Add(oTTChungChild.Name, (TTChung_Columns.Count + 1));
                        (m_Sheet.Columns[(count + TTChung_Columns[oTTChungChild.Name]), Type.Missing] as Microsoft.Office.Interop.Excel.Range).EntireColumn.Insert(Microsoft.Office.Interop.Excel.XlInsertShiftDirection.xlShiftToRight, Microsoft.Office.Interop.Excel.XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                        m_Sheet.Cells[2, (count + TTChung_Columns[oTTChungChild.Name])] = oTTChungChild.Name;
                        (m_Sheet.Columns[(count + TTChung_Columns[oTTChungChild.Name]), Type.Missing] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "@";
                    }
                    // If an element name repeats within one invoice, both values go to the same
                    // column.
                    PushColumnData(m_LastRow, rows, (count + TTChung_Columns[oTTChungChild.Name]), oTTChungChild.InnerText);
                }
                // Adds the count over the whole run, not just this invoice, so the next group
                // starts after every general column seen so far.
                count += TTChung_Columns.Count;

                // Extra general fields are keyed by their TTruong text rather than by element
                // name. Each TTin needs TTruong and KDLieu, while a missing DLieu is written as an
                // empty string.
                if (datainvoiceXml.SelectSingleNode(".//DLHDon//TTChung//TTKhac") != null)
                {
                    foreach (XmlNode oTTChungChild in datainvoiceXml.SelectNodes(".//DLHDon//TTChung//TTKhac//TTin"))
                    {
                        if (!TTChung_Others.ContainsKey(oTTChungChild.SelectSingleNode("TTruong").InnerText))
                        {
                            TTChung_Others.Add(oTTChungChild.SelectSingleNode("TTruong").InnerText, (TTChung_Others.Count + 1));
                            (m_Sheet.Columns[(count + TTChung_Others[oTTChungChild.SelectSingleNode("TTruong").InnerText]), Type.Missing] as Microsoft.Office.Interop.Excel.Range).EntireColumn.Insert(Microsoft.Office.Interop.Excel.XlInsertShiftDirection.xlShiftToRight, Microsoft.Office.Interop.Excel.XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                            m_Sheet.Cells[2, (count + TTChung_Others[oTTChungChild.SelectSingleNode("TTruong").InnerText])] = oTTChungChild.SelectSingleNode("TTruong").InnerText;
                            // KDLieu sets the column format only once, when the column is created:
                            // numeric gives two-decimal numbers, datetime gives day/month/year,
                            // and anything else gives text. If a later invoice has a different
                            // KDLieu for the same TTruong, the format does not change.
                            if (oTTChungChild.SelectSingleNode("KDLieu").InnerText == "numeric")
                                (m_Sheet.Columns[(count + TTChung_Others[oTTChungChild.SelectSingleNode("TTruong").InnerText]), Type.Missing] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "#,##0.00";
                            else if (oTTChungChild.SelectSingleNode("KDLieu").InnerText == "datetime")
                                (m_Sheet.Columns[(count + TTChung_Others[oTTChungChild.SelectSingleNode("TTruong").InnerText]), Type.Missing] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "dd/MM/yyyy";
                            else
                                (m_Sheet.Columns[(count + TTChung_Others[oTTChungChild.SelectSingleNode("TTruong").InnerText]), Type.Missing] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "@";
                        }
                        PushColumnData(m_LastRow, rows, (count + TTChung_Others[oTTChungChild.SelectSingleNode("TTruong").InnerText]), (oTTChungChild.SelectSingleNode("DLieu") != null ? oTTChungChild.SelectSingleNode("DLieu").InnerText : ""));
                    }
                }
                // The party group starts after all general element columns and general extra
                // columns.
                count += TTChung_Others.Count;

                // The chosen party element must exist in every invoice. Otherwise SelectSingleNode
                // returns null and the loop throws.
                foreach (XmlNode oNMuaChild in datainvoiceXml.SelectSingleNode(".//DLHDon//NDHDon//" + regionName).ChildNodes)
                {
                    if (oNMuaChild.OfType<XmlNode>().Any(x => x.NodeType != XmlNodeType.Text))
                        continue;

                    if (!NMua_Columns.ContainsKey(oNMuaChild.Name))
                    {
                        NMua_Columns.Add(oNMuaChild.Name, (NMua_Columns.Count + 1));
                        (m_Sheet.Columns[(count + NMua_Columns[oNMuaChild.Name]), Type.Missing] as Microsoft.Office.Interop.Excel.Range).EntireColumn.Insert(Microsoft.Office.Interop.Excel.XlInsertShiftDirection.xlShiftToRight, Microsoft.Office.Interop.Excel.XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                        m_Sheet.Cells[2, (count + NMua_Columns[oNMuaChild.Name])] = oNMuaChild.Name;
                        (m_Sheet.Columns[(count + NMua_Columns[oNMuaChild.Name]), Type.Missing] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "@";
                    }
                    PushColumnData(m_LastRow, rows, (count + NMua_Columns[oNMuaChild.Name]), oNMuaChild.InnerText);
                }
                count += NMua_Columns.Count;

                // Party extra fields follow the same TTruong/KDLieu/DLieu rules as the general
                // extra fields.
                if (datainvoiceXml.SelectSingleNode(".//DLHDon//NDHDon//" + regionName + "//TTKhac") != null)
                {
                    foreach (XmlNode oNMuaChild in datainvoiceXml.SelectNodes(".//DLHDon//NDHDon//" + regionName + "//TTKhac//TTin"))
                    {
                        if (!NMua_Others.ContainsKey(oNMuaChild.SelectSingleNode("TTruong").InnerText))
                        {
                            NMua_Others.Add(oNMuaChild.SelectSingleNode("TTruong").InnerText, (NMua_Others.Count + 1));
                            (m_Sheet.Columns[(count + NMua_Others[oNMuaChild.SelectSingleNode("TTruong").InnerText]), Type.Missing] as Microsoft.Office.Interop.Excel.Range).EntireColumn.Insert(Microsoft.Office.Interop.Excel.XlInsertShiftDirection.xlShiftToRight, Microsoft.Office.Interop.Excel.XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                            m_Sheet.Cells[2, (count + NMua_Others[oNMuaChild.SelectSingleNode("TTruong").InnerText])] = oNMuaChild.SelectSingleNode("TTruong").InnerText;
                            if (oNMuaChild.SelectSingleNode("KDLieu").InnerText == "numeric")
                                (m_Sheet.Columns[(count + NMua_Others[oNMuaChild.SelectSingleNode("TTruong").InnerText]), Type.Missing] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "#,##0.00";
                            else if (oNMuaChild.SelectSingleNode("KDLieu").InnerText == "datetime")
                                (m_Sheet.Columns[(count + NMua_Others[oNMuaChild.SelectSingleNode("TTruong").InnerText]), Type.Missing] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "dd/MM/yyyy";
                            else
                                (m_Sheet.Columns[(count + NMua_Others[oNMuaChild.SelectSingleNode("TTruong").InnerText]), Type.Missing] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "@";
                        }
                        PushColumnData(m_LastRow, rows, (count + NMua_Others[oNMuaChild.SelectSingleNode("TTruong").InnerText]), (oNMuaChild.SelectSingleNode("DLieu") != null ? oNMuaChild.SelectSingleNode("DLieu").InnerText : ""));
                    }
                }
                // The extra 3 skips the tax columns, which sit between the party extras and the
                // invoice-level extras, matching taxOffset + 1 to + 3.
                count += NMua_Others.Count + 3;

                // Single slashes limit this to a TTKhac directly under DLHDon. The deeper TTKhac
                // blocks inside TTChung and the party element are not picked up a second time.
                if (datainvoiceXml.SelectSingleNode(".//DLHDon/TTKhac") != null)
                {
                    foreach (XmlNode oTTChungChild in datainvoiceXml.SelectNodes(".//DLHDon/TTKhac/TTin"))
                    {
                        if (!Others.ContainsKey(oTTChungChild.SelectSingleNode("TTruong").InnerText))
                        {
                            // New columns here are inserted after the tax columns, so they never
                            // shift the tax cells.
                            Others.Add(oTTChungChild.SelectSingleNode("TTruong").InnerText, (Others.Count + 1));
                            (m_Sheet.Columns[(count + Others[oTTChungChild.SelectSingleNode("TTruong").InnerText]), Type.Missing] as Microsoft.Office.Interop.Excel.Range).EntireColumn.Insert(Microsoft.Office.Interop.Excel.XlInsertShiftDirection.xlShiftToRight, Microsoft.Office.Interop.Excel.XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                            m_Sheet.Cells[2, (count + Others[oTTChungChild.SelectSingleNode("TTruong").InnerText])] = oTTChungChild.SelectSingleNode("TTruong").InnerText;
                            if (oTTChungChild.SelectSingleNode("KDLieu").InnerText == "numeric")
                                (m_Sheet.Columns[(count + Others[oTTChungChild.SelectSingleNode("TTruong").InnerText]), Type.Missing] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "#,##0.00";
                            else if (oTTChungChild.SelectSingleNode("KDLieu").InnerText == "datetime")
                                (m_Sheet.Columns[(count + Others[oTTChungChild.SelectSingleNode("TTruong").InnerText]), Type.Missing] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "dd/MM/yyyy";
                            else
                                (m_Sheet.Columns[(count + Others[oTTChungChild.SelectSingleNode("TTruong").InnerText]), Type.Missing] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "@";
                        }
                        PushColumnData(m_LastRow, rows, (count + Others[oTTChungChild.SelectSingleNode("TTruong").InnerText]), (oTTChungChild.SelectSingleNode("DLieu") != null ? oTTChungChild.SelectSingleNode("DLieu").InnerText : ""));
                    }
                }
                // The next invoice starts just below this invoice's rows.
                m_LastRow += rows;
                
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Must run after the last invoice, because the row 1 titles span the final column counts.
        /// For example, with counts 5, 2, 4 and 1 and two invoice-level extras, TTChung spans 1 to
        /// 7, the party title 8 to 12 and TTKhac 16 to 17. By then the LTSuat title has shifted to
        /// 13 to 15.
        /// </summary>
        private void CTKT_Stop()
        {
            // The general title is written only when there are element columns. The span then also
            // covers the general extra columns.
            if (TTChung_Columns.Count > 0)
            {
                m_Sheet.Cells[1, 1] = "TTChung";
                m_Sheet.Range[m_Sheet.Cells[1, 1] as Microsoft.Office.Interop.Excel.Range, m_Sheet.Cells[1, (TTChung_Columns.Count + TTChung_Others.Count)] as Microsoft.Office.Interop.Excel.Range].MergeCells = true;
            }

            // The party title starts one column after the general group and spans the party
            // element and extra columns.
            if (NMua_Columns.Count > 0)
            {
                m_Sheet.Cells[1, (TTChung_Columns.Count + TTChung_Others.Count + 1)] = (Excel_OutInvoice ? "NMua" : "NBan");
                m_Sheet.Range[m_Sheet.Cells[1, (TTChung_Columns.Count + TTChung_Others.Count + 1)] as Microsoft.Office.Interop.Excel.Range, m_Sheet.Cells[1, (TTChung_Columns.Count + TTChung_Others.Count + NMua_Columns.Count + NMua_Others.Count)] as Microsoft.Office.Interop.Excel.Range].MergeCells = true;
            }

            if (Others.Count > 0)
            {
                // The +4 skips the three tax columns, and the span ends at the last invoice-level
                // extra column.
                m_Sheet.Cells[1, (TTChung_Columns.Count + TTChung_Others.Count + NMua_Columns.Count + NMua_Others.Count + 4)] = "TTKhac";
                m_Sheet.Range[m_Sheet.Cells[1, (TTChung_Columns.Count + TTChung_Others.Count + NMua_Columns.Count + NMua_Others.Count + 4)] as Microsoft.Office.Interop.Excel.Range, m_Sheet.Cells[1, (TTChung_Columns.Count + TTChung_Others.Count + NMua_Columns.Count + NMua_Others.Count + Others.Count + 3)] as Microsoft.Office.Interop.Excel.Range].MergeCells = true;
            }

            // Align headers
            m_Sheet.Range[m_Sheet.Cells[1, 1] as Microsoft.Office.Interop.Excel.Range, m_Sheet.Cells[2, (TTChung_Columns.Count + TTChung_Others.Count + NMua_Columns.Count + NMua_Others.Count + Others.Count + 3)] as Microsoft.Office.Interop.Excel.Range].VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
            // Centers rows 1 and 2 across every column: all group counts plus the three tax
            // columns.
            m_Sheet.Range[m_Sheet.Cells[1, 1] as Microsoft.Office.Interop.Excel.Range, m_Sheet.Cells[2, (TTChung_Columns.Count + TTChung_Others.Count + NMua_Columns.Count + NMua_Others.Count + Others.Count + 3)] as Microsoft.Office.Interop.Excel.Range].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;

            Excel2Close();
        }
    }
}
