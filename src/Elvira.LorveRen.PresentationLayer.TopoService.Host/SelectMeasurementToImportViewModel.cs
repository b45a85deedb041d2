/*
 * Neither property raises PropertyChanged, so the view sees each as it is at binding time.
 */
using System.Collections.ObjectModel;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Host
{
    public class SelectMeasurementToImportViewModel : ViewModel
    {
        #region Properties

        public ObservableCollection<MeasurementInfo> Measurements { get; set; }

        public MeasurementInfo SelectedMeasurement { get; set; }

        #endregion
    }
}
