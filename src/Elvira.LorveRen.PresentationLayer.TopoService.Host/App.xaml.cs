/*
 * Hosts the import service behind a Windows tray icon. At startup it stops a second instance,
 * builds the tray menu, starts the update check, and then creates, subscribes to and starts the
 * service. The service reports back through events. Imports and failures show balloon tips.
 * Confirmation requests and failed logins open modal windows on the WPF dispatcher. Configuration
 * changes rebuild the per-device menu entries, which either ask for a host name and list the
 * service's measurements, or open a file dialog, and then hand the choice to the service for
 * import. The control panel edits device settings and returns them as configuration elements to
 * save.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using AutoUpdaterDotNET;
using log4net;
using log4net.Config;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Application = System.Windows.Application;

// log4net reads its settings from the log4net section of the program's config file.
[assembly: XmlConfigurator]

namespace Elvira.LorveRen.PresentationLayer.TopoService.Host
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The logger is keyed by the service type, so App's entries are logged under the service's
        /// name.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(TopoService));
        /// <summary>
        /// Static, so the named mutex stays referenced and its handle stays open for the whole
        /// process; a later instance detects it through createdNew.
        /// </summary>
        private static Mutex _instanceMutex;
        private System.Windows.Forms.NotifyIcon _notifyIcon;
        /// <summary>
        /// Null until startup creates the service; Dispose checks for that.
        /// </summary>
        private ITopoService _topoService;

        /// <summary>
        /// Names of the three fixed menu items; OnConfigurationChanged keeps items with these names
        /// and removes every other item.
        /// </summary>
        private readonly IEnumerable<string> _staticMenuItemNames = new []{LoginMenuItemName, ControlPanelMenuItemName, ShutdownMenuItemName};

        private const string LoginMenuItemName = "Login";
        private const string ControlPanelMenuItemName = "ControlPanel";
        private const string ShutdownMenuItemName = "Shutdown";
        private const string UpdateUrl = "https://updates.vendor.example/toposervice.xml";

        private void App_OnStartup(object sender, StartupEventArgs e)
        {
            // Culture is set only on the startup thread; other threads keep their own culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-GB");
            
            // Turns off hardware acceleration for all WPF rendering in this process.
            RenderOptions.ProcessRenderMode = RenderMode.SoftwareOnly;

            if (CheckIfAlreadyRunning())
            {
                return;
            }
            CreateTrayIcon();

            AutoUpdater.Start(UpdateUrl);

            try
            {
                _topoService = new TopoService(AppDomain.CurrentDomain);
                // Handlers are attached before Initialize and Start, so events raised while the
                // service starts are already handled.
                _topoService.MeasurementImported += _topoService_MeasurementImported;
                _topoService.MeasurementImportFailed += _topoService_MeasurementImportFailed;
                _topoService.UserConfirmationRequired += _topoService_UserConfirmationRequired;
                _topoService.LoginFailed += _topoService_LoginFailed;
                _topoService.ConfigurationChanged += OnConfigurationChanged;
                _topoService.Initialize();
                _topoService.Start();
            }
            catch (Exception ex)
            {
                // Any exception from construction, subscription, Initialize or Start ends up here;
                // it is logged and shown, Dispose then disposes the service if the constructor got
                // that far, and the program ends, as its menu items need the service.
                Log.Error("TopoService could not be started", ex);
                MessageBox.Show(ex.Message);
                CloseApplicationClick(this, EventArgs.Empty);
            }
        }

        private void OnConfigurationChanged(object sender, EventArgs e)
        {
            // Works on a snapshot of the menu, so items can be removed from the live collection
            // inside the loop.
            System.Windows.Forms.ToolStripItem[] items = new System.Windows.Forms.ToolStripItem[_notifyIcon.ContextMenuStrip.Items.Count];
            _notifyIcon.ContextMenuStrip.Items.CopyTo(items, 0);

            foreach (System.Windows.Forms.ToolStripItem menuItem in items)
            {
                // Login and ControlPanel stay in place; device items are added without a Name, so
                // they match no static name and are dropped.
                if (!_staticMenuItemNames.Contains(menuItem.Name))
                {
                    _notifyIcon.ContextMenuStrip.Items.Remove(menuItem);
                }
            }

            // Shutdown is taken out and re-added after the device items so it stays last; Single
            // throws unless exactly one item has that name.
            var shutDownItem = items.Single(i => i.Name == ShutdownMenuItemName);
            _notifyIcon.ContextMenuStrip.Items.Remove(shutDownItem);

            var topographers = _topoService.GetTopographers();

            foreach (TopographerConfigurationElement topographer in topographers)
            {
                // Each model gets its label, the device name in parentheses and its own click
                // handler, e.g. a Nidek device named "Room 2" becomes the choose-file label plus "
                // (Room 2)". Models without a case here get no menu item.
                switch (topographer.Model)
                {
                    case TopographerModel.Iprofiler:
                        _notifyIcon.ContextMenuStrip.Items.Add(Elvira.LorveRen.PresentationLayer.TopoService.Host.Resources.SelectMeasurementFromIProfilerMenuItem + " (" + topographer.Name + ")", null, IprofilerMenuItemClicked);
                        break;
                    case TopographerModel.DnEyeScanner:
                        _notifyIcon.ContextMenuStrip.Items.Add(Elvira.LorveRen.PresentationLayer.TopoService.Host.Resources.SelectMeasurementFromDNEyeScannerMenuItem + " (" + topographer.Name + ")", null, DnEyeScannerMenuItemClicked);
                        break;
                    case TopographerModel.Topcon8100Krp32:
                        _notifyIcon.ContextMenuStrip.Items.Add(Elvira.LorveRen.PresentationLayer.TopoService.Host.Resources.ChooseMeasurementFileMenuItem + " (" + topographer.Name + ")", null, Topcon8100Krp32MenuItemClicked);
                        break;
                    case TopographerModel.Nidek:
                        _notifyIcon.ContextMenuStrip.Items.Add(Elvira.LorveRen.PresentationLayer.TopoService.Host.Resources.ChooseMeasurementFileMenuItem + " (" + topographer.Name + ")", null, NidekMenuItemClicked);
                        break;
                    case TopographerModel.Visionix:
                        _notifyIcon.ContextMenuStrip.Items.Add(Elvira.LorveRen.PresentationLayer.TopoService.Host.Resources.ChooseMeasurementFileMenuItem + " (" + topographer.Name + ")", null, VisionixMenuItemClicked);
                        break;
                    case TopographerModel.ZeissPms:
                        _notifyIcon.ContextMenuStrip.Items.Add(Elvira.LorveRen.PresentationLayer.TopoService.Host.Resources.SelectMeasurementFromZeissPmsMenuItem + " (" + topographer.Name + ")", null, ZeissMenuItemClicked);
                        break;
                }
            }

            // With two configured devices the menu ends up as Login, ControlPanel, device 1,
            // device 2, Shutdown.
            _notifyIcon.ContextMenuStrip.Items.Add(shutDownItem);
        }

        /// <summary>
        /// The flow is: ask for a host name, get the list from the service, let the user pick, then
        /// import. The profiler and eye-scanner handlers follow it too and differ only in model.
        /// </summary>
        private void ZeissMenuItemClicked(object sender, EventArgs e)
        {
            string hostname = string.Empty;
            // Starts empty; the text box contents are written back through ref.
            if (ShowInputDialog(ref hostname) != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            var measurements = _topoService.GetAllMeasurements(TopographerModel.ZeissPms, hostname);

            // An empty list ends the flow with a log entry and a message box; no selection window
            // opens.
            if (!measurements.Any())
            {
                Log.Info("No measurements found");
                MessageBox.Show("Geen metingen gevonden");
                return;
            }

            // The selection window runs modally on the WPF dispatcher; the import happens only
            // after it closes, and only if a measurement was selected.
            Application.Current.Dispatcher.Invoke(() =>
                {
                    var vm = new SelectMeasurementToImportViewModel()
                    {
                        Measurements = new System.Collections.ObjectModel.ObservableCollection<MeasurementInfo>(measurements)
                    };

                    var window = new SelectMeasurementToImport();

                    window.DataContext = vm;
                    window.ShowDialog();

                    if (vm.SelectedMeasurement != null)
                    {
                        _topoService.ImportMeasurement(TopographerModel.ZeissPms, vm.SelectedMeasurement);
                    }
                }
            );
        }

        private static bool CheckIfAlreadyRunning()
        {
            bool createdNew;
            // createdNew is false when another process already has a mutex with this name open.
            _instanceMutex = new Mutex(false, "MyElviraTopoService", out createdNew);

            if (!createdNew)
            {
                MessageBox.Show(Elvira.LorveRen.PresentationLayer.TopoService.Host.Resources.ProgramAlreadyRunning);
                Application.Current.Shutdown();
            }
            return !createdNew;
        }

        private void VisionixMenuItemClicked(object sender, EventArgs e)
        {
            using (System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog())
            {
                // Only the chosen path is passed on; reading the zip or text file is left to the
                // service.
                dialog.Filter = "VisionIX Files (*.zip, *.txt)|*.zip;*.txt";

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    _topoService.ImportMeasurement(TopographerModel.Visionix, dialog.FileName);
                }
            }
        }

        private void NidekMenuItemClicked(object sender, EventArgs e)
        {
            using (System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog())
            {
                // The ED prefix in both patterns limits the list to files whose names start with
                // ED.
                dialog.Filter = "Nidek Files (*.cab, *.txt)|ED*.cab;ED*.txt";

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    _topoService.ImportMeasurement(TopographerModel.Nidek, dialog.FileName);
                }
            }
        }

        /// <summary>
        /// File-based import; a cancelled dialog imports nothing.
        /// </summary>
        private void Topcon8100Krp32MenuItemClicked(object sender, EventArgs e)
        {
            using (System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.Filter = "Topcon Files (*.krp, *.kp8, *,kp)|*.krp;*.kp8;*.kp";

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    _topoService.ImportMeasurement(TopographerModel.Topcon8100Krp32, dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Same flow as ZeissMenuItemClicked for the Iprofiler model, plus a debug log of how many
        /// measurements came back.
        /// </summary>
        private void IprofilerMenuItemClicked(object sender, EventArgs args)
        {
            string hostname = string.Empty;
            if (ShowInputDialog(ref hostname) != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            var measurements = _topoService.GetAllMeasurements(TopographerModel.Iprofiler, hostname);

            Log.Debug("Received Measurements: " + measurements.Count);

            if (!measurements.Any())
            {
                Log.Info("No measurements found");
                MessageBox.Show("Geen metingen gevonden");
                return;
            }

            Application.Current.Dispatcher.Invoke(() =>
                {
                    var vm = new SelectMeasurementToImportViewModel()
                    {
                        Measurements = new System.Collections.ObjectModel.ObservableCollection<MeasurementInfo>(measurements)
                    };

                    var window = new SelectMeasurementToImport();

                    window.DataContext = vm;
                    window.ShowDialog();

                    if (vm.SelectedMeasurement != null)
                    {
                        _topoService.ImportMeasurement(TopographerModel.Iprofiler, vm.SelectedMeasurement);
                    }
                }
            );
        }

        /// <summary>
        /// Same flow as ZeissMenuItemClicked for the DnEyeScanner model, with the same debug count.
        /// </summary>
        private void DnEyeScannerMenuItemClicked(object sender, EventArgs args)
        {
            string hostname = string.Empty;
            if (ShowInputDialog(ref hostname) != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            var measurements = _topoService.GetAllMeasurements(TopographerModel.DnEyeScanner, hostname);

            Log.Debug("Received Measurements: " + measurements.Count);
            
            if (!measurements.Any())
            {
                Log.Info("No measurements found");
                MessageBox.Show("Geen metingen gevonden");
                return;
            }

            Application.Current.Dispatcher.Invoke(() =>
                {
                    var vm = new SelectMeasurementToImportViewModel()
                    {
                        Measurements = new System.Collections.ObjectModel.ObservableCollection<MeasurementInfo>(measurements)
                    };

                    var window = new SelectMeasurementToImport();

                    window.DataContext = vm;
                    window.ShowDialog();

                    if (vm.SelectedMeasurement != null)
                    {
                        _topoService.ImportMeasurement(TopographerModel.DnEyeScanner, vm.SelectedMeasurement);
                    }
                }
            );
        }

        /// <summary>
        /// Dispatcher.Invoke blocks the raising thread until the user answers. Closing the window
        /// without pressing a button leaves ShouldImport false, so the answer passed back through e
        /// is no.
        /// </summary>
        private void _topoService_UserConfirmationRequired(object sender, UserConfirmationRequiredEventArgs e)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                var window = new ConfirmMeasurementImportWindow();
                window.ShowDialog();
                e.ShouldImport = window.ShouldImport;
            });
        }

        private void _topoService_MeasurementImportFailed(object sender, MeasurementImportFailedEventArgs e)
        {
            // 3000 ms balloon timeout; the event args are not used.
            _notifyIcon.ShowBalloonTip(3000, 
                Elvira.LorveRen.PresentationLayer.TopoService.Host.Resources.MeasurementImportFailedTitle,
                Elvira.LorveRen.PresentationLayer.TopoService.Host.Resources.MeasurementImportFailedMessage,
                System.Windows.Forms.ToolTipIcon.Warning);
        }

        private void _topoService_LoginFailed(object sender, LoginFailedEventArgs e)
        {
            // Reopens the login window on the UI thread, first without the failure label.
            Application.Current.Dispatcher.Invoke(() => LoginApplicationClick(sender, e));
        }

        private void _topoService_MeasurementImported(object sender, MeasurementImportedEventArgs e)
        {
            _notifyIcon.ShowBalloonTip(3000,
                Elvira.LorveRen.PresentationLayer.TopoService.Host.Resources.NewMeasurementTitle,
                Elvira.LorveRen.PresentationLayer.TopoService.Host.Resources.NewMeasurementMessage,
                System.Windows.Forms.ToolTipIcon.Info);
        }

        /// <summary>
        /// Acts only once the service exists; exceptions from disposal are swallowed, so
        /// CloseApplicationClick still reaches Shutdown.
        /// </summary>
        private void Dispose()
        {
            if (_topoService != null)
            {
                try
                {
                    _topoService.Dispose();
                    _notifyIcon.Visible = false;
                }
                catch (Exception)
                {
                    
                }
            }
        }

        private void CreateTrayIcon()
        {
            var contextMenu = new System.Windows.Forms.ContextMenuStrip();
            // The fourth argument sets each item's Name to one of the constants that
            // OnConfigurationChanged uses to tell fixed items from device items.
            contextMenu.Items.Add(new System.Windows.Forms.ToolStripMenuItem(Elvira.LorveRen.PresentationLayer.TopoService.Host.Resources.LoginButton, null, LoginApplicationClick, LoginMenuItemName));
            contextMenu.Items.Add(new System.Windows.Forms.ToolStripMenuItem(Elvira.LorveRen.PresentationLayer.TopoService.Host.Resources.ControlPanelMenuLabel, null, ControlPanelMenuItemClick, ControlPanelMenuItemName));
            contextMenu.Items.Add(new System.Windows.Forms.ToolStripMenuItem(Elvira.LorveRen.PresentationLayer.TopoService.Host.Resources.ShutdownButton, null, CloseApplicationClick, ShutdownMenuItemName));

            // The icon path is relative, so it resolves against the current working directory; 40
            // by 40 asks Icon for the nearest size in the file.
            _notifyIcon = new System.Windows.Forms.NotifyIcon
                {
                    Text = Elvira.LorveRen.PresentationLayer.TopoService.Host.Resources.TrayTitle,
                    Icon = new Icon(@"trayicon.ico", 40, 40),
                    ContextMenuStrip = contextMenu,
                    Visible = true
                };
        }

        private void ControlPanelMenuItemClick(object sender, EventArgs e)
        {
            var viewModel = new ControlPanelViewModel();
            var window = new ControlPanel();

            window.DataContext = viewModel;
            // Subscribed before ShowDialog, so saves made while the panel is open reach
            // OnConfigurationSaving; the view model is first loaded with the service's current
            // devices.
            viewModel.ConfigurationSaving += OnConfigurationSaving;
            var configuration = _topoService.GetTopographers();
            viewModel.LoadTopographers(configuration);
            window.ShowDialog();
        }

        private void OnConfigurationSaving(object sender, SaveConfigurationEventArgs e)
        {
            // Rebuilds the full device list from the panel's entries and hands it to the service
            // in one call.
            var topographersConfiguration = new List<TopographerConfigurationElement>();

            foreach (var topographer in e.Topographers)
            {
                var newTopographerElement = new TopographerConfigurationElement(topographer.Name, topographer.Model) { AutoImport = topographer.AutoImport, Hostname = topographer.HostName, Model = topographer.Model };
                
                // Only directory-based devices get a monitoring directory entry; the others are
                // saved without one.
                if (topographer.ImportType == TopographerImportType.Directory)
                {
                    newTopographerElement.MonitoringDirectories.Add(new MonitoringDirectoryConfigurationElement
                    {
                        Path = topographer.ImportDirectory,
                        IncludeSubdirectories = topographer.IncludeSubDirectories
                    });
                }

                topographersConfiguration.Add(newTopographerElement);
            }

            _topoService.SaveConfiguration(topographersConfiguration);
        }

        private void CloseApplicationClick(object sender, EventArgs e)
        {
            // The icon is hidden before Dispose, so it disappears even when Dispose skips the
            // service or catches an exception.
            _notifyIcon.Visible = false;
            Dispose();
            Application.Current.Shutdown();
        }

        private void LoginApplicationClick(object sender, EventArgs e)
        {
            LoginApplicationClick(false);
        }

        /// <summary>
        /// A cancelled window (ShowDialog false or null) ends the loop. Each rejected credential
        /// pair opens a new window with the failure label shown, one recursion level per attempt.
        /// </summary>
        private void LoginApplicationClick(bool retry)
        {
            var loginWindow = new LoginWindow();
            loginWindow.lblLoginFailedMessage.Visibility = retry ? Visibility.Visible : Visibility.Hidden;
            loginWindow.UserName = _topoService.GetUserName();
            if (loginWindow.ShowDialog().GetValueOrDefault(false))
            {
                if (!_topoService.ChangeCredentials(loginWindow.UserName, loginWindow.Password))
                {
                    LoginApplicationClick(true);
                }
            }
        }

        /// <summary>
        /// Builds a 200 by 70 form. The text box is 190 wide at (5,5), OK sits at x = 200 − 160 =
        /// 40 and Cancel at x = 200 − 80 = 120, both at y 39 and 75 wide.
        /// </summary>
        private static System.Windows.Forms.DialogResult ShowInputDialog(ref string input)
        {
            System.Drawing.Size size = new System.Drawing.Size(200, 70);
            System.Windows.Forms.Form inputBox = new System.Windows.Forms.Form();

            inputBox.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            inputBox.ClientSize = size;
            inputBox.Text = "Name";
            inputBox.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

            System.Windows.Forms.TextBox textBox = new System.Windows.Forms.TextBox();
            textBox.Size = new System.Drawing.Size(size.Width - 10, 23);
            textBox.Location = new System.Drawing.Point(5, 5);
            textBox.Text = input;
            inputBox.Controls.Add(textBox);

            System.Windows.Forms.Button okButton = new System.Windows.Forms.Button();
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.Text = "&OK";
            okButton.Location = new System.Drawing.Point(size.Width - 80 - 80, 39);
            inputBox.Controls.Add(okButton);

            System.Windows.Forms.Button cancelButton = new System.Windows.Forms.Button();
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.Text = "&Cancel";
            cancelButton.Location = new System.Drawing.Point(size.Width - 80, 39);
            inputBox.Controls.Add(cancelButton);

            // Enter triggers OK and Escape triggers Cancel.
            inputBox.AcceptButton = okButton;
            inputBox.CancelButton = cancelButton;

            var result = inputBox.ShowDialog();
            // Read after the modal dialog closes; a form shown with ShowDialog is hidden rather
            // than disposed on close, so the text box still holds the typed value.
            input = textBox.Text;
            inputBox.Dispose();
            return result;
        }
    }
}
