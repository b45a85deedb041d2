using System.Configuration;
namespace Elvira.LorveRen.PresentationLayer.TopoService.Configuration
{
    /// <summary>
    /// Root config section holding the service login, portal options and topographer list.
    /// </summary>
    public class TopoServiceConfigurationSection : ConfigurationSection, ITopoServiceConfiguration
    {
        public TopoServiceConfigurationSection()
        {
        }
        public TopoServiceConfigurationSection(string serviceUrl, string userName, string password)
        {
            ServiceUrl = serviceUrl;
            UserName = userName;
            Password = password;
        }
        [ConfigurationProperty("serviceUrl", IsRequired = true, IsKey = false)]
        public string ServiceUrl
        {
            get { return (string)base["serviceUrl"]; }
            set { base["serviceUrl"] = value; }
        }
        [ConfigurationProperty("userName", IsRequired = true, IsKey = false)]
        public string UserName
        {
            get { return (string)base["userName"]; }
            set { base["userName"] = value; }
        }
        [ConfigurationProperty("password", IsRequired = true, IsKey = false)]
        public string Password
        {
            get { return (string)base["password"]; }
            set { base["password"] = value; }
        }
        [ConfigurationProperty("autostartportal", IsRequired = false, DefaultValue = false)]
        public bool AutostartPortal
        {
            get { return (bool)base["autostartportal"]; }
            set { base["autostartportal"] = value; }
        }
        /// <summary>
        /// The portal URL is a format string taking the left measurement id, the right measurement
        /// id and the client.
        /// </summary>
        [ConfigurationProperty("portalrooturl", IsRequired = false, DefaultValue = "http://127.0.0.1:9000/#clients?leftMeasurementId={0}&rightMeasurementId={1}&client={2}")]
        public string PortalRootUrl
        {
            get { return (string)base["portalrooturl"]; }
            set { base["portalrooturl"] = value; }
        }

        [ConfigurationProperty("Topographers", IsDefaultCollection = false, IsRequired = false)]
        [ConfigurationCollection(
            typeof(TopographerConfigurationElementCollection),
            AddItemName = "add",
            ClearItemsName = "clear",
            RemoveItemName = "remove")]
        public TopographerConfigurationElementCollection Topographers
        {
            get { return (TopographerConfigurationElementCollection)base["Topographers"]; }
        }
        /// <summary>
        /// Returning false allows the section to be changed in code.
        /// </summary>
        public override bool IsReadOnly()
        {
            return false;
        }
    }
}
