/*
 * Holds the control panel's state: a fixed catalog of supported topographer models in
 * Topographers, and the user's working list in SelectedTopographers. Entries reach the working
 * list in one of two ways. LoadTopographers builds them from configuration, using each configured
 * model's catalog entry for its defaults. AddTopographers copies every checked catalog entry.
 * RemoveSelectedTopographerCommand drops one entry, Cancel closes the window passed as its
 * parameter, and SaveConfiguration hands the working list to ConfigurationSaving subscribers and
 * then shows a confirmation box. The constructor fills the catalog, which LoadTopographers depends
 * on.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using MessageBox = System.Windows.MessageBox;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Host
{
    /// <summary>
    /// Unlike the other view models here it does not derive from ViewModel and raises no
    /// PropertyChanged; list updates reach bound views through the change events of the
    /// ObservableCollection instances created in the constructor.
    /// </summary>
    public class ControlPanelViewModel
    {
        /// <summary>
        /// List with available topographers, hard coded for now
        /// </summary>
        public ObservableCollection<TopographerInfoViewModel> Topographers { get; set; }

        /// <summary>
        /// List with the topographers that where selected for the configuration
        /// </summary>
        public ObservableCollection<TopographerViewModel> SelectedTopographers { get; set; }

        /// <summary>
        /// Event that is raised just before saving, to give the view the opportunity to update the hostnames and other fields
        /// that might not be bound.
        /// </summary>
        public event EventHandler<SaveConfigurationEventArgs> ConfigurationSaving;

        /// <summary>
        /// Stays null until AddTopographers is first read; the ??= there then creates the command
        /// and every later read returns that same instance.
        /// </summary>
        private ICommand _addTopographers;
        /// <summary>
        /// Lazily filled the same way by RemoveSelectedTopographerCommand.
        /// </summary>
        private ICommand _removeTopographer;

        public ControlPanelViewModel()
        {
            // Every Directory entry has IsAutoImportEnabled true and the three Webservice entries
            // have it false, which TopographerView uses to disable the auto-import checkbox.
            // LoadTopographers calls Single on Model, so each model must appear here exactly once
            // and every configured model must be listed.
            Topographers = new ObservableCollection<TopographerInfoViewModel>
            {
                new TopographerInfoViewModel {Model = TopographerModel.CsoPhoenix, FriendlyModelName = "CSO Phoenix", IsAutoImportEnabled = true, TopographerImportType = TopographerImportType.Directory},
                new TopographerInfoViewModel {Model = TopographerModel.DnEyeScanner, FriendlyModelName = "DNEye Scanner", IsAutoImportEnabled = false, TopographerImportType = TopographerImportType.Webservice},
                new TopographerInfoViewModel {Model = TopographerModel.Iprofiler, FriendlyModelName = "iProfiler", IsAutoImportEnabled = false, TopographerImportType = TopographerImportType.Webservice, AdditionalInfo = "Dit is extra info, TODO: Translate"},
                new TopographerInfoViewModel {Model = TopographerModel.KeratronScout, FriendlyModelName = "Keratron Scout", IsAutoImportEnabled = true, TopographerImportType = TopographerImportType.Directory},
                new TopographerInfoViewModel {Model = TopographerModel.MedmontV3, FriendlyModelName = "Medmont V3", IsAutoImportEnabled = true, TopographerImportType = TopographerImportType.Directory},
                new TopographerInfoViewModel {Model = TopographerModel.MedmontV4, FriendlyModelName = "Medmont V4", IsAutoImportEnabled = true, TopographerImportType = TopographerImportType.Directory},
                new TopographerInfoViewModel {Model = TopographerModel.Nidek, FriendlyModelName = "Nidek", IsAutoImportEnabled = true, TopographerImportType = TopographerImportType.Directory},
                new TopographerInfoViewModel {Model = TopographerModel.NidekOpdScan3, FriendlyModelName = "Nidek OPD Scan 3", IsAutoImportEnabled = true, TopographerImportType = TopographerImportType.Directory},
                new TopographerInfoViewModel {Model = TopographerModel.OculusEasyGraph, FriendlyModelName = "Oculus EasyGraph", IsAutoImportEnabled = true, TopographerImportType = TopographerImportType.Directory},
                new TopographerInfoViewModel {Model = TopographerModel.OculusHaagStreit, FriendlyModelName = "Oculus Haag Streit", IsAutoImportEnabled = true, TopographerImportType = TopographerImportType.Directory},
                new TopographerInfoViewModel {Model = TopographerModel.OculusKeratograph, FriendlyModelName = "Oculus Keratograph", IsAutoImportEnabled = true, TopographerImportType = TopographerImportType.Directory},
                new TopographerInfoViewModel {Model = TopographerModel.OculusPentacam, FriendlyModelName = "Oculus Pentacam", IsAutoImportEnabled = true, TopographerImportType = TopographerImportType.Directory},
                new TopographerInfoViewModel {Model = TopographerModel.OculusPentacamCSP, FriendlyModelName = "Oculus Pentacam CSP", IsAutoImportEnabled = true, TopographerImportType = TopographerImportType.Directory},
                new TopographerInfoViewModel {Model = TopographerModel.TomeyRt6000, FriendlyModelName = "Tomey RT 6000", IsAutoImportEnabled = true, TopographerImportType = TopographerImportType.Directory},
                new TopographerInfoViewModel {Model = TopographerModel.TomeyRt7000, FriendlyModelName = "Tomey RT 7000", IsAutoImportEnabled = true, TopographerImportType = TopographerImportType.Directory},
                new TopographerInfoViewModel {Model = TopographerModel.TomeyTms4, FriendlyModelName = "Tomey TMS 4", IsAutoImportEnabled = true, TopographerImportType = TopographerImportType.Directory},
                new TopographerInfoViewModel {Model = TopographerModel.Topcon8100Krp32, FriendlyModelName = "Topcon 8100 KRP 32 ", IsAutoImportEnabled = true, TopographerImportType = TopographerImportType.Directory},
                new TopographerInfoViewModel {Model = TopographerModel.TopconCa100, FriendlyModelName = "Topcon CA 100 ", IsAutoImportEnabled = true, TopographerImportType = TopographerImportType.Directory},
                new TopographerInfoViewModel {Model = TopographerModel.Visionix, FriendlyModelName = "Visionix", IsAutoImportEnabled = true, TopographerImportType = TopographerImportType.Directory},
                new TopographerInfoViewModel {Model = TopographerModel.ShinNippon, FriendlyModelName = "Shin Nippon", IsAutoImportEnabled = true, TopographerImportType = TopographerImportType.Directory},
                new TopographerInfoViewModel {Model = TopographerModel.TopconImap, FriendlyModelName = "Topcon iMap", IsAutoImportEnabled = true, TopographerImportType = TopographerImportType.Directory},
                new TopographerInfoViewModel {Model = TopographerModel.Ret700, FriendlyModelName = "RET 700", IsAutoImportEnabled = true, TopographerImportType = TopographerImportType.Directory},
                new TopographerInfoViewModel {Model = TopographerModel.Sw6000, FriendlyModelName = "SW6000", IsAutoImportEnabled = true, TopographerImportType = TopographerImportType.Directory},
                new TopographerInfoViewModel {Model = TopographerModel.NidekMagellan, FriendlyModelName = "Nidek Magellan", IsAutoImportEnabled = true, TopographerImportType = TopographerImportType.Directory},
                new TopographerInfoViewModel {Model = TopographerModel.MyopiaExpert700, FriendlyModelName = "Myopia Expert 700", IsAutoImportEnabled = true, TopographerImportType = TopographerImportType.Directory},
                new TopographerInfoViewModel {Model = TopographerModel.ZeissPms, FriendlyModelName = "Zeiss Visuconsult 500", IsAutoImportEnabled = false, TopographerImportType = TopographerImportType.Webservice,},
                new TopographerInfoViewModel {Model = TopographerModel.MediWorksDea520, FriendlyModelName = "MediWorks DEA 520", IsAutoImportEnabled = true, TopographerImportType = TopographerImportType.Directory},
            };
            // Starts empty; only LoadTopographers and AddTopographers add to it.
            SelectedTopographers = new ObservableCollection<TopographerViewModel>();

            // Cancel hands its command parameter to CloseWindow as an IClosable.
            Cancel = new CommandHandler<IClosable>(CloseWindow, true);
            SaveConfiguration = new CommandHandler(OnSaveConfiguration, true);
        }

        /// <summary>
        /// Persists nothing itself. The event runs synchronously with the live SelectedTopographers
        /// collection, not a copy, and the confirmation box follows regardless, even when nothing
        /// is subscribed.
        /// </summary>
        private void OnSaveConfiguration()
        {
            // Give whoever is listening a chance to update the fields in the viewmodel
            ConfigurationSaving?.Invoke(this, new SaveConfigurationEventArgs { Topographers = SelectedTopographers });

            MessageBox.Show(Resources.SettingsSavedDialogMessage, 
                Resources.SettingsSavedDialogTitle, 
                System.Windows.MessageBoxButton.OK);
        }

        public ICommand Cancel { get; private set; }

        /// <summary>
        /// A null parameter closes nothing and throws nothing.
        /// </summary>
        private void CloseWindow(IClosable window)
        {
            window?.Close();
        }

        public ICommand AddTopographers => _addTopographers ??= new CommandHandler(AddCheckedTopographers, true);

        /// <summary>
        /// Each click appends a new TopographerViewModel for every checked catalog entry. IsChecked
        /// is not cleared and models already in the list are not skipped, so two clicks with one
        /// box ticked give two entries. Name, HostName, ImportDirectory, AutoImport and
        /// IncludeSubDirectories start as null or false for the user to fill in.
        /// </summary>
        private void AddCheckedTopographers()
        {
            // Add any checked topographers to the selected topographers list that is shown to the user
            foreach (var topographer in Topographers.Where(t => t.IsChecked))
            {
                SelectedTopographers.Add(new TopographerViewModel
                {
                    Model = topographer.Model,
                    FriendlyModelName = topographer.FriendlyModelName,
                    IsAutoImportEnabled = topographer.IsAutoImportEnabled,
                    ImportType = topographer.TopographerImportType,
                    AdditionalInfo = topographer.AdditionalInfo,
                });
            }
        }

        public ICommand SaveConfiguration { get; private set; }

        /// <summary>
        /// The command parameter is the TopographerViewModel to drop.
        /// </summary>
        public ICommand RemoveSelectedTopographerCommand => _removeTopographer ??= new CommandHandler<TopographerViewModel>(RemoveTopographer, true);

        private void RemoveTopographer(TopographerViewModel topographer)
        {
            // TopographerViewModel has no Equals override, so this removes the exact instance
            // passed; an instance not in the list leaves the list unchanged.
            SelectedTopographers.Remove(topographer);
        }

        /// <summary>
        /// Method to populate the UI with the topographers that are configured (if any)
        /// </summary>
        /// <param name="topographers"></param>
        public void LoadTopographers(TopographerConfigurationElementCollection topographers)
        {
            // Appends to SelectedTopographers without clearing it, so calling this twice lists
            // each configured topographer twice. Single throws InvalidOperationException when a
            // configured Model has no catalog entry, which ends the loop with the earlier entries
            // already added.
            foreach (TopographerConfigurationElement topographer in topographers)
            {
                // Find the topographer model type and retrieve it's default settings
                var infoViewModel = Topographers.Single(t => t.Model == topographer.Model);

                // Create new topographer instance with updated settings
                var selectedTopographer = new TopographerViewModel
                {
                    Model = topographer.Model,
                    FriendlyModelName = infoViewModel.FriendlyModelName,
                    Name = topographer.Name,
                    AutoImport = topographer.AutoImport,
                    IsAutoImportEnabled = infoViewModel.IsAutoImportEnabled,
                    HostName = topographer.Hostname,
                    ImportType = infoViewModel.TopographerImportType,
                };

                // If we are using directory import, set the first monitoring directory settings because we only support one monitoring directory in UI.
                if (infoViewModel.TopographerImportType == TopographerImportType.Directory &&
                    topographer.MonitoringDirectories.Count > 0)
                {
                    // Set the monitoring directory settings (only 1st monitoring directory)
                    var monitoringDirectory = topographer.MonitoringDirectories[0];

                    // Only the first monitoring directory is used: an element with two directories
                    // loads the first one's Path and IncludeSubdirectories and drops the second.
                    // Webservice models, and Directory models with zero directories, keep
                    // ImportDirectory null and IncludeSubDirectories false.
                    selectedTopographer.ImportDirectory = monitoringDirectory.Path;
                    selectedTopographer.IncludeSubDirectories = monitoringDirectory.IncludeSubdirectories;
                }

                // HostName was copied for every model, though the view shows it only for
                // Webservice types.
                SelectedTopographers.Add(selectedTopographer);
            }
        }
    }
}
