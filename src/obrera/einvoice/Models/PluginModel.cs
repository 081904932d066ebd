using Newtonsoft.Json;
using System.ComponentModel;
using System.IO;

namespace obrera.einvoice.Models
{
    /// <summary>
    /// The plug-in's settings, kept as JSON in the application's data folder; MainWindow binds
    /// DataPath two-way.
    /// </summary>
    public class PluginModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string dataPath;
        /// <summary>
        /// The root folder of the downloaded invoices.
        /// </summary>
        public string DataPath
        {
            get => dataPath;
            set
            {
                dataPath = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DataPath)));
            }
        }

        /// <summary>
        /// The open settings window.
        /// </summary>
        [JsonIgnore]
        public object FormMain { get; set; }

        private static string SettingsFile => Path.Combine(EZInstance.AppDataFolder(), "PluginModel.json");

        public void Save()
        {
            File.WriteAllText(SettingsFile, JsonConvert.SerializeObject(this));
        }

        /// <summary>
        /// The saved settings, or the defaults (data under the application's data folder) when none
        /// are saved yet.
        /// </summary>
        public static PluginModel Load()
        {
            if (File.Exists(SettingsFile))
                return JsonConvert.DeserializeObject<PluginModel>(File.ReadAllText(SettingsFile));
            return new PluginModel { DataPath = Path.Combine(EZInstance.AppDataFolder(), "Data") };
        }
    }
}
