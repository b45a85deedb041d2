/*
 * Plain id and name for one feature toggle, listed on CompanyDataModel.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    public class FeatureToggleDataModel
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
