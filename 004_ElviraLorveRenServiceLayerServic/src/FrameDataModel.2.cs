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

        public decimal? PupilDistanceLeft { get; set; }

        public decimal? PupilDistanceRight { get; set; }

        public decimal? OcularCenterLeft { get; set; }

        public decimal? OcularCenterRight { get; set; }

        public decimal? SizeBoxA { get; set; }

        public decimal? SizeBoxB { get; set; }

        public decimal? DblDimension { get; set; }

        public string BevelType { get; set; }

        public int? BevelPosition { get; set; }

        /// <summary>
        /// The tracer values are kept apart from the measured box sizes above, so each source can
        /// be compared.
        /// </summary>
        public decimal? TracerSizeBoxA { get; set; }

        public decimal? TracerSizeBoxB { get; set; }

        public decimal? TracerDblDimension { get; set; }
    }
}
