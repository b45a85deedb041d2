/*
 * Request body naming one order line by id, with no other fields.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// Request that identifies by order line id the credit order to mark as exported.
    /// </summary>
    public class MarkCreditOrderAsExportedRequestDataModel
    {
        public int OrderLineId { get; set; }
    }
}
