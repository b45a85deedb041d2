/*
 * Pairs a role's integer Id with its Name as a plain data contract.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    public class RoleDataModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
