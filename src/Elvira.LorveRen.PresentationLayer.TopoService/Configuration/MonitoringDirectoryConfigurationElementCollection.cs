/*
 * Holds one device's watched folders as read from and written to the configuration, keyed by each
 * folder's path. The configuration system calls CreateNewElement for every entry it reads and
 * GetElementKey to identify entries. Removal by element and removal by string therefore both
 * resolve to the same path key.
 */
namespace Elvira.LorveRen.PresentationLayer.TopoService.Configuration {
    using System;
    using System.Configuration;

    /// <summary>
    /// Watched folders of one topographer, keyed by path.
    /// </summary>
    [ConfigurationCollection(typeof(MonitoringDirectoryConfigurationElement))]
    public class MonitoringDirectoryConfigurationElementCollection : ConfigurationElementCollection {

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public MonitoringDirectoryConfigurationElementCollection() {
            Console.WriteLine("MonitoringDirectoryConfigurationElementCollection Constructor");
        }

        #endregion

        #region Public

        public MonitoringDirectoryConfigurationElement this[int index] {
            get {
                return (MonitoringDirectoryConfigurationElement)base.BaseGet(index);
            }
            // Replacing by index removes any existing entry first so the new one takes its slot.
            // The existing entry is removed before BaseAdd so that position keeps a single entry;
            // without this step the new element would be inserted ahead of the old one, and the
            // old one would shift one place down.
            set {
                if (BaseGet(index) != null) {
                    BaseRemoveAt(index);
                }
                // BaseAdd with a key already in the collection throws.
                BaseAdd(index, value);
            }
        }

        public void Add(MonitoringDirectoryConfigurationElement serviceConfig) {
            BaseAdd(serviceConfig);
        }

        public void Clear() {
            BaseClear();
        }

        protected override ConfigurationElement CreateNewElement() {
            return new MonitoringDirectoryConfigurationElement();
        }

        /// <summary>
        /// The key matches the path attribute, so the remove element and Remove(string) both match
        /// on path.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element) {
            return ((MonitoringDirectoryConfigurationElement)element).Path;
        }

        /// <summary>
        /// Removal goes by key, so any entry with the same path is removed, not only this instance.
        /// </summary>
        public void Remove(MonitoringDirectoryConfigurationElement serviceConfig) {
            BaseRemove(serviceConfig.Path);
        }

        public void RemoveAt(int index) {
            BaseRemoveAt(index);
        }

        public void Remove(string name) {
            BaseRemove(name);
        }

        #endregion

    }
}
