/*
 * Gives a lens definition parameter's name in one language, keyed by parameter id and language id.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// Name of a parameter in one language.
    /// </summary>
    public class LensDefinitionParameterTranslationDataModel
    {
        public int LensDefinitionParameterId { get; set; }
        public int TranslateLanguageId { get; set; }
        public string Name { get; set; }
    }
}
