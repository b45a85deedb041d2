using System.Collections.ObjectModel;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Host
{
	/// <summary>
	/// Holds the measurements offered for import and the one the user picks.
	/// </summary>
	public class SelectMeasurementToImportViewModel : ViewModel
	{
		#region Properties

		public ObservableCollection<MeasurementInfo> Measurements { get; set; }
		public MeasurementInfo SelectedMeasurement { get; set; }

		#endregion Properties
	}
}
