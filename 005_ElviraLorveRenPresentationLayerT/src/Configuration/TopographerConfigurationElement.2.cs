using System.ComponentModel;
using System.Configuration;
namespace Elvira.LorveRen.PresentationLayer.TopoService.Configuration
{
    /// <summary>
    /// Settings for one topographer, keyed by name.
    /// </summary>
    public class TopographerConfigurationElement : ConfigurationElement
    {
        public TopographerConfigurationElement()
        {
        }
        public TopographerConfigurationElement(string name, TopographerModel model)
        {
            Name = name;
            Model = model;
        }
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get { return (string)base["name"]; }
            set { base["name"] = value; }
        }
        /// <summary>
        /// Read through the case-insensitive converter so the model name need not match the enum's
        /// casing.
        /// </summary>
        [ConfigurationProperty("model", IsRequired = true)]
        [TypeConverter(typeof(CaseInsensitiveEnumConfigConverter<TopographerModel>))]
        public TopographerModel Model
        {
            get { return (TopographerModel)base["model"]; }
            set { base["model"] = value; }
        }

        /// <summary>
        /// Optional; only devices reached over the network need it.
        /// </summary>
        [ConfigurationProperty("hostname", IsRequired = false)]
        public string Hostname
        {
            get { return (string)base["hostname"]; }
            set { base["hostname"] = value; }
        }
        [ConfigurationProperty("autoimport", IsRequired = true)]
        public bool AutoImport
        {
            get { return (bool)base["autoimport"]; }
            set { base["autoimport"] = value; }
        }

        /// <summary>
        /// Uses add, clear and remove children, so nested config files can change inherited folder
        /// lists.
        /// </summary>
        [ConfigurationProperty("MonitoringDirectories", IsDefaultCollection = false, IsRequired = false)]
        [ConfigurationCollection(
            typeof(MonitoringDirectoryConfigurationElementCollection),
            AddItemName = "add",
            ClearItemsName = "clear",
            RemoveItemName = "remove")]
        public MonitoringDirectoryConfigurationElementCollection MonitoringDirectories
        {
            get { return (MonitoringDirectoryConfigurationElementCollection)base["MonitoringDirectories"]; }
        }
    }
}
