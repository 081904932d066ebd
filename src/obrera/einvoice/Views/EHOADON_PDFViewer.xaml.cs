using Microsoft.Web.WebView2.Core;
using obrera.einvoice.Common;
using System;
using System.Threading.Tasks;

namespace obrera.einvoice.Views
{
    /// <summary>
    /// Shows {folder}\{name}.pdf with the browser's own PDF viewer.
    /// </summary>
    public partial class EHOADON_PDFViewer : ChildWindow
    {
        public EHOADON_PDFViewer(string folder, string filename)
        {
            InitializeComponent();
            Title = filename;
            _ = InitializeBrowser(folder + @"\" + filename + ".pdf");
        }

        private async Task InitializeBrowser(string file)
        {
            // The same browser data folder as the other views of the tool.
            CoreWebView2Environment env = await CoreWebView2Environment.CreateAsync(browserExecutableFolder: null, userDataFolder: EZInstance.AppDataFolder(), options: new CoreWebView2EnvironmentOptions());
            await webView.EnsureCoreWebView2Async(env);
            webView.Source = new Uri(file);
        }
    }
}
