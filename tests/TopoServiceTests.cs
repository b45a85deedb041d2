using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Elvira.LorveRen.PresentationLayer.TopoService;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils.CryptoLibrary;
using Xunit;

namespace Tests
{
    // TopoService reads its section from the running program's config (here the runner's copy in
    // the tests' bin folder, see build.sh), and talks to stubs/TopoWebService on loopback.
    public class TopoServiceTests : IDisposable
    {
        readonly Process _webService;
        readonly TopoService _service = new TopoService(AppDomain.CurrentDomain);

        public TopoServiceTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/TopoWebService/bin/Debug/net48/TopoWebService.exe");
            _webService = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {port} alice secret \"{Path.Combine(Path.GetTempPath(), "uploads-" + port)}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            _webService.StandardOutput.ReadLine(); // "listening"

            var configuration = ConfigurationManager.OpenExeConfiguration(Assembly.GetEntryAssembly().Location);
            configuration.Sections.Remove("TopoServiceConfiguration");
            configuration.Sections.Add("TopoServiceConfiguration", new TopoServiceConfigurationSection($"http://127.0.0.1:{port}/", Encryption.Encrypt("bob"), Encryption.Encrypt("old")));
            configuration.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("TopoServiceConfiguration");
            _service.Initialize();
        }

        public void Dispose()
        {
            _webService.Kill();
        }

        [Fact]
        public void ChangeCredentialsStoresOnlyAPairTheServiceAccepts()
        {
            Assert.False(_service.ChangeCredentials("alice", "wrong"));
            Assert.True(_service.ChangeCredentials("alice", "secret"));
            // A new start reads the saved, encrypted pair back.
            var restarted = new TopoService(AppDomain.CurrentDomain);
            restarted.Initialize();
            Assert.Equal("alice", restarted.GetUserName());
        }
    }
}
