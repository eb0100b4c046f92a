// Replacement of the app's backend REST API, written from the app's RestService/SyncService and DTOs: start-up and command line.
using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace MelvaDex.Server
{
    public class Program
    {
        /// <summary>
        /// The data folder copied next to the built program (from stubs/Server/data).
        /// </summary>
        public static string DefaultDataDir => Path.Combine(AppContext.BaseDirectory, "data");

        /// <summary>
        /// dotnet run --project stubs/Server -- --urls http://127.0.0.1:PORT [--data FOLDER]
        /// </summary>
        public static void Main(string[] args)
        {
            var url = "http://127.0.0.1:5080";
            var dataDir = DefaultDataDir;
            for (var i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--urls")
                    url = args[++i];
                else if (args[i] == "--data")
                    dataDir = args[++i];
            }

            using var app = Start(url, dataDir);
            Console.WriteLine($"MelvaDex server listening on {string.Join(", ", app.Urls)}, data folder {Path.GetFullPath(dataDir)}");
            app.WaitForShutdown();
        }

        /// <summary>
        /// Starts the server on url (a port of 0 takes a free one: read the bound address from
        /// app.Urls) serving dataDir (null: the default). The Backend is in app.Services.
        /// Dispose the result to stop it.
        /// </summary>
        public static WebApplication Start(string url, string dataDir = null)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.WebHost.UseUrls(url);
            var backend = new Backend(Path.GetFullPath(dataDir ?? DefaultDataDir));
            builder.Services.AddSingleton(backend);
            var app = builder.Build();
            backend.Map(app);
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }
    }
}
