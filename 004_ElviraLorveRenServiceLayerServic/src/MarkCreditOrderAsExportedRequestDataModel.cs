/*
 * Request body naming one order line by id, with no other fields.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    public class MarkCreditOrderAsExportedRequestDataModel
    {
        public int OrderLineId { get; set; }
    }
}
