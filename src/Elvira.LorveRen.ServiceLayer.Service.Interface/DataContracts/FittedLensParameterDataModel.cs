/*
 * Holds one parameter value of a fitted lens, tied to its lens definition parameter by id and as a
 * nested object, with a validity flag for the calculation.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// One parameter value of a fitted lens.
    /// </summary>
    public class FittedLensParameterDataModel
    {
        public int Id { get; set; }
        public int FittedLensId { get; set; }
        public int LensDefinitionParameterId { get; set; }
        /// <summary>
        /// A numeric Value and a TextValue are both kept; this class does not say which one applies
        /// or fill one from the other.
        /// Records whether the calculated value was valid; the value is stored either way.
        /// </summary>
        public double Value { get; set; }
        public string TextValue { get; set; }
        public bool CalculationValid { get; set; }
        public LensDefinitionParameterDataModel LensDefinitionParameter { get; set; }
    }
}
