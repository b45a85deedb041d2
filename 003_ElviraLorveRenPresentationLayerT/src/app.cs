using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media;
using AutoUpdaterDotNET;
using Microsoft.VisualBasic;
using MessageBox = System.Windows.MessageBox;
using MenuItem = System.Windows.Forms.MenuItem;
using log4net;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Host
{
    // ReSharper disable InconsistentNaming
    public partial class App
    // ReSharper restore InconsistentNaming
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(TopoService));
        private static Mutex _instanceMutex;
        private NotifyIcon _notifyIcon;
        private readonly IEnumerable<string> _staticMenuItemNames = new[]{ LoginMenuItemName, ControlPanelMenuItemName, ShutdownMenuItemName};
        private ITopoService _topoService;
        private const string LoginMenuItemName = "Login";
        private const string ControlPanelMenuItemName = "ControlPanel";
        private const string ShutdownMenuItemName = "Shutdown";

        private const string UpdateUrl = "https://updates.example/toposervice.xml";

        private void App_OnStartup(object sender, StartupEventArgs e)
        {
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-GB");
            RenderOptions.ProcessRenderMode = RenderMode.SoftwareOnly;

            CheckIfAlreadyRunning();

            CreateTrayIcon();

            AutoUpdater.Start(UpdateUrl);

            try
            {
                _topoService = new TopoService(AppDomain.CurrentDomain);
                _topoService.MeasurementImported += _topoService_MeasurementImported;
                _topoService.MeasurementImportFailed += _topoService_MeasurementImportFailed;
                _topoService.UserConfirmationRequired += _topoService_UserConfirmationRequired;
                _topoService.LoginFailed += _topoService_LoginFailed;
                _topoService.ConfigurationChanged += OnConfigurationChanged;
                _topoService.Initialize();
                _topoService.Start();
            }
            catch (Exception)
            {
                Dispose();
            }
        }

        private void OnConfigurationChanged(object sender, EventArgs e)
        {
            var menuItems = new MenuItem[_notifyIcon.ContextMenu.MenuItems.Count];
            _notifyIcon.ContextMenu.MenuItems.CopyTo(menuItems, 0);
            foreach (var menuItem in menuItems)
            {
                if (!_staticMenuItemNames.Contains(menuItem.Name))
                {
                    _notifyIcon.ContextMenu.MenuItems.Remove(menuItem);
                }
            }

            var shutdownMenuItem = menuItems.Single(i => i.Name == ShutdownMenuItemName);
            _notifyIcon.ContextMenu.MenuItems.Remove(shutdownMenuItem);

            foreach (Configuration.TopographerConfigurationElement topographer in _topoService.GetTopographers())
            {
                switch (topographer.Model)
                {
                    case TopographerModel.DNEyeScanner:
                        _notifyIcon.ContextMenu.MenuItems.Add(Resources.SelectMeasurementFromDNEyeScannerMenuItem + " (" + topographer.Name + ")", DnEyeScannerMenuItemClicked);
                        break;
                    case TopographerModel.IProfiler:
                        _notifyIcon.ContextMenu.MenuItems.Add(Resources.SelectMeasurementFromIProfilerMenuItem + " (" + topographer.Name + ")", ProfilerMenuItemClicked);
                        break;
                    case TopographerModel.TopCon8100KRP32:
                        _notifyIcon.ContextMenu.MenuItems.Add(Resources.ChooseMeasurementFileMenuItem + " (" + topographer.Name + ")", TopCon8100Krp32MenuItemClicked);
                        break;
                    case TopographerModel.Nidek:
                        _notifyIcon.ContextMenu.MenuItems.Add(Resources.ChooseMeasurementFileMenuItem + " (" + topographer.Name + ")", NidekMenuItemClicked);
                        break;
                    case TopographerModel.VisionixVx100:
                        _notifyIcon.ContextMenu.MenuItems.Add(Resources.ChooseMeasurementFileMenuItem + " (" + topographer.Name + ")", VisionixMenuItemClicked);
                        break;
                }
            }

            _notifyIcon.ContextMenu.MenuItems.Add(shutdownMenuItem);
        }

        private static void CheckIfAlreadyRunning()
        {
            // https://stackoverflow.com/questions/4335014/showing-wpf-message-box-before-window-is-shown
            _instanceMutex = new Mutex(false, "MyElviraTopoService", out var createdNew);
            if (!createdNew)
            {
                MessageBox.Show(Resources.ProgramAlreadyRunning);
                System.Windows.Application.Current.Shutdown();
            }
        }

        private void VisionixMenuItemClicked(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = "VisionIX Files (*.zip, *.txt)|*.zip;*.txt";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    _topoService.ImportMeasurement(TopographerModel.VisionixVx100, dialog.FileName);
                }
            }
        }

        private void NidekMenuItemClicked(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = "Nidek Files (*.cab, *.txt)|ED*.cab;ED*.txt";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    _topoService.ImportMeasurement(TopographerModel.Nidek, dialog.FileName);
                }
            }
        }

        private void TopCon8100Krp32MenuItemClicked(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = "Topcon Files (*.krp, *.kp8, *,kp)|*.krp;*.kp8;*.kp";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    _topoService.ImportMeasurement(TopographerModel.TopCon8100KRP32, dialog.FileName);
                }
            }
        }

        private void ProfilerMenuItemClicked(object sender, EventArgs args)
        {
            var name = Interaction.InputBox("iProfiler", "Naam", "*");
            var measurements = _topoService.GetAllMeasurements(TopographerModel.IProfiler, name);
            Log.Debug("Received Measurements: " + measurements.Count);
            if (!measurements.Any())
            {
                Log.Info("No measurements found");
                MessageBox.Show("Geen metingen gevonden");
                return;
            }

            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                var viewModel = new SelectMeasurementToImportViewModel
                {
                    Measurements = new System.Collections.ObjectModel.ObservableCollection<MeasurementInfo>(measurements)
                };
                var window = new SelectMeasurementToImport
                {
                    DataContext = viewModel
                };
                window.ShowDialog();

                if (viewModel.SelectedMeasurement != null)
                {
                    _topoService.ImportMeasurement(TopographerModel.IProfiler, viewModel.SelectedMeasurement);
                }
            });
        }

        private void DnEyeScannerMenuItemClicked(object sender, EventArgs args)
        {
            var name = Interaction.InputBox("DNEyeScanner", "Naam", "");
            var measurements = _topoService.GetAllMeasurements(TopographerModel.DNEyeScanner, name);
            Log.Debug("Received Measurements: " + measurements.Count);
            if (!measurements.Any())
            {
                Log.Info("No measurements found");
                MessageBox.Show("Geen metingen gevonden");
                return;
            }

            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                var viewModel = new SelectMeasurementToImportViewModel
                {
                    Measurements = new System.Collections.ObjectModel.ObservableCollection<MeasurementInfo>(measurements)
                };
                var window = new SelectMeasurementToImport
                {
                    DataContext = viewModel
                };
                window.ShowDialog();

                if (viewModel.SelectedMeasurement != null)
                {
                    _topoService.ImportMeasurement(TopographerModel.DNEyeScanner, viewModel.SelectedMeasurement);
                }
            });
        }

        private void _topoService_UserConfirmationRequired(object sender, UserConfirmationRequiredEventArgs e)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                var confirmationWindow = new ConfirmMeasurementImportWindow();
                confirmationWindow.ShowDialog();
                e.ShouldImport = confirmationWindow.ShouldImport;
            });
        }

        private void _topoService_MeasurementImportFailed(object sender, MeasurementImportFailedEventArgs e)
        {
            _notifyIcon.ShowBalloonTip(3000, Resources.MeasurementImportFailedTitle, Resources.MeasurementImportFailedMessage, ToolTipIcon.Error);
        }

        private void _topoService_LoginFailed(object sender, LoginFailedEventArgs e)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() => LoginApplicationClick(sender, e));
        }

        private void _topoService_MeasurementImported(object sender, MeasurementImportedEventArgs e)
        {
            _notifyIcon.ShowBalloonTip(3000, Resources.NewMeasurementTitle, Resources.NewMeasurementMessage, ToolTipIcon.Info);
        }

        private void Dispose()
        {
            if (_topoService != null)
            {
                try
                {
                    ((IDisposable)_topoService).Dispose();
                    _notifyIcon.Visible = false;
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }

        private void CreateTrayIcon()
        {
            var contextMenu = new ContextMenu();
            contextMenu.MenuItems.Add(new MenuItem(Resources.LoginButton, LoginApplicationClick) { Name = LoginMenuItemName });
            contextMenu.MenuItems.Add(new MenuItem(Resources.ControlPanelMenuLabel, ControlPanelMenuItemClick) { Name = ControlPanelMenuItemName });
            contextMenu.MenuItems.Add(new MenuItem(Resources.ShutdownButton, CloseApplicationClick) { Name = ShutdownMenuItemName });
            
            _notifyIcon = new NotifyIcon
            {
                Text = Resources.TrayTitle,
                Icon = new Icon("trayicon.ico", 40, 40),
                ContextMenu = contextMenu,
                Visible = true
            };
        }

        private void ControlPanelMenuItemClick(object sender, EventArgs e)
        {
            var viewModel = new ControlPanelViewModel();
            var window = new ControlPanel
            {
                DataContext = viewModel
            };

            viewModel.ConfigurationSaving += OnConfigurationSaving;
            var topographers = _topoService.GetTopographers();
            viewModel.LoadTopographers(topographers);
            window.ShowDialog();
        }

        private void OnConfigurationSaving(object sender, SaveConfigurationEventArgs e)
        {
            var topographers = new List<Configuration.TopographerConfigurationElement>();

            foreach (var topographerViewModel in e.Topographers)
            {
                var topographer = new Configuration.TopographerConfigurationElement(topographerViewModel.Name, topographerViewModel.Model)
                {
                    AutoImport = topographerViewModel.AutoImport,
                    Hostname = topographerViewModel.HostName,
                    Model = topographerViewModel.Model,
                };

                if (topographerViewModel.ImportType == TopographerImportType.Directory)
                {
                    topographer.MonitoringDirectories.Add(new Configuration.MonitoringDirectoryConfigurationElement
                    {
                        Path = topographerViewModel.ImportDirectory,
                        IncludeSubdirectories = topographerViewModel.IncludeSubDirectories
                    });
                }

                topographers.Add(topographer);
            }

            _topoService.SaveConfiguration(topographers);
        }

        private void CloseApplicationClick(object sender, EventArgs e)
        {
            _notifyIcon.Visible = false;
            Dispose();
            System.Windows.Application.Current.Shutdown();
        }

        private void LoginApplicationClick(object sender, EventArgs e)
        {
            LoginApplicationClick(false);
        }

        private void LoginApplicationClick(bool retry)
        {
            var loginWindow = new LoginWindow
            {
                lblLoginFailedMessage = {Visibility = retry ? Visibility.Visible : Visibility.Hidden},
                UserName = _topoService.GetUserName()
            };
            var loginResult = loginWindow.ShowDialog();
            if (loginResult.GetValueOrDefault(false))
            {
                if (!_topoService.ChangeCredentials(loginWindow.UserName, loginWindow.Password))
                {
                    LoginApplicationClick(true);
                }
            }
        }
    }

    /// <summary>
    /// Interaction logic for confirmmeasurementimportwindow.xaml
    /// </summary>
    public partial class ConfirmMeasurementImportWindow
    {
        public bool ShouldImport { get; set; }
        public ConfirmMeasurementImportWindow()
        {
            InitializeComponent();
            ShouldImport = false;
        }

        private void BtnConfirm_OnClick(object sender, RoutedEventArgs e)
        {
            ShouldImport = true;
            Close();
        }

        private void BtnCancel_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }

    // ReSharper disable once InconsistentNaming
    public interface IClosable
    {
        void Close();
    }

    public enum TopographerImportType
    {
        Directory,
        Webservice,
    }
}

namespace Elvira.LorveRen.PresentationLayer.TopoService.Host.Properties
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Elvira.LorveRen.PresentationLayer.TopoService.Host.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
    }
}

namespace Elvira.LorveRen.PresentationLayer.TopoService.Host.Properties
{


    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.6.0" +
            ".0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
    }
}
