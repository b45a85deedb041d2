/*
 * Holds one order with its ids, dates, references, EDI export state, optional frame and glass
 * treatment ids and a cart group Guid, plus virtual navigation objects.
 */
using System;

namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// A stored order with its EDI export state.
    /// </summary>
    public class OrderDataModel
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int OpticianId { get; set; }
        public int ClientId { get; set; }
        public DateTime OrderDate { get; set; }
        /// <summary>
        /// ProposalId is a plain int here, though EdiOrderDataModel has it nullable.
        /// Not nullable here, while EdiOrderDataModel has a nullable ProposalId.
        /// </summary>
        public int ProposalId { get; set; }
        /// <summary>
        /// EdiExportDate is nullable and ReadyForEdiExport is a plain bool; this class does not
        /// keep them consistent with each other.
        /// Null until the order has been exported.
        /// </summary>
        public DateTime? EdiExportDate { get; set; }
        public bool ReadyForEdiExport { get; set; }
        public string OrderReference { get; set; }
        public int? PriorityId { get; set; }
        public string PerosOrderNumber { get; set; }
        public string PoNumber { get; set; }
        public int? FrameId { get; set; }
        public int? GlassTreatmentId { get; set; }
        /// <summary>
        /// Nullable Guid, null when the order is not in a cart group.
        /// Uses the import client model, not ClientDataModel, so the client fields arrive as raw
        /// strings.
        /// </summary>
        public Guid? CartGroupOrder { get; set; }

        // Navigation properties:
        public virtual ImportTopographicMeasurementClientModel Client { get; set; }
        /// <summary>
        /// Navigation properties are virtual; the Client property above uses the import client
        /// model, whose ClientId is a string, while ClientId here is an int.
        /// </summary>
        public virtual OpticianDataModel Optician { get; set; }
        public virtual PriorityDataModel Priority { get; set; }
        public virtual UserDataModel User { get; set; }
        public virtual ProposalDataModel Proposal { get; set; }
        public virtual FrameDataModel Frame { get; set; }
    }
}
