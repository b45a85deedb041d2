using System;
using System.Collections.Generic;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Host
{
	/// <summary>
	/// Carries the topographer configurations to be persisted when the control panel saves.
	/// </summary>
	public class SaveConfigurationEventArgs : EventArgs
	{
		#region Properties

		public IEnumerable<TopographerViewModel> Topographers { get; set; }

		#endregion Properties
	}
}
