/*
 * Holds one lens fitted to one eye of a client: ids for the lens definition, optional
 * measurements, material colour, engraving and thickness, the fit date, a manual-calculation flag,
 * two clearance values and the parameter values, with navigation objects beside the ids.
 */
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
        /// The topographic and refraction measurement ids are nullable, so a fitted lens may exist
        /// without either measurement.
        /// Nullable: a fit can be made without a topographic or refraction measurement.
        /// </summary>
        public int? TopographicMeasurementId { get; set; }
        public int? RefractionMeasurementId { get; set; }
        public int EyeSideId { get; set; }
        public int LensDefinitionId { get; set; }
        /// <summary>
        /// MaterialColorId is nullable while LensEngravingId and LensThicknessId below are not, so
        /// those two always carry a value, zero if never set.
        /// Set when the parameters were entered by hand rather than calculated.
        /// </summary>
        public int? MaterialColorId { get; set; }
        public DateTime FitDate { get; set; }
        public int LensEngravingId { get; set; }
        public int LensThicknessId { get; set; }
        public bool IsManualCalculation { get; set; }
        public int? ConceptOfFittedLensId { get; set; }
        /// <summary>
        /// Clearance values are doubles with no unit or range kept here.
        /// The clearance values are non-nullable doubles, so a fit without them holds 0.
        /// </summary>
        public double DreamLiteClearance { get; set; }
        public double DreamLiteClearanceAst { get; set; }

        // Navigation properties:
        /// <summary>
        /// One entry per lens definition parameter, holding the value used for this fit.
        /// </summary>
        public virtual IList<FittedLensParameterDataModel> FittedLensParameters { get; set; }

        /// <summary>
        /// Navigation properties are virtual, so a subclass may override them; each sits beside an
        /// id property above, and nothing here keeps the object and its id in step.
        /// </summary>
        public virtual OpticianDataModel Optician { get; set; }

        public virtual LensDefinitionDataModel LensDefinition { get; set; }

        public virtual MaterialColorDataModel MaterialColor { get; set; }

        public virtual LensEngravingDataModel LensEngraving { get; set; }
    }
}
