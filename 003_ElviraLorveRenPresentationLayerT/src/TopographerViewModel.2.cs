using System.Windows.Forms;
using System.Windows.Input;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Host
{
	/// <summary>
	/// Editable configuration of one added device, bound to TopographerView.
	/// </summary>
	public class TopographerViewModel : ViewModel
	{
		#region Fields

		private bool _isAutoImportEnabled;
		private string _name;
		private bool _autoImport;
		private string _importDirectory;
		private ICommand _chooseInputDirectoryCommand;
		private string _hostName;
		private bool _includeSubDirectories;

		#endregion Fields

		#region Properties

		public TopographerModel Model { get; set; }
		public string FriendlyModelName { get; set; }

		/// <summary>
		/// Controls whether the auto-import check box can be changed; it is copied from the
		/// catalogue, not saved.
		/// </summary>
		public bool IsAutoImportEnabled
		{
			get => _isAutoImportEnabled;
			set
			{
				if (value == _isAutoImportEnabled) return;
				_isAutoImportEnabled = value;
				NotifyPropertyChanged("IsAutoImportEnabled");
			}
		}

		public string AdditionalInfo { get; set; }

		public bool AutoImport
		{
			get => _autoImport;
			set
			{
				if (value == _autoImport) return;
				_autoImport = value;
				NotifyPropertyChanged("AutoImport");
			}
		}

		public string Name
		{
			get => _name;
			set
			{
				if (value == _name) return;
				_name = value;
				NotifyPropertyChanged("Name");
			}
		}

		/// <summary>
		/// ImportType has no change notification, so this and IsImportDirectoryVisible are only
		/// read correctly if ImportType is set before binding, as the object initializers do.
		/// </summary>
		public bool IsHostNameVisible => ImportType == TopographerImportType.Webservice;

		public string HostName
		{
			get => _hostName;
			set
			{
				if (value == _hostName) return;
				_hostName = value;
				NotifyPropertyChanged("HostName");
			}
		}

		public bool IsImportDirectoryVisible => ImportType == TopographerImportType.Directory;

		public string ImportDirectory
		{
			get => _importDirectory;
			set
			{
				if (value == _importDirectory) return;
				_importDirectory = value;
				NotifyPropertyChanged("ImportDirectory");
			}
		}

		public bool IncludeSubDirectories
		{
			get => _includeSubDirectories;
			set
			{
				if (value == _includeSubDirectories) return;
				_includeSubDirectories = value;
				NotifyPropertyChanged("IncludeSubDirectories");
			}
		}

		public ICommand ChooseInputDirectoryCommand => _chooseInputDirectoryCommand ?? (_chooseInputDirectoryCommand = new CommandHandler(ChooseImportFolder, true));

		/// <summary>
		/// Decides whether the host name or the import directory section is shown; exactly one is
		/// visible for Directory or Webservice.
		/// </summary>
		public TopographerImportType ImportType { get; set; }

		#endregion Properties

		#region Methods

		/// <summary>
		/// Leaves ImportDirectory unchanged when the dialog is cancelled or closed without OK.
		/// </summary>
		public void ChooseImportFolder()
		{
			using (var folderBrowser = new FolderBrowserDialog())
			{
				// Show the FolderBrowserDialog.
				var result = folderBrowser.ShowDialog();
				if (result == DialogResult.OK)
					ImportDirectory = folderBrowser.SelectedPath;
			}
		}

		#endregion Methods
	}
}
