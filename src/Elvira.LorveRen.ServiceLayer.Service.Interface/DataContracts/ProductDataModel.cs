/*
 * Holds one product with its article number, product group id, optional ranking order and box
 * quantity, name and description.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// A catalogue product with its article number, group and box quantity.
    /// </summary>
    public class ProductDataModel
    {
        public int Id { get; set; }

        public string ArtNr { get; set; }

        public int ProductGroupId { get; set; }

        /// <summary>
        /// RankingOrder and BoxQuantity are nullable, so null means unset rather than zero.
        /// Nullable; products can exist without a ranking.
        /// </summary>
        public int? RankingOrder { get; set; }

        public int? BoxQuantity { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
    }
}
