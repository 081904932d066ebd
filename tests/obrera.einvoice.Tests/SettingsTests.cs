using obrera.einvoice.Models;
using System.IO;
using Xunit;

namespace obrera.einvoice.Tests
{
    public class SettingsTests
    {
        // Stands for the settings window, which MainWindow puts into FormMain before it saves:
        // like any window it refers back to itself.
        private class Window
        {
            public Window Self => this;
        }

        [Fact]
        public void DataFolderSavedByTheSettingsWindowComesBackOnAFreshLoad()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            try
            {
                // A model of its own: other tests read EZInstance.PluginModel's folder meanwhile.
                PluginModel settings = PluginModel.Load();
                settings.FormMain = new Window();
                settings.DataPath = folder;
                settings.Save();

                Assert.Equal(folder, PluginModel.Load().DataPath);
            }
            finally
            {
                Directory.Delete(folder);
            }
        }
    }
}
