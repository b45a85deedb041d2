/*
 * Event data for a failed login. TopographerBase raises it without setting either property.
 */
using System;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;

namespace Elvira.LorveRen.PresentationLayer.TopoService
{
    public class LoginFailedEventArgs : EventArgs
    {
        public TopoServiceConfigurationSection TopoServiceConfiguration { get; set; }
        public EventHandler MenuItemClicked { get; set; }
    }
}
