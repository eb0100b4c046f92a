using System;
using System.IO;
using System.Linq;
using MelvaDex.Server;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace MelvaDex.Tests.Core
{
    /// <summary>The backend replacement on a free loopback port, over a copy of its data folder.</summary>
    public sealed class Backend : IDisposable
    {
        private WebApplication server;
        private readonly string dataDirectory = Path.Combine(Path.GetTempPath(), "melvadex-server-" + Guid.NewGuid().ToString("N"));

        public Backend()
        {
            foreach (var file in Directory.GetFiles(Program.DefaultDataDir, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(dataDirectory, Path.GetRelativePath(Program.DefaultDataDir, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            server = Program.Start("http://127.0.0.1:0", dataDirectory);
            Url = server.Urls.First();
        }

        public string Url { get; }

        /// <summary>The server's own copy of its data folder (tests may publish newer files there).</summary>
        public string DataDirectory => dataDirectory;

        public MelvaDex.Server.Backend.FeedbackEntry[] Feedback => server.Services.GetRequiredService<MelvaDex.Server.Backend>().Feedback.ToArray();

        public void Dispose()
        {
            server?.DisposeAsync().AsTask().Wait();
            server = null;
        }
    }
}
