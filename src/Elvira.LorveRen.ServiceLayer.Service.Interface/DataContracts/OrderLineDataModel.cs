/*
 * Holds one order line with its article number, product, quantities, optional fitted lens and
 * serial, warranty flags and links to earlier lines, with virtual navigation objects beside each
 * id.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// One product line of an order, optionally tied to a fitted lens and a batch.
    /// </summary>
    public class OrderLineDataModel
    {
        public int Id { get; set; }
        public int OrderId { get; set; }
        public string ArtNr { get; set; }
        public int ProductId { get; set; }
        /// <summary>
        /// PackagingQuantity is nullable while Quantity is a plain int, zero if never set.
        /// Nullable, unlike Quantity, and separate from it.
        /// </summary>
        public int? PackagingQuantity { get; set; }
        public int Quantity { get; set; }
        /// <summary>
        /// Null for lines that are not tied to a fitted lens.
        /// </summary>
        public int? FittedLensId { get; set; }
        public int? SerialId { get; set; }
        public int? BatchId { get; set; }
        public bool? IsBaseLine { get; set; }
        /// <summary>
        /// Both PreviousWarrantyOrderLineId and SpareFromOrderLineId point at other order lines of
        /// this same type, and either may be null.
        /// </summary>
        public int? PreviousWarrantyOrderLineId { get; set; }
        public bool Warranty { get; set; }
        public bool IsWarrantyApplied { get; set; }
        /// <summary>
        /// SerialNumbers is a string kept apart from the nullable SerialId and the Serial object.
        /// </summary>
        public string SerialNumbers { get; set; }
        public int? SpareFromOrderLineId { get; set; }

        // Navigation properties:
        public virtual OrderLineDataModel PreviousWarrantyOrderLine { get; set; }
        /// <summary>
        /// Virtual navigation objects; nothing here keeps them matched to the id properties above.
        /// </summary>
        public virtual OrderLineDataModel PreviousSpareOrderLine { get; set; }
        public virtual FittedLensDataModel FittedLens { get; set; }
        public virtual OrderDataModel Order { get; set; }
        public virtual ProductDataModel Product { get; set; }
        public virtual SerialDataModel Serial { get; set; }
        public virtual BatchDataModel Batch { get; set; }
    }
}
