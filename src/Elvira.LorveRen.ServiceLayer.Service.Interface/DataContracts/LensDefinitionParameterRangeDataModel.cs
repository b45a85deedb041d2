/*
 * One allowed range for a lens definition parameter, as Minimum, Maximum and Step doubles; this
 * class does not check that Minimum is below Maximum or that Step is positive.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// An allowed range for a parameter value, with a step. Example: minimum 7.00, maximum 8.00 and
    /// step 0.05 give 21 values.
    /// </summary>
    public class LensDefinitionParameterRangeDataModel
    {
        public int Id { get; set; }
        public int LensDefinitionParameterId { get; set; }
        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public double Step { get; set; }
    }
}
