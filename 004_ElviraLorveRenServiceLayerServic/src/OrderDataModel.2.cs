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
        /// Not nullable here, while EdiOrderDataModel has a nullable ProposalId.
        /// </summary>
        public int ProposalId { get; set; }

        /// <summary>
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
        /// Uses the import client model, not ClientDataModel, so the client fields arrive as raw
        /// strings.
        /// </summary>
        public virtual ImportTopographicMeasurementClientModel Client { get; set; }

        public virtual OpticianDataModel Optician { get; set; }

        public virtual PriorityDataModel Priority { get; set; }

        public virtual UserDataModel User { get; set; }

        public virtual ProposalDataModel Proposal { get; set; }

        public virtual FrameDataModel Frame { get; set; }
    }
}
