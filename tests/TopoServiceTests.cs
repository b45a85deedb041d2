using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Elvira.LorveRen.PresentationLayer.TopoService;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils.CryptoLibrary;
using Xunit;

namespace Tests
{
    // stubs/TopoWebService on a free loopback port, accepting alice/secret, storing uploads in Uploads.
    public class WebServiceFixture : IDisposable
    {
        public readonly string Url;
        public readonly string Uploads;
        readonly Process _process;

        public WebServiceFixture()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = $"http://127.0.0.1:{port}/";
            Uploads = Path.Combine(Path.GetTempPath(), "uploads-" + port);
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/TopoWebService/bin/Debug/net48/TopoWebService.exe");
            _process = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {port} alice secret \"{Uploads}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            _process.StandardOutput.ReadLine(); // "listening"
        }

        public void Dispose()
        {
            _process.Kill();
        }
    }

    // TopoService reads its section from the running program's config (here the runner's copy in
    // the tests' bin folder, see build.sh): each test writes the section it needs there.
    public class TopoServiceTests : IClassFixture<WebServiceFixture>
    {
        readonly WebServiceFixture _web;

        public TopoServiceTests(WebServiceFixture web)
        {
            _web = web;
        }

        TopoServiceConfigurationSection WriteSection(string userName, string password, params TopographerConfigurationElement[] topographers)
        {
            var configuration = ConfigurationManager.OpenExeConfiguration(Assembly.GetEntryAssembly().Location);
            var section = (TopoServiceConfigurationSection)configuration.GetSection("TopoServiceConfiguration");
            if (section == null)
            {
                section = new TopoServiceConfigurationSection();
                configuration.Sections.Add("TopoServiceConfiguration", section);
            }
            section.ServiceUrl = _web.Url;
            section.UserName = Encryption.Encrypt(userName);
            section.Password = Encryption.Encrypt(password);
            section.Topographers.Clear();
            foreach (var topographer in topographers)
            {
                section.Topographers.Add(topographer);
            }
            configuration.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("TopoServiceConfiguration");
            return section;
        }

        static TopographerConfigurationElement Device(TopographerModel model, string folder, bool autoImport = true)
        {
            var device = new TopographerConfigurationElement("device", model) { AutoImport = autoImport };
            device.MonitoringDirectories.Add(new MonitoringDirectoryConfigurationElement(folder) { IncludeSubdirectories = false });
            return device;
        }

        // Starts TopoService with one device of the model watching an empty folder, writes the
        // files of tests/data/<model> into it in name order and waits for the import's outcome.
        // Returns the upload the web service stored, or null when the import failed.
        string Import(TopographerModel model, string folderName = null, Action<TopoService> subscribe = null, string userName = "alice")
        {
            string folder = Path.Combine(Path.GetTempPath(), folderName ?? model.ToString().ToLowerInvariant() + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(folder);
            WriteSection(userName, "secret", Device(model, folder));

            var service = new TopoService(AppDomain.CurrentDomain);
            var done = new ManualResetEventSlim();
            bool imported = false;
            service.MeasurementImported += (s, e) => { imported = true; done.Set(); };
            service.MeasurementImportFailed += (s, e) => done.Set();
            service.LoginFailed += (s, e) => done.Set();
            subscribe?.Invoke(service);
            service.Initialize();
            service.Start();
            try
            {
                string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../data", model.ToString());
                foreach (var file in Directory.GetFiles(data).OrderBy(f => f, StringComparer.Ordinal))
                {
                    File.WriteAllBytes(Path.Combine(folder, Path.GetFileName(file)), File.ReadAllBytes(file));
                }
                done.Wait(TimeSpan.FromSeconds(30));
            }
            finally
            {
                service.Stop();
            }
            if (!imported)
            {
                return null;
            }
            return File.ReadAllText(Directory.GetFiles(_web.Uploads).OrderBy(File.GetLastWriteTimeUtc).Last());
        }

        [Fact]
        public void ChangeCredentialsStoresOnlyAPairTheServiceAccepts()
        {
            WriteSection("bob", "old");
            var service = new TopoService(AppDomain.CurrentDomain);
            service.Initialize();
            Assert.False(service.ChangeCredentials("alice", "wrong"));
            Assert.True(service.ChangeCredentials("alice", "secret"));
            // A new start reads the saved, encrypted pair back.
            var restarted = new TopoService(AppDomain.CurrentDomain);
            restarted.Initialize();
            Assert.Equal("alice", restarted.GetUserName());
        }

        // One export per topographer class, made from its reader, in tests/data/<model>.
        [Theory]
        [InlineData(TopographerModel.MedmontV4, "\"ClientId\":\"P1\"")]
        [InlineData(TopographerModel.MedmontV3, "\"ClientId\":\"P3\"")]
        [InlineData(TopographerModel.OculusKeratograph, "\"LastName\":\"Doe\"")]
        [InlineData(TopographerModel.OculusEasyGraph, "\"LastName\":\"Doe\"")]
        [InlineData(TopographerModel.OculusPentacam, "\"Radius\":1.5")]
        [InlineData(TopographerModel.OculusHaagStreit, "\"LastName\":\"Roe\"")]
        [InlineData(TopographerModel.CsoPhoenix, "\"LastName\":\"Cso\"")]
        [InlineData(TopographerModel.KeratronScout, "\"Reference\":\"Kerr Kurt\"")]
        [InlineData(TopographerModel.MediWorksDea520, "\"ClientId\":\"M5\"")]
        [InlineData(TopographerModel.MyopiaExpert700, "\"LastName\":\"Myo\"")]
        public void DirectoryMonitoringUploadsTheExport(TopographerModel model, string expected)
        {
            string upload = Import(model);
            Assert.Contains(expected, upload);
            Assert.Contains("\"TopographerModel\":\"" + model + "\"", upload);
        }
    }
}
