/*
 * Root configuration section that exposes the service address and login through
 * ITopoServiceConfiguration and carries the portal settings and the nested device collection. All
 * values are kept in the section's value bag under their attribute names. IsReadOnly is overridden
 * to return false, so the section's values can be assigned after it has been loaded, not only when
 * it is built in code.
 */
namespace Elvira.LorveRen.PresentationLayer.TopoService.Configuration {
    using System.Configuration;

    /// <summary>
    /// Root element for the <see cref="TopoServiceConfigurationSection"/>
    /// Root config section holding the service login, portal options and topographer list.
    /// </summary>
    public class TopoServiceConfigurationSection : ConfigurationSection, ITopoServiceConfiguration {

        /// <summary>
        /// Constructor
        /// </summary>
        public TopoServiceConfigurationSection() { }

        /// <summary>
        /// Constructor
        /// </summary>
        public TopoServiceConfigurationSection(string serviceUrl, string userName, string password) {
            // These three attributes are required. A section built with this constructor leaves
            // the portal settings at their declared defaults.
            this.ServiceUrl = serviceUrl;
            this.UserName = userName;
            this.Password = password;
        }

        /// <summary>
        /// Url to the TopoService
        /// </summary>
        [ConfigurationProperty("serviceUrl", IsRequired = true, IsKey = false)]
        public string ServiceUrl {
            get { return (string)this["serviceUrl"]; }
            set { this["serviceUrl"] = value; }
        }

        /// <summary>
        /// Username needed to access the TopoService
        /// </summary>
        [ConfigurationProperty("userName", IsRequired = true, IsKey = false)]
        public string UserName {
            get { return (string)this["userName"]; }
            set { this["userName"] = value; }
        }

        /// <summary>
        /// Password needed to access the TopoService
        /// </summary>
        [ConfigurationProperty("password", IsRequired = true, IsKey = false)]
        public string Password {
            get { return (string)this["password"]; }
            set { this["password"] = value; }
        }

        /// <summary>
        /// Indicating if the portal should start automatically on each new measurement import.
        /// </summary>
        [ConfigurationProperty("autostartportal", IsRequired = false, DefaultValue = false)]
        public bool AutostartPortal {
            // When the attribute is absent, the declared default makes this false.
            get { return (bool)this["autostartportal"]; }
            set { this["autostartportal"] = value; }
        }

        /// <summary>
        /// The default pattern has three composite-format placeholders: {0} for the left
        /// The portal URL is a format string taking the left measurement id, the right measurement
        /// id and the client.
        /// measurement id, {1} for the right measurement id and {2} for the client. For example,
        /// ids 12 and 13 with client 5 yield
        /// "...leftMeasurementId=12&amp;rightMeasurementId=13&amp;client=5".
        /// </summary>
        [ConfigurationProperty("portalrooturl", IsRequired = false, DefaultValue = "http://127.0.0.1:9000/#clients?leftMeasurementId={0}&rightMeasurementId={1}&client={2}")]
        public string PortalRootUrl {
            get { return (string)this["portalrooturl"]; }
            set { this["portalrooturl"] = value; }
        }

        /// <summary>
        /// Available topographers.
        /// </summary>
        [ConfigurationProperty("Topographers", IsDefaultCollection = false, IsRequired = false)]
        [ConfigurationCollection(typeof(TopographerConfigurationElementCollection), AddItemName = "add", ClearItemsName = "clear", RemoveItemName = "remove")]
        public TopographerConfigurationElementCollection Topographers {
            // This property is read-only because the collection is filled from the file's add,
            // clear and remove items and is then changed in place.
            get { return (TopographerConfigurationElementCollection)this["Topographers"]; }
        }

        /// <summary>
        /// Returning false allows the section to be changed in code.
        /// </summary>
        public override bool IsReadOnly() {
            return false;
        }
    }
}
