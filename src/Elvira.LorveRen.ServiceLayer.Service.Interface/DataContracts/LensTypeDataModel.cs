/*
 * Plain id and code for one lens type.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// Lens type code lookup.
    /// </summary>
    public class LensTypeDataModel
    {
        public int Id { get; set; }
        public string Code { get; set; }
    }
}
