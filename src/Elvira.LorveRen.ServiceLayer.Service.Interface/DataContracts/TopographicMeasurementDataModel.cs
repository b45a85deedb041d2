/*
 * Holds one topographic measurement for an eye: keys to the optician, an optional client and the
 * eye side, the topographer model and name, SimK, eccentricity, cornea sag and angle, and Bfs
 * values as nullable decimals, a copy of client details as strings, and status flags.
 */
using System;

namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    public class TopographicMeasurementDataModel
    {
        public int Id { get; set; }
        public int OpticianId { get; set; }
        /// <summary>
        /// ClientId is nullable, unlike in RefractionMeasurementDataModel, so a measurement can
        /// exist without a linked client while the Client* strings below still carry client
        /// details.
        /// </summary>
        public int? ClientId { get; set; }
        /// <summary>
        /// EyeSideId is non-nullable here, so an unset value reads as 0.
        /// </summary>
        public int EyeSideId { get; set; }
        public DateTime Performed { get; set; }
        public string TopographerModel { get; set; }
        public string TopographerName { get; set; }
        /// <summary>
        /// Every numeric result is decimal?, so null means absent; ImportTopographicCspModel
        /// carries BfsCornea and BfsSclera as doubles, and converting a NaN or out-of-range double
        /// to decimal throws OverflowException.
        /// </summary>
        public decimal? SimKAxisFlat { get; set; }
        public decimal? SimKRadiusFlat { get; set; }
        public decimal? SimKAxisSteep { get; set; }
        public decimal? SimKRadiusSteep { get; set; }
        public decimal? CornealCylinder { get; set; }
        public decimal? MeasurementAngle { get; set; }
        /// <summary>
        /// Radius and eccentricity come in matching groups of four by the suffixes 0, 180, 90 and
        /// 270, declared in that order.
        /// </summary>
        public decimal? EccentricityRadius0 { get; set; }
        public decimal? EccentricityRadius180 { get; set; }
        public decimal? EccentricityRadius90 { get; set; }
        public decimal? EccentricityRadius270 { get; set; }
        public decimal? Eccentricity0 { get; set; }
        public decimal? Eccentricity180 { get; set; }
        public decimal? Eccentricity90 { get; set; }
        public decimal? Eccentricity270 { get; set; }
        public decimal? CorneaMaxSag { get; set; }
        public decimal? CorneaPhiMaxSag { get; set; }
        public decimal? CorneaRxMaxSag { get; set; }
        public decimal? CorneaMinSag { get; set; }
        public decimal? CorneaPhiMinSag { get; set; }
        public decimal? CorneaRxMinSag { get; set; }
        public decimal? CorneaAngleMin { get; set; }
        public decimal? CorneaAngleMax { get; set; }
        public decimal? CorneaAngleMean { get; set; }
        public decimal? CorneaUsedCalculationDiameter { get; set; }
        public decimal? EMinRad { get; set; }
        public decimal? EMinEcc { get; set; }
        public decimal? KCRad { get; set; }
        public decimal? KCEcc { get; set; }
        public decimal? BfsCornea { get; set; }
        public decimal? BfsSclera { get; set; }

        public string ClientFirstName { get; set; }
        public string ClientLastNamePrefix { get; set; }
        public string ClientLastName { get; set; }
        /// <summary>
        /// ClientBirthDate is a string, not a DateTime, so no date format is enforced here.
        /// </summary>
        public string ClientBirthDate { get; set; }
        public string ClientGender { get; set; }
        public string ClientReference { get; set; }

        /// <summary>
        /// IsManual, IsCalculated and IsCalculationFailed are independent bools, so nothing here
        /// stops IsCalculated and IsCalculationFailed from both being true; only IsBaseLine is
        /// nullable.
        /// </summary>
        public bool IsManual { get; set; }
        public bool IsCalculated { get; set; }
        public bool IsCalculationFailed { get; set; }
        public bool? IsBaseLine { get; set; }
    }
}
