/*
 * Editable settings for one selected topographer, shown by TopographerView. Model,
 * FriendlyModelName, AdditionalInfo and ImportType raise no notification, so the view reads them
 * as they are when it binds. The user-editable values raise PropertyChanged only when they change.
 * ImportType selects the visible input group through IsHostNameVisible and
 * IsImportDirectoryVisible, and ChooseImportFolder fills ImportDirectory from a folder dialog.
 */
using System.Windows.Forms;
using System.Windows.Input;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Host
{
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

        #endregion

        #region Public Properties

        public TopographerModel Model { get; set; }

        public string FriendlyModelName { get; set; }

        public string AdditionalInfo { get; set; }

        /// <summary>
        /// Changing this after binding does not refresh IsHostNameVisible or
        /// IsImportDirectoryVisible, since none of the three notifies.
        /// </summary>
        public TopographerImportType ImportType { get; set; }

        /// <summary>
        /// TopographerView binds the auto-import checkbox's IsEnabled to this, while AutoImport
        /// holds the user's choice.
        /// </summary>
        public bool IsAutoImportEnabled
        {
            get => _isAutoImportEnabled;
            set
            {
                // These guards keep an unchanged value written back by a binding from raising
                // PropertyChanged.
                if (value == _isAutoImportEnabled)
                {
                    return;
                }
                _isAutoImportEnabled = value;
                NotifyPropertyChanged(nameof(IsAutoImportEnabled));
            }
        }

        public bool AutoImport
        {
            get => _autoImport;
            set
            {
                if (value == _autoImport)
                {
                    return;
                }
                _autoImport = value;
                NotifyPropertyChanged(nameof(AutoImport));
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                // For strings == compares content, so identical text raises nothing, while null
                // and an empty string count as different.
                if (value == _name)
                {
                    return;
                }
                _name = value;
                NotifyPropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// True when we want to show the hostname fields for use. Only used when the topographer uses webservice imports.
        /// </summary>
        public bool IsHostNameVisible => ImportType == TopographerImportType.Webservice;

        public string HostName
        {
            get => _hostName;
            set
            {
                if (value == _hostName)
                {
                    return;
                }
                _hostName = value;
                NotifyPropertyChanged(nameof(HostName));
            }
        }

        /// <summary>
        /// True when we want to show the import directory fields for use. Only used when the topographer uses file imports.
        /// </summary>
        public bool IsImportDirectoryVisible => ImportType == TopographerImportType.Directory;

        public string ImportDirectory
        {
            get => _importDirectory;
            set
            {
                if (value == _importDirectory)
                {
                    return;
                }
                _importDirectory = value;
                NotifyPropertyChanged(nameof(ImportDirectory));
            }
        }

        public bool IncludeSubDirectories
        {
            get => _includeSubDirectories;
            set
            {
                if (value == _includeSubDirectories)
                {
                    return;
                }

                _includeSubDirectories = value;
                NotifyPropertyChanged(nameof(IncludeSubDirectories));
            }
        }

        #endregion

        #region Command Handlers

        public ICommand ChooseInputDirectoryCommand => _chooseInputDirectoryCommand ??= new CommandHandler(ChooseImportFolder, true);

        #endregion

        #region Command Functions

        /// <summary>
        /// Any dialog result other than OK leaves ImportDirectory unchanged, and the using
        /// declaration disposes the dialog on return.
        /// </summary>
        public void ChooseImportFolder()
        {
            using var dialog = new FolderBrowserDialog();

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                ImportDirectory = dialog.SelectedPath;
            }
        }

        #endregion
    }
}
