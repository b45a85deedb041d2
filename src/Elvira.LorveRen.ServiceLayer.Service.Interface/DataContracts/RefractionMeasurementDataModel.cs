/*
 * Records one refraction measurement for a client, keyed to an optician and a measurement type and
 * optionally to a topographic measurement and eye side, with its optical values held as nullable
 * decimals and ints.
 */
using System;

namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    public class RefractionMeasurementDataModel
    {
        /// <summary>
        /// BinoculairMeasurement is the only reference property here and pairs with
        /// BinoculairMeasurementId; the two are set independently.
        /// </summary>
        public virtual BinoculairMeasurementDataModel BinoculairMeasurement { get; set; }
        public int Id { get; set; }
        public int OpticianId { get; set; }
        public int ClientId { get; set; }
        public int RefractionMeasurementTypeId { get; set; }
        public int? TopographicMeasurementId { get; set; }
        /// <summary>
        /// EyeSideId is nullable here, unlike in TopographicMeasurementDataModel.
        /// </summary>
        public int? EyeSideId { get; set; }
        public DateTime Performed { get; set; }
        public int? VisualAcuitySineCorrectoreValueId { get; set; }
        /// <summary>
        /// The optical values are nullable, so null means not recorded, which is distinct from
        /// zero.
        /// </summary>
        public decimal? Sphere { get; set; }
        public decimal? Cylinder { get; set; }
        public int? Axis { get; set; }
        public int? VisualAcuityCumCorrectoreValueId { get; set; }
        public decimal? Vertex { get; set; }
        public decimal? NearAdd { get; set; }
        public decimal? CorneaDiameter { get; set; }
        public decimal? PupilDiameter { get; set; }
        public decimal? AxisLength { get; set; }
        public decimal? Cyclo { get; set; }
        public int? BinoculairMeasurementId { get; set; }
        /// <summary>
        /// IsOverrefraction is a nullable bool, so it can be true, false or unset.
        /// </summary>
        public bool? IsOverrefraction { get; set; }
        public int? Stabilisation { get; set; }
    }
}
