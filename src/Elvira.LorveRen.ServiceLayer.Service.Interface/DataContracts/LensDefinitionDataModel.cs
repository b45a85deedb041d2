/*
 * Holds one lens definition: its name, type and fit ids, shape and feature flags, per-eye default
 * material colours, fit-lens links and its parameter definitions, as settable properties with no
 * logic.
 */
using System.Collections.Generic;

namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// A lens design: its type, fit type, shape flags and the parameters it exposes.
    /// </summary>
    public class LensDefinitionDataModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int LensTypeId { get; set; }
        public int FitTypeId { get; set; }
        /// <summary>
        /// Spherical and MultiFocal are separate properties from IsSpherical and IsMultifocal
        /// below; nothing here keeps each pair equal.
        /// Spherical and IsSpherical are separate properties, and each can be set on its own.
        /// </summary>
        public bool Spherical { get; set; }
        public bool MultiFocal { get; set; }
        public bool Frontoric { get; set; }
        public bool MaterialModifiable { get; set; }
        public bool Disposable { get; set; }
        /// <summary>
        /// Nullable, so the myopia flag can be true, false or unset, unlike the plain bools around
        /// it.
        /// When set, the id below points back to the definition this fit lens came from.
        /// </summary>
        public bool? Myopie { get; set; }
        public int? NaturalFitTypeId { get; set; }
        public bool CanUseNaturalFit { get; set; }
        /// <summary>
        /// Default material colour ids are kept per eye and may each be null.
        /// </summary>
        public int? LeftDefaultMaterialColorId { get; set; }
        public int? RightDefaultMaterialColorId { get; set; }
        public bool IsStandardLens { get; set; }
        public bool IsSpherical { get; set; }
        public bool IsToric { get; set; }
        public bool IsMultifocal { get; set; }
        public bool IsMultifocalToric { get; set; }
        public bool IsActiveForUser { get; set; }
        public bool IsHighAddition { get; set; }
        public bool IsInsideToric { get; set; }
        public bool IsFitLens { get; set; }
        /// <summary>
        /// Nullable id of another lens definition, set beside IsFitLens; this class does not check
        /// that the two agree.
        /// </summary>
        public int? OriginalLensDefinitionIdForFitLens { get; set; }

        /// <summary>
        /// Not initialised here, so LensDefinitionParameters is null until assigned.
        /// </summary>
        public IList<LensDefinitionParameterDataModel> LensDefinitionParameters { get; set; }
    }
}
