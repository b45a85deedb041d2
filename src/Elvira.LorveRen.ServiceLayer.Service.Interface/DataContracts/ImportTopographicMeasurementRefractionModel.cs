/*
 * Holds the refraction values that come with an imported measurement, each nullable so missing
 * readings stay null and are not read as zero.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// Refraction and keratometry values from an import; each is null when the source did not
    /// provide it.
    /// </summary>
    public class ImportTopographicMeasurementRefractionModel
    {
        public decimal? Sphere { get; set; }
        public decimal? Cylinder { get; set; }
        public int? Axis { get; set; }
        public decimal? Vertex { get; set; }
        public decimal? CorneaDiameter { get; set; }
        /// <summary>
        /// FlatK and SteepK are doubles while the other values are decimals; the angles are
        /// nullable ints.
        /// Doubles here, while the other values are decimals.
        /// </summary>
        public double? FlatK { get; set; }
        public double? SteepK { get; set; }
        public int? FlatAngle { get; set; }
        public int? SteepAngle { get; set; }
    }
}
