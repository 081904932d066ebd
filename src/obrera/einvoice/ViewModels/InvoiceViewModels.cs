using obrera.einvoice.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace obrera.einvoice.ViewModels
{
    /// <summary>
    /// The invoices of a list; an invoice is known by seller tax code, form, series and number.
    /// </summary>
    public class InvoiceViewModels : INotifyPropertyChanged
    {
        private ObservableCollection<HoaDon> invoices = new ObservableCollection<HoaDon>();
        private HoaDon selected;
        private bool isWaiting;

        public ObservableCollection<HoaDon> Invoices { get => invoices; set { invoices = value; OnPropertyChanged(); } }
        public HoaDon Selected { get => selected; set { selected = value; OnPropertyChanged(); } }
        public bool IsWaiting { get => isWaiting; set { isWaiting = value; OnPropertyChanged(); } }

        public void AddRange(IEnumerable<HoaDon> items)
        {
            foreach (var item in items)
                Invoices.Add(item);
        }

        /// <summary>
        /// Replaces the invoice with the same key, or adds it when the list has none.
        /// </summary>
        public void Update(HoaDon invoice)
        {
            var found = Search(invoice);
            if (found == null)
                Invoices.Add(invoice);
            else
                Invoices[Invoices.IndexOf(found)] = invoice;
        }

        public HoaDon Search(HoaDon invoice)
        {
            return Invoices.FirstOrDefault(x => x.nbmst == invoice.nbmst && x.khmshdon == invoice.khmshdon
                && x.khhdon == invoice.khhdon && x.shdon == invoice.shdon);
        }

        public void RemoveByXmlFilename(string xmlFilename)
        {
            foreach (var item in Invoices.Where(x => x.xmlFilename == xmlFilename).ToList())
                Invoices.Remove(item);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
