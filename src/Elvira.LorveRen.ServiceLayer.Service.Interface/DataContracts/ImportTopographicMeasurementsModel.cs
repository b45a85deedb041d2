/*
 * Holds imported measurements split into a left list and a right list, each set to an empty list
 * when the object is created.
 */
using System.Collections.Generic;

namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// An import batch holding measurements for the left and right eye separately.
    /// </summary>
    public class ImportTopographicMeasurementsModel
    {
        public IList<ImportTopographicMeasurementModel> LeftMeasurements { get; set; }
        public IList<ImportTopographicMeasurementModel> RightMeasurements { get; set; }

        /// <summary>
        /// Both lists start empty, not null, so callers can add measurements to either side at
        /// once.
        /// Both lists start empty, so a one-sided import still gives a usable empty list for the
        /// other eye.
        /// </summary>
        public ImportTopographicMeasurementsModel()
        {
            LeftMeasurements = new List<ImportTopographicMeasurementModel>();
            RightMeasurements = new List<ImportTopographicMeasurementModel>();
        }
    }
}
