using System.Windows.Controls;

namespace obrera.einvoice.Themes
{
    /// <summary>
    /// The data grid the views list their rows in.
    /// </summary>
    public class OBRERADataGrid : DataGrid
    {
    }
}
