/*
 * Writes partner data from invoice XML into an Excel sheet, one row per distinct partner, adding
 * columns as new fields appear. DMDT_Start resets the row cursor and the column maps. DMDT_Running
 * is then called once per invoice XML string. DMDT_Stop centres the header row and closes through
 * Excel2Close. Plain leaf elements of the partner node fill a block of columns from column 1,
 * followed by a block of TTKhac fields keyed by TTruong. Columns and Others keep column positions
 * across calls, so later invoices reuse them.
 */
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
        void DMDT_Start()
        {
            // Row 1 holds the headers, so data starts at row 2.
            m_LastRow = 2;
            CodeItems = new List<string>();
            Columns = new Dictionary<string, int>();
            Others = new Dictionary<string, int>();
        }

        void DMDT_Running(string datainvoice)
        {
            int ColumnCount = 0;
            // When Excel_OutInvoice is true the NMua node is read, otherwise the NBan node.
            string partner = this.Excel_OutInvoice ? "NMua" : "NBan";
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(datainvoice);

                // Partners are deduplicated by name and tax code, so two partners with the same Ten
                // but different tax codes each get a row.
                string key = xmlDoc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Ten")?.InnerText + "|" + (xmlDoc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MST") != null ? xmlDoc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MST").InnerText : "");
                if (this.CodeItems.Contains(key))
                    return;
                // The key is recorded before any cell is written; a later failure is passed on to
                // the caller and ends the export.
                this.CodeItems.Add(key);

                foreach (XmlNode xn in xmlDoc.SelectSingleNode(".//DLHDon//NDHDon//" + partner).ChildNodes)
                {
                    // Only children whose content is text alone, or empty, become columns; nested
                    // elements such as TTKhac are skipped here and handled below.
                    if (!xn.ChildNodes.OfType<XmlNode>().Any(x => x.NodeType != XmlNodeType.Text))
                    {
                        if (!this.Columns.ContainsKey(xn.Name))
                        {
                            // The new field takes the next position in the plain block, so the
                            // third new field gets column 3. Inserting a whole column there shifts
                            // any TTKhac columns already placed one to the right, which keeps the
                            // plain block in front of them.
                            this.Columns.Add(xn.Name, this.Columns.Count + 1);
                            (m_Sheet.Columns[this.Columns[xn.Name]] as Microsoft.Office.Interop.Excel.Range).EntireColumn.Insert(XlInsertShiftDirection.xlShiftToRight, XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                            // The header goes in row 1, and the column is then given the text
                            // format "@", so values are kept as entered.
                            m_Sheet.Cells[1, this.Columns[xn.Name]] = xn.Name;
                            (m_Sheet.Columns[this.Columns[xn.Name]] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "@";
                        }
                        m_Sheet.Cells[m_LastRow, this.Columns[xn.Name]] = xn.InnerText;
                    }
                }
                if (xmlDoc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//TTKhac") != null)
                {
                    // ColumnCount is read after this invoice's plain columns are added, so a
                    // TTKhac field with Others index k lands at plain count + k. With 5 plain
                    // columns, the second TTKhac field goes in column 7.
                    ColumnCount = Columns.Count;
                    foreach (XmlNode xn in xmlDoc.SelectNodes(".//DLHDon//NDHDon//" + partner + "//TTKhac//TTin"))
                    {
                        if (!this.Others.ContainsKey(xn.SelectSingleNode("TTruong").InnerText))
                        {
                            this.Others.Add(xn.SelectSingleNode("TTruong").InnerText, this.Others.Count + 1);
                            (m_Sheet.Columns[ColumnCount + this.Others[xn.SelectSingleNode("TTruong").InnerText]] as Microsoft.Office.Interop.Excel.Range).EntireColumn.Insert(XlInsertShiftDirection.xlShiftToRight, XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                            m_Sheet.Cells[1, ColumnCount + this.Others[xn.SelectSingleNode("TTruong").InnerText]] = xn.SelectSingleNode("TTruong").InnerText;
                            // KDLieu sets the number format only when the field's column is first
                            // created. A later invoice with another KDLieu for the same TTruong
                            // keeps the first format.
                            if (xn.SelectSingleNode("KDLieu").InnerText == "numeric")
                                (m_Sheet.Columns[ColumnCount + this.Others[xn.SelectSingleNode("TTruong").InnerText]] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "#,##0.00";
                            else if (xn.SelectSingleNode("KDLieu").InnerText == "datetime")
                                (m_Sheet.Columns[ColumnCount + this.Others[xn.SelectSingleNode("TTruong").InnerText]] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "dd/MM/yyyy";
                            else
                                (m_Sheet.Columns[ColumnCount + this.Others[xn.SelectSingleNode("TTruong").InnerText]] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "@";
                        }
                        // A TTin without a DLieu child writes an empty string.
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
            // Excel2Close comes after the header formatting, so DMDT_Stop must be the last call.
            this.Excel2Close();
        }
    }
}
