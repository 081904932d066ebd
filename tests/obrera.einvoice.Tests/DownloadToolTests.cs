using Newtonsoft.Json;
using obrera.einvoice;
using obrera.einvoice.Models;
using obrera.einvoice.ViewModels;
using System;
using System.Collections.Generic;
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
        public void TheSavedSessionIsTheOneTheRestoreAndTheHubRead()
        {
            HoaDon remaining = Invoice("0100109106", 1);
            remaining.ngayhd = new DateTime(2024, 3, 15);
            List<dynamic> lists = new List<dynamic> { SessionFile.List("PNMH", "Phiếu nhập mua hàng", false, true, new[] { Invoice("0100109106", 2) }) };
            string text = SessionFile.Write("0100112437", new InvoiceFilterModel
            {
                StartTime = new DateTime(2024, 3, 1),
                EndTime = new DateTime(2024, 3, 31),
                Type = 0,
                ACSoftType = AccountingSoftware.OBRERACloud
            }, new[] { remaining }, lists);

            // As EHOADON_MainBody.ButtonRestore_Click reads it.
            dynamic result = JsonConvert.DeserializeObject<dynamic>(text);
            Assert.False(result["Code"] != "0100112437");
            Assert.Equal(AccountingSoftware.OBRERACloud, (AccountingSoftware)result["Software"]);
            Assert.Equal(0, (int)result["InvoiceType"]);
            Assert.Equal(new DateTime(2024, 3, 1), (DateTime)result["FromDate"]);
            Assert.Equal(new DateTime(2024, 3, 31), (DateTime)result["ToDate"]);
            HoaDon restored = JsonConvert.DeserializeObject<ObservableCollection<HoaDon>>((string)result["Invoices"]).Single();
            Assert.Equal(new DateTime(2024, 3, 15), restored.ngayhd);
            dynamic list = JsonConvert.DeserializeObject<List<dynamic>>((string)result["Details"]).Single();
            Assert.Equal("PNMH", list["Code"].ToString());
            Assert.Equal("Phiếu nhập mua hàng", list["Name"].ToString());
            Assert.True((bool)list["GroupByVAT"]);
            Assert.False((bool)list["CTKTIsTrue"]);
            Assert.Equal(2, JsonConvert.DeserializeObject<ObservableCollection<HoaDon>>((string)list["Invoices"]).Single().shdon);

            // As OBRERACloudHub.SendXmlInvoice reads it: only inbound invoices are sent.
            dynamic data_file = JsonConvert.DeserializeObject<object>(text);
            Assert.False(data_file["InvoiceType"] != 0);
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

        [Fact]
        public void ThePageScriptsAreEmbeddedUnderTheNamesMainBodyReads()
        {
            Assert.Contains("function OBRERACloudGetInvoice(type, bearer, state, from, to, size)", EZInstance.ReadResource("OBRERACloudGetInvoice.js"));
            Assert.Contains("function OBRERACloudGetXML(bearer, nbmst, khhdon, shdon, khmshdon, isPDF)", EZInstance.ReadResource("OBRERACloudGetXML.js"));
            Assert.Contains("function OBRERACloudGetQRCode(bearer, nbmst, khhdon, shdon, khmshdon)", EZInstance.ReadResource("OBRERACloudGetQRCode.js"));
            Assert.Contains("function OBRERACloudLogin(username, password, cvalue, ckey)", EZInstance.ReadResource("OBRERACloudLogin.js"));
        }
    }
}
