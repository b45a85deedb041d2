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
        /// Nullable, unlike Quantity, and separate from it.
        /// </summary>
        public int? PackagingQuantity { get; set; }

        public int Quantity { get; set; }

        /// <summary>
        /// Null for lines that are not tied to a fitted lens.
        /// </summary>
        public int? FittedLensId { get; set; }

        public int? BatchId { get; set; }

        public bool? IsBaseLine { get; set; }
        
        public virtual FittedLensDataModel FittedLens { get; set; }

        public virtual OrderDataModel Order { get; set; }

        public virtual ProductDataModel Product { get; set; }

        public virtual BatchDataModel Batch { get; set; }
    }
}
