/*
 * Carries one EDI order: key ids, optional ids, seven free-text direct-to-home lines and linked
 * client, optician, priority, user, frame and order-line objects. HasDirectToHomeData checks
 * whether any of the seven lines has text, and GetDirectToHomeData packs all seven into one
 * '#'-separated string. Each line is passed through SanitizeDthString first, which turns null into
 * an empty slot and strips characters outside a small allowed set.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    public class EdiOrderDataModel
    {
        public int Id { get; set; }

        public int UserId { get; set; }

        public int OpticianId { get; set; }

        public int ClientId { get; set; }

        public DateTime OrderDate { get; set; }

        public string OrderReference { get; set; }

        /// <summary>
        /// These four ids are nullable, so null means no linked row, unlike the int ids above,
        /// which default to 0.
        /// </summary>
        public int? PriorityId { get; set; }

        public int? ProposalId { get; set; }

        public int? FrameId { get; set; }

        public int? GlassTreatmentId { get; set; }

        public string PerosOrderNumber { get; set; }

        public string PoNumber { get; set; }

        public string DirectToHomeLine1 { get; set; }

        public string DirectToHomeLine2 { get; set; }

        public string DirectToHomeLine3 { get; set; }

        public string DirectToHomeLine4 { get; set; }

        public string DirectToHomeLine5 { get; set; }

        public string DirectToHomeLine6 { get; set; }

        public string DirectToHomeLine7 { get; set; }

        /// <summary>
        /// The linked objects are set on their own and are not kept in step with the id properties.
        /// </summary>
        public ClientDataModel Client { get; set; }

        public OpticianDataModel Optician { get; set; }

        public PriorityDataModel Priority { get; set; }

        public UserDataModel User { get; set; }

        public FrameDataModel Frame { get; set; }

        public IList<OrderLineDataModel> OrderLines { get; set; }

        /// <summary>
        /// Returns true as soon as any one of the seven lines has a non-whitespace character, and
        /// false when all are null, empty or blank.
        /// </summary>
        public bool HasDirectToHomeData()
        {
            return !String.IsNullOrWhiteSpace(DirectToHomeLine1) || !String.IsNullOrWhiteSpace(DirectToHomeLine2) ||
                   !String.IsNullOrWhiteSpace(DirectToHomeLine3) || !String.IsNullOrWhiteSpace(DirectToHomeLine4) ||
                   !String.IsNullOrWhiteSpace(DirectToHomeLine5) || !String.IsNullOrWhiteSpace(DirectToHomeLine6) ||
                   !String.IsNullOrWhiteSpace(DirectToHomeLine7);
        }

        public string GetDirectToHomeData()
        {
            // Always yields seven slots and six '#', even when every line is empty; e.g. Line1
            // "Main St. 5!" with the rest null gives "Main St. 5######".
            return SanitizeDthString(DirectToHomeLine1) + "#" + SanitizeDthString(DirectToHomeLine2) + "#" + SanitizeDthString(DirectToHomeLine3) + "#" + SanitizeDthString(DirectToHomeLine4) + "#" + SanitizeDthString(DirectToHomeLine5) + "#" + SanitizeDthString(DirectToHomeLine6) + "#" + SanitizeDthString(DirectToHomeLine7);
        }

        private static string SanitizeDthString(string data)
        {
            // Null becomes an empty string so its slot stays in place in the joined result.
            if (data == null)
                return String.Empty;
            // Keeps only word characters, whitespace, '.', ',', '@' and '-'; '#' is removed too,
            // so a line cannot add an extra separator, e.g. "A&B #3" becomes "AB 3".
            return Regex.Replace(data, @"[^\w\s\.,@-]", "");
        }
    }
}
