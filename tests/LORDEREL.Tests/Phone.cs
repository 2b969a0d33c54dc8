using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android;
using LORDEREL.service;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using ServiceServer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LORDEREL.Tests
{
    /// <summary>
    /// A device of its own for one test: a fresh data folder, the server stand-in on a free port of
    /// 127.0.0.1 with SERVICE_URL pointing at it, and the screen's output.
    /// </summary>
    public sealed class Phone : IDisposable
    {
        readonly StringWriter screen = new StringWriter();
        readonly TextWriter console = Console.Out;
        readonly string data = Path.Combine(Path.GetTempPath(), "lorderel-" + Guid.NewGuid());
        WebApplication server;

        public ConcurrentDictionary<string, Participant> Participants { get; }

        public Phone()
        {
            Environment.SetEnvironmentVariable("LORDEREL_DATA", data);
            server = ServiceServer.Program.Build(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" });
            server.StartAsync().Wait();
            Environment.SetEnvironmentVariable("SERVICE_URL", server.Urls.First() + "/service.php");
            Participants = server.Services.GetRequiredService<ConcurrentDictionary<string, Participant>>();
            Console.SetOut(screen);
        }

        /// <summary>
        /// Registers a participant with the server and stores its guid on the device, as an
        /// activation does.
        /// </summary>
        public async Task<Guid> Activate()
        {
            var guid = Guid.NewGuid();
            await Service.RegisterNewUser("Member Company 07", guid, "Android");
            await new Deserializer().SerializePropertiesAsync(new Dictionary<string, object> { ["guid"] = guid });
            return guid;
        }

        /// <summary>
        /// Starts the app as the launcher does, then runs the commands; returns what they printed.
        /// </summary>
        public string Start(params string[] commands)
        {
            var start = screen.ToString().Length;
            Launcher.Start();
            Run(commands);
            return screen.ToString().Substring(start);
        }

        public string Run(params string[] commands)
        {
            var start = screen.ToString().Length;
            foreach (var command in commands)
                Launcher.Run(command);
            return screen.ToString().Substring(start);
        }

        public IDictionary<string, object> Properties => Application.Current.Properties;

        public Page Top => Screen.TopPage;

        public void StopServer()
        {
            server.StopAsync().Wait();
        }

        public void Dispose()
        {
            Console.SetOut(console);
            server.StopAsync().Wait();
            if (Directory.Exists(data))
                Directory.Delete(data, true);
        }
    }
}
