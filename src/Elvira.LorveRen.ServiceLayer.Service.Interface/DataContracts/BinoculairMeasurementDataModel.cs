/*
 * Holds one record of eye measurements, linked by id to one optician and one client, as settable
 * nullable decimals plus free-text remarks, with no logic of its own.
 */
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
        /// <summary>
        /// The distance and near cover-test values are each paired with a nullable type id in the
        /// next property; the two are independent, so a value may be set without its type or the
        /// other way round.
        /// Pairs with the prism value above it; both are nullable and set independently.
        /// </summary>
        public decimal? PrismaCoverTestDistance { get; set; }
        public int? PrismaCoverTestDistanceTypeId { get; set; }
        public decimal? PrismaCoverTestNear { get; set; }
        public int? PrismaCoverTestNearTypeId { get; set; }
        /// <summary>
        /// Break and recovery values come in pairs, and each is a nullable decimal, so null means
        /// not recorded, which differs from zero.
        /// </summary>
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
        /// <summary>
        /// Free text; no length or content limit is applied here.
        /// </summary>
        public string Remarks { get; set; }
    }
}
