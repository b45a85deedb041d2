/*
 * Describes a credit against one order line: the line id, a reason id and text, an optional charge
 * flag and percentage, and the order line itself as a nested object.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// Credit request against one order line, with a reason, optional cost charging and an optional
    /// credit percentage.
    /// </summary>
    public class EdiCreditOrderDataModel
    {
        public int OrderLineId { get; set; }

        public int ReasonId { get; set; }

        public string Description { get; set; }

        public bool? ChargedCreditCosts { get; set; }

        /// <summary>
        /// Nullable int; no range check is made here.
        /// Null when no percentage is given.
        /// </summary>
        public int? CreditPercentage { get; set; }
        public OrderLineDataModel OrderLine { get; set; }
    }
}
