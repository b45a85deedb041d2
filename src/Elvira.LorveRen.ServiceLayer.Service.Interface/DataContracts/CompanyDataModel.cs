/*
 * Holds a company's name, code, street address, separate PO box address, contact details, template
 * names, notification mail address strings and feature toggle list, as settable properties with no
 * logic.
 */
using System.Collections.Generic;

namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// A company together with the list of feature toggles attached to it.
    /// </summary>
    public class CompanyDataModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public string Street { get; set; }

        /// <summary>
        /// House number is a nullable int, with any letters kept apart in HouseNumberSuffix.
        /// </summary>
        public int? HouseNumber { get; set; }

        public string HouseNumberSuffix { get; set; }

        public string PostalCode { get; set; }

        public string City { get; set; }

        public int? StateId { get; set; }

        public int? CountryId { get; set; }

        /// <summary>
        /// The PO box fields form a second address with their own postal code, city, state id and
        /// country id, filled independently of the street address.
        /// </summary>
        public string PoBox { get; set; }

        public string PoBoxPostalCode { get; set; }

        public string PoBoxCity { get; set; }

        public int? PoBoxStateId { get; set; }

        public int? PoBoxCountryId { get; set; }

        public string PhoneNumber { get; set; }

        public string WebSiteUrl { get; set; }

        public string EmailAddress { get; set; }

        public string PdfTemplateFilename { get; set; }

        public string CustomTemplateIdentifierOrderInfo { get; set; }

        /// <summary>
        /// Each notification setting is one string; this class does not split it or check the
        /// addresses it holds.
        /// </summary>
        public string NotificationComplicationMailAddresses { get; set; }

        public string NotificationVigilanceMailAddresses { get; set; }

        /// <summary>
        /// Not initialised here, so FeatureToggles is null until assigned.
        /// </summary>
        public IList<FeatureToggleDataModel> FeatureToggles { get; set; }
    }
}
