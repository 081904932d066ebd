using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using ClosedXML.Excel;
using obrera.einvoice;
using obrera.einvoice.Models;
using Xunit;

namespace obrera.einvoice.Tests
{
    // The export as EHOADON_MainBody.Export drives it, on an en-US thread; the result is read back from the
    // .xlsx the Excel stand-in saves when the sheet is handed to the user.
    public class ExportToExcelTests
    {
        private static string Line(string tchat, string code, string name, string thtien, string tthue, string more = "")
        {
            return "<HHDVu><TChat>" + tchat + "</TChat><MHHDVu>" + code + "</MHHDVu><THHDVu>" + name + "</THHDVu><DVTinh>cái</DVTinh>"
                + "<SLuong>1</SLuong><DGia>" + thtien + "</DGia><ThTien>" + thtien + "</ThTien><TSuat>10%</TSuat><TThue>" + tthue + "</TThue>" + more + "</HHDVu>";
        }

        private static string Invoice(string shdon, string lines, string tcthue, string tthue)
        {
            return "<HDon><DLHDon><TTChung><KHMSHDon>1</KHMSHDon><KHHDon>C24TAA</KHHDon><SHDon>" + shdon + "</SHDon>"
                + "<NLap>2024-03-15</NLap><DVTTe>VND</DVTTe><TGia>1</TGia><HTTToan>TM/CK</HTTToan></TTChung><NDHDon>"
                + "<NBan><Ten>Công ty Bán</Ten><MST>0100000001</MST></NBan>"
                + "<NMua><Ten>Công ty Mua</Ten><MST>0100000002</MST><DChi>Hà Nội</DChi></NMua>"
                + "<DSHHDVu>" + lines + "</DSHHDVu><TToan><THTTLTSuat><LTSuat><TSuat>10%</TSuat><ThTien>" + tcthue + "</ThTien><TThue>" + tthue + "</TThue></LTSuat></THTTLTSuat>"
                + "<TgTCThue>" + tcthue + "</TgTCThue><TgTThue>" + tthue + "</TgTThue><TgTTTBSo>" + (decimal.Parse(tcthue) + decimal.Parse(tthue)) + "</TgTTTBSo></TToan>"
                + "</NDHDon></DLHDon></HDon>";
        }

        private static readonly string Sale = Invoice("123", Line("1", "hh01", "Hàng A", "1000", "100") + Line("1", "hh02", "Hàng B", "2000", "200"), "3000", "300");

        // The sheet Excel2Close hands to the user, saved by the stand-in as %TEMP%/<sheet name>.xlsx.
        private static IXLWorksheet Saved(string name)
        {
            var file = Path.Combine(Path.GetTempPath(), name + ".xlsx");
            var saved = new MemoryStream(File.ReadAllBytes(file));
            File.Delete(file);
            return new XLWorkbook(saved).Worksheet(1);
        }

        private static IXLWorksheet Export(AccountingSoftware software, string code, string name, params string[] invoices)
        {
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            var export = new ExportToExcel(software, true, code, name, false);
            export.Export2Excel_Start();
            foreach (var invoice in invoices)
                export.Export2Excel_Running(invoice);
            export.Export2Excel_Stop();
            return Saved(name);
        }

        private static string Text(IXLWorksheet sheet, string cell)
        {
            return sheet.Cell(cell).Value.ToString();
        }

        // Other: the fields as the XML names them, one row per goods line. Stop labels the groups in
        // row 1 (CTVT_Stop; it used to fall through to DMVT_Stop and throw).
        [Fact]
        public void OtherSalesListHasTheInvoiceFieldsPerGoodsLine()
        {
            var sheet = Export(AccountingSoftware.Other, "BH", "t5 Other BH", Sale);

            Assert.Equal(new[] { "TTChung", "NMua", "HHDVu" }, new[] { Text(sheet, "A1"), Text(sheet, "H1"), Text(sheet, "K1") });
            Assert.Equal(new[] { "SHDon", "Ten", "THHDVu" }, new[] { Text(sheet, "C2"), Text(sheet, "H2"), Text(sheet, "M2") });
            Assert.Equal(new[] { "123", "Công ty Mua", "Hàng A" }, new[] { Text(sheet, "C3"), Text(sheet, "H3"), Text(sheet, "M3") });
            Assert.Equal(new[] { "123", "Công ty Mua", "Hàng B" }, new[] { Text(sheet, "C4"), Text(sheet, "H4"), Text(sheet, "M4") });
        }

