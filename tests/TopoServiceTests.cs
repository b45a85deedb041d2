using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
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
using Elvira.LorveRen.PresentationLayer.TopoService.Host;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils.CryptoLibrary;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;
using Newtonsoft.Json;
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
            var device = new TopographerConfigurationElement(model.ToString(), model) { AutoImport = autoImport };
            device.MonitoringDirectories.Add(new MonitoringDirectoryConfigurationElement(folder) { IncludeSubdirectories = false });
            return device;
        }

        // Starts TopoService with one device of the model watching an empty folder, writes the
        // files of tests/data/<model> (or the given ones) into it in name order and waits for the
        // import's outcome. Returns the upload the web service stored, or null when none was made.
        string Import(TopographerModel model, string folder = null, Action<TopoService> subscribe = null, string userName = "alice", Action<string> write = null, Action<string> prepare = null, bool autoImport = true, int waitSeconds = 30)
        {
            folder = folder ?? Path.Combine(Path.GetTempPath(), model.ToString().ToLowerInvariant() + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(folder);
            prepare?.Invoke(folder);
            WriteSection(userName, "secret", Device(model, folder, autoImport));

            var service = new TopoService(AppDomain.CurrentDomain);
            // The test's own handlers run first, so what they record is there when the wait ends.
            subscribe?.Invoke(service);
            var done = new ManualResetEventSlim();
            bool imported = false;
            service.MeasurementImported += (s, e) => { imported = true; done.Set(); };
            service.MeasurementImportFailed += (s, e) => done.Set();
            service.LoginFailed += (s, e) => done.Set();
            service.Initialize();
            service.Start();
            try
            {
                // Each file is written beside the folder and moved in whole, as a device would.
                string staging = Directory.CreateDirectory(folder + "-IN").FullName;
                if (write == null)
                {
                    foreach (var file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../data", model.ToString())))
                    {
                        File.Copy(file, Path.Combine(staging, Path.GetFileName(file)));
                    }
                }
                write?.Invoke(staging);
                foreach (var file in Directory.GetFiles(staging).OrderBy(f => f, StringComparer.Ordinal))
                {
                    File.Move(file, Path.Combine(folder, Path.GetFileName(file)));
                }
                done.Wait(TimeSpan.FromSeconds(waitSeconds));
            }
            finally
            {
                service.Stop();
                Directory.Delete(folder, true);
                Directory.Delete(folder + "-IN", true);
            }
            if (!imported)
            {
                return null;
            }
            return LastUpload(model);
        }

        // As the host's file menu item hands TopoService a chosen file; returns the stored upload.
        // The device watches an empty folder of its own: some readers clear theirs at start.
        string ImportChosen(TopographerModel model, string path)
        {
            WriteSection("alice", "secret", Device(model, Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "chosen-" + Guid.NewGuid().ToString("N"))).FullName));
            var service = new TopoService(AppDomain.CurrentDomain);
            service.Initialize();
            service.ImportMeasurement(model, path);
            service.Dispose();
            return LastUpload(model);
        }

        // A reader may upload one export more than once; the last upload of this model counts.
        string LastUpload(TopographerModel model)
        {
            return Directory.GetFiles(_web.Uploads).OrderBy(File.GetLastWriteTimeUtc).Select(File.ReadAllText)
                .Last(upload => upload.Contains("\"TopographerModel\":\"" + model + "\""));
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

        // The control panel as App opens it: loaded from the service, one directory edited, one
        // device added and one removed, then saved the way App.OnConfigurationSaving hands it on.
        [Fact]
        public void ControlPanelSaveWritesTheEditedDevicesBack()
        {
            WriteSection("alice", "secret", Device(TopographerModel.MedmontV4, "/tmp/old"), Device(TopographerModel.Sw6000, "/tmp/sw"));
            var service = new TopoService(AppDomain.CurrentDomain);
            service.Initialize();
            var panel = new ControlPanelViewModel();
            panel.LoadTopographers(service.GetTopographers());
            panel.SelectedTopographers[0].ImportDirectory = "/tmp/new";
            panel.RemoveSelectedTopographerCommand.Execute(panel.SelectedTopographers[1]);
            panel.Topographers.Single(t => t.Model == TopographerModel.ZeissPms).IsChecked = true;
            panel.AddTopographers.Execute(null);
            panel.SelectedTopographers[1].Name = "pms";
            panel.SelectedTopographers[1].HostName = "localhost";
            panel.ConfigurationSaving += (sender, e) => service.SaveConfiguration(e.Topographers.Select(t =>
            {
                var element = new TopographerConfigurationElement(t.Name, t.Model) { AutoImport = t.AutoImport, Hostname = t.HostName };
                if (t.ImportType == TopographerImportType.Directory)
                {
                    element.MonitoringDirectories.Add(new MonitoringDirectoryConfigurationElement { Path = t.ImportDirectory, IncludeSubdirectories = t.IncludeSubDirectories });
                }
                return element;
            }).ToList());
            panel.SaveConfiguration.Execute(null);
            service.Dispose();

            var restarted = new TopoService(AppDomain.CurrentDomain);
            restarted.Initialize();
            var devices = restarted.GetTopographers().Cast<TopographerConfigurationElement>().ToList();
            Assert.Equal(new[] { TopographerModel.MedmontV4, TopographerModel.ZeissPms }, devices.Select(d => d.Model).ToArray());
            Assert.Equal("/tmp/new", devices[0].MonitoringDirectories[0].Path);
            Assert.Equal("localhost", devices[1].Hostname);
            Assert.Equal(0, devices[1].MonitoringDirectories.Count);
        }

        // A device service stand-in (stubs/DeviceServices) on its fixed loopback port, until disposed.
        sealed class DeviceService : IDisposable
        {
            readonly Process _process;

            public DeviceService(string service, int port, params string[] credentials)
            {
                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/DeviceServices/bin/Debug/net48/DeviceServices.exe");
                string data = Path.Combine(Path.GetDirectoryName(exe), "../../../data", service + ".xml");
                _process = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {service} {port} \"{data}\" {string.Join(" ", credentials)}")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                });
                _process.StandardOutput.ReadLine(); // "listening"
                if (credentials.Length > 0)
                {
                    // As a site installs its device's own certificate: this user trusts the one
                    // the stand-in serves, through Mono's cert-sync.
                    using (var tcp = new TcpClient("127.0.0.1", port))
                    using (var tls = new System.Net.Security.SslStream(tcp.GetStream(), false, (s, c, ch, e) => true))
                    {
                        tls.AuthenticateAsClient("localhost");
                        _certificate = Convert.ToBase64String(tls.RemoteCertificate.GetRawCertData());
                    }
                    string file = Path.GetTempFileName();
                    File.WriteAllText(file, "-----BEGIN CERTIFICATE-----\n" + _certificate + "\n-----END CERTIFICATE-----\n");
                    Process.Start(new ProcessStartInfo("cert-sync", "--quiet --user " + file) { UseShellExecute = false }).WaitForExit();
                    File.Delete(file);
                }
            }

            readonly string _certificate;

            public void Dispose()
            {
                _process.Kill();
                Untrust();
            }

            public void Untrust()
            {
                if (_certificate != null)
                {
                    var stores = new[] { ".mono/new-certs/Trust", ".mono/certs/Trust" }.Select(d => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), d));
                    foreach (var trusted in stores.Where(Directory.Exists).SelectMany(Directory.GetFiles))
                    {
                        if (File.ReadAllText(trusted).Replace("\n", "").Contains(_certificate) || Convert.ToBase64String(File.ReadAllBytes(trusted)) == _certificate)
                        {
                            File.Delete(trusted);
                        }
                    }
                }
            }
        }

        // As the host's menu item does: lists the device's measurements through TopoService, lets
        // the selection window's view model hold the chosen one and imports it. Returns the
        // listing and the upload the web service stored (null when none was made).
        (ICollection<MeasurementInfo> Listed, string Upload) SelectAndImport(TopographerModel model, string hostname, string search, Func<IEnumerable<MeasurementInfo>, MeasurementInfo> choose)
        {
            var device = new TopographerConfigurationElement(model.ToString(), model) { AutoImport = false, Hostname = hostname };
            WriteSection("alice", "secret", device);
            var service = new TopoService(AppDomain.CurrentDomain);
            bool imported = false;
            service.MeasurementImported += (s, e) => imported = true;
            service.Initialize();
            try
            {
                var listed = service.GetAllMeasurements(model, search);
                var selection = new SelectMeasurementToImportViewModel { Measurements = new ObservableCollection<MeasurementInfo>(listed) };
                selection.SelectedMeasurement = choose(selection.Measurements);
                service.ImportMeasurement(model, selection.SelectedMeasurement);
                return (listed, imported ? LastUpload(model) : null);
            }
            finally
            {
                service.Dispose();
            }
        }

        [Fact]
        public void DnEyeScannerListsTheFoundPatientsMeasurementsAndImportsTheChosenOne()
        {
            using (new DeviceService("dneyescanner", 8443, "aberrometer", "PASSWORD_PLACEHOLDER"))
            {
                var (listed, upload) = SelectAndImport(TopographerModel.DnEyeScanner, "localhost", "jans", all => all.Single(m => m.Id == "M1"));
                Assert.Equal(new[] { "M1", "M2" }, listed.Select(m => m.Id).ToArray());
                Assert.All(listed, m => Assert.Equal("P100", m.PatId));
                var import = JsonConvert.DeserializeObject<ImportTopographicMeasurementsModel>(upload);
                var right = import.RightMeasurements.Single();
                Assert.Equal("Jansen", right.ClientData.LastName);
                Assert.Equal(new DateTime(2026, 11, 2, 9, 15, 0), right.Performed);
                Assert.Equal(-1.25m, right.RefractionData.Sphere);
                // The 6 mm point is dropped; heights are turned into distances below the highest point.
                Assert.Equal(new[] { 0.09, 0.08, 0.05, 0.0 }, right.CylindricalCoordinatesData.Select(c => Math.Round(c.Height, 6)).ToArray());
                Assert.Equal(Math.PI / 2, right.CylindricalCoordinatesData[1].Angle, 6);
                Assert.Null(import.LeftMeasurements.Single().RefractionData);
            }
        }


        [Fact]
        public void IProfilerListsItsTopographiesNewestFirstAndImportsTheChosenOne()
        {
            using (new DeviceService("iprofiler", 8036, "iProfPublicUser", "<IPROFILER_PASSWORD>"))
            {
                var (listed, upload) = SelectAndImport(TopographerModel.Iprofiler, "localhost", "", all => all.Single(m => m.Id == "12"));
                // The wavefront-only measurement 13 is not listed.
                Assert.Equal(new[] { "12", "11" }, listed.Select(m => m.Id).ToArray());
                var import = JsonConvert.DeserializeObject<ImportTopographicMeasurementsModel>(upload);
                var left = import.LeftMeasurements.Single();
                Assert.Equal("Piet Smit", left.ClientData.LastName);
                Assert.Equal(new DateTime(2026, 12, 10, 16, 5, 0), left.Performed);
                Assert.Equal(new decimal?[] { -1.50m, -0.25m }, new[] { left.RefractionData.Sphere, left.RefractionData.Cylinder });
                // The 5.5 mm point is dropped.
                Assert.Equal(new[] { 0.04, 0.0 }, left.CylindricalCoordinatesData.Select(c => Math.Round(c.Height, 6)).ToArray());
                Assert.Equal(175, import.RightMeasurements.Single().RefractionData.Axis);
            }
        }

        [Fact]
        public void ZeissPmsListsTheFoundPatientsMeasurementsAndImportsTheChosenOne()
        {
            using (new DeviceService("zeisspms", 80))
            {
                var (listed, upload) = SelectAndImport(TopographerModel.ZeissPms, "localhost", "iss", all => all.First());
                Assert.Equal(new[] { "PMS-7-2", "PMS-7-1" }, listed.Select(m => m.Id).ToArray());
                var import = JsonConvert.DeserializeObject<ImportTopographicMeasurementsModel>(upload);
                // The result of unknown laterality is skipped.
                Assert.Empty(import.RightMeasurements);
                var left = import.LeftMeasurements.Single();
                Assert.Equal("Visser", left.ClientData.LastName);
                Assert.Equal(80, left.RefractionData.Axis);
                Assert.Equal(new[] { 0.07, 0.05, 0.0 }, left.CylindricalCoordinatesData.Select(c => Math.Round(c.Height, 6)).ToArray());
            }
        }

        // As the host's Visionix menu item hands on a chosen .zip: one text export per eye inside,
        // read through TopoService into one upload.
        [Fact]
        public void VisionixImportsBothEyesOfAChosenZip()
        {
            string zipPath = Path.Combine(Path.GetTempPath(), "visionix-" + Guid.NewGuid().ToString("N") + ".zip");
            using (var zip = new Ionic.Zip.ZipFile())
            {
                zip.AddEntry("exam/lefttopo.txt", "Surname=Vix\nFirstname=Ada\nN_Rings=1\nN_Phy=1\nHeight_0 0.3\nRadii_0 1.5");
                zip.AddEntry("exam/righttopo.txt", "Surname=Vix\nN_Rings=1\nN_Phy=1\nHeight_0 0.2\nRadii_0 2.5");
                zip.Save(zipPath);
            }
            string upload = ImportChosen(TopographerModel.Visionix, zipPath);
            File.Delete(zipPath);
            var import = JsonConvert.DeserializeObject<ImportTopographicMeasurementsModel>(upload);
            Assert.Equal("Ada", import.RightMeasurements.Single().ClientData.FirstName);
            Assert.Equal(1.5, import.LeftMeasurements.Single().CylindricalCoordinatesData.Single().Radius);
            Assert.Equal(2.5, import.RightMeasurements.Single().CylindricalCoordinatesData.Single().Radius);
        }

        // Nothing listens on the configured host, or its certificate is not trusted: the client's
        // error reaches the caller, as the host's menu item has no handler of its own.
        [Fact]
        public void DeviceServiceThatDoesNotAnswerOrIsNotTrustedFailsTheListing()
        {
            var error = Record.Exception(() => SelectAndImport(TopographerModel.DnEyeScanner, "127.0.0.2", "", all => all.First()));
            Assert.IsAssignableFrom<System.ServiceModel.CommunicationException>(error);

            // Nor is a device whose certificate this machine does not trust listed.
            using (var device = new DeviceService("dneyescanner", 8443, "aberrometer", "PASSWORD_PLACEHOLDER"))
            {
                device.Untrust();
                error = Record.Exception(() => SelectAndImport(TopographerModel.DnEyeScanner, "localhost", "", all => all.First()));
                Assert.Contains("TrustFailure", error?.Message);
            }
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
        [InlineData(TopographerModel.NidekOpdScan3, "\"Radius\":1.25")]
        [InlineData(TopographerModel.Ret700, "\"LastName\":\"Retto\"")]
        [InlineData(TopographerModel.ShinNippon, "\"Radius\":2.0,\"Height\":0.5")]
        [InlineData(TopographerModel.Sw6000, "\"LastName\":\"Swan\"")]
        public void DirectoryMonitoringUploadsTheExport(TopographerModel model, string expected)
        {
            string upload = Import(model);
            Assert.Contains(expected, upload);
            Assert.Contains("\"TopographerModel\":\"" + model + "\"", upload);
        }

        // The Nidek reader upper-cases the whole path of a new file, so it watches a folder whose
        // path has no lower-case letter: one below the working directory.
        [Fact]
        public void NidekImportsItsCabinetPairThroughCabextract()
        {
            string upload = Import(TopographerModel.Nidek, "NIDEK-" + Guid.NewGuid().ToString("N").ToUpperInvariant());
            Assert.Matches("\"Reference\":\"(ED|HT)001R\"", upload);
            Assert.Contains("\"Radius\":2.0,\"Height\":0.2", upload);
        }

        [Fact]
        public void NidekMagellanReadsRadiusThenHeightBlocks()
        {
            string line = "0 " + string.Join(" ", Enumerable.Repeat("1.5", 60));
            string blocks = string.Join("\n", Enumerable.Repeat(line, 360)) + "\n" + string.Join("\n", Enumerable.Repeat(line.Replace("1.5", "0.5"), 360));
            string upload = Import(TopographerModel.NidekMagellan, write: folder => File.WriteAllText(Path.Combine(folder, "exam od .txt"), "PATIENT: Magel\n" + blocks));
            Assert.Contains("\"LastName\":\"Magel\"", upload);
            Assert.Contains("\"LeftMeasurements\":[],", upload);
            Assert.Contains("\"Radius\":1.5,\"Height\":0.5", upload);

            // A chosen file keeps its name's case; its OD marker still means the right eye.
            string chosen = Path.Combine(Path.GetTempPath(), "exam OD " + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(chosen, "PATIENT: Chosen\n" + blocks);
            upload = ImportChosen(TopographerModel.NidekMagellan, chosen);
            Assert.Contains("\"LastName\":\"Chosen\"", upload);
            Assert.Contains("\"LeftMeasurements\":[],", upload);
        }

        [Fact]
        public void ImportWithRefusedCredentialsRaisesLoginFailed()
        {
            bool loginFailed = false;
            Assert.Null(Import(TopographerModel.MedmontV4, subscribe: service => service.LoginFailed += (s, e) => loginFailed = true, userName: "mallory"));
            Assert.True(loginFailed);
        }

        // The web service refuses an import without measurements: an Oculus export with the
        // patient but no cornea file.
        [Fact]
        public void RefusedUploadRaisesMeasurementImportFailed()
        {
            string message = null;
            Assert.Null(Import(TopographerModel.OculusKeratograph, subscribe: service => service.MeasurementImportFailed += (s, e) => message = e.Message,
                write: folder => File.WriteAllText(Path.Combine(folder, "trigger.trg"), ""),
                prepare: folder => File.WriteAllText(Path.Combine(folder, "Patient.txt"), "Doe\nJane\n2\n1\n1980\n")));
            Assert.Equal("Error while uploading measurement", message);
        }

        // Faults in single readers: files named or held as devices and users leave them.
        [Fact]
        public void ReadersTakeEachExportAsItStands()
        {
            // Oculus: the birth date in the trigger file follows the format TOPO.INI gives (DMY, '.').
            var topoIni = new byte[12];
            topoIni[11] = (byte)'.';
            string upload = Import(TopographerModel.OculusKeratograph, write: folder => File.WriteAllText(Path.Combine(folder, "trigger.trg"), "Doe;Jane;x;02.01.1980"),
                prepare: folder =>
                {
                    File.WriteAllBytes(Path.Combine(folder, "TOPO.INI"), topoIni);
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../data/OculusKeratograph/CORNEA.OD"), Path.Combine(folder, "CORNEA.OD"));
                });
            Assert.Contains("\"BirthDate\":\"" + new DateTime(1980, 1, 2).ToShortDateString() + "\"", upload);

            // MediWorks: each case of a two-eye export gets its own map.
            string exam = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../data/MediWorksDea520/exam.mwf"));
            int start = exam.IndexOf("<Dea520Case>"), end = exam.IndexOf("</Dea520ExportFile>");
            string rightCase = exam.Substring(start, end - start).Replace("Left", "Right").Replace("-999</Data>", "0.4</Data>");
            upload = Import(TopographerModel.MediWorksDea520, write: folder => File.WriteAllText(Path.Combine(folder, "exam.mwf"), exam.Insert(end, rightCase)));
            var import = JsonConvert.DeserializeObject<ImportTopographicMeasurementsModel>(upload);
            Assert.Equal(3, import.LeftMeasurements.Single().CylindricalCoordinatesData.Count);
            Assert.Equal(4, import.RightMeasurements.Single().CylindricalCoordinatesData.Count);

            // Shin Nippon: an export the device software still holds open is read.
            FileStream held = null;
            upload = Import(TopographerModel.ShinNippon, waitSeconds: 5, write: folder =>
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../data/ShinNippon/exam.nif"), Path.Combine(folder, "exam.nif"));
                held = new FileStream(Path.Combine(folder, "exam.nif"), FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
            });
            held.Dispose();
            Assert.Contains("\"Radius\":2.0,\"Height\":0.5", upload);

            // Keratron Scout: a file without extension beside an export is no trigger.
            Assert.Null(Import(TopographerModel.KeratronScout, waitSeconds: 5, write: folder =>
            {
                foreach (var file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../data/KeratronScout")).Where(f => !f.EndsWith(".trg")))
                {
                    File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
                }
                File.WriteAllText(Path.Combine(folder, "q"), "");
            }));
        }

        // A file the reader cannot use is skipped without an event, and the next one is imported.
        [Fact]
        public void UnreadableExportIsSkippedAndTheNextOneImported()
        {
            bool failed = false;
            string exam = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../data/MedmontV4/exam.muf"));
            string upload = Import(TopographerModel.MedmontV4, subscribe: service => service.MeasurementImportFailed += (s, e) => failed = true, write: folder =>
            {
                File.WriteAllText(Path.Combine(folder, "a.muf"), exam.Replace("<ID>P1</ID>", "").Replace("Doe", "Broken"));
                File.WriteAllText(Path.Combine(folder, "b.muf"), exam);
            });
            Assert.Contains("\"LastName\":\"Doe\"", upload);
            Assert.False(failed);
        }

        // With autoimport off, the upload waits for a subscriber to confirm it.
        [Fact]
        public void ConfirmedMeasurementIsUploadedWhenAutoImportIsOff()
        {
            ImportTopographicMeasurementsModel asked = null;
            string upload = Import(TopographerModel.MedmontV4, autoImport: false, subscribe: service => service.UserConfirmationRequired += (s, e) =>
            {
                asked = e.MeasurementData;
                e.ShouldImport = true;
            });
            Assert.Equal("P1", asked.RightMeasurements.Single().ClientData.ClientId);
            Assert.Contains("\"ClientId\":\"P1\"", upload);
        }

        // Rows of comma-separated values, as the Tomey readers take their maps.
        static string Grid(int rows, int columns, string value)
        {
            return string.Join("\n", Enumerable.Repeat(string.Join(",", Enumerable.Repeat(value, columns)), rows));
        }

        // The reader opens the radius map beside the lower-cased ".hit" path under ".RAD".
        [Fact]
        public void TomeyRt6000ReadsHeightAndRadiusMaps()
        {
            string upload = Import(TopographerModel.TomeyRt6000, prepare: folder => File.WriteAllText(Path.Combine(folder, "exam.RAD"), Grid(21, 256, "1.5")),
                write: folder => File.WriteAllText(Path.Combine(folder, "exam.hit"), Grid(21, 256, "0.25")));
            Assert.Contains("\"Reference\":\"exam\"", upload);
            Assert.Contains("\"Radius\":1.5,\"Height\":0.25", upload);

            // An "r" inside a left eye's name does not make it the right eye.
            upload = Import(TopographerModel.TomeyRt6000, prepare: folder => File.WriteAllText(Path.Combine(folder, "ruth l.RAD"), Grid(21, 256, "1.5")),
                write: folder => File.WriteAllText(Path.Combine(folder, "ruth l.hit"), Grid(21, 256, "0.25")));
            Assert.Contains("\"RightMeasurements\":[]", upload);
        }

        [Fact]
        public void TomeyRt7000ReadsTheMapsItsCsvNames()
        {
            string upload = Import(TopographerModel.TomeyRt7000, prepare: folder =>
            {
                File.WriteAllText(Path.Combine(folder, "rh.txt"), Grid(15, 256, "0.25"));
                File.WriteAllText(Path.Combine(folder, "rr.txt"), Grid(15, 256, "1.5"));
            }, write: folder => File.WriteAllText(Path.Combine(folder, "exam.csv"),
                "[PT_NM],Tome\n[PT_BIRTH],1980-01-02\n[ST_DT],03/04/2020\n[ST_TM],10:11:12\n[FILE],rh.txt,RXHM\n[FILE],rr.txt,RXRM\n"));
            Assert.Contains("\"LastName\":\"Tome\"", upload);
            Assert.Contains("\"Performed\":\"2020-03-04T10:11:12\"", upload);
            Assert.Contains("\"Radius\":1.5,\"Height\":0.25", upload);

            // Without a topography tag line the export is not a topography.
            string csv = Path.GetTempFileName();
            File.WriteAllText(csv, "[PT_NM],Tome,x\n");
            Assert.Equal(Elvira.LorveRen.PresentationLayer.TopoService.Tomey.Rt7000CsvFile.ImportedTypeEnum.Other, new Elvira.LorveRen.PresentationLayer.TopoService.Tomey.Rt7000CsvFile(csv).ImportType);
            File.WriteAllText(csv, "[FM_IF],1,2\n");
            Assert.Equal(Elvira.LorveRen.PresentationLayer.TopoService.Tomey.Rt7000CsvFile.ImportedTypeEnum.Topo, new Elvira.LorveRen.PresentationLayer.TopoService.Tomey.Rt7000CsvFile(csv).ImportType);
        }

        // The reader lower-cases the new file's path, so a lower-case ".dat" file completes the
        // set of eight right-eye files.
        [Fact]
        public void TomeyTms4ImportsACompleteSetOfEyeFiles()
        {
            string upload = Import(TopographerModel.TomeyTms4, prepare: folder =>
            {
                foreach (var name in new[] { "Dio", "Pow", "Pup", "Rng", "Roc" })
                {
                    File.WriteAllText(Path.Combine(folder, name + "R.dat"), "");
                }
                File.WriteAllText(Path.Combine(folder, "ExamLinkR.dat"), "Tms,Tina,1980-01-02");
                File.WriteAllText(Path.Combine(folder, "RadR.dat"), Grid(256, 34, "2.5"));
                File.WriteAllText(Path.Combine(folder, "HitR.dat"), Grid(256, 34, "0.5"));
            }, write: folder => File.WriteAllText(Path.Combine(folder, "r.dat"), ""));
            Assert.Contains("\"LastName\":\"Tms\"", upload);
            Assert.Contains("\"Radius\":2.5,\"Height\":0.5", upload);
        }

        // KRP main file of version 146 with the right eye's refraction and map flag set; the height
        // map beside it has one point, row 0 and column 10.
        [Fact]
        public void Topcon8100Krp32ReadsTheMainFileAndItsHeightMap()
        {
            // Version 145 is read as the versions beside it are.
            foreach (byte version in new byte[] { 146, 145 })
            {
                string upload = Import(TopographerModel.Topcon8100Krp32, prepare: folder =>
                {
                    var map = new byte[120 * 128 * 2];
                    BitConverter.GetBytes((ushort)12000).CopyTo(map, 20);
                    File.WriteAllBytes(Path.Combine(folder, "kp000001.rht"), map);
                }, write: folder =>
                {
                    var krp = new byte[14500];
                    krp[10] = version;
                    krp[11] = 1;
                    krp[16] = 1;
                    System.Text.Encoding.ASCII.GetBytes(" -1.50 -0.50 90").CopyTo(krp, 14480);
                    File.WriteAllBytes(Path.Combine(folder, "kp000001.krp"), krp);
                });
                Assert.Contains("\"Reference\":\"kp000001\"", upload);
                Assert.Contains("\"Sphere\":-1.5,\"Cylinder\":-0.5,\"Axis\":90", upload);
                Assert.Contains("\"Radius\":0.5,\"Height\":0.5", upload);
            }
        }

        // Pentacam CSP: the corneo-scleral map matrix (201 columns) is read beside the Oculus files.
        [Fact]
        public void OculusPentacamCspAddsTheScleralMap()
        {
            string row = string.Concat(Enumerable.Repeat(";", 201));
            // Patient.txt holds the patient and its lower-case twin is the one trigger (the
            // reader lower-cases the trigger's path): the rest is there before the service starts.
            string upload = Import(TopographerModel.OculusPentacamCSP, write: folder => File.WriteAllText(Path.Combine(folder, "patient.txt"), ""), prepare: folder =>
            {
                File.WriteAllText(Path.Combine(folder, "CORNEA.OD"), "Seg:0  0 1.5 0 0.25\n");
                File.WriteAllText(Path.Combine(folder, "00000001_CORNEO-SCLERAL_MAPMATRIX.CSV"),
                    "x" + string.Concat(Enumerable.Range(0, 201).Select(i => ";" + (i - 100) / 2.0)) + "\n0;;42" + row.Substring(2) + "\n"
                    + string.Concat(Enumerable.Repeat("0" + row + "\n", 200)) + "[PATIENT]\n[Cross Sectional Data]\nMeridian; 0\nEye;OD\n[CSP RESULTS]\nBFS;7.8\nBFS;12.5\n");
                File.WriteAllText(Path.Combine(folder, "Patient.txt"), "Doe\nJane\n2\n1\n1980\n");
            });
            Assert.Contains("\"LastName\":\"Doe\"", upload);
            Assert.Contains("\"BfsSclera\":12.5", upload);
            Assert.Contains("\"Z\":0.042", upload);
        }
    }
}
