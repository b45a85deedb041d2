/*
 * Plain material record of id, code, name and a refractive index kept as a double.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// Lens material with its refractive index.
    /// </summary>
    public class MaterialDataModel
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public double RefractiveIndex { get; set; }
        public string Name { get; set; }
    }
}
