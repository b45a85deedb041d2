/*
 * Describes one watched folder of a device in the configuration, keyed by its path, with a flag
 * that says whether subfolders are watched too. Both values live in the base element's value bag
 * under their attribute names, so the constructor, getters and setters all read and write the same
 * stored entries.
 */
namespace Elvira.LorveRen.PresentationLayer.TopoService.Configuration {
    using System.Configuration;

    /// <summary>
    /// One watched folder; the path is the key, so a path can appear only once per topographer.
    /// </summary>
    public class MonitoringDirectoryConfigurationElement : ConfigurationElement {

        /// <summary>
        /// Constructor
        /// </summary>
        public MonitoringDirectoryConfigurationElement() { }

        /// <summary>
        /// Constructor
        /// </summary>
        public MonitoringDirectoryConfigurationElement(string path) {
            // The path is the key the folder collection finds and removes this entry by, so it
            // should be set before the element is added.
            this.Path = path;
        }

        /// <summary>
        /// Path to the monitoring directory.
        /// </summary>
        [ConfigurationProperty("path", IsRequired = true, IsKey = true)]
        public string Path {
            get { return (string)this["path"]; }
            set { this["path"] = value; }
        }

        /// <summary>
        /// Required, so each entry must set includeSubdirectories explicitly.
        /// Indicates whether to include subdirectories or not.
        /// </summary>
        [ConfigurationProperty("includeSubdirectories", IsRequired = true, IsKey = false)]
        public bool IncludeSubdirectories {
            get { return (bool)this["includeSubdirectories"]; }
            set { this["includeSubdirectories"] = value; }
        }
    }
}
