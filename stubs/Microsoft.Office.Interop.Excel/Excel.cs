// Stand-in for Microsoft Excel, which the program drives over COM through Microsoft.Office.Interop.Excel.
// Only the members the program uses. A workbook's cells live in memory in a ClosedXML workbook; when the
// program hands the workbook to the user (Visible = true) it is saved as %TEMP%\<sheet name>.xlsx, and
// Workbooks.Open reads an .xlsx file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlWindowState { xlMaximized }
    public enum XlVAlign { xlVAlignCenter }
    public enum XlHAlign { xlHAlignCenter }
    public enum XlInsertShiftDirection { xlShiftToRight }
    public enum XlInsertFormatOrigin { xlFormatFromRightOrBelow }
    // Colours as 0xBBGGRR.
    public enum XlRgbColor { rgbRed = 0x0000FF, rgbBlue = 0xFF0000 }

    public class Application
    {
        public bool DisplayAlerts { get; set; }
        public int SheetsInNewWorkbook { get; set; } = 1;
        public XlWindowState WindowState { get; set; }
        public Workbooks Workbooks { get; }

        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        public bool Visible
        {
            set
            {
                // Shown to the user: each open workbook is saved where it can be opened.
                if (value)
                    foreach (Workbook workbook in Workbooks.Items)
                        workbook.Book.SaveAs(Path.Combine(Path.GetTempPath(), workbook.Book.Worksheet(1).Name + ".xlsx"));
            }
        }

        public void Quit()
        {
            Workbooks.Close();
        }
    }

    public class Workbooks
    {
        private readonly Application application;
        internal readonly List<Workbook> Items = new List<Workbook>();

        internal Workbooks(Application application)
        {
            this.application = application;
        }

        public Workbook Add(object Template = null)
        {
            XLWorkbook book = new XLWorkbook();
            for (int i = 1; i <= application.SheetsInNewWorkbook; i++)
                book.AddWorksheet("Sheet" + i);
            Items.Add(new Workbook(book));
            return Items[Items.Count - 1];
        }

        // The parameters after Filename are accepted as the program passes them, and not used.
        public Workbook Open(string Filename, object p1 = null, object p2 = null, object p3 = null, object p4 = null,
            object p5 = null, object p6 = null, object p7 = null, object p8 = null, object p9 = null, object p10 = null,
            object p11 = null, object p12 = null, object p13 = null, object p14 = null, object p15 = null)
        {
            Items.Add(new Workbook(new XLWorkbook(Filename)));
            return Items[Items.Count - 1];
        }

        public void Close()
        {
            foreach (Workbook workbook in Items)
                workbook.Book.Dispose();
            Items.Clear();
        }
    }

    public class Workbook
    {
        internal readonly XLWorkbook Book;

        internal Workbook(XLWorkbook book)
        {
            Book = book;
        }

        public Sheets Worksheets { get { return new Sheets(Book); } }
        public Sheets Sheets { get { return new Sheets(Book); } }
    }

    public class Sheets
    {
        private readonly XLWorkbook book;

        internal Sheets(XLWorkbook book)
        {
            this.book = book;
        }

        public dynamic this[object Index] { get { return new Worksheet(book.Worksheet((int)Index)); } }
    }

    public class _Worksheet
    {
        internal readonly IXLWorksheet Sheet;

        internal _Worksheet(IXLWorksheet sheet)
        {
            Sheet = sheet;
        }

        public string Name { set { Sheet.Name = value; } }

        public Range Cells { get { return new Range(Sheet, Range.Kind.Cells, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber); } }
        public Range Columns { get { return new Range(Sheet, Range.Kind.Columns, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber); } }
        public Range Rows { get { return new Range(Sheet, Range.Kind.Rows, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber); } }
        // Range[Cell1, Cell2]: the default indexer of the whole sheet takes two cells or an A1 address.
        public Range Range { get { return Cells; } }

        public Range get_Range(object Cell1, object Cell2 = null)
        {
            return Cells.Span(Cell1, Cell2);
        }

        // The positional flags say what the user may still do on the protected sheet.
        public void Protect(object Password = null, object DrawingObjects = null, object Contents = null, object Scenarios = null,
            object UserInterfaceOnly = null, object AllowFormattingCells = null, object AllowFormattingColumns = null,
            object AllowFormattingRows = null, object AllowInsertingColumns = null, object AllowInsertingRows = null,
            object AllowInsertingHyperlinks = null, object AllowDeletingColumns = null, object AllowDeletingRows = null,
            object AllowSorting = null, object AllowFiltering = null, object AllowUsingPivotTables = null)
        {
            IXLSheetProtection protection = Password is string password ? Sheet.Protect(password) : Sheet.Protect();
            var allowed = new Dictionary<XLSheetProtectionElements, object>
            {
                { XLSheetProtectionElements.FormatCells, AllowFormattingCells },
                { XLSheetProtectionElements.FormatColumns, AllowFormattingColumns },
                { XLSheetProtectionElements.FormatRows, AllowFormattingRows },
                { XLSheetProtectionElements.InsertColumns, AllowInsertingColumns },
                { XLSheetProtectionElements.InsertRows, AllowInsertingRows },
                { XLSheetProtectionElements.InsertHyperlinks, AllowInsertingHyperlinks },
                { XLSheetProtectionElements.DeleteColumns, AllowDeletingColumns },
                { XLSheetProtectionElements.DeleteRows, AllowDeletingRows },
                { XLSheetProtectionElements.Sort, AllowSorting },
                { XLSheetProtectionElements.AutoFilter, AllowFiltering },
            };
            foreach (var element in allowed)
                if (element.Value is bool allow && allow)
                    protection.AllowElement(element.Key);
        }
    }

    public class Worksheet : _Worksheet
    {
        internal Worksheet(IXLWorksheet sheet) : base(sheet)
        {
        }
    }

    /// <summary>
    /// A block of cells (rows Row1..Row2, columns Col1..Col2). Its default indexer reads cells, columns or
    /// rows, after what the range was taken from.
    /// </summary>
    public class Range
    {
        internal enum Kind { Cells, Columns, Rows }

        private readonly IXLWorksheet sheet;
        private readonly Kind kind;
        private readonly int row1, col1, row2, col2;

        internal Range(IXLWorksheet sheet, Kind kind, int row1, int col1, int row2, int col2)
        {
            this.sheet = sheet;
            this.kind = kind;
            this.row1 = row1;
            this.col1 = col1;
            this.row2 = row2;
            this.col2 = col2;
        }

        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                if (RowIndex is Range || RowIndex is string)
                    return Span(RowIndex, ColumnIndex);
                int index = Convert.ToInt32(RowIndex);
                if (kind == Kind.Columns)
                    return new Range(sheet, Kind.Cells, row1, col1 + index - 1, row2, col1 + index - 1);
                if (kind == Kind.Rows)
                    return new Range(sheet, Kind.Cells, row1 + index - 1, col1, row1 + index - 1, col2);
                int column = col1 + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(sheet, Kind.Cells, row1 + index - 1, column, row1 + index - 1, column);
            }
            set
            {
                Range cell = this[RowIndex, ColumnIndex];
                cell.Put(value);
            }
        }

        // Excel reads typed text as a number or a date, unless the cell is text (@).
        private void Put(object value)
        {
            IXLCell cell = sheet.Cell(row1, col1);
            string format = cell.Style.NumberFormat.Format;
            if (value is string text && format != "@")
            {
                if (double.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out double number))
                    value = number;
                else if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime date))
                    value = date;
            }
            cell.Value = XLCellValue.FromObject(value, CultureInfo.CurrentCulture);
        }

        internal Range Span(object Cell1, object Cell2)
        {
            IXLRangeAddress a = Address(Cell1);
            IXLRangeAddress b = Cell2 == null || Cell2 is Missing ? a : Address(Cell2);
            return new Range(sheet, Kind.Cells,
                Math.Min(a.FirstAddress.RowNumber, b.FirstAddress.RowNumber), Math.Min(a.FirstAddress.ColumnNumber, b.FirstAddress.ColumnNumber),
                Math.Max(a.LastAddress.RowNumber, b.LastAddress.RowNumber), Math.Max(a.LastAddress.ColumnNumber, b.LastAddress.ColumnNumber));
        }

        private IXLRangeAddress Address(object cell)
        {
            return cell is Range range ? range.Block.RangeAddress : sheet.Range((string)cell).RangeAddress;
        }

        private IXLRange Block { get { return sheet.Range(row1, col1, row2, col2); } }

        private bool WholeColumns { get { return row1 == 1 && row2 == XLHelper.MaxRowNumber; } }
        private bool WholeRows { get { return col1 == 1 && col2 == XLHelper.MaxColumnNumber; } }

        internal IXLStyle Style
        {
            get
            {
                if (WholeColumns && WholeRows)
                    return sheet.Style;
                if (WholeColumns)
                    return sheet.Columns(col1, col2).Style;
                if (WholeRows)
                    return sheet.Rows(row1, row2).Style;
                return Block.Style;
            }
        }

        public Range Cells { get { return new Range(sheet, Kind.Cells, row1, col1, row2, col2); } }
        public Range EntireColumn { get { return new Range(sheet, Kind.Columns, 1, col1, XLHelper.MaxRowNumber, col2); } }
        public Font Font { get { return new Font(this); } }
        public Interior Interior { get { return new Interior(this); } }

        // Inserts as many columns as the range spans before it; the cells at and right of it move right.
        public object Insert(object Shift, object CopyOrigin)
        {
            sheet.Column(col1).InsertColumnsBefore(col2 - col1 + 1);
            return true;
        }

        public object AutoFit()
        {
            (WholeRows ? sheet.ColumnsUsed() : sheet.Columns(col1, col2)).AdjustToContents();
            return true;
        }

        public object NumberFormat { set { Style.NumberFormat.Format = (string)value; } }
        public object MergeCells { set { if ((bool)value) Block.Merge(); else Block.Unmerge(); } }
        // The program centres only.
        public object VerticalAlignment { set { Style.Alignment.Vertical = XLAlignmentVerticalValues.Center; } }
        public object HorizontalAlignment { set { Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; } }
        public object Locked { set { Style.Protection.Locked = (bool)value; } }

        // The program hides rows only.
        public object Hidden
        {
            set
            {
                if ((bool)value)
                    sheet.Rows(row1, row2).Hide();
                else
                    sheet.Rows(row1, row2).Unhide();
            }
        }

        // A 1-based [rows, columns] array of the cell values; blank cells are null.
        public object Value
        {
            get
            {
                Array values = Array.CreateInstance(typeof(object), new[] { row2 - row1 + 1, col2 - col1 + 1 }, new[] { 1, 1 });
                for (int r = row1; r <= row2; r++)
                    for (int c = col1; c <= col2; c++)
                    {
                        XLCellValue value = sheet.Cell(r, c).Value;
                        values.SetValue(value.IsBlank ? null : value.IsNumber ? value.GetNumber() : value.IsDateTime ? value.GetDateTime() : value.IsBoolean ? value.GetBoolean() : (object)value.ToString(), r - row1 + 1, c - col1 + 1);
                    }
                return values;
            }
        }
    }

    public class Font
    {
        private readonly Range range;

        internal Font(Range range)
        {
            this.range = range;
        }

        public object Color { set { range.Style.Font.FontColor = Colors.Of(value); } }
        public object Bold { set { range.Style.Font.Bold = (bool)value; } }
    }

    public class Interior
    {
        private readonly Range range;

        internal Interior(Range range)
        {
            this.range = range;
        }

        public object Color { set { range.Style.Fill.BackgroundColor = Colors.Of(value); } }
    }

    internal static class Colors
    {
        // An XlRgbColor or a 0xBBGGRR number, or a System.Drawing.Color.
        internal static XLColor Of(object value)
        {
            if (value is System.Drawing.Color color)
                return XLColor.FromArgb(color.R, color.G, color.B);
            int bgr = Convert.ToInt32(value);
            return XLColor.FromArgb(bgr & 0xFF, (bgr >> 8) & 0xFF, (bgr >> 16) & 0xFF);
        }
    }
}
