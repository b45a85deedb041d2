/*
 * Carries a parsed measurement to handlers, which set ShouldImport to true to allow the upload.
 */
using System;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;

namespace Elvira.LorveRen.PresentationLayer.TopoService
{
    public class UserConfirmationRequiredEventArgs : EventArgs
    {
        public bool ShouldImport { get; set; }

        public ImportTopographicMeasurementsModel MeasurementData { get; set; }
    }
}
