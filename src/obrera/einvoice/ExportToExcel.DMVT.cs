using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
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
                        string key = (node.SelectSingleNode("MHHDVu") != null ? node.SelectSingleNode("MHHDVu").InnerText : "") + (node.SelectSingleNode("THHDVu") != null ? node.SelectSingleNode("THHDVu").InnerText : "");
                        if (!string.IsNullOrEmpty(key))
                        {
                            if (!this.CodeItems.Contains(key))
                            {
                                this.CodeItems.Add(key);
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
    }
}
