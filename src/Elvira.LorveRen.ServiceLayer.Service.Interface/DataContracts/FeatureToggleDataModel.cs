/*
 * Plain id and name for one feature toggle, listed on CompanyDataModel.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// A named feature toggle.
    /// </summary>
    public class FeatureToggleDataModel
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
