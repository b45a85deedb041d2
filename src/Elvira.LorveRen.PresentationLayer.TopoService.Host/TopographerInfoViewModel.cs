/*
 * One catalog entry for a supported topographer model, with its default import type, auto-import
 * availability and extra text. Only IsChecked raises PropertyChanged; AddTopographers reads it to
 * decide which entries to copy.
 */
namespace Elvira.LorveRen.PresentationLayer.TopoService.Host
{
    public class TopographerInfoViewModel : ViewModel
    {
        #region Fields

        private bool _isChecked;

        #endregion

        #region Properties

        public TopographerModel Model { get; set; }

        public string FriendlyModelName { get; set; }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                if (value == _isChecked)
                {
                    return;
                }
                _isChecked = value;
                NotifyPropertyChanged(nameof(IsChecked));
            }
        }

        public bool IsAutoImportEnabled { get; set; }

        public TopographerImportType TopographerImportType { get; set; }

        public string AdditionalInfo { get; set; }

        #endregion
    }
}
