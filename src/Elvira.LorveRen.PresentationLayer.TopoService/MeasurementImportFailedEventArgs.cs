/*
 * Event data carrying an error text that is set once in the constructor and read-only afterwards.
 */
using System;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;

namespace Elvira.LorveRen.PresentationLayer.TopoService
{
    public class MeasurementImportFailedEventArgs : EventArgs
    {
        public string Message { get; private set; }

        public MeasurementImportFailedEventArgs(string message)
        {
            Message = message;
        }
    }
}
