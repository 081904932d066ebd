using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace obrera.einvoice.Models
{
    /// <summary>
    /// A tax-code account of the signed-in user: the tax portal's user name (Ms_Thue) and
    /// password (PasswordHash) with the company name.
    /// </summary>
    public class DmMST : INotifyPropertyChanged
    {
        private string m_Id;
        private string m_Ms_Thue;
        private string m_Ten_Ct;
        private string m_PasswordHash;

        public string Id { get => m_Id; set { m_Id = value; OnPropertyChanged(); } }
        public string Ms_Thue { get => m_Ms_Thue; set { m_Ms_Thue = value; OnPropertyChanged(); } }
        public string Ten_Ct { get => m_Ten_Ct; set { m_Ten_Ct = value; OnPropertyChanged(); } }
        public string PasswordHash { get => m_PasswordHash; set { m_PasswordHash = value; OnPropertyChanged(); } }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
