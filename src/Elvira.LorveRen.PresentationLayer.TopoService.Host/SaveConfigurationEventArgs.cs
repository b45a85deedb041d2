/*
 * Carries the selected topographer list to ConfigurationSaving subscribers on save.
 */
using System;
using System.Collections.Generic;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Host
{
    public class SaveConfigurationEventArgs : EventArgs
    {
        public IEnumerable<TopographerViewModel> Topographers { get; set; }
    }
}
