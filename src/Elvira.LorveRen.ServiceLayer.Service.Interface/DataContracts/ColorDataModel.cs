/*
 * Plain id, code and name for a colour, which MaterialColorDataModel points to through its
 * ColorId.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// Colour lookup entry with a code and a display name.
    /// </summary>
    public class ColorDataModel
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
