using obrera.einvoice;
using obrera.einvoice.Models;
using obrera.einvoice.ViewModels;
using System.Collections.ObjectModel;
using System.Linq;
using Xunit;

namespace obrera.einvoice.Tests
{
    // The download tool's rules that run without WPF (EHOADON_MainBody and the views around it).
    public class DownloadToolTests
    {
        private static HoaDon Invoice(string nbmst, int shdon, string nmmst = "0100112437")
        {
            return new HoaDon { nbmst = nbmst, khmshdon = 1, khhdon = "C24TAA", shdon = shdon, nmmst = nmmst };
        }

        [Fact]
        public void AnInvoiceIsKnownBySellerFormSeriesAndNumber()
        {
            InvoiceViewModels model = new InvoiceViewModels();
            model.Update(Invoice("0100109106", 1));
            model.Update(Invoice("0100109106", 2));
            model.Update(Invoice("0100112437", 1));
            HoaDon again = Invoice("0100109106", 1);
            again.tgtcthue = 1000;
            model.Update(again);

            Assert.Equal(3, model.Invoices.Count);
            Assert.Same(again, model.Search(Invoice("0100109106", 1)));
            Assert.Equal(0, model.Invoices.IndexOf(again));
            HoaDon otherSeries = Invoice("0100109106", 1);
            otherSeries.khhdon = "C24TBB";
            Assert.Null(model.Search(otherSeries));
        }

        [Fact]
        public void ASentInvoiceLeavesTheListByItsXmlFilename()
        {
            InvoiceViewModels model = new InvoiceViewModels();
            model.AddRange(new[] { Invoice("0100109106", 1), Invoice("0100109106", 2), Invoice("0100109106", 3) });
            model.Invoices[0].SetXMLFilename("0100112437", false, "0100109106_1C24TAA_00000001");
            model.Invoices[1].SetXMLFilename("0100112437", false, "0100109106_1C24TAA_00000002");

            model.RemoveByXmlFilename("0100109106_1C24TAA_00000001");

            Assert.Equal(new int?[] { 2, 3 }, model.Invoices.Select(x => x.shdon));
        }

        [Fact]
        public void TaxCodesFailingTheCheckDigitOrFormAreMarked()
        {
            string[] valid = { "0100109106", "0100112437", "0100109106-001", "001099012345" };
            string[] invalid = { "0100109107", "0000000000", "010010910", "0100109106-1", "01001091O6" };
            ObservableCollection<HoaDon> invoices = new ObservableCollection<HoaDon>();
            foreach (string taxCode in valid.Concat(invalid))
                invoices.Add(Invoice(taxCode, 1));
            // A buyer without a tax code (a person) is no fault.
            invoices.Add(Invoice("0100109106", 2, ""));
            // A wrong buyer's code is one as well.
            invoices.Add(Invoice("0100109106", 3, "0100112438"));

            EZInstance.EInvoice_Validate_Taxcode(invoices);

            Assert.All(invoices.Take(valid.Length), x => Assert.Null(x.Error));
            Assert.All(invoices.Skip(valid.Length).Take(invalid.Length), x => Assert.Contains(x.nbmst, x.Error));
            Assert.Null(invoices[invoices.Count - 2].Error);
            Assert.Contains("0100112438", invoices[invoices.Count - 1].Error);
        }
    }
}
