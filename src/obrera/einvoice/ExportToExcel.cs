/*
 * Runs one Excel export through three calls on a single instance: Export2Excel_Start opens a
 * hidden Excel instance with a one-sheet workbook and picks a layout, Export2Excel_Running hands
 * each record string to the writer for that layout, and Export2Excel_Stop finishes the sheet. All
 * three route on the same Excel_AccountingSoftware and Excel_Code, which the constructor sets.
 * Calling them in that order keeps the writer in step with the layout. The COM handles and row
 * counter declared here hold the session's state between those calls.
 */
using Microsoft.Office.Interop.Excel;
using Serilog;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        /// <summary>
        /// Row counter for the current sheet. Excel2Open sets it back to 1 on every open, so a
        /// Start that reuses this instance begins from the first row again.
        /// </summary>
        private int m_LastRow = 1;
        /// <summary>
        /// Assigned only in Excel2Open. Excel2Close reads this handle and m_Sheet, so calling Stop
        /// before Start fails with a NullReferenceException on the null handles.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application m_Excel;
        private Microsoft.Office.Interop.Excel.Workbook m_WorkBook;
        private Microsoft.Office.Interop.Excel.Worksheet m_Sheet;
        private IList<string> CodeItems;
        private IDictionary<string, int> Columns;
        private IDictionary<string, int> Others;
        private IDictionary<string, int> TTChung_Columns;
        private IDictionary<string, int> TTChung_Others;
        private IDictionary<string, int> NMua_Columns;
        private IDictionary<string, int> NMua_Others;
        private IDictionary<string, int> HHDVu_Columns;
        private IDictionary<string, int> HHDVu_Others;
        private IDictionary<string, int> TToan_Columns;
        private IDictionary<string, int> TToan_Others;
        /// <summary>
        /// Values compared against OBRERACloud, OBRERASoft and Misa. Any other value falls through
        /// to the generic DMDT, DMVT, KT and CTVT routing in Start, Running and Stop.
        /// </summary>
        private AccountingSoftware Excel_AccountingSoftware;
        private bool Excel_OutInvoice;
        /// <summary>
        /// Compared with the case-sensitive string ==. For example "bkhd" does not match "BKHD" and
        /// gets the default layout of its software. A null code matches nothing and also takes the
        /// default branch.
        /// </summary>
        private string Excel_Code;
        /// <summary>
        /// Becomes the worksheet name in Excel2Open. Because the field is public, a change made
        /// before Start still takes effect.
        /// </summary>
        public string Excel_Name;
        private bool Excel_Type;
        /// <summary>
        /// Public so callers can see whether an Excel instance was started. Only a rejected sheet
        /// name resets it, so it stays true after Stop.
        /// </summary>
        public bool ExcelIsRunning;

        /// <summary>
        /// Only stores the choices. Excel is not started until Export2Excel_Start calls Excel2Open.
        /// </summary>
        public ExportToExcel(AccountingSoftware accountingSoftware, bool outinvoice, string code, string name, bool type)
        {
            this.Excel_AccountingSoftware = accountingSoftware;
            this.Excel_OutInvoice = outinvoice;
            this.Excel_Code = code;
            this.Excel_Name = name;
            this.Excel_Type = type;
        }

        /// <summary>
        /// The order matters here. SheetsInNewWorkbook must be 1 before Workbooks.Add, so the new
        /// workbook holds exactly one sheet, and Worksheets[1] picks it.
        /// </summary>
        private void Excel2Open()
        {
            // The flag is set before the COM instance is created. Only a rejected sheet name below
            // clears it; it stays true if creation itself throws.
            this.ExcelIsRunning = true;
            // Excel starts hidden; this instance is quit here only if the sheet name is rejected,
            // and Excel2Close hands it to the user as a visible window.
            this.m_Excel = new Microsoft.Office.Interop.Excel.Application();
            this.m_Excel.DisplayAlerts = false;
            this.m_Excel.SheetsInNewWorkbook = 1;
            this.m_Excel.Visible = false;
            // Missing.Value asks Excel for a default blank workbook rather than one built from a
            // template file.
            this.m_WorkBook = this.m_Excel.Workbooks.Add(System.Reflection.Missing.Value);
            // COM worksheet collections are 1-based, so index 1 is the first and only sheet.
            this.m_Sheet = (Microsoft.Office.Interop.Excel.Worksheet)this.m_WorkBook.Worksheets[1];
            // Excel rejects sheet names longer than 31 characters or containing characters such as
            // / \ ? * [ ], so Excel_Name must already meet those rules or this assignment throws;
            // the hidden instance is then quit before the error goes on.
            try
            {
                this.m_Sheet.Name = this.Excel_Name;
            }
            catch (Exception)
            {
                this.m_Excel.Quit();
                this.ExcelIsRunning = false;
                throw;
            }
            this.m_LastRow = 1;
        }

        /// <summary>
        /// Finishes the sheet and hands Excel to the user. It neither saves nor quits, and it
        /// releases no COM object, so the workbook stays open until the user closes it.
        /// </summary>
        private void Excel2Close()
        {
            // Sizes every column to the content the Running calls wrote, so it must come after all
            // writing.
            this.m_Sheet.Columns.EntireColumn.AutoFit();
            // Only OBRERACloud sheets are locked, and never the BKHD listing. In positional
            // order the true flags allow formatting cells and columns, inserting rows, deleting
            // rows, sorting and filtering. Every other action stays blocked until the sheet is
            // unprotected with the same password.
            if (this.Excel_AccountingSoftware == AccountingSoftware.OBRERACloud && this.Excel_Code != "BKHD")
                this.m_Sheet.Protect("SHEET_PROTECTION_PASSWORD", Type.Missing, Type.Missing, Type.Missing, Type.Missing, true, true, Type.Missing, Type.Missing, true, Type.Missing, Type.Missing, true, true, true, Type.Missing);
            // Excel becomes visible only now, so the user never sees the sheet half filled.
            this.m_Excel.Visible = true;
            this.m_Excel.WindowState = XlWindowState.xlMaximized;
        }

        /// <summary>
        /// Excel2Open runs before any layout choice, so every code, even one with no layout, leaves
        /// an open Excel instance that Stop must close.
        /// </summary>
        public void Export2Excel_Start()
        {
            this.Excel2Open();
            // BKHD is tested before the software, so it wins under every software value.
            if (this.Excel_Code == "BKHD")
            {
                this.BKHD_Start();
            }
            else
            {
                if (this.Excel_AccountingSoftware == AccountingSoftware.OBRERACloud)
                {
                    if (this.Excel_Code == "DMDT")
                    {
                        this.S3TCLOUD_DMDT_Start();
                        return;
                    }
                    if (this.Excel_Code == "DMVT")
                    {
                        this.S3TCLOUD_DMVT_Start();
                        return;
                    }
                    // TMPC and NHBN, and CP for OBRERASoft, have no layout. The workbook stays
                    // empty, and Stop still makes it visible.
                    if ((this.Excel_Code == "TMPC") || (this.Excel_Code == "NHBN"))
                    {
                        return;
                    }
                    // OBRERACloud uses PKTK for accounting vouchers, while Misa and the generic
                    // branch use KT. The same string can therefore pick a different layout, or
                    // none, under another software value.
                    if (this.Excel_Code == "PKTK")
                    {
                        this.S3TCLOUD_CTKT_Start();
                        return;
                    }
                    if (this.Excel_Code == "PNMH")
                    {
                        this.S3TCLOUD_PNMH_Start();
                        return;
                    }
                    if (this.Excel_Code == "PNCP")
                    {
                        this.S3TCLOUD_PNCP_Start();
                        return;
                    }
                    // Any OBRERACloud code not listed above is written with the sales-voucher
                    // layout.
                    this.S3TCLOUD_CTBH_Start();
                    return;
                }
                if (this.Excel_AccountingSoftware == AccountingSoftware.OBRERASoft)
                {
                    if (this.Excel_Code == "DMDT")
                    {
                        this.S3TSOFT_DMDT_Start();
                        return;
                    }
                    if (this.Excel_Code == "DMVT")
                    {
                        this.S3TSOFT_DMVT_Start();
                        return;
                    }
                    // PC, BN and PK all share one layout. For example, OBRERASoft with "BN" starts
                    // S3TSOFT_CTKT_Start, exactly as "PC" does.
                    if (this.Excel_Code == "PC")
                    {
                        this.S3TSOFT_CTKT_Start();
                        return;
                    }
                    if (this.Excel_Code == "BN")
                    {
                        this.S3TSOFT_CTKT_Start();
                        return;
                    }
                    if (this.Excel_Code == "PK")
                    {
                        this.S3TSOFT_CTKT_Start();
                        return;
                    }
                    if (this.Excel_Code == "MH")
                    {
                        this.S3TSOFT_CTMH_Start();
                        return;
                    }
                    if (this.Excel_Code == "CP")
                    {
                        return;
                    }
                    this.S3TSOFT_CTBH_Start();
                    return;
                }
                // Misa with "KT" starts MISA_CTKT_Start, and any unmatched Misa code gets
                // MISA_CTBH_Start.
                if (this.Excel_AccountingSoftware == AccountingSoftware.Misa)
                {
                    if (this.Excel_Code == "DMDT")
                    {
                        this.MISA_DMDT_Start();
                        return;
                    }
                    if (this.Excel_Code == "DMVT")
                    {
                        this.MISA_DMVT_Start();
                        return;
                    }
                    if (this.Excel_Code == "KT")
                    {
                        this.MISA_CTKT_Start();
                        return;
                    }
                    if (this.Excel_Code == "MH")
                    {
                        this.MISA_CTMH_Start();
                        return;
                    }
                    this.MISA_CTBH_Start();
                    return;
                }
                // Reached for any software value other than the three above. For example, code
                // "KT" here starts CTKT_Start.
                if (this.Excel_Code == "DMDT")
                {
                    this.DMDT_Start();
                    return;
                }
                if (this.Excel_Code == "DMVT")
                {
                    this.DMVT_Start();
                    return;
                }
                if (this.Excel_Code == "KT")
                {
                    this.CTKT_Start();
                    return;
                }
                // The catch-all for the generic branch. Null and unknown codes get the CTVT
                // layout.
                this.CTVT_Start();
            }
        }

        /// <summary>
        /// Called once per record after Export2Excel_Start. The code chosen here must match the
        /// layout chosen at Start, so these branches mirror the Start routing. BKHD is checked
        /// first, as at Start; its rows come from BKHD_Running, so an invoice XML writes none.
        /// </summary>
        public void Export2Excel_Running(string datainvoice)
        {
            if (this.Excel_Code == "BKHD")
            {
                return;
            }
            if (this.Excel_AccountingSoftware == AccountingSoftware.OBRERACloud)
            {
                if (this.Excel_Code == "DMDT")
                {
                    this.S3TCLOUD_DMDT_Running(datainvoice);
                    return;
                }
                if (this.Excel_Code == "DMVT")
                {
                    this.S3TCLOUD_DMVT_Running(datainvoice);
                    return;
                }
                // These codes have no writer. Each record is dropped, in line with the empty
                // workbook left by Start.
                if ((this.Excel_Code == "TMPC") || (this.Excel_Code == "NHBN"))
                {
                    return;
                }
                if (this.Excel_Code == "PKTK")
                {
                    this.S3TCLOUD_CTKT_Running(datainvoice);
                    return;
                }
                if (this.Excel_Code == "PNMH")
                {
                    this.S3TCLOUD_PNMH_Running(datainvoice);
                    return;
                }
                if (this.Excel_Code == "PNCP")
                {
                    this.S3TCLOUD_PNCP_Running(datainvoice);
                    return;
                }
                this.S3TCLOUD_CTBH_Running(datainvoice);
                return;
            }
            if (this.Excel_AccountingSoftware == AccountingSoftware.OBRERASoft)
            {
                if (this.Excel_Code == "DMDT")
                {
                    this.S3TSOFT_DMDT_Running(datainvoice);
                    return;
                }
                if (this.Excel_Code == "DMVT")
                {
                    this.S3TSOFT_DMVT_Running(datainvoice);
                    return;
                }
                if (this.Excel_Code == "PC")
                {
                    this.S3TSOFT_CTKT_Running(datainvoice);
                    return;
                }
                if (this.Excel_Code == "BN")
                {
                    this.S3TSOFT_CTKT_Running(datainvoice);
                    return;
                }
                if (this.Excel_Code == "PK")
                {
                    this.S3TSOFT_CTKT_Running(datainvoice);
                    return;
                }
                if (this.Excel_Code == "MH")
                {
                    this.S3TSOFT_CTMH_Running(datainvoice);
                    return;
                }
                // CP under OBRERASoft drops each record, matching Start, which lays out nothing
                // for it.
                if (this.Excel_Code == "CP")
                {
                    return;
                }
                this.S3TSOFT_CTBH_Running(datainvoice);
                return;
            }
            if (this.Excel_AccountingSoftware == AccountingSoftware.Misa)
            {
                if (this.Excel_Code == "DMDT")
                {
                    this.MISA_DMDT_Running(datainvoice);
                    return;
                }
                if (this.Excel_Code == "DMVT")
                {
                    this.MISA_DMVT_Running(datainvoice);
                    return;
                }
                if (this.Excel_Code == "KT")
                {
                    this.MISA_CTKT_Running(datainvoice);
                    return;
                }
                if (this.Excel_Code == "MH")
                {
                    this.MISA_CTMH_Running(datainvoice);
                    return;
                }
                this.MISA_CTBH_Running(datainvoice);
                return;
            }
            // Reached only when the software is none of the three named values, mirroring the
            // generic routing in Start.
            if (this.Excel_Code == "DMDT")
            {
                this.DMDT_Running(datainvoice);
                return;
            }
            if (this.Excel_Code == "DMVT")
            {
                this.DMVT_Running(datainvoice);
                return;
            }
            if (this.Excel_Code == "KT")
            {
                this.CTKT_Running(datainvoice);
                return;
            }
            // Must stay the default here as well, because Start laid out every unmatched generic
            // code as CTVT.
            this.CTVT_Running(datainvoice);
        }

        /// <summary>
        /// There is no check of ExcelIsRunning, so a second Stop runs Excel2Close again on a sheet
        /// that may already be protected or closed by the user.
        /// </summary>
        public void Export2Excel_Stop()
        {
            // BKHD goes to BKHD_Stop instead of Excel2Close. Whatever display or protection
            // happens for that listing is up to BKHD_Stop.
            if (this.Excel_Code == "BKHD")
            {
                this.BKHD_Stop();
            }
            else
            {
                // All three named software families end the same way: autofit, optional protection
                // for OBRERACloud, and showing the window.
                if (this.Excel_AccountingSoftware == AccountingSoftware.OBRERACloud)
                {
                    this.Excel2Close();
                    return;
                }
                if (this.Excel_AccountingSoftware == AccountingSoftware.OBRERASoft)
                {
                    this.Excel2Close();
                    return;
                }
                if (this.Excel_AccountingSoftware == AccountingSoftware.Misa)
                {
                    this.Excel2Close();
                    return;
                }
                // The codes are tested in a different order than in Start, but they are distinct
                // strings, so each code still reaches the Stop that matches its Start.
                if (this.Excel_Code == "KT")
                {
                    this.CTKT_Stop();
                    return;
                }
                if (this.Excel_Code == "DMVT")
                {
                    this.DMVT_Stop();
                    return;
                }
                if (this.Excel_Code == "DMDT")
                {
                    this.DMDT_Stop();
                    return;
                }
                // Every other code was laid out as CTVT by Start.
                this.CTVT_Stop();
            }
        }
    }
}
