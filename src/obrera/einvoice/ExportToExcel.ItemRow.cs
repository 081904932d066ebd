/*
 * Holds the amounts for one row of an Excel export: a row index, revenue, two discounts and VAT
 * figures. Two constructors fill them, and the ExportToExcel part shown here is empty.
 */
using Microsoft.Office.Interop.Excel;
using System;
using Excel = Microsoft.Office.Interop.Excel;
using Sheet = Microsoft.Office.Interop.Excel._Worksheet;
using Window = System.Windows.Window;
using Exception = System.Exception;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
    }

    public class ItemRow
    {
        public int RowIndex;
        public decimal Revenue;
        public decimal Discount;
        /// <summary>
        /// Neither constructor sets Discount2 or VatAmount2, so they stay zero until assigned
        /// directly.
        /// </summary>
        public decimal Discount2;
        public decimal VatRate;
        public decimal VatAmount;
        public decimal VatAmount2;

        /// <summary>
        /// VatRate and VatAmount stay at zero here.
        /// </summary>
        public ItemRow(int rowIndex, decimal revenue, decimal discount)
        {
            RowIndex = rowIndex;
            Revenue = revenue;
            Discount = discount;
        }

        public ItemRow(int rowIndex, decimal revenue, decimal discount, decimal vatrate, decimal vatamount)
        {
            RowIndex = rowIndex;
            Revenue = revenue;
            Discount = discount;
            VatRate = vatrate;
            VatAmount = vatamount;
        }
    }
}
