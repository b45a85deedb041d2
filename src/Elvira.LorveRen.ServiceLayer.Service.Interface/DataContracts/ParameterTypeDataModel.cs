/*
 * Describes one parameter type: name, codes, sort order, input type id, a few flags and its
 * translations.
 */
using System.Collections.Generic;

namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// A parameter kind with codes, sort order and flags that shape how its values are handled.
    /// </summary>
    public class ParameterTypeDataModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public string ExportCode { get; set; }

        public int SortOrder { get; set; }

        public bool IsFluoImage { get; set; }

        public bool IsOverrefraction { get; set; }

        /// <summary>
        /// A stored flag only; this class does not make any value negative.
        /// Flags parameters whose value must always be negative.
        /// </summary>
        public bool ValueAlwaysNegative { get; set; }

        public int InputTypeId { get; set; }

        /// <summary>
        /// Not initialised here, so Translations is null until assigned.
        /// </summary>
        public IList<ParameterTypeTranslationDataModel> Translations { get; set; }
        public IList<ParameterTypeTranslationDataModel> ParameterTypeTranslations { get; set; }
    }
}
