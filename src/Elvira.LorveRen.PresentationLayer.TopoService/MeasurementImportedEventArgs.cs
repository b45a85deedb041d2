/*
 * Event data with no members. Raising it only signals that an upload succeeded.
 */
using System;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;

namespace Elvira.LorveRen.PresentationLayer.TopoService
{
    public class MeasurementImportedEventArgs : EventArgs
    {
    }
}
