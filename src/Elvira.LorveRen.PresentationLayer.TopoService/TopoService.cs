/*
 * Builds and runs the set of topographer objects described in the application's configuration
 * file. Initialize reads the TopoServiceConfiguration section and matches each configured model to
 * a public, non-abstract TopographerBase subclass in this assembly named "Topographer" plus the
 * model. It creates that class by reflection and forwards its events. Start and Stop then switch
 * folder monitoring on and off across every instance. Initialize must run before any other member,
 * because it fills Topographers, _configuration and _topoServiceConfiguration. New credentials and
 * changes to the topographer list are saved to the config file and reloaded; SaveConfiguration
 * also rebuilds every topographer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Configuration;
using Newtonsoft.Json;
using log4net;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils.CryptoLibrary;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;

namespace Elvira.LorveRen.PresentationLayer.TopoService
{
    public class TopoService : ITopoService, IDisposable
    {
        #region Fields

        private readonly ILog _log = LogManager.GetLogger(typeof(TopoService));
        /// <summary>
        /// Kept so that Dispose can remove the handler from the same AppDomain it was attached to.
        /// </summary>
        private readonly AppDomain _appDomain;

        /// <summary>
        /// Null until Initialize runs. Each call to Initialize replaces it with a new list.
        /// </summary>
        protected List<TopographerBase> Topographers;

        #endregion

        #region Ctor

        public TopoService(AppDomain appDomain)
        {
            _appDomain = appDomain;
            // The handler only logs the exception object.
            appDomain.UnhandledException += CurrentDomain_UnhandledException;

            _log.Info("Initialized");
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// These events are passed on by value when Initialize runs, so handlers must be attached
        /// before Initialize to reach the topographers.
        /// </summary>
        public event EventHandler<MeasurementImportedEventArgs> MeasurementImported;
        public event EventHandler<MeasurementImportFailedEventArgs> MeasurementImportFailed;
        public event EventHandler<UserConfirmationRequiredEventArgs> UserConfirmationRequired;
        public event EventHandler<LoginFailedEventArgs> LoginFailed;
        public event EventHandler ConfigurationChanged;

        #endregion Event Handling

        #region Configuration

        private TopoServiceConfigurationSection _topoServiceConfiguration;
        private System.Configuration.Configuration _configuration;

        /// <summary>
        /// Runs on every Initialize and after a credential change. Each run replaces both fields
        /// and raises ConfigurationChanged, including the first load.
        /// </summary>
        private void LoadConfiguration()
        {
            // open configuration file
            _configuration = ConfigurationManager.OpenExeConfiguration(Assembly.GetEntryAssembly().Location);
            // If the section is missing, GetSection gives null and Initialize fails when it
            // enumerates Topographers; that exception is logged and rethrown.
            _topoServiceConfiguration = (TopoServiceConfigurationSection)_configuration.GetSection("TopoServiceConfiguration");

            if (ConfigurationChanged != null)
            {
                ConfigurationChanged(this, EventArgs.Empty);
            }
        }

        #endregion Configuration

        #region Service methods
        
        public void Initialize()
        {
            try
            {
                _log.Info("TopoService started");

                Topographers = new List<TopographerBase>();

                //// Open topographer configuration if available
                LoadConfiguration();

                // The candidate types are looked up once per Initialize and come only from this
                // assembly.
                var topographerTypes = Assembly.GetExecutingAssembly().GetTypes().Where(type => typeof(TopographerBase).IsAssignableFrom(type) && type.IsPublic && !type.IsAbstract).ToList();

                foreach (TopographerConfigurationElement topographerConfiguration in _topoServiceConfiguration.Topographers)
                {
                    var monitoringDirectories = topographerConfiguration.MonitoringDirectories.Cast<MonitoringDirectoryConfigurationElement>().Select(monitoringDirectory => new MonitoringDirectory(monitoringDirectory.Path, monitoringDirectory.IncludeSubdirectories)).ToList();
                    var topographerName = "Topographer" + topographerConfiguration.Model;
                    // The name match ignores case, so model "Foo" selects TopographerFoo.
                    // SingleOrDefault throws if two types differ only in case.
                    var topographerProtocolTypeInfo = topographerTypes.SingleOrDefault(t => t.Name.Equals(topographerName, StringComparison.OrdinalIgnoreCase));
                    if (topographerProtocolTypeInfo != null)
                    {
                        // The chosen class needs a public constructor taking
                        // (List<MonitoringDirectory>, TopoServiceConfigurationSection,
                        // TopographerConfigurationElement). The base constructor builds the folder
                        // watchers, which stay disabled until Start.
                        var topographer = Activator.CreateInstance(topographerProtocolTypeInfo, monitoringDirectories, _topoServiceConfiguration, topographerConfiguration) as TopographerBase;
                        if (topographer == null)
                        {
                            _log.ErrorFormat("Unable to create instance for type: {0}", topographerProtocolTypeInfo);
                            continue;
                        }

                        // Adds the delegates currently attached to this service's events. A null
                        // delegate adds nothing, and handlers attached to this service later are
                        // not copied.
                        topographer.MeasurementImported += MeasurementImported;
                        topographer.MeasurementImportFailed += MeasurementImportFailed;
                        topographer.UserConfirmationRequired += UserConfirmationRequired;
                        topographer.LoginFailed += LoginFailed;
                        
                        Topographers.Add(topographer);
                    }
                    else
                    {
                        // A model with no matching class is logged and skipped, and the remaining
                        // models are still processed.
                        _log.ErrorFormat("No class found for model: {0}", topographerConfiguration.Model);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                throw;
            }
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            _log.Error(e.ExceptionObject);
        }

        /// <summary>
        /// Topographers start in list order. If one throws, the ones after it are not started and
        /// the exception is rethrown.
        /// </summary>
        public void Start()
        {
            try
            {
                foreach (var topographer in Topographers)
                {
                    topographer.Start();
                }

                _log.Info("TopoService started");
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Stops in the same order with the same rethrow rule. It needs Topographers to be set,
        /// which Dispose relies on too.
        /// </summary>
        public void Stop()
        {
            try
            {
                foreach (var topographer in Topographers)
                {
                    topographer.Stop();
                }

                _log.Info("TopoService stopped");
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Stops monitoring first, then detaches the unhandled-exception logger.
        /// </summary>
        public void Dispose()
        {
            Stop();
            _appDomain.UnhandledException -= CurrentDomain_UnhandledException;
        }

        /// <summary>
        /// Concatenates the results of every topographer of the given model. The result is empty
        /// when none match or when their GetAllMeasurement keeps the base behaviour.
        /// </summary>
        public ICollection<MeasurementInfo> GetAllMeasurements(TopographerModel model, string searchCriteria)
        {
            var measurements = new List<MeasurementInfo>();
            foreach (var topographer in Topographers.Where(t => t.Model == model))
            {
                measurements.AddRange(topographer.GetAllMeasurement(searchCriteria));
            }

            return measurements;
        }

        /// <summary>
        /// Passes the selection to every topographer of the given model. The base implementation of
        /// ImportMeasurement does nothing.
        /// </summary>
        public void ImportMeasurement(TopographerModel model, MeasurementInfo selectedMeasurement)
        {

            foreach (var topographer in Topographers.Where(t => t.Model == model))
            {
                topographer.ImportMeasurement(selectedMeasurement);
            }
        }

        /// <summary>
        /// Same as the overload above, but forwards a file path.
        /// </summary>
        public void ImportMeasurement(TopographerModel model, string selectedMeasurement)
        {

            foreach (var topographer in Topographers.Where(t => t.Model == model))
            {
                topographer.ImportMeasurement(selectedMeasurement);
            }
        }

        #endregion

        #region Configuration

        /// <summary>
        /// The stored name is encrypted. This returns the decrypted value, or an empty string when
        /// none is stored or decryption throws.
        /// </summary>
        public string GetUserName()
        {
            var userName = string.Empty;
            if (!string.IsNullOrEmpty(_topoServiceConfiguration.UserName))
            {
                try
                {
                    userName = Encryption.Decrypt(_topoServiceConfiguration.UserName);
                }
                catch (Exception)
                {
                    userName = string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
            return userName;
        }

        /// <summary>
        /// Blocks on a login POST of the JSON body {userName, password} to api/account/login. The
        /// new credentials are stored only when the reply is a 2xx status carrying an
        /// "authenticated-user" header whose JSON has a SecurityToken; otherwise this returns
        /// false.
        /// </summary>
        public bool ChangeCredentials(string userName, string password)
        {
            using (var client = new HttpClient())
            {
                client.BaseAddress = new Uri(_topoServiceConfiguration.ServiceUrl);

                var content = new StringContent(JsonConvert.SerializeObject(new
                {
                    userName,
                    password
                }));
                content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                var loginResponse = client.PostAsync("api/account/login", content).Result;
                if (loginResponse.IsSuccessStatusCode)
                {
                    // HttpHeaders.GetValues throws when the header is absent, and SingleOrDefault
                    // throws when it holds more than one value. Either exception leaves this
                    // method instead of producing false.
                    var authenticatedUserJson = loginResponse.Headers.GetValues("authenticated-user").SingleOrDefault();
                    var user = JsonConvert.DeserializeObject<AuthenticatedUserDataModel>(authenticatedUserJson);

                    if (user != null && user.SecurityToken != null)
                    {
                        // store new configuration
                        var encryptedUser = Encryption.Encrypt(userName);
                        var encryptedPassword = Encryption.Encrypt(password);
                        _topoServiceConfiguration.UserName = encryptedUser;
                        _topoServiceConfiguration.Password = encryptedPassword;

                        // Saves only the modified settings. The refresh makes later
                        // ConfigurationManager reads see the new values.
                        _configuration.Save(ConfigurationSaveMode.Modified);
                        ConfigurationManager.RefreshSection("TopoServiceConfiguration");

                        // Reloading creates a new section object, so the loop below gives each
                        // topographer that object; otherwise they would keep reading the old
                        // credentials when they upload.
                        LoadConfiguration();

                        foreach (var topographer in Topographers)
                        {
                            topographer.ServiceConfiguration = _topoServiceConfiguration;
                        }


                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Stops the current topographers, replaces the stored list, saves it, then rebuilds and
        /// starts all topographers from the saved file.
        /// </summary>
        public void SaveConfiguration(IEnumerable<TopographerConfigurationElement> topographers)
        {
            Stop();

            _topoServiceConfiguration.Topographers.Clear();

            foreach (var topographer in topographers)
            {
                _topoServiceConfiguration.Topographers.Add(topographer);
            }

            _configuration.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("TopoServiceConfiguration");

            Initialize();
            Start();
        }

        /// <summary>
        /// Returns the live collection in the loaded section, so changes made through it change
        /// this service's configuration object.
        /// </summary>
        public TopographerConfigurationElementCollection GetTopographers()
        {
            return _topoServiceConfiguration.Topographers;
        }

        #endregion Configuration
    }
}
