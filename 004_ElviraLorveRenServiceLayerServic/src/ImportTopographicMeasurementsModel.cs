/*
 * Holds imported measurements split into a left list and a right list, each set to an empty list
 * when the object is created.
 */
using System.Collections.Generic;

namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    public class ImportTopographicMeasurementsModel
    {
        public IList<ImportTopographicMeasurementModel> LeftMeasurements { get; set; }
        public IList<ImportTopographicMeasurementModel> RightMeasurements { get; set; }

        /// <summary>
        /// Both lists start empty, not null, so callers can add measurements to either side at
        /// once.
        /// </summary>
        public ImportTopographicMeasurementsModel()
        {
            LeftMeasurements = new List<ImportTopographicMeasurementModel>();
            RightMeasurements = new List<ImportTopographicMeasurementModel>();
        }
    }
}
