using System.Windows.Controls;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Host
{
	public partial class TopographerView : UserControl
	{
		#region Constructors

		/// <summary>
		/// Layout only; all behaviour comes from the bound TopographerViewModel.
		/// </summary>
		public TopographerView()
		{
			InitializeComponent();
		}

		#endregion Constructors
	}
}
