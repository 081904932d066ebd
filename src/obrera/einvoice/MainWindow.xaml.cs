/*
 * Lets the user choose and save the folder where the plugin keeps its data, editing the shared
 * EZInstance.PluginModel directly through data binding. The folder button writes the chosen path
 * into the model, and Hide_Click saves the model and closes the window only after that path passes
 * both of its checks.
 */
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;

namespace obrera.einvoice
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        public MainWindow()
        {
            InitializeComponent();
            // Stores this instance on the shared model, so each newly opened configuration window
            // replaces the earlier reference.
            EZInstance.PluginModel.FormMain = this;
            DataContext = EZInstance.PluginModel;
        }

        private void Hide_Click(object sender, RoutedEventArgs e)
        {
            // An empty path is rejected first, then a path that does not exist on disk; in either
            // case the window stays open and nothing is saved.
            if (string.IsNullOrEmpty(EZInstance.PluginModel.DataPath))
            {
                MessageBox.Show($"Không được để trống đường dẫn lưu dữ liệu!", "Thông báo", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            if (!System.IO.Directory.Exists(EZInstance.PluginModel.DataPath))
            {
                MessageBox.Show($"Đường dẫn lưu dữ liệu không tồn tại!", "Thông báo", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            EZInstance.PluginModel.Save();
            Close();
        }

        private void ButtonPath_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            folderBrowserDialog.Description = "Chọn đường dẫn lưu dữ liệu ...";
            folderBrowserDialog.SelectedPath = EZInstance.PluginModel.DataPath;
            folderBrowserDialog.ShowNewFolderButton = true;
            folderBrowserDialog.UseDescriptionForTitle = true;
            // Cancel leaves DataPath unchanged; OK stores the chosen path, which Hide_Click still
            // checks before saving.
            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                EZInstance.PluginModel.DataPath = folderBrowserDialog.SelectedPath;
            }
        }
    }
}
