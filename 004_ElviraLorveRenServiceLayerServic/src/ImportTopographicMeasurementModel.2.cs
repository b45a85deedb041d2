using System;
using System.Collections.Generic;

namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// One surface point in cylindrical coordinates: angle, radius and height.
    /// </summary>
    public class CylindricalCoordinateDataModel
    {
        public double Angle { get; set; }

        public double Radius { get; set; }

        public double Height { get; set; }
    }

    /// <summary>
    /// One imported topography measurement, with client, refraction and point data.
    /// </summary>
    public class ImportTopographicMeasurementModel
    {
        public DateTime Performed { get; set; }

        public string TopographerModel { get; set; }

        public string TopographerName { get; set; }

        public ImportTopographicMeasurementClientModel ClientData { get; set; }

        public ImportTopographicMeasurementRefractionModel RefractionData { get; set; }

        public ImportTopographicCspModel cspData { get; set; }

        public IList<CylindricalCoordinateDataModel> CylindricalCoordinatesData { get; set; }

        /// <summary>
        /// Starts with an empty point list, so callers can add points without a null check.
        /// </summary>
        public ImportTopographicMeasurementModel()
        {
            CylindricalCoordinatesData = new List<CylindricalCoordinateDataModel>();
        }
    }
}
