/*
 * Base class for each topographer model. Subclasses supply file parsing, handling of file events
 * and two feature flags; this class watches folders and uploads parsed measurements. The
 * constructor creates one FileSystemWatcher for each configured directory that exists, left
 * disabled until Start. Created, changed and renamed events all go to the subclass's FileCreated,
 * and any exception from it is logged. ImportData parses a file path. It then uploads at once when
 * AutoImport is set, or first asks subscribers through UserConfirmationRequired. The upload logs
 * in with the decrypted stored credentials, sends the measurement JSON through the gateway with
 * the returned security token, raises the imported or failed event, and can open the portal.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils.CryptoLibrary;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;
using log4net;
using Elvira.LorveRen.Shared.MyElvira.Gateway;
using Newtonsoft.Json;

namespace Elvira.LorveRen.PresentationLayer.TopoService
{
    public abstract class TopographerBase : IDisposable
    {
        #region Fields

        /// <summary>
        /// Static, so every subclass and instance logs through one logger.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(TopographerBase));

        /// <summary>
        /// Built once in the constructor with the service URL and stored credentials as they were
        /// then. Replacing ServiceConfiguration later does not rebuild it.
        /// </summary>
        private readonly MyElviraGateway _myElviraGateway;

        #endregion

        /// <summary>
        /// Public and settable so that TopoService can hand over a reloaded section. It is read
        /// again on every upload.
        /// </summary>
        public TopoServiceConfigurationSection ServiceConfiguration { get; set; }

        protected TopographerConfigurationElement TopographerConfiguration { get; set; }

        #region Events
        public event EventHandler<TopographerStartedEventArgs> TopographerStarted;

        public event EventHandler<MeasurementImportedEventArgs> MeasurementImported;
        public event EventHandler<MeasurementImportFailedEventArgs> MeasurementImportFailed;

        public event EventHandler<UserConfirmationRequiredEventArgs> UserConfirmationRequired;
        public event EventHandler<LoginFailedEventArgs> LoginFailed;

        #endregion

        /// <summary>
        /// MonitoringDirectories must be assigned before InitializeDirectoryMonitoring, which reads
        /// it. That call reaches the abstract SupportsDirectoryMonitoring before the subclass
        /// constructor body has run, so an override must not depend on subclass fields.
        /// </summary>
        protected TopographerBase(List<MonitoringDirectory> monitoringDirectories, TopoServiceConfigurationSection serviceConfiguration, TopographerConfigurationElement topographerConfiguration)
        {
            MonitoringDirectories = monitoringDirectories;
            ServiceConfiguration = serviceConfiguration;
            TopographerConfiguration = topographerConfiguration;

            InitializeDirectoryMonitoring();

            _myElviraGateway = new MyElviraGateway(serviceConfiguration.ServiceUrl, serviceConfiguration.UserName, serviceConfiguration.Password);
        }

        #region Public Methods

        /// <summary>
        /// Enables the watchers first, then raises TopographerStarted with the configured model and
        /// name.
        /// </summary>
        public virtual void Start()
        {
            StartDirectoryMonitoring();

            OnTopographerStarted(new TopographerStartedEventArgs
            {
                TopographerModel = TopographerConfiguration.Model,
                TopographerName = TopographerConfiguration.Name
            });
        }

        public TopographerModel Model
        {
            get { return TopographerConfiguration.Model; }
        }

        public string Name
        {
            get { return TopographerConfiguration.Name; }
        }

        /// <summary>
        /// Only disables the watchers. They are disposed by Dispose.
        /// </summary>
        public virtual void Stop()
        {
            StopDirectoryMonitoring();
        }

        /// <summary>
        /// A null parse result means the file is skipped without any event.
        /// </summary>
        public void ImportData(string filePath)
        {
            var model = ParseImportData(filePath);

            if (model != null)
            {
                if (TopographerConfiguration.AutoImport)
                {
                    ImportTopographicMeasurements(model);
                }
                else
                {
                    // ShouldImport starts false and every handler receives the same args object.
                    // The value left after all handlers have run decides, so with no subscribers
                    // nothing is uploaded.
                    var args = new UserConfirmationRequiredEventArgs
                    {
                        MeasurementData = model,
                        ShouldImport = false
                    };
                    OnUserConfirmationRequired(args);

                    if (args.ShouldImport)
                    {
                        ImportTopographicMeasurements(model);
                    }
                }
            }
        }

        public void ImportTopographicMeasurements(ImportTopographicMeasurementsModel measurementsData)
        {
            // Without credentials the event is raised and nothing is uploaded.
            if (string.IsNullOrEmpty(ServiceConfiguration.UserName) || string.IsNullOrEmpty(ServiceConfiguration.Password))
            {
                OnLoginFailed(new LoginFailedEventArgs());
                return;
            }

            // A new client is created for each upload and disposed when the upload finishes.
            using (var client = new HttpClient(new HttpClientHandler()))
            {
                client.BaseAddress = new Uri(ServiceConfiguration.ServiceUrl);

                // Credentials are stored encrypted. A decryption exception is not caught here, so
                // it leaves the method.
                var userName = Encryption.Decrypt(ServiceConfiguration.UserName);
                var password = Encryption.Decrypt(ServiceConfiguration.Password);

                var content = new StringContent(JsonConvert.SerializeObject(new
                {
                    userName,
                    password
                }));
                content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                // Blocks until the login reply arrives. A 2xx status leads to the upload; any
                // other status leads to LoginFailed.
                var loginResponse = client.PostAsync("api/account/login", content).Result;
                if (loginResponse.IsSuccessStatusCode)
                {
                    var authenticatedUserJson = loginResponse.Headers.GetValues("authenticated-user").SingleOrDefault() ?? string.Empty;
                    var user = JsonConvert.DeserializeObject<AuthenticatedUserDataModel>(authenticatedUserJson);

                    var measurementData = JsonConvert.SerializeObject(measurementsData);

                    // The gateway reports its errors through the callback, which only logs them. A
                    // non-null result counts as success.
                    var measurementsInfo = _myElviraGateway.ImportTopographicMeasurements(user.SecurityToken, measurementData, (message) => { Log.Error(message); });

                    if (measurementsInfo != null)
                    {
                        OnMeasurementImported(new MeasurementImportedEventArgs());

                        if (ServiceConfiguration.AutostartPortal)
                        {
                            LaunchMyElviraPortal(measurementsInfo);
                        }
                    }
                    else
                    {
                        OnMeasurementImportFailed(new MeasurementImportFailedEventArgs("Error while uploading measurement"));
                    }
                }
                else
                {
                    // The response body is logged before LoginFailed is raised without details.
                    var error = loginResponse.Content.ReadAsStringAsync().Result;
                    Log.Error(error);
                    OnLoginFailed(new LoginFailedEventArgs());
                }
            }
        }

        /// <summary>
        /// Subclasses return null to skip a file they cannot or should not import.
        /// </summary>
        protected abstract ImportTopographicMeasurementsModel ParseImportData(string filePath);

        protected virtual void LaunchMyElviraPortal(ImportedTopographicMeasurentsInfoModel measurementsInfo)
        {
            // PortalRootUrl is used as a format string: {0} becomes the left measurement id, {1}
            // the right id and {2} the client. The result is passed to Process.Start.
            Process.Start(string.Format(ServiceConfiguration.PortalRootUrl, measurementsInfo.LeftMeasurementId, measurementsInfo.RightMeasurementId, measurementsInfo.Client));
        }

        #endregion

        #region Directory Monitoring

        /// <summary>
        /// Directories that can be monitored for new topographic files
        /// </summary>
        public List<MonitoringDirectory> MonitoringDirectories { get; protected set; }

        /// <summary>
        /// Null when monitoring is unsupported or no directories are configured. It holds only the
        /// directories that existed at construction.
        /// </summary>
        protected List<FileSystemWatcher> DirectoryMonitors { get; set; }

        private void InitializeDirectoryMonitoring()
        {
            if (SupportsDirectoryMonitoring())
            {
                if (MonitoringDirectories != null && MonitoringDirectories.Count > 0)
                {
                    DirectoryMonitors = new List<FileSystemWatcher>();

                    foreach (var monitoringDirectory in MonitoringDirectories)
                    {
                        // Existence is checked only here, so a directory created later is never
                        // watched unless the topographer is rebuilt.
                        if (!Directory.Exists(monitoringDirectory.Path))
                        {
                            Log.Error("Monitoring directory does not exist: " + monitoringDirectory.Path);
                            continue;
                        }

                        // No file filter is set, so every file qualifies. A single write can raise
                        // several Changed events, so FileCreated may run more than once for the
                        // same file.
                        var monitor = new FileSystemWatcher(monitoringDirectory.Path)
                        {
                            IncludeSubdirectories = monitoringDirectory.IncludeSubdirectories,

                            NotifyFilter = NotifyFilters.LastAccess
                            | NotifyFilters.LastWrite
                            | NotifyFilters.FileName
                            | NotifyFilters.CreationTime,
                        };

                        monitor.Created += directoryMonitor_Created;
                        monitor.Changed += directoryMonitor_Created;
                        // RenamedEventArgs derives from FileSystemEventArgs, so the same handler
                        // fits. FullPath is then the new name.
                        monitor.Renamed += directoryMonitor_Created;

                        monitor.Error += directoryMonitor_Error;

                        DirectoryMonitors.Add(monitor);
                    }
                }
            }
        }

        /// <summary>
        /// Watcher errors, such as an internal buffer overflow, are only logged, and the events
        /// involved are not replayed.
        /// </summary>
        private void directoryMonitor_Error(object sender, ErrorEventArgs e)
        {
            Log.Error(e.GetException());
        }

        /// <summary>
        /// The catch keeps subclass exceptions from escaping on the watcher's callback thread,
        /// where an unhandled exception would end the process.
        /// </summary>
        private void directoryMonitor_Created(object sender, FileSystemEventArgs e)
        {
            try
            {
                Log.Debug("Receiving file " + e.FullPath);
                FileCreated(sender, e);
                Log.Debug("Received file " + e.FullPath);
            }
            catch (Exception ex)
            {
                Log.Error("Error receiving file " + e.FullPath);
                Log.Error(ex);
            }
        }

        protected abstract void FileCreated(object sender, FileSystemEventArgs e);

        /// <summary>
        /// Has no effect when monitoring is unsupported or no watcher was created.
        /// </summary>
        public virtual void StartDirectoryMonitoring()
        {
            if (SupportsDirectoryMonitoring())
            {
                if (DirectoryMonitors != null && DirectoryMonitors.Count > 0)
                {
                    foreach (var monitor in DirectoryMonitors)
                    {
                        monitor.EnableRaisingEvents = true;
                    }
                }
            }
        }

        public virtual void StopDirectoryMonitoring()
        {
            if (SupportsDirectoryMonitoring())
            {
                if (DirectoryMonitors != null && DirectoryMonitors.Count > 0)
                {
                    foreach (var monitor in DirectoryMonitors)
                    {
                        monitor.EnableRaisingEvents = false;
                    }
                }
            }
        }

        public abstract bool SupportsDirectoryMonitoring();

        #endregion Directory Monitoring

        #region Import selected Measurement

        /// <summary>
        /// By default there is nothing to list. Subclasses that support selection override this.
        /// </summary>
        public virtual IList<MeasurementInfo> GetAllMeasurement(string searchCriteria)
        {
            return new List<MeasurementInfo>();
        }

        public abstract bool SupportsMeasurementSelection();

        /// <summary>
        /// Does nothing unless overridden.
        /// </summary>
        public virtual void ImportMeasurement(MeasurementInfo measurementInfo)
        {
        }

        public virtual void ImportMeasurement(string filePath)
        {
        }
        #endregion Import selected Measurement

        #region Events

        /// <summary>
        /// The handler is copied first so that a subscriber removed between the null check and the
        /// call cannot cause a null invocation.
        /// </summary>
        private void OnTopographerStarted(TopographerStartedEventArgs e)
        {
            EventHandler<TopographerStartedEventArgs> handler = TopographerStarted;
            if (handler != null) handler(this, e);
        }

        private void OnLoginFailed(LoginFailedEventArgs e)
        {
            EventHandler<LoginFailedEventArgs> handler = LoginFailed;
            if (handler != null) handler(this, e);
        }

        private void OnUserConfirmationRequired(UserConfirmationRequiredEventArgs e)
        {
            EventHandler<UserConfirmationRequiredEventArgs> handler = UserConfirmationRequired;
            if (handler != null) handler(this, e);
        }

        private void OnMeasurementImportFailed(MeasurementImportFailedEventArgs e)
        {
            EventHandler<MeasurementImportFailedEventArgs> handler = MeasurementImportFailed;
            if (handler != null) handler(this, e);
        }

        private void OnMeasurementImported(MeasurementImportedEventArgs e)
        {
            EventHandler<MeasurementImportedEventArgs> handler = MeasurementImported;
            if (handler != null) handler(this, e);
        }

        #endregion

        /// <summary>
        /// Disposing stops monitoring and disposes the watchers.
        /// </summary>
        public void Dispose()
        {
            // Stop is virtual, so a subclass override also runs here. The null check covers
            // topographers that never created watchers.
            Stop();
            DirectoryMonitors?.ForEach(monitor => monitor.Dispose());
        }
    }
}