        [Fact]
        public void OBRERACloudSalesListIsLaidOutAndLocked()
        {
            var sheet = Export(AccountingSoftware.OBRERACloud, "BH", "t5 Cloud BH", Sale);

            Assert.Equal("TÊN VẬT TƯ", Text(sheet, "AE2"));
            Assert.Equal("DOANH THU", Text(sheet, "U2"));
            Assert.Equal(new DateTime(2024, 3, 15), sheet.Cell("A4").GetDateTime());
            Assert.Equal("00000123", Text(sheet, "B4"));
            Assert.Equal(1000, sheet.Cell("V4").GetDouble());
            Assert.Equal("Hàng A", Text(sheet, "AE4"));
            Assert.Equal("Hàng B", Text(sheet, "AE5"));
            Assert.True(sheet.IsProtected);
        }

        [Fact]
        public void OBRERASoftSalesListIsLaidOut()
        {
            var sheet = Export(AccountingSoftware.OBRERASoft, "BH", "t5 Soft BH", Sale);

            Assert.Equal("TÊN VẬT TƯ", Text(sheet, "AA1"));
            Assert.Equal("DOANH THU", Text(sheet, "Q1"));
            Assert.Equal("00000123", Text(sheet, "B3"));
            Assert.Equal("Bán hàng cho Công ty Mua", Text(sheet, "G3"));
            Assert.Equal(1000, sheet.Cell("R3").GetDouble());
            Assert.Equal("Hàng A", Text(sheet, "AA3"));
            Assert.Equal("Hàng B", Text(sheet, "AA4"));
            Assert.False(sheet.IsProtected);
        }

        [Fact]
        public void MisaSalesListIsLaidOut()
        {
            var sheet = Export(AccountingSoftware.Misa, "BH", "t5 Misa BH", Sale);

            Assert.Equal("Ngày hạch toán(*)", Text(sheet, "H1"));
            Assert.Equal("Tên khách hàng", Text(sheet, "R1"));
            Assert.Equal("Tên hàng", Text(sheet, "AA1"));
            Assert.Equal(new DateTime(2024, 3, 15), sheet.Cell("H2").GetDateTime());
            Assert.Equal("Công ty Mua", Text(sheet, "R2"));
            Assert.Equal("Hàng A", Text(sheet, "AA2"));
            Assert.Equal(1000, sheet.Cell("AJ2").GetDouble());
            Assert.Equal("Hàng B", Text(sheet, "AA3"));
        }

        [Fact]
        public void InvoiceListHasASectionTitleAndARowPerInvoice()
        {
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            var export = new ExportToExcel(AccountingSoftware.OBRERACloud, true, "BKHD", "t5 BKHD", false);
            export.Export2Excel_Start();
            export.BKHD_Header("Bán ra (1)");
            export.BKHD_Running(new HoaDon { ngayhd = new DateTime(2024, 3, 15), shdon = 123, khhdon = "C24TAA", nmten = "Công ty Mua", nmmst = "0100000002", nbten = "Công ty Bán", tgtcthue = 1000, tgtthue = 100, tgtttbso = 1100 }, "X");
            // The invoice's XML writes no row of another layout under the listing's header.
            export.Export2Excel_Running(Sale);
            export.Export2Excel_Stop();
            var sheet = Saved("t5 BKHD");

            Assert.Equal("Hóa đơn", Text(sheet, "B1"));
            Assert.Equal("Số", Text(sheet, "C2"));
            Assert.Equal("BÁN RA (1)", Text(sheet, "A4"));
            Assert.Equal("X", Text(sheet, "A5"));
            Assert.Equal(new DateTime(2024, 3, 15), sheet.Cell("B5").GetDateTime());
            Assert.Equal(new[] { "00000123", "C24TAA", "Công ty Mua", "0100000002" }, new[] { Text(sheet, "C5"), Text(sheet, "D5"), Text(sheet, "E5"), Text(sheet, "F5") });
            Assert.Equal(new[] { 1000.0, 100, 1100 }, new[] { sheet.Cell("G5").GetDouble(), sheet.Cell("H5").GetDouble(), sheet.Cell("I5").GetDouble() });
            Assert.True(sheet.Row(6).IsEmpty());
            Assert.False(sheet.IsProtected);
        }

