/*
 * Holds one optician under a distributor: contact and reference fields, optional seminar and
 * certification dates, retention hours, licence and lab codes, and many boolean switches, several
 * of which share names with DistributorDataModel, as plain settable properties.
 */
using System;

namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// An optician's account, contact data and the feature switches that apply to them.
    /// </summary>
    public class OpticianDataModel
    {
        public int Id { get; set; }
        /// <summary>
        /// Non-nullable, so every optician carries a distributor id, zero if never set.
        /// </summary>
        public int DistributorId { get; set; }
        public string Name { get; set; }
        public string EmailAddress { get; set; }
        public string PhoneNumber { get; set; }
        public string ReferenceNr { get; set; }
        /// <summary>
        /// The seminar, certification and release-history dates are nullable, so unset means no
        /// date.
        /// Null when no seminar date is recorded.
        /// </summary>
        public DateTime? OrthoKSeminarDate { get; set; }
        public DateTime? CrtCertificationDate { get; set; }
        public string City { get; set; }
        public string SearchCode { get; set; }
        public bool ExportByCustomerErpReference { get; set; }
        /// <summary>
        /// An int count of hours; no range is enforced here, and zero is the default.
        /// Retention period for topographic measurements, in hours.
        /// </summary>
        public int TopographicMeasurementRetentionHours { get; set; }

        public bool DoSendStatusReminderEmails { get; set; }

        public DateTime? ReleaseHistoryReadDate { get; set; }

        /// <summary>
        /// Every switch from here to Crt is a plain bool defaulting to false, so an unset switch
        /// reads as off.
        /// </summary>
        public bool ExpertMode { get; set; }

        public bool ClientMaintenance { get; set; }

        public bool CreditordersAllowed { get; set; }

        public bool ReturnsAllowed { get; set; }

        public bool Myopie { get; set; }

        public bool LensTypeMed { get; set; }

        public bool LensTypeMedPlus { get; set; }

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
        /// Kept as plain text with no format check here.
        /// The license key and codes below are strings passed on to outside services.
        /// </summary>
        public string IzyShapeLicenseKey { get; set; }

        public string DistroptiekCode { get; set; }

        public string DistroptiekLabCode { get; set; }

        public bool ManualEdiExport { get; set; }

        /// <summary>
        /// BlockOrders is a separate property from the distributor's UseOrderBlocking; this class
        /// does not combine them.
        /// The order-blocking switch for this optician.
        /// </summary>
        public bool BlockOrders { get; set; }

        public bool Crt { get; set; }
    }
}
