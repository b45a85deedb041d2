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
        /// Spherical and IsSpherical are separate properties, and each can be set on its own.
        /// </summary>
        public bool Spherical { get; set; }

        public bool MultiFocal { get; set; }

        public bool Frontoric { get; set; }

        public bool MaterialModifiable { get; set; }

        public bool Disposable { get; set; }

        public bool? Myopie { get; set; }

        public int? NaturalFitTypeId { get; set; }

        public bool CanUseNaturalFit { get; set; }
        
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

        /// <summary>
        /// When set, the id below points back to the definition this fit lens came from.
        /// </summary>
        public bool IsFitLens { get; set; }

        public int? OriginalLensDefinitionIdForFitLens { get; set; }

        public IList<LensDefinitionParameterDataModel> LensDefinitionParameters { get; set; }
    }
}
