/*
 * Describes one imported measurement: when it was taken, the topographer model and name, client
 * and refraction data, csp data and a list of cylindrical coordinates.
 * CylindricalCoordinateDataModel gives each point as angle, radius and height.
 */
using System;
using System.Collections.Generic;

namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// One point given by Angle, Radius and Height as doubles; no unit or range is kept here.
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

        /// <summary>
        /// Starts null, like ClientData and RefractionData, since the constructor sets only the
        /// coordinate list.
        /// </summary>
        public ImportTopographicCspModel cspData { get; set; }

        public IList<CylindricalCoordinateDataModel> CylindricalCoordinatesData { get; set; }

        /// <summary>
        /// Creates an empty coordinate list so callers can add points at once without a null check.
        /// Starts with an empty point list, so callers can add points without a null check.
        /// </summary>
        public ImportTopographicMeasurementModel()
        {
            CylindricalCoordinatesData = new List<CylindricalCoordinateDataModel>();
        }
    }
}
