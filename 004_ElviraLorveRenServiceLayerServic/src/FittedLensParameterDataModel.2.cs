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

        public double Value { get; set; }
        /// <summary>
        /// Records whether the calculated value was valid; the value is stored either way.
        /// </summary>
        public bool CalculationValid { get; set; }

        public LensDefinitionParameterDataModel LensDefinitionParameter { get; set; }
    }
}
