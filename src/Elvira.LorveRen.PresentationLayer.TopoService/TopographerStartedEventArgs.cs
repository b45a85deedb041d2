/*
 * Model and name from a topographer's configuration, sent when Start raises TopographerStarted.
 */
using System;

namespace Elvira.LorveRen.PresentationLayer.TopoService
{
    public class TopographerStartedEventArgs : EventArgs
    {
        public TopographerModel TopographerModel { get; set; }
        public string TopographerName { get; set; }
    }
}
