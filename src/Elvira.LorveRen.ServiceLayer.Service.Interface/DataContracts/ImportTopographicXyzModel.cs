/*
 * Holds one height point as three doubles, the item type of ImportTopographicCspModel.heightData.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    public class ImportTopographicXyzModel
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }
}