        // A discount line (TChat 3) is spread over the goods lines by revenue, the rounding rest going to
        // the first largest share; the gap between the invoice VAT and the lines' VAT is spread by line
        // VAT, its rest going to the last largest.
        [Fact]
        public void DiscountLineIsSpreadOverTheGoodsLines()
        {
            var invoice = Invoice("7", Line("1", "a", "A", "1000", "100") + Line("1", "b", "B", "1000", "100") + Line("1", "c", "C", "1000", "100")
                + Line("3", "ck", "Chiết khấu", "100", "0"), "3000", "290").Replace("<TgTCThue>", "<TTCKTMai>100</TTCKTMai><TgTCThue>");
            var sheet = Export(AccountingSoftware.OBRERASoft, "BH", "t5 Soft discount", invoice);

            Assert.Equal(new[] { 34.0, 33, 33 }, new[] { sheet.Cell("Z3").GetDouble(), sheet.Cell("Z4").GetDouble(), sheet.Cell("Z5").GetDouble() });
            Assert.Equal(new[] { 97.0, 97, 96 }, new[] { sheet.Cell("U3").GetDouble(), sheet.Cell("U4").GetDouble(), sheet.Cell("U5").GetDouble() });
            Assert.True(sheet.Cell("A6").IsEmpty());

            // A discount of 1 over three equal lines rounds every share to 0; the 1 goes to the first line.
            var small = Invoice("9", Line("1", "a", "A", "1000", "100") + Line("1", "b", "B", "1000", "100") + Line("1", "c", "C", "1000", "100")
                + Line("3", "ck", "Chiết khấu", "1", "0"), "3000", "300").Replace("<TgTCThue>", "<TTCKTMai>1</TTCKTMai><TgTCThue>");
            sheet = Export(AccountingSoftware.OBRERACloud, "HDBH", "t5 Cloud discount", small);

            Assert.Equal(1, sheet.Cell("AD4").GetDouble());
            Assert.True(sheet.Cell("AD5").IsEmpty() && sheet.Cell("AD6").IsEmpty());
            Assert.Equal(new[] { 100.0, 100, 100 }, new[] { sheet.Cell("Y4").GetDouble(), sheet.Cell("Y5").GetDouble(), sheet.Cell("Y6").GetDouble() });
        }

        // An invoice that can't be read (here a line without TChat) stops the export with its error,
        // instead of leaving the sheet short of its lines.
        [Theory]
        [InlineData("OBRERACloud", "HDBH")]
        [InlineData("Other", "VT")]
        public void UnreadableInvoiceStopsTheExportWithItsError(string software, string code)
        {
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            var export = new ExportToExcel(Enum.Parse<AccountingSoftware>(software), true, code, "t5 unreadable " + software, false);
            export.Export2Excel_Start();

            Assert.Throws<NullReferenceException>(() => export.Export2Excel_Running(Sale.Replace("<TChat>1</TChat><MHHDVu>hh02", "<MHHDVu>hh02")));
        }

        // Other: an extra field (TTKhac) without a value on a goods line leaves its cell empty, and the
        // invoice's later lines are still listed.
        [Fact]
        public void OtherItemListKeepsAnExtraFieldWithoutValue()
        {
            var invoice = Invoice("10", Line("1", "a", "A", "1000", "100", "<TTKhac><TTin><TTruong>Lô</TTruong><KDLieu>string</KDLieu></TTin></TTKhac>")
                + Line("1", "b", "B", "1000", "100"), "2000", "200");
            var sheet = Export(AccountingSoftware.Other, "DMVT", "t5 Other DMVT extra", invoice);

            Assert.Equal(new[] { "THHDVu", "A", "B" }, new[] { Text(sheet, "C1"), Text(sheet, "C2"), Text(sheet, "C3") });
            Assert.Equal("Lô", Text(sheet, "J1"));
            Assert.True(sheet.Cell("J2").IsEmpty());
        }

