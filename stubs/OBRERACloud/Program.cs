// Stand-in for OBRERA Cloud (see OBRERACloudServer.cs).
// dotnet run --project stubs/OBRERACloud -- [--port 5080] [--token-minutes 30]
using Microsoft.Extensions.Configuration;
using System;
using System.Globalization;

namespace OBRERACloud
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            IConfiguration settings = new ConfigurationBuilder().AddCommandLine(args).Build();
            int port = int.Parse(settings["port"] ?? "5080", CultureInfo.InvariantCulture);
            double minutes = double.Parse(settings["token-minutes"] ?? "30", CultureInfo.InvariantCulture);
            Console.WriteLine("OBRERA Cloud stand-in on http://127.0.0.1:" + port + "/");
            OBRERACloudServer.Build(port, TimeSpan.FromMinutes(minutes)).Run();
        }
    }
}
