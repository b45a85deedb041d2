/*
 * Plain id, code and name for one lens engraving.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// Engraving option with a code and a name.
    /// </summary>
    public class LensEngravingDataModel
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
