/*
 * Holds the frame data for an order: brand and style text, edge options, a trace file and tracer
 * name, and measured distances and box sizes, as plain properties with no logic.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// Spectacle frame data for an order, with measured and tracer-reported box sizes kept side by
    /// side.
    /// </summary>
    public class FrameDataModel
    {
        public int Id { get; set; }
        /// <summary>
        /// OrderId is a string, unlike the int ids used on the other models.
        /// A string here, although order ids are ints elsewhere.
        /// </summary>
        public string OrderId { get; set; }
        public string Brand { get; set; }
        public string Model { get; set; }
        public string Material { get; set; }
        public string Color { get; set; }
        public bool EdgePolish { get; set; }
        public bool EdgePinbevel { get; set; }
        public string TraceFile { get; set; }
        public string TracerName { get; set; }
        /// <summary>
        /// Left and right values come as separate nullable decimals, so one eye can be set without
        /// the other.
        /// The tracer values are kept apart from the measured box sizes above, so each source can
        /// be compared.
        /// </summary>
        public decimal? PupilDistanceLeft { get; set; }
        public decimal? PupilDistanceRight { get; set; }
        public decimal? OcularCenterLeft { get; set; }
        public decimal? OcularCenterRight { get; set; }
        /// <summary>
        /// SizeBoxA, SizeBoxB and DblDimension have Tracer counterparts below; the two sets are
        /// stored side by side and never compared here.
        /// </summary>
        public decimal? SizeBoxA { get; set; }
        public decimal? SizeBoxB { get; set; }
        public decimal? DblDimension { get; set; }
        public string BevelType { get; set; }
        public int? BevelPosition { get; set; }
        public decimal? TracerSizeBoxA { get; set; }
        public decimal? TracerSizeBoxB { get; set; }
        public decimal? TracerDblDimension { get; set; }
    }
}
