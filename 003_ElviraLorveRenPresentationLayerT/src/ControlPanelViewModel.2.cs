using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Host
{
	/// <summary>
	/// Backs the control panel: a fixed catalogue of supported devices plus the per-device
	/// configurations staff have added.
	/// </summary>
	public class ControlPanelViewModel
	{
		#region Events

		public event EventHandler<SaveConfigurationEventArgs> ConfigurationSaving;

		#endregion Events

		#region Fields

		private ICommand _addTopographers;
		private ICommand _removeTopographer;

		#endregion Fields

		#region Properties

		public ObservableCollection<TopographerInfoViewModel> Topographers { get; set; }
		public ObservableCollection<TopographerViewModel> SelectedTopographers { get; set; }
		#endregion Properties

		#region Constructors

		public ControlPanelViewModel()
		{
			// Each Model must appear only once here, because LoadTopographers looks entries up
			// with Single and would throw on a duplicate or on a saved model missing from this
			// list.
			Topographers = new ObservableCollection<TopographerInfoViewModel>
			{
				new TopographerInfoViewModel
				{
					Model = TopographerModel.CsoPhoenix,
					FriendlyModelName = "CSO Phoenix",
					IsAutoImportEnabled = true,
					TopographerImportType = TopographerImportType.Directory
				},
				new TopographerInfoViewModel
				{
					Model = TopographerModel.DNEyeScanner,
					FriendlyModelName = "DNEye Scanner",
					IsAutoImportEnabled = false,
					TopographerImportType = TopographerImportType.Webservice
				},
				new TopographerInfoViewModel
				{
					Model = TopographerModel.IProfiler,
					FriendlyModelName = "iProfiler",
					IsAutoImportEnabled = false,
					TopographerImportType = TopographerImportType.Webservice,
					AdditionalInfo = "Dit is extra info, TODO: Translate"
				},
				new TopographerInfoViewModel
				{
					Model = TopographerModel.KeratronScout,
					FriendlyModelName = "Keratron Scout",
					IsAutoImportEnabled = true,
					TopographerImportType = TopographerImportType.Directory
				},
				new TopographerInfoViewModel
				{
					Model = TopographerModel.MedmontV3,
					FriendlyModelName = "Medmont V3",
					IsAutoImportEnabled = true,
					TopographerImportType = TopographerImportType.Directory
				},
				new TopographerInfoViewModel
				{
					Model = TopographerModel.MedmontV4,
					FriendlyModelName = "Medmont V4",
					IsAutoImportEnabled = true,
					TopographerImportType = TopographerImportType.Directory
				},
				new TopographerInfoViewModel
				{
					Model = TopographerModel.Nidek,
					FriendlyModelName = "Nidek",
					IsAutoImportEnabled = true,
					TopographerImportType = TopographerImportType.Directory
				},
				new TopographerInfoViewModel
				{
					Model = TopographerModel.NidekScan3,
					FriendlyModelName = "Nidek OPD Scan 3",
					IsAutoImportEnabled = true,
					TopographerImportType = TopographerImportType.Directory
				},
				new TopographerInfoViewModel
				{
					Model = TopographerModel.OculusEasyGraph,
					FriendlyModelName = "Oculus EasyGraph",
					IsAutoImportEnabled = true,
					TopographerImportType = TopographerImportType.Directory
				},
				new TopographerInfoViewModel
				{
					Model = TopographerModel.OculusHaagStreit,
					FriendlyModelName = "Oculus Haag Streit",
					IsAutoImportEnabled = true,
					TopographerImportType = TopographerImportType.Directory
				},
				new TopographerInfoViewModel
				{
					Model = TopographerModel.OculusKeratograph,
					FriendlyModelName = "Oculus Keratograph",
					IsAutoImportEnabled = true,
					TopographerImportType = TopographerImportType.Directory
				},
				new TopographerInfoViewModel
				{
					Model = TopographerModel.OculusPentacam,
					FriendlyModelName = "Oculus Pentacam",
					IsAutoImportEnabled = true,
					TopographerImportType = TopographerImportType.Directory
				},
				new TopographerInfoViewModel
				{
					Model = TopographerModel.OculusPentacamCSP,
					FriendlyModelName = "Oculus Pentacam CSP",
					IsAutoImportEnabled = true,
					TopographerImportType = TopographerImportType.Directory
				},
				new TopographerInfoViewModel
				{
					Model = TopographerModel.TomeyRt6000,
					FriendlyModelName = "Tomey RT 6000",
					IsAutoImportEnabled = true,
					TopographerImportType = TopographerImportType.Directory
				},
				new TopographerInfoViewModel
				{
					Model = TopographerModel.TomeyRt7000,
					FriendlyModelName = "Tomey RT 7000",
					IsAutoImportEnabled = true,
					TopographerImportType = TopographerImportType.Directory
				},
				new TopographerInfoViewModel
				{
					Model = TopographerModel.TomeyTms4,
					FriendlyModelName = "Tomey TMS 4",
					IsAutoImportEnabled = true,
					TopographerImportType = TopographerImportType.Directory
				},
				new TopographerInfoViewModel
				{
					Model = TopographerModel.Topcon8100KeratoRefractometer,
					FriendlyModelName = "Topcon 8100 KRP 32 ",
					IsAutoImportEnabled = true,
					TopographerImportType = TopographerImportType.Directory
				},
				new TopographerInfoViewModel
				{
					Model = TopographerModel.TopconCa100,
					FriendlyModelName = "Topcon CA 100 ",
					IsAutoImportEnabled = true,
					TopographerImportType = TopographerImportType.Directory
				},
				new TopographerInfoViewModel
				{
					Model = TopographerModel.Visionix,
					FriendlyModelName = "Visionix",
					IsAutoImportEnabled = true,
					TopographerImportType = TopographerImportType.Directory
				},
				new TopographerInfoViewModel
				{
					Model = TopographerModel.ShinNippon,
					FriendlyModelName = "Shin Nippon",
					IsAutoImportEnabled = true,
					TopographerImportType = TopographerImportType.Directory
				},
                new TopographerInfoViewModel
                {
                    Model = TopographerModel.TopconIMap,
                    FriendlyModelName = "Topcon iMap",
                    IsAutoImportEnabled = true,
                    TopographerImportType = TopographerImportType.Directory
                },
				new TopographerInfoViewModel
				{
					Model = TopographerModel.Ret700,
					FriendlyModelName = "RET 700",
					IsAutoImportEnabled = true,
					TopographerImportType = TopographerImportType.Directory
				},
                new TopographerInfoViewModel
                {
                    Model = TopographerModel.SW6000,
                    FriendlyModelName = "SW6000",
                    IsAutoImportEnabled = true,
                    TopographerImportType = TopographerImportType.Directory
                },
                new TopographerInfoViewModel
                {
                    Model = TopographerModel.NidekMagellan,
                    FriendlyModelName = "Nidek Magellan",
                    IsAutoImportEnabled = true,
                    TopographerImportType = TopographerImportType.Directory
                },
                new TopographerInfoViewModel
                {
                    Model = TopographerModel.MyopiaExpert700,
                    FriendlyModelName = "Myopia Expert 700",
                    IsAutoImportEnabled = true,
                    TopographerImportType = TopographerImportType.Directory
                }
            };
			// Cancel takes the window through IClosable so the view model can close it without
			// referencing WPF window types.
			SelectedTopographers = new ObservableCollection<TopographerViewModel>();
			Cancel = new CommandHandler<IClosable>((window) => CloseWindow(window), true);
			SaveConfiguration = new CommandHandler(OnSaveConfiguration, true);
		}

		private void OnSaveConfiguration()
		{
			// Handlers receive the live SelectedTopographers collection, not a copy; later edits
			// in the panel remain visible through the event args.
			ConfigurationSaving?.Invoke(
				this,
				new SaveConfigurationEventArgs()
				{
					Topographers = SelectedTopographers,
				}
			);
			// The confirmation is shown even when no handler is attached to ConfigurationSaving.
			MessageBox.Show(Resources.SettingsSavedDialogMessage, Resources.SettingsSavedDialogTitle, MessageBoxButton.OK);
		}

		#endregion Constructors

		#region Methods
		/// <summary>
		/// The cancel command, close the dialog.
		/// </summary>
		public ICommand Cancel { get; private set; }

		private void CloseWindow(IClosable window)
		{
			window?.Close();
		}

		/// <summary>
		/// The add topographers command, add the checked topographers to the overview.
		/// </summary>
		public ICommand AddTopographers => _addTopographers ?? (_addTopographers = new CommandHandler(UpdateTopographers_OnClick, true));

		/// <summary>
		/// Every checked catalogue entry is added again on each click, so clicking twice yields
		/// duplicate configurations; Name, host and directory start empty.
		/// </summary>
		private void UpdateTopographers_OnClick()
		{
			foreach (var newTopographer in Topographers.Where(t => t.IsChecked))
			{
				SelectedTopographers.Add(
					new TopographerViewModel()
					{
						Model = newTopographer.Model,
						FriendlyModelName = newTopographer.FriendlyModelName,
						IsAutoImportEnabled = newTopographer.IsAutoImportEnabled,
						ImportType = newTopographer.TopographerImportType,
						AdditionalInfo = newTopographer.AdditionalInfo
					}
				);
			}
		}

		/// <summary>
		/// The save configuration command, save the selected topographers to the configuration.
		/// </summary>
		public ICommand SaveConfiguration { get; private set; }
		/// <summary>
		/// The delete selected topographer command, removes the topographer.
		/// </summary>
		public ICommand RemoveSelectedTopographerCommand => _removeTopographer ?? (_removeTopographer = new CommandHandler<TopographerViewModel>(RemoveTopographer, true));

		/// <summary>
		/// Remove is by reference; a topographer not in the collection is ignored.
		/// </summary>
		private void RemoveTopographer(TopographerViewModel topographer)
		{
			SelectedTopographers.Remove(topographer);
		}

		/// <summary>
		/// Rebuilds selections from saved configuration, taking the display name, import type and
		/// auto-import availability from the catalogue rather than the stored element.
		/// </summary>
		public void LoadTopographers(TopographerConfigurationElementCollection topographers)
		{
			foreach (TopographerConfigurationElement topographer in topographers)
			{
				// Throws InvalidOperationException when a saved model is not in the catalogue or
				// appears in it twice.
				var selectedTopographer = Topographers.Single(t => t.Model == topographer.Model);
				var controlPanelTopographer = new TopographerViewModel()
				{
					Model = topographer.Model,
					FriendlyModelName = selectedTopographer.FriendlyModelName,
					Name = topographer.Name,
					AutoImport = topographer.AutoImport,
					IsAutoImportEnabled = selectedTopographer.IsAutoImportEnabled,
					HostName = topographer.Hostname,
					ImportType = selectedTopographer.TopographerImportType
				};
				// Only the first monitoring directory is shown; any further saved directories are
				// not loaded into the view model.
				if (selectedTopographer.TopographerImportType == TopographerImportType.Directory && topographer.MonitoringDirectories.Count > 0)
				{
					var path = topographer.MonitoringDirectories[0];
					controlPanelTopographer.ImportDirectory = path.Path;
					controlPanelTopographer.IncludeSubDirectories = path.IncludeSubdirectories;
				}
				SelectedTopographers.Add(controlPanelTopographer);
			}
		}
		#endregion Methods
	}
}
