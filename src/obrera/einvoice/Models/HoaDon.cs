using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace obrera.einvoice.Models
{
    /// <summary>
    /// An invoice row: the fields of the tax portal's invoice list plus the local download state
    /// (Code, Error, qrcode, xmlFilename), which change while the row is shown.
    /// </summary>
    public class HoaDon : INotifyPropertyChanged
    {
        public string nbmst { get; set; }
        public string nbten { get; set; }
        public string nmmst { get; set; }
        public string nmten { get; set; }
        public int? khmshdon { get; set; }
        public string khhdon { get; set; }
        public int? shdon { get; set; }
        public DateTime? ngayhd { get; set; }
        public double? tgtcthue { get; set; }
        public double? tgtthue { get; set; }
        public double? tgtttbso { get; set; }

        private int code;
        private string error;
        private string qrCode;
        private string xmlFileName;

        /// <summary>
        /// 0: the XML is not downloaded; 1: the XML is in the invoice folder.
        /// </summary>
        public int Code { get => code; set { code = value; OnPropertyChanged(); } }
        public string Error { get => error; set { error = value; OnPropertyChanged(); } }
        public string qrcode { get => qrCode; set { qrCode = value; OnPropertyChanged(); } }
        public string xmlFilename { get => xmlFileName; set { xmlFileName = value; OnPropertyChanged(); } }

        /// <summary>
        /// Name (without folder and extension) of the invoice's XML in the folder of the tax code.
        /// </summary>
        public void SetXMLFilename(string taxCode, bool outInvoice, string filename)
        {
            xmlFilename = filename;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
