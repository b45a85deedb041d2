/*
 * Defines one parameter of a lens definition: its type, display and export settings, default and
 * calculate expressions with their results, value ranges, translations, name and ranking order.
 */
using System.Collections.Generic;

namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// One parameter of a lens definition: display and editing flags, export codes and expressions
    /// for default and calculated values.
    /// </summary>
    public class LensDefinitionParameterDataModel
    {
        /// <summary>
        /// Only the range list is created here; Translations and ParameterType stay null until
        /// assigned.
        /// Ranges start as an empty list, but translations do not, so
        /// LensDefinitionParameterTranslations can be null.
        /// </summary>
        public LensDefinitionParameterDataModel()
        {
            LensDefinitionParameterRanges = new List<LensDefinitionParameterRangeDataModel>();
        }

        public int Id { get; set; }
        public int ParameterTypeId { get; set; }
        public bool IsReadOnly { get; set; }
        public bool IsHidden { get; set; }
        public bool CanRecalculate { get; set; }
        public int ColumnIndex { get; set; }
        public string ExportCode { get; set; }
        /// <summary>
        /// Works with ExportCode above to control whether the value goes to the ERP export.
        /// </summary>
        public bool ExportToERP { get; set; }
        public int LensDefinitionId { get; set; }
        /// <summary>
        /// Expressions are stored as text and never run by this class; the two nullable result
        /// properties below hold values computed elsewhere and stay null until set.
        /// Expression text; the nullable results below hold the evaluated values, and stay null
        /// when nothing was evaluated.
        /// </summary>
        public string DefaultValueExpression { get; set; }
        public string CalculateValueExpression { get; set; }

        public IList<LensDefinitionParameterRangeDataModel> LensDefinitionParameterRanges { get; set; }

        public IList<LensDefinitionParameterTranslationDataModel> Translations { get; set; }
        public IList<LensDefinitionParameterTranslationDataModel> LensDefinitionParameterTranslations { get; set; }

        public ParameterTypeDataModel ParameterType { get; set; }

        public decimal? DefaultValueExpressionResult { get; set; }

        public decimal? CalculateValueExpressionResult { get; set; }

        public string Name { get; set; }

        public bool CanRecalculateResidualRefraction { get; set; }

        /// <summary>
        /// RankingOrder and ColumnIndex are plain ints that default to zero, so parameters never
        /// set both sort as zero.
        /// </summary>
        public int RankingOrder { get; set; }
    }
}
