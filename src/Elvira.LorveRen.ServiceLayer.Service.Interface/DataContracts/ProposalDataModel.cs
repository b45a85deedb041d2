/*
 * Describes one proposal as a flat data contract: scalar key Ids plus virtual reference properties
 * for the related optician, client, user, lens type, frame, orders, and per-eye measurements and
 * fitted lenses. Most references pair with an Id property further down, but the two are plain
 * independent properties, so nothing in this class keeps a reference and its Id in step.
 */
using System;
using System.Collections.Generic;

namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{

    public class ProposalDataModel
    {
        /// <summary>
        /// The reference properties are virtual, so a derived type can override them; they hold the
        /// related objects, whereas the Id properties hold only keys.
        /// </summary>
        public virtual OpticianDataModel Optician { get; set; }
        public virtual ImportTopographicMeasurementClientModel Client { get; set; }
        /// <summary>
        /// Each eye has three fitted-lens slots, Optician, PreCalculated and Ps, kept as separate
        /// left and right properties rather than a collection.
        /// </summary>
        public virtual FittedLensDataModel LeftOpticianFittedLens { get; set; }
        public virtual FittedLensDataModel LeftPreCalculatedFittedLens { get; set; }
        public virtual FittedLensDataModel LeftPsFittedLens { get; set; }
        public virtual FittedLensDataModel RightOpticianFittedLens { get; set; }
        public virtual FittedLensDataModel RightPreCalculatedFittedLens { get; set; }
        public virtual FittedLensDataModel RightPsFittedLens { get; set; }
        public virtual LensTypeDataModel LensType { get; set; }
        public virtual RefractionMeasurementDataModel LeftRefractionMeasurement { get; set; }
        public virtual RefractionMeasurementDataModel RightRefractionMeasurement { get; set; }
        public virtual TopographicMeasurementDataModel LeftTopographicMeasurement { get; set; }
        public virtual TopographicMeasurementDataModel RightTopographicMeasurement { get; set; }
        public virtual UserDataModel User { get; set; }
        /// <summary>
        /// Orders is the only collection here and is not initialised, so it is null until assigned.
        /// </summary>
        public virtual ICollection<OrderDataModel> Orders { get; set; }
        public virtual FrameDataModel Frame { get; set; }

        public int Id { get; set; }
        /// <summary>
        /// OpticianId and UserId are non-nullable ints, so an unset value reads as 0; the other
        /// keys below, apart from Id, are nullable and use null for a missing link.
        /// </summary>
        public int OpticianId { get; set; }
        public int? ClientId { get; set; }
        public int UserId { get; set; }
        public DateTime ProposalDate { get; set; }
        public int? LensTypeId { get; set; }
        public int? LeftTopographicMeasurementId { get; set; }
        public int? RightTopographicMeasurementId { get; set; }
        public int? LeftRefractionMeasurementId { get; set; }
        public int? RightRefractionMeasurementId { get; set; }
        public int? LeftOpticianFittedLensId { get; set; }
        public int? RightOpticianFittedLensId { get; set; }
        public int? LeftPsFittedLensId { get; set; }
        public int? RightPsFittedLensId { get; set; }
        public int? LeftPreCalculatedFittedLensId { get; set; }
        public int? RightPreCalculatedFittedLensId { get; set; }
        public int? FrameId { get; set; }
        /// <summary>
        /// GlassTreatmentId has no matching reference property in this class.
        /// </summary>
        public int? GlassTreatmentId { get; set; }
    }
}
