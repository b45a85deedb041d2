/*
 * Holds one order for EDI export with its ids, references, nested client, optician, priority,
 * user, frame and order lines, plus an optional direct-to-home address. HasDirectToHomeData tells
 * whether any address field has text, and GetDirectToHomeData packs the eight address fields into
 * one '#'-separated string, passing each through SanitizeDthString so the separator cannot appear
 * inside a field.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    public class EdiOrderDataModel
    {
        #region Properties

        public int Id { get; set; }
        public int UserId { get; set; }
        public int OpticianId { get; set; }
        public int ClientId { get; set; }
        public DateTime OrderDate { get; set; }
        public string OrderReference { get; set; }
        public int? PriorityId { get; set; }
        public int? ProposalId { get; set; }
        public int? FrameId { get; set; }
        public int? GlassTreatmentId { get; set; }
        public string PerosOrderNumber { get; set; }
        public string PoNumber { get; set; }

        // Direct To Home
        public string Name { get; set; }
        /// <summary>
        /// The eight address fields from Name through HomeState are plain strings; they are read in
        /// this order by both public methods below.
        /// </summary>
        public string Street { get; set; }
        public string HouseNumber { get; set; }
        public string HouseNumberSuffix { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string HomeState { get; set; }

        public ClientDataModel Client { get; set; }

        public OpticianDataModel Optician { get; set; }

        public PriorityDataModel Priority { get; set; }

        public UserDataModel User { get; set; }

        public FrameDataModel Frame { get; set; }

        /// <summary>
        /// Not initialised here, so OrderLines is null until assigned.
        /// </summary>
        public IList<OrderLineDataModel> OrderLines { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns true as soon as any one of the eight address fields holds a non-whitespace
        /// character, and false when all are null, empty or whitespace. A field holding only
        /// characters that SanitizeDthString strips, such as "()", still makes this true.
        /// </summary>
        public bool HasDirectToHomeData()
        {
            return !string.IsNullOrWhiteSpace(Name) || !string.IsNullOrWhiteSpace(Street) || !string.IsNullOrWhiteSpace(HouseNumber)
                   || !string.IsNullOrWhiteSpace(HouseNumberSuffix) || !string.IsNullOrWhiteSpace(PostCode) || !string.IsNullOrWhiteSpace(City)
                   || !string.IsNullOrWhiteSpace(Country) || !string.IsNullOrWhiteSpace(HomeState);
        }

        /// <summary>
        /// Always joins exactly eight sanitised fields with seven '#' marks, and empty fields keep
        /// their place, so the result splits back into eight parts by position. Example: Name null,
        /// Street "Main St.", HouseNumber "12/A" and the rest empty gives "#Main St.#12A#####".
        /// </summary>
        public string GetDirectToHomeData()
        {
            return SanitizeDthString(Name) + "#" + SanitizeDthString(Street) + "#" + SanitizeDthString(HouseNumber)
                   + "#" + SanitizeDthString(HouseNumberSuffix) + "#" + SanitizeDthString(PostCode) + "#" + SanitizeDthString(City)
                   + "#" + SanitizeDthString(Country) + "#" + SanitizeDthString(HomeState);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns an empty string for null, empty or whitespace-only input, so no caller sees null
        /// and whitespace-only fields collapse to nothing.
        /// </summary>
        private static string SanitizeDthString(string data)
        {
            // Removes every character that is not a word character, whitespace, '.', ',', '@' or
            // '-', so '#', '/', '(' and quotes are dropped; in .NET, \w also keeps accented
            // letters and digits, and \s keeps line breaks.
            return !string.IsNullOrWhiteSpace(data)
                ? Regex.Replace(data, @"[^\w\s\.,@-]", "")
                : string.Empty;
        }

        #endregion
    }
}
