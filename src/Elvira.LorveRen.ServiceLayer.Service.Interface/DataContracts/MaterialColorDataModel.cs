/*
 * Links one material to one colour by ids and as nested objects, with an article number string;
 * nothing here keeps ids and objects in step.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// Links a material to a colour, with an article number for that combination.
    /// </summary>
    public class MaterialColorDataModel
    {
        public int Id { get; set; }
        public int MaterialId { get; set; }
        public int ColorId { get; set; }
        public string EasyLookArticleNumber { get; set; }

        public MaterialDataModel Material { get; set; }

        public ColorDataModel Color { get; set; }
    }
}
