namespace Elvira.LorveRen.PresentationLayer.TopoService.Host
{
	/// <summary>
	/// Catalogue entry for a supported device; IsChecked marks it for the next add.
	/// </summary>
	public class TopographerInfoViewModel : ViewModel
	{
		#region Fields

		private bool _isChecked;

		#endregion Fields

		#region Properties

		public TopographerModel Model { get; set; }
		public string FriendlyModelName { get; set; }

		public bool IsChecked
		{
			get => _isChecked;
			set
			{
				// Skipping equal values avoids redundant change notifications to bound check
				// boxes.
				if (value == _isChecked) return;
				_isChecked = value;
				NotifyPropertyChanged("IsChecked");
			}
		}

		public bool IsAutoImportEnabled { get; set; }
		public TopographerImportType TopographerImportType { get; set; }
		public string AdditionalInfo { get; set; }

		#endregion Properties
	}
}
