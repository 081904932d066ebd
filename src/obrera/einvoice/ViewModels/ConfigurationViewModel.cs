using obrera.einvoice.Models;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace obrera.einvoice.ViewModels
{
    /// <summary>
    /// Data context of EHOADON_AccountLister: the user's tax-code accounts and the selected one.
    /// </summary>
    public class ConfigurationViewModel : INotifyPropertyChanged
    {
        private ObservableCollection<DmMST> m_Accounts = new ObservableCollection<DmMST>();
        private DmMST m_Selected;

        public ObservableCollection<DmMST> Accounts { get => m_Accounts; set { m_Accounts = value; OnPropertyChanged(); } }
        public DmMST Selected { get => m_Selected; set { m_Selected = value; OnPropertyChanged(); } }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
