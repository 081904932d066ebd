// Stand-in for the obrera.autoupdate library (the tray program's updater), which no registry serves.
// It reads the update feed at the given URL, JSON {"Version":"1.2.0.0","Url":"<installer, absolute or relative
// to the feed>"} (no Version: nothing to install), compares that version with the running program's and, when
// it is newer, asks the user (forced: without asking), downloads the installer into the temp folder and starts it.
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace obrera.autoupdate
{
    public enum RemindLaterFormat { Minutes, Hours, Days }

    public static class AutoUpdater
    {
        /// <summary>The question offers a third answer, "remind me later", after RemindLaterAt RemindLaterTimeSpan.</summary>
        public static bool LetUserSelectRemindLater;
        public static RemindLaterFormat RemindLaterTimeSpan;
        public static int RemindLaterAt;
        /// <summary>A failed check or download is shown to the user; otherwise it is dropped.</summary>
        public static bool ReportErrors;

        private static readonly HttpClient Http = new HttpClient();

        private class Feed
        {
            public string Version { get; set; }
            public string Url { get; set; }
        }

        /// <summary>Checks in the background; assembly null means the running program.</summary>
        public static void Start(string appCast, Assembly assembly, bool forced)
        {
            _ = Run(appCast, assembly ?? Assembly.GetEntryAssembly(), forced);
        }

        private static async Task Run(string appCast, Assembly assembly, bool forced)
        {
            try
            {
                var feed = JsonSerializer.Deserialize<Feed>(await Http.GetStringAsync(appCast), new JsonSerializerOptions(JsonSerializerDefaults.Web));
                var installed = assembly.GetName().Version;
                if (string.IsNullOrEmpty(feed?.Version) || new Version(feed.Version) <= installed)
                {
                    if (!forced)
                        MessageBox.Show($"You are using the latest version ({installed}).", "No update available", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (!forced)
                {
                    var later = LetUserSelectRemindLater ? $"\n\nCancel: remind me in {RemindLaterAt} {RemindLaterTimeSpan.ToString().ToLower()}." : "";
                    var answer = MessageBox.Show($"Version {feed.Version} is available (you have {installed}). Update now?{later}", "Update available",
                        LetUserSelectRemindLater ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (answer == DialogResult.Cancel)
                    {
                        await Task.Delay(RemindLaterTimeSpan == RemindLaterFormat.Minutes ? TimeSpan.FromMinutes(RemindLaterAt)
                            : RemindLaterTimeSpan == RemindLaterFormat.Hours ? TimeSpan.FromHours(RemindLaterAt) : TimeSpan.FromDays(RemindLaterAt));
                        await Run(appCast, assembly, false);
                        return;
                    }
                    if (answer != DialogResult.Yes)
                        return;
                }
                var installer = new Uri(new Uri(appCast), feed.Url);
                var file = Path.Combine(Path.GetTempPath(), Path.GetFileName(installer.LocalPath));
                using (var download = await Http.GetStreamAsync(installer))
                using (var output = File.Create(file))
                {
                    await download.CopyToAsync(output);
                }
                Process.Start(new ProcessStartInfo(file) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                if (ReportErrors)
                    MessageBox.Show(ex.Message, "Update failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
