/*
 * Plain id and code for one order priority.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    public class PriorityDataModel
    {
        public int Id { get; set; }
        public string Code { get; set; }
    }
}
