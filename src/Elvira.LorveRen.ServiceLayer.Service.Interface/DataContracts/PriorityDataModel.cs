/*
 * Plain id and code for one order priority.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// Order priority code.
    /// </summary>
    public class PriorityDataModel
    {
        public int Id { get; set; }
        public string Code { get; set; }
    }
}
