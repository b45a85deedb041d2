/*
 * Holds a distributor that belongs to one company: a street and PO box address, contact links, a
 * branding image name, a PDF template name and a long run of boolean switches, as plain settable
 * properties.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// Several switches here, such as ExportByCustomerErpReference, ExpertMode,
    /// CreditordersAllowed, ClientMaintenance, ReturnsAllowed, Myopie, LensTypeMed,
    /// LensTypeMedPlus, PowerProfile, Webshop, Glass, ManualEdiExport, Peros and Crt, share their
    /// names with properties on OpticianDataModel; nothing in either class keeps the two in step or
    /// says which one applies.
    /// A distributor's contact details, branding and the switches that enable features for its
    /// opticians.
    /// </summary>
    public class DistributorDataModel
    {
        public int Id { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string AddressLine4 { get; set; }
        /// <summary>
        /// Non-nullable, so every distributor carries a company id; zero is the default when it is
        /// never set.
        /// </summary>
        public int CompanyId { get; set; }
        public string Name { get; set; }
        public string Street { get; set; }
        public int? HouseNumber { get; set; }
        public string HouseNumberSuffix { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public int? StateId { get; set; }
        public int? CountryId { get; set; }
        /// <summary>
        /// PO box fields make a second address with their own postal code, city, state and country
        /// ids.
        /// </summary>
        public string PoBox { get; set; }
        public string PoBoxPostalCode { get; set; }
        public string PoBoxCity { get; set; }
        public int? PoBoxStateId { get; set; }
        public int? PoBoxCountryId { get; set; }
        public string PhoneNumber { get; set; }
        public string FaxNumber { get; set; }
        public string WebSiteUrl { get; set; }
        public string TeamViewerUrl { get; set; }
        public string EmailAddress { get; set; }
        public string BrandingImage { get; set; }
        /// <summary>
        /// All the switches below are plain bools that default to false, so an unset switch reads
        /// as off.
        /// Many of these switches also exist on OpticianDataModel, so the same feature can be set
        /// at both levels.
        /// </summary>
        public bool ExportByCustomerErpReference { get; set; }
        public bool ExpertMode { get; set; }
        public bool CreditordersAllowed { get; set; }
        public bool ClientMaintenance { get; set; }
        public bool ReturnsAllowed { get; set; }
        public bool Myopie { get; set; }
        public bool LensTypeMed { get; set; }
        public bool LensTypeMedPlus { get; set; }
        public bool PowerProfile { get; set; }
        public string PdfTemplateFilename { get; set; }
        /// <summary>
        /// The only nullable switch, so it can be true, false or unset, unlike the plain bools
        /// around it.
        /// Nullable, unlike the other switches, so "not set" differs from false.
        /// </summary>
        public bool? UsePreviousFrontEnd { get; set; }
        public bool Webshop { get; set; }
        public bool WebshopTile { get; set; }
        public bool DirectToHome { get; set; }
        public bool Glass { get; set; }
        public bool UseOrderBlocking { get; set; }
        public bool ManualEdiExport { get; set; }
        public bool Peros { get; set; }
        public bool Crt { get; set; }
        public bool Academy { get; set; }
        public bool EnableMyopiaForNewClients { get; set; }
        public bool AllowPasswordNeverExpires { get; set; }
    }
}
