/*
 * Writes e-invoice XML into an Excel sheet as a wide table whose columns grow as new field names
 * appear. CTVT_Start resets the state, CTVT_Running is called once per invoice string, and
 * CTVT_Stop labels the header groups before calling Excel2Close. The seven dictionaries map each
 * field name to a 1-based position inside one of four column groups, laid out left to right as
 * TTChung, the NMua or NBan party, HHDVu items and top-level TTKhac, and every column index is an
 * offset summed from the counts of the groups to its left. Row 1 holds group labels, row 2 field
 * names, and data starts at row 3, tracked across invoices by m_LastRow. CTVT_Start must run
 * first, as it creates the dictionaries the other two methods read.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        /// <summary>
        /// Resets per-export state. The dictionaries then persist across every CTVT_Running call,
        /// so a field seen in one invoice keeps its column for later invoices.
        /// </summary>
        private void CTVT_Start()
        {
            // Rows 1 and 2 are header rows, so the first invoice writes from row 3.
            m_LastRow = 3;
            TTChung_Columns = new Dictionary<string, int>();
            TTChung_Others = new Dictionary<string, int>();
            NMua_Columns = new Dictionary<string, int>();
            NMua_Others = new Dictionary<string, int>();
            HHDVu_Columns = new Dictionary<string, int>();
            HHDVu_Others = new Dictionary<string, int>();
            Others = new Dictionary<string, int>();
        }
        /// <summary>
        /// Writes one invoice as one row per HHDVu item whose TChat is 1 or 2, then writes the
        /// invoice-level groups. Items are handled before the header groups even though their
        /// columns sit to the right. Columns inserted later into the left groups shift the item
        /// columns along, so the stored positions stay consistent.
        /// </summary>
        private void CTVT_Running(string datainvoice)
        {
            int offset = 0;
            // Chooses which party element fills the second group. Its fields are kept in the NMua
            // dictionaries whichever tag is read.
            var n_tag = Excel_OutInvoice ? "NMua" : "NBan";
            try
            {
                var doc = new XmlDocument();
                doc.LoadXml(datainvoice);

                // Invoices whose total is empty or zero produce no rows. A missing total node
                // throws to the caller.
                if(string.IsNullOrEmpty(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText) || decimal.Parse(doc.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText) == 0)
                        return;

                // Counts the rows written for this invoice. It becomes the row count passed to
                // PushColumnData and the amount m_LastRow advances by.
                int rowCounter = 0;
                // Running sums that are passed to Allocate once all items are read.
                decimal TChat1thTien = 0, TChat3thTien = 0, TChat3stckhau = 0;
                // Holds the row number and the ThTien and STCKhau amounts of each written item,
                // for Allocate.
                IList<ItemRow> items = new List<ItemRow>();

                foreach (XmlNode node in doc.SelectNodes(".//DLHDon//NDHDon//DSHHDVu//HHDVu"))
                {
                    // TChat 1 and 2 items get a row, and TChat 3 items only feed the totals. Any
                    // other value is skipped, and a missing TChat element throws.
                    if (node.SelectSingleNode("TChat").InnerText is "1" or "2")
                    {
                        // HHDVu columns start after the TTChung and party groups as they stand at
                        // this moment. Example: 4 TTChung, 1 TTChung extra, 3 party and 0 party
                        // extra columns give offset 8, so the first item field lands in column 9.
                        offset = TTChung_Columns.Count + TTChung_Others.Count + NMua_Columns.Count + NMua_Others.Count;
                        foreach (XmlNode sub in node.ChildNodes)
                        {
                            // Takes only leaf elements, those with no child other than text, so
                            // nested blocks such as TTKhac are handled separately. An empty
                            // element counts as a leaf and writes an empty cell.
                            if (!sub.ChildNodes.OfType<XmlNode>().Any(x => x.NodeType != XmlNodeType.Text))
                            {
                                if (!HHDVu_Columns.ContainsKey(sub.Name))
                                {
                                    // A new name gets the next 1-based slot in its group, and a
                                    // repeated name reuses its first slot.
                                    HHDVu_Columns.Add(sub.Name, HHDVu_Columns.Count + 1);
                                    // Inserting rather than overwriting shifts every column to its
                                    // right, including later groups and data already written for
                                    // earlier invoices. Their dictionary positions therefore still
                                    // match once the offsets grow.
                                    m_Sheet.Columns[(offset) + HHDVu_Columns[sub.Name]].EntireColumn.Insert(XlInsertShiftDirection.xlShiftToRight, XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                                    // Row 2 carries the field name. The column is formatted as
                                    // text, so values keep their exact characters.
                                    m_Sheet.Cells[(2), (offset) + HHDVu_Columns[sub.Name]] = sub.Name;
                                    (m_Sheet.Columns[(offset) + HHDVu_Columns[sub.Name]]).NumberFormat = "@";
                                }
                                m_Sheet.Cells[(m_LastRow + rowCounter), (offset) + HHDVu_Columns[sub.Name]] = sub.InnerText;
                            }
                        }

                        // A missing or empty ThTien or STCKhau counts as 0. Non-numeric text makes
                        // decimal.Parse throw, which ends the invoice before m_LastRow moves.
                        items.Add(new ItemRow(m_LastRow + rowCounter, (node.SelectSingleNode("ThTien") != null && !string.IsNullOrEmpty(node.SelectSingleNode("ThTien").InnerText)) ? decimal.Parse(node.SelectSingleNode("ThTien").InnerText) : 0, (node.SelectSingleNode("STCKhau") != null && !string.IsNullOrEmpty(node.SelectSingleNode("STCKhau").InnerText)) ? decimal.Parse(node.SelectSingleNode("STCKhau").InnerText) : 0));

                        // Item TTKhac columns follow the item's leaf columns inside the HHDVu
                        // group.
                        offset += HHDVu_Columns.Count;
                        if(node.SelectSingleNode("TTKhac") != null)
                        {
                            foreach(XmlNode ttk in node.SelectNodes("TTKhac//TTin"))
                            {
                                // These columns are keyed by the TTruong text, not by the element
                                // name. A TTin entry without TTruong throws.
                                if (!HHDVu_Others.ContainsKey(ttk.SelectSingleNode("TTruong").InnerText))
                                {
                                    HHDVu_Others.Add(ttk.SelectSingleNode("TTruong").InnerText, HHDVu_Others.Count + 1);
                                    m_Sheet.Columns[(offset) + HHDVu_Others[ttk.SelectSingleNode("TTruong").InnerText]].EntireColumn.Insert(XlInsertShiftDirection.xlShiftToRight, XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                                    m_Sheet.Cells[(2), (offset) + HHDVu_Others[ttk.SelectSingleNode("TTruong").InnerText]] = ttk.SelectSingleNode("TTruong").InnerText;
                                    // The number format is chosen from KDLieu only when the column
                                    // is first created. Later entries with a different KDLieu keep
                                    // the first format.
                                    if (ttk.SelectSingleNode("KDLieu").InnerText == "numeric")
                                    {
                                        (m_Sheet.Columns[(offset) + HHDVu_Others[ttk.SelectSingleNode("TTruong").InnerText]]).NumberFormat = "#,##0.00";
                                    }
                                    else if (ttk.SelectSingleNode("KDLieu").InnerText == "datetime")
                                    {
                                        (m_Sheet.Columns[(offset) + HHDVu_Others[ttk.SelectSingleNode("TTruong").InnerText]]).NumberFormat = "dd/MM/yyyy";
                                    }
                                    else
                                        (m_Sheet.Columns[(offset) + HHDVu_Others[ttk.SelectSingleNode("TTruong").InnerText]]).NumberFormat = "@";
                                }
                                // A missing DLieu writes an empty string.
                                m_Sheet.Cells[(m_LastRow + rowCounter), (offset) + HHDVu_Others[ttk.SelectSingleNode("TTruong").InnerText]] = (ttk.SelectSingleNode("DLieu") != null) ? ttk.SelectSingleNode("DLieu").InnerText : "";
                            }
                        }

                        // Moves to the next item row only after all of this item's cells are
                        // written.
                        rowCounter++;
                        TChat1thTien += (node.SelectSingleNode("ThTien") != null && !string.IsNullOrEmpty(node.SelectSingleNode("ThTien").InnerText)) ? decimal.Parse(node.SelectSingleNode("ThTien").InnerText) : 0;
                        TChat3stckhau += (node.SelectSingleNode("STCKhau") != null && !string.IsNullOrEmpty(node.SelectSingleNode("STCKhau").InnerText)) ? decimal.Parse(node.SelectSingleNode("STCKhau").InnerText) : 0;
                    }
                    else if (node.SelectSingleNode("TChat").InnerText == "3")
                    {
                        // TChat 3 items write no row. Their ThTien is added to both TChat3thTien
                        // and TChat3stckhau.
                        TChat3thTien += (node.SelectSingleNode("ThTien") != null && !string.IsNullOrEmpty(node.SelectSingleNode("ThTien").InnerText)) ? decimal.Parse(node.SelectSingleNode("ThTien").InnerText) : 0;
                        TChat3stckhau += (node.SelectSingleNode("ThTien") != null && !string.IsNullOrEmpty(node.SelectSingleNode("ThTien").InnerText)) ? decimal.Parse(node.SelectSingleNode("ThTien").InnerText) : 0;
                    }
                }

                // Allocate runs only when both the type 1/2 total and the type 3 total are
                // non-zero. Its last argument is TChat3stckhau minus TChat3thTien.
                if(TChat1thTien != 0 && TChat3thTien != 0)
                {
                    Allocate(items, TChat1thTien, TChat3stckhau, TChat3stckhau - TChat3thTien);
                }

                // The header groups restart from column 1, so TTChung positions are absolute.
                offset = 0;
                foreach (XmlNode node in doc.SelectSingleNode(".//DLHDon//TTChung").ChildNodes)
                {
                    if (!node.ChildNodes.OfType<XmlNode>().Any(x => x.NodeType != XmlNodeType.Text))
                    {
                        if (!TTChung_Columns.ContainsKey(node.Name))
                        {
                            TTChung_Columns.Add(node.Name, TTChung_Columns.Count + 1);
                            m_Sheet.Columns[(offset) + TTChung_Columns[node.Name]].EntireColumn.Insert(XlInsertShiftDirection.xlShiftToRight, XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                            m_Sheet.Cells[(2), (offset) + TTChung_Columns[node.Name]] = node.Name;
                            (m_Sheet.Columns[(offset) + TTChung_Columns[node.Name]]).NumberFormat = "@";
                        }
                        // PushColumnData receives this invoice's first row and item count along
                        // with the column, which ties invoice-level values to this invoice's rows.
                        PushColumnData(m_LastRow, rowCounter, (offset) + TTChung_Columns[node.Name], node.InnerText);
                    }
                }

                // TTChung TTKhac entries sit right after the TTChung leaf columns.
                offset += TTChung_Columns.Count;
                if(doc.SelectSingleNode(".//DLHDon//TTChung//TTKhac") != null)
                {
                    foreach(XmlNode node in doc.SelectNodes(".//DLHDon//TTChung//TTKhac//TTin"))
                    {
                        if (!TTChung_Others.ContainsKey(node.SelectSingleNode("TTruong").InnerText))
                        {
                            TTChung_Others.Add(node.SelectSingleNode("TTruong").InnerText, TTChung_Others.Count + 1);
                            m_Sheet.Columns[(offset) + TTChung_Others[node.SelectSingleNode("TTruong").InnerText]].EntireColumn.Insert(XlInsertShiftDirection.xlShiftToRight, XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                            m_Sheet.Cells[(2), (offset) + TTChung_Others[node.SelectSingleNode("TTruong").InnerText]] = node.SelectSingleNode("TTruong").InnerText;
                            if (node.SelectSingleNode("KDLieu").InnerText == "numeric")
                            {
                                (m_Sheet.Columns[(offset) + TTChung_Others[node.SelectSingleNode("TTruong").InnerText]]).NumberFormat = "#,##0.00";
                            }
                            else if (node.SelectSingleNode("KDLieu").InnerText == "datetime")
                            {
                                (m_Sheet.Columns[(offset) + TTChung_Others[node.SelectSingleNode("TTruong").InnerText]]).NumberFormat = "dd/MM/yyyy";
                            }
                            else
                                (m_Sheet.Columns[(offset) + TTChung_Others[node.SelectSingleNode("TTruong").InnerText]]).NumberFormat = "@";
                        }

                        PushColumnData(m_LastRow, rowCounter, (offset) + TTChung_Others[node.SelectSingleNode("TTruong").InnerText], (node.SelectSingleNode("DLieu") != null) ? node.SelectSingleNode("DLieu").InnerText : "");
                    }
                }

                offset += TTChung_Others.Count;

                // Throws if the chosen party element is missing.
                foreach (XmlNode node in doc.SelectSingleNode(string.Concat(".//DLHDon//NDHDon//", n_tag)).ChildNodes)
                {
                    if (!node.ChildNodes.OfType<XmlNode>().Any(x => x.NodeType != XmlNodeType.Text))
                    {
                        if (!NMua_Columns.ContainsKey(node.Name))
                        {
                            NMua_Columns.Add(node.Name, NMua_Columns.Count + 1);
                            m_Sheet.Columns[(offset) + NMua_Columns[node.Name]].EntireColumn.Insert(XlInsertShiftDirection.xlShiftToRight, XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                            m_Sheet.Cells[(2), (offset) + NMua_Columns[node.Name]] = node.Name;
                            (m_Sheet.Columns[(offset) + NMua_Columns[node.Name]]).NumberFormat = "@";
                        }
                        PushColumnData(m_LastRow, rowCounter, (offset) + NMua_Columns[node.Name], node.InnerText);
                    }
                }
                // Party TTKhac columns follow the party's leaf columns.
                offset += NMua_Columns.Count;

                if(doc.SelectSingleNode(string.Concat(".//DLHDon//NDHDon//", n_tag, "//TTKhac")) != null)
                {
                    foreach (XmlNode node in doc.SelectNodes(string.Concat(".//DLHDon//NDHDon//", n_tag, "//TTKhac//TTin")))
                    {
                        if (!NMua_Others.ContainsKey(node.SelectSingleNode("TTruong").InnerText))
                        {
                            NMua_Others.Add(node.SelectSingleNode("TTruong").InnerText, NMua_Others.Count + 1);
                            m_Sheet.Columns[(offset) + NMua_Others[node.SelectSingleNode("TTruong").InnerText]].EntireColumn.Insert(XlInsertShiftDirection.xlShiftToRight, XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                            m_Sheet.Cells[(2), (offset) + NMua_Others[node.SelectSingleNode("TTruong").InnerText]] = node.SelectSingleNode("TTruong").InnerText;
                            if (node.SelectSingleNode("KDLieu").InnerText == "numeric")
                            {
                                (m_Sheet.Columns[(offset) + NMua_Others[node.SelectSingleNode("TTruong").InnerText]]).NumberFormat = "#,##0.00";
                            }
                            else if (node.SelectSingleNode("KDLieu").InnerText == "datetime")
                            {
                                (m_Sheet.Columns[(offset) + NMua_Others[node.SelectSingleNode("TTruong").InnerText]]).NumberFormat = "dd/MM/yyyy";
                            }
                            else
                                (m_Sheet.Columns[(offset) + NMua_Others[node.SelectSingleNode("TTruong").InnerText]]).NumberFormat = "@";
                        }

                        PushColumnData(m_LastRow, rowCounter, (offset) + NMua_Others[node.SelectSingleNode("TTruong").InnerText], (node.SelectSingleNode("DLieu") != null) ? node.SelectSingleNode("DLieu").InnerText : "");
                    }
                }

                // Skips the party extras and the whole HHDVu group, item extras included, so
                // top-level TTKhac columns form the last group.
                offset += NMua_Others.Count + HHDVu_Columns.Count + HHDVu_Others.Count;

                // Single slashes select only a TTKhac directly under DLHDon. TTKhac blocks nested
                // in TTChung, the party or the items are not picked up here.
                if (doc.SelectSingleNode(".//DLHDon/TTKhac") != null)
                {
                    foreach (XmlNode node in doc.SelectNodes(".//DLHDon/TTKhac/TTin"))
                    {
                        if (!Others.ContainsKey(node.SelectSingleNode("TTruong").InnerText))
                        {
                            Others.Add(node.SelectSingleNode("TTruong").InnerText, Others.Count + 1);
                            m_Sheet.Columns[(offset) + Others[node.SelectSingleNode("TTruong").InnerText]].EntireColumn.Insert(XlInsertShiftDirection.xlShiftToRight, XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                            m_Sheet.Cells[(2), (offset) + Others[node.SelectSingleNode("TTruong").InnerText]] = node.SelectSingleNode("TTruong").InnerText;
                            if (node.SelectSingleNode("KDLieu").InnerText == "numeric")
                            {
                                (m_Sheet.Columns[(offset) + Others[node.SelectSingleNode("TTruong").InnerText]]).NumberFormat = "#,##0.00";
                            }
                            else if (node.SelectSingleNode("KDLieu").InnerText == "datetime")
                            {
                                (m_Sheet.Columns[(offset) + Others[node.SelectSingleNode("TTruong").InnerText]]).NumberFormat = "dd/MM/yyyy";
                            }
                            else
                                (m_Sheet.Columns[(offset) + Others[node.SelectSingleNode("TTruong").InnerText]]).NumberFormat = "@";
                        }
                        PushColumnData(m_LastRow, rowCounter, (offset) + Others[node.SelectSingleNode("TTruong").InnerText], (node.SelectSingleNode("DLieu") != null) ? node.SelectSingleNode("DLieu").InnerText : "");
                    }
                }
                // m_LastRow only moves forward after the whole invoice is written. An exception part
                // way is passed on to the caller, which ends the export.
                m_LastRow += rowCounter;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Labels row 1 over each group that has columns and merges the label across that group's
        /// span. Example: counts of TTChung 4+1, party 3+0, HHDVu 6+2 and others 1 give merges over
        /// columns 1–5, 6–8, 9–16 and 17.
        /// </summary>
        void CTVT_Stop()
        {
            // Each of the first three groups is tested on its leaf-column count alone, but the
            // merged span also covers that group's TTKhac columns.
            if (TTChung_Columns.Count > 0)
            {
                m_Sheet.Cells[1, 1] = "TTChung";
                m_Sheet.get_Range(m_Sheet.Cells[1, 1], m_Sheet.Cells[1, TTChung_Columns.Count + TTChung_Others.Count]).MergeCells = true;
            }

            if (NMua_Columns.Count > 0)
            {
                // The label follows Excel_OutInvoice as it is now, the same flag that chose which
                // party element was read.
                m_Sheet.Cells[1, TTChung_Columns.Count + TTChung_Others.Count + 1] = (Excel_OutInvoice == true) ? "NMua" : "NBan";
                m_Sheet.get_Range(m_Sheet.Cells[1, TTChung_Columns.Count + TTChung_Others.Count + 1], m_Sheet.Cells[1, TTChung_Columns.Count + TTChung_Others.Count + NMua_Columns.Count + NMua_Others.Count]).MergeCells = true;
            }

            if (HHDVu_Columns.Count > 0)
            {
                m_Sheet.Cells[1, TTChung_Columns.Count + TTChung_Others.Count + NMua_Columns.Count + NMua_Others.Count + 1] = "HHDVu";
                m_Sheet.get_Range(m_Sheet.Cells[1, TTChung_Columns.Count + TTChung_Others.Count + NMua_Columns.Count + NMua_Others.Count + 1], m_Sheet.Cells[1, TTChung_Columns.Count + TTChung_Others.Count + NMua_Columns.Count + NMua_Others.Count + HHDVu_Columns.Count + HHDVu_Others.Count]).MergeCells = true;
            }

            if (Others.Count > 0)
            {
                m_Sheet.Cells[1, TTChung_Columns.Count + TTChung_Others.Count + NMua_Columns.Count + NMua_Others.Count + HHDVu_Columns.Count + HHDVu_Others.Count + 1] = "TTKhac";
                m_Sheet.get_Range(m_Sheet.Cells[1, TTChung_Columns.Count + TTChung_Others.Count + NMua_Columns.Count + NMua_Others.Count + HHDVu_Columns.Count + HHDVu_Others.Count + 1], m_Sheet.Cells[1, TTChung_Columns.Count + TTChung_Others.Count + NMua_Columns.Count + NMua_Others.Count + HHDVu_Columns.Count + HHDVu_Others.Count + Others.Count]).MergeCells = true;
            }

            // Alignment covers the two header rows across the sum of every group's column counts;
            // with all counts zero the range stays on column 1.
            m_Sheet.get_Range(m_Sheet.Cells[1, 1], m_Sheet.Cells[2, Math.Max(1, TTChung_Columns.Count + TTChung_Others.Count + NMua_Columns.Count + NMua_Others.Count + HHDVu_Columns.Count + HHDVu_Others.Count + Others.Count)]).VerticalAlignment = XlVAlign.xlVAlignCenter;
            m_Sheet.get_Range(m_Sheet.Cells[1, 1], m_Sheet.Cells[2, Math.Max(1, TTChung_Columns.Count + TTChung_Others.Count + NMua_Columns.Count + NMua_Others.Count + HHDVu_Columns.Count + HHDVu_Others.Count + Others.Count)]).HorizontalAlignment = XlHAlign.xlHAlignCenter;

            // Runs after the header labels and alignment are applied.
            this.Excel2Close();
        }
    }
}
