using System;

namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// An optician's account, contact data and the feature switches that apply to them.
    /// </summary>
    public class OpticianDataModel
    {
        public int Id { get; set; }

        public int DistributorId { get; set; }

        public string Name { get; set; }

        public string EmailAddress { get; set; }

        public string PhoneNumber { get; set; }

        public string ReferenceNr { get; set; }

        /// <summary>
        /// Null when no seminar date is recorded.
        /// </summary>
        public DateTime? OrthoKSeminarDate { get; set; }

        public string City { get; set; }

        public string SearchCode { get; set; }

        public bool ExportByCustomerErpReference { get; set; }

        /// <summary>
        /// Retention period for topographic measurements, in hours.
        /// </summary>
        public int TopographicMeasurementRetentionHours { get; set; }

        public bool DoSendStatusReminderEmails { get; set; }

        public DateTime? ReleaseHistoryReadDate { get; set; }

        public bool ExpertMode { get; set; }

        public bool ClientMaintenance { get; set; }

        public bool CreditordersAllowed { get; set; }

        public bool ReturnsAllowed { get; set; }

        public bool Myopie { get; set; }

        public bool LensTypeMed { get; set; }

        public bool PowerProfile { get; set; }

        public string PerosBranchNumber { get; set; }

        public bool ReplacementNotifications { get; set; }

        public bool OrthoK { get; set; }

        public bool Soft { get; set; }

        public bool Rgp { get; set; }

        public bool Webshop { get; set; }

        public bool Marketing { get; set; }

        public bool Glass { get; set; }

        /// <summary>
        /// The license key and codes below are strings passed on to outside services.
        /// </summary>
        public string IzyShapeLicenseKey { get; set; }

        public string DistroptiekCode { get; set; }

        public string DistroptiekLabCode { get; set; }

        public bool ManualEdiExport { get; set; }

        /// <summary>
        /// The order-blocking switch for this optician.
        /// </summary>
        public bool BlockOrders { get; set; }
    }
}
