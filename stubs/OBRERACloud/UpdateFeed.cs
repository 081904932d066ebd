// Stand-in for OBRERA Cloud (see OBRERACloudServer.cs): the plug-in's update feed, read by its updater
// (stubs/obrera.autoupdate). The release on offer is given at start: --update-version 1.0.1.0
// --update-installer <file> [--update-mandatory true]; without it the feed has no Version (nothing to install).
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using System.IO;

namespace OBRERACloud
{
    public class Release
    {
        public string Version { get; set; }
        public string Url { get; set; }
    }

    public static class UpdateFeed
    {
        /// <summary>
        /// Update_Check offers the release; Force_Download, which the plug-in installs without asking,
        /// offers it only when it is mandatory. The installer is served under its own file name.
        /// </summary>
        public static void Map(WebApplication app, string version, string installer, bool mandatory)
        {
            string name = installer == null ? null : Path.GetFileName(installer);
            Release release = version == null ? new Release() : new Release { Version = version, Url = "Installer/" + name };
            app.MapGet("/api/Plugin/Update_Check", () => release);
            app.MapGet("/api/Plugin/Force_Download", () => mandatory ? release : new Release());
            app.MapGet("/api/Plugin/Installer/{file}", (string file) => name != null && file == name
                ? Results.File(Path.GetFullPath(installer), "application/octet-stream", name)
                : Results.NotFound());
        }
    }
}
