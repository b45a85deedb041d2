/*
 * Gives a parameter type's name in one language, keyed by parameter type id and language id.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// Name of a parameter type in one language.
    /// </summary>
    public class ParameterTypeTranslationDataModel
    {
        public int ParameterTypeId { get; set; }
        public int TranslateLanguageId { get; set; }
        public string Name { get; set; }
    }
}
