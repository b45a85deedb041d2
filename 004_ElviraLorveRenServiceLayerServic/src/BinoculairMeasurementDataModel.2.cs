namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// Binocular vision measurements for one client at one optician. Every value is nullable, so a
    /// test that was not done stays null instead of reading as zero.
    /// </summary>
    public class BinoculairMeasurementDataModel
    {
        public int Id { get; set; }

        public int OpticianId { get; set; }

        public int ClientId { get; set; }

        public decimal? PrismaCoverTestDistance { get; set; }

        /// <summary>
        /// Pairs with the prism value above it; both are nullable and set independently.
        /// </summary>
        public int? PrismaCoverTestDistanceTypeId { get; set; }

        public decimal? PrismaCoverTestNear { get; set; }

        public int? PrismaCoverTestNearTypeId { get; set; }

        public decimal? PositiveFusionReserveBreak { get; set; }

        public decimal? PositiveFusionReserveRecovery { get; set; }

        public decimal? NegativeFusionReserveBreak { get; set; }

        public decimal? NegativeFusionReserveRecovery { get; set; }

        public decimal? AccommodationAmplitude { get; set; }

        public decimal? PositiveRelativeAccommodation { get; set; }

        public decimal? NegativeRelativeAccommodation { get; set; }

        public decimal? AccommodationConvergence { get; set; }

        public decimal? Accomodation { get; set; }

        public decimal? NearPointConvergenceBreak { get; set; }

        public decimal? NearPointConvergenceRecovery { get; set; }

        public string Remarks { get; set; }
    }
}
