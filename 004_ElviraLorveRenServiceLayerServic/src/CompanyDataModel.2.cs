using System.Collections.Generic;

namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// A company together with the list of feature toggles attached to it.
    /// </summary>
    public class CompanyDataModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public IList<FeatureToggleDataModel> FeatureToggles { get; set; }
    }
}
