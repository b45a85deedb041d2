namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// A distributor's contact details, branding and the switches that enable features for its
    /// opticians.
    /// </summary>
    public class DistributorDataModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string AddressLine3 { get; set; }

        public string AddressLine4 { get; set; }

        public string PhoneNumber { get; set; }

        public string FaxNumber { get; set; }

        public string WebSiteUrl { get; set; }

        public string EmailAddress { get; set; }

        public string BrandingImage { get; set; }

        /// <summary>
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

        public bool PowerProfile { get; set; }

        public string PdfTemplateFilename { get; set; }

        /// <summary>
        /// Nullable, unlike the other switches, so "not set" differs from false.
        /// </summary>
        public bool? UsePreviousFrontEnd { get; set; }

        public bool Webshop { get; set; }

        public bool WebshopTile { get; set; }

        public bool DirectToHome { get; set; }

        public bool Glass { get; set; }

        public bool ManualEdiExport { get; set; }
    }
}
