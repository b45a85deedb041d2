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
        /// Null when no percentage is given.
        /// </summary>
        public int? CreditPercentage { get; set; }

        public OrderLineDataModel OrderLine { get; set; }
    }
}
