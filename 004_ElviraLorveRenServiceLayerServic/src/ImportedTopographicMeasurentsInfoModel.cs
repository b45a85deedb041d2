/*
 * Pairs a left and a right measurement id with a client text, with no logic.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    public class ImportedTopographicMeasurentsInfoModel
    {
        public int LeftMeasurementId { get; set; }
        public int RightMeasurementId { get; set; }
        public string Client { get; set; }
    }
}
