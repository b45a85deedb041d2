/*
 * Holds a client of one optician: optional birth date and gender id, two references, an ERP
 * reference, address and phone text, per-eye baseline measurement ids and a myopia flag, with no
 * behaviour.
 */
using System;

namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// An optician's client. BirthDate and GenderId are nullable, so a client record can exist
    /// without them.
    /// </summary>
    public class ClientDataModel
    {
        public int Id { get; set; }
        public int OpticianId { get; set; }
        public DateTime? BirthDate { get; set; }
        public int? GenderId { get; set; }
        public string Reference { get; set; }
        public string Reference2 { get; set; }
        /// <summary>
        /// Left and right baseline measurement ids are separate nullables, so either eye may have a
        /// baseline without the other.
        /// Optional link to the topographic measurement used as baseline for each eye.
        /// </summary>
        public int? LeftBaseLineTopographicMeasurementId { get; set; }
        public int? RightBaseLineTopographicMeasurementId { get; set; }
        public string ErpReference { get; set; }
        public string Street { get; set; }
        public string Housenumber { get; set; }
        public string Phonenumber { get; set; }
        /// <summary>
        /// Nullable, so a client has three states here: true, false or unset.
        /// </summary>
        public bool? Myopie { get; set; }
    }
}
