using System;
using System.Collections.Generic;

namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// A lens fitted to one eye of a client, with its definition, material colour, engraving and
    /// parameter values.
    /// </summary>
    public class FittedLensDataModel
    {
        public int Id { get; set; }

        public int OpticianId { get; set; }

        public int ClientId { get; set; }

        public int FittedLensTypeId { get; set; }

        /// <summary>
        /// Nullable: a fit can be made without a topographic or refraction measurement.
        /// </summary>
        public int? TopographicMeasurementId { get; set; }

        public int? RefractionMeasurementId { get; set; }

        public int EyeSideId { get; set; }

        public int LensDefinitionId { get; set; }

        public int? MaterialColorId { get; set; }

        public DateTime FitDate { get; set; }

        public int LensEngravingId { get; set; }

        public int LensThicknessId { get; set; }

        /// <summary>
        /// Set when the parameters were entered by hand rather than calculated.
        /// </summary>
        public bool IsManualCalculation { get; set; }

        public int? ConceptOfFittedLensId { get; set; }

        /// <summary>
        /// The clearance values are non-nullable doubles, so a fit without them holds 0.
        /// </summary>
        public double DreamLiteClearance { get; set; }

        public double DreamLiteClearanceAst { get; set; }

        /// <summary>
        /// One entry per lens definition parameter, holding the value used for this fit.
        /// </summary>
        public virtual IList<FittedLensParameterDataModel> FittedLensParameters { get; set; }

        public virtual OpticianDataModel Optician { get; set; }
        public virtual LensDefinitionDataModel LensDefinition { get; set; }
        public virtual MaterialColorDataModel MaterialColor { get; set; }
        public virtual LensEngravingDataModel LensEngraving { get; set; }
    }
}