        // Other: an invoice with a discount line keeps its general and party fields on every goods row,
        // and the next invoice goes below it (the allocation rows were once built per field, and threw).
        [Fact]
        public void OtherSalesListKeepsAnInvoiceWithADiscountLine()
        {
            var discounted = Invoice("8", Line("1", "a", "A", "1000", "100", "<STCKhau>25</STCKhau>") + Line("1", "b", "B", "3000", "300", "<STCKhau>75</STCKhau>")
                + Line("3", "ck", "Chiết khấu", "100", "0"), "3900", "400");
            var sheet = Export(AccountingSoftware.Other, "BH", "t5 Other discount", discounted, Sale);

            Assert.Equal(new[] { "SHDon", "Ten", "THHDVu" }, new[] { Text(sheet, "C2"), Text(sheet, "H2"), Text(sheet, "M2") });
            Assert.Equal(new[] { "8", "Công ty Mua", "A" }, new[] { Text(sheet, "C3"), Text(sheet, "H3"), Text(sheet, "M3") });
            Assert.Equal(new[] { "8", "Công ty Mua", "B" }, new[] { Text(sheet, "C4"), Text(sheet, "H4"), Text(sheet, "M4") });
            Assert.Equal(new[] { "123", "Hàng A" }, new[] { Text(sheet, "C5"), Text(sheet, "M5") });
        }

        // Each list code reaches its own layout: a header and the data Running writes under it. The
        // software is given by name, as xUnit drops theories whose data holds the app's enum.
        [Theory]
        [InlineData("Other", "DMDT", "A1", "Ten", "A2", "Công ty Mua")]
        [InlineData("Other", "DMVT", "C1", "THHDVu", "C2", "Hàng A")]
        [InlineData("Other", "KT", "L2", "TSuat", "L3", "10.00")]
        [InlineData("OBRERACloud", "DMDT", "B2", "TÊN ĐỐI TƯỢNG", "B3", "Công ty Mua")]
        [InlineData("OBRERACloud", "DMVT", "B2", "TÊN VẬT TƯ", "B3", "Hàng A")]
        [InlineData("OBRERACloud", "PKTK", "E2", "MÃ ĐỐI TƯỢNG", "E4", "0100000002")]
        [InlineData("OBRERACloud", "PNMH", "AF2", "TÊN VẬT TƯ", "AF4", "Hàng A")]
        [InlineData("OBRERACloud", "PNCP", "D3", "SỐ", "D4", "00000123")]
        [InlineData("OBRERACloud", "TMPC", "A1", "", "A2", "")]
        [InlineData("OBRERASoft", "DMDT", "B1", "TÊN ĐỐI TƯỢNG", "B2", "Công ty Mua")]
        [InlineData("OBRERASoft", "DMVT", "B1", "TÊN VẬT TƯ", "B2", "Hàng A")]
        [InlineData("OBRERASoft", "PC", "A1", "MÃ CHỨNG TỪ", "A3", "PC")]
        [InlineData("OBRERASoft", "MH", "AA1", "TÊN VẬT TƯ", "AA3", "Hàng A")]
        [InlineData("Misa", "DMDT", "D1", "Tên khách hàng(*)", "D2", "Công ty Mua")]
        [InlineData("Misa", "DMVT", "B1", "Tên(*)", "B2", "Hàng A")]
        [InlineData("Misa", "KT", "AI1", "Tên đối tượng thuế", "AI2", "Công ty Mua")]
        [InlineData("Misa", "MH", "U1", "Tên hàng", "U2", "Hàng A")]
        public void ListCodeReachesItsLayout(string software, string code, string headerCell, string header, string dataCell, string data)
        {
            var sheet = Export(Enum.Parse<AccountingSoftware>(software), code, "t5 " + software + " " + code, Sale);

            Assert.Equal(header, Text(sheet, headerCell));
            Assert.Equal(data, Text(sheet, dataCell));
            // PNCP writes the item name under its "TÊN VẬT TƯ" header (column 29).
            if (code == "PNCP")
                Assert.Equal("Hàng A", Text(sheet, "AC4"));
        }
    }
}
