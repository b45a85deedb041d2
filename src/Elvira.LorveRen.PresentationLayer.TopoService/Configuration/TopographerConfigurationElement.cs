/*
 * Describes one device as the configuration stores it, keyed by its name within the device
 * collection and carrying its own list of watched folders. Scalar values sit in the base element's
 * value bag under their attribute names. The model text is parsed through the case-insensitive
 * enum converter, so a file may spell the model in any letter case.
 */
namespace Elvira.LorveRen.PresentationLayer.TopoService.Configuration {
    using System.Configuration;

    /// <summary>
    /// Settings for one topographer, keyed by name.
    /// </summary>
    public class TopographerConfigurationElement : ConfigurationElement {

        /// <summary>
        /// Constructor
        /// </summary>
        public TopographerConfigurationElement() { }

        /// <summary>
        /// Constructor
        /// </summary>
        public TopographerConfigurationElement(string name, TopographerModel model) {
            // The name is the key the device collection uses to find and remove this element.
            this.Name = name;
            this.Model = model;
        }

        /// <summary>
        /// Name of the topographer
        /// </summary>
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        /// <summary>
        /// Read through the case-insensitive converter so the model name need not match the enum's
        /// casing.
        /// Type of the topographer.
        /// </summary>
        [ConfigurationProperty("model", IsRequired = true)]
        [System.ComponentModel.TypeConverter(typeof(CaseInsensitiveEnumConfigConverter<TopographerModel>))]
        public TopographerModel Model {
            // The stored value is already a TopographerModel because the TypeConverter attribute
            // parses the attribute text when the file is read; an unknown model name makes loading
            // throw.
            get { return (TopographerModel)this["model"]; }
            set { this["model"] = value; }
        }

        /// <summary>
        /// Host or system name where the topographer is connected or the connection
        /// Optional; only devices reached over the network need it.
        /// to the service is established.
        /// </summary>
        [ConfigurationProperty("hostname", IsRequired = false)]
        public string Hostname {
            get { return (string)this["hostname"]; }
            set { this["hostname"] = value; }
        }

        /// <summary>
        /// Indicates whether the automatic import should be enabled or disabled.
        /// </summary>
        [ConfigurationProperty("autoimport", IsRequired = true)]
        public bool AutoImport {
            get { return (bool)this["autoimport"]; }
            set { this["autoimport"] = value; }
        }

        /// <summary>
        /// Uses add, clear and remove children, so nested config files can change inherited folder
        /// lists.
        /// Available monitoring directories.
        /// </summary>
        [ConfigurationProperty("MonitoringDirectories", IsDefaultCollection = false, IsRequired = false)]
        [ConfigurationCollection(typeof(MonitoringDirectoryConfigurationElementCollection), AddItemName = "add", ClearItemsName = "clear", RemoveItemName = "remove")]
        public MonitoringDirectoryConfigurationElementCollection MonitoringDirectories {
            // There is no setter because the configuration system creates the collection and fills
            // it from the add, clear and remove items. Callers change it in place.
            get { return (MonitoringDirectoryConfigurationElementCollection)this["MonitoringDirectories"]; }
        }
    }
}
