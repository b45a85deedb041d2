/*
 * Pairs a left and a right measurement id with a client text, with no logic.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// Result of an import: the measurement ids created for each eye and the client they belong to.
    /// </summary>
    public class ImportedTopographicMeasurentsInfoModel
    {
        public int LeftMeasurementId { get; set; }
        public int RightMeasurementId { get; set; }
        public string Client { get; set; }
    }
}
