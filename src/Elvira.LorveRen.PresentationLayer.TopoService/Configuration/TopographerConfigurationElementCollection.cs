/*
 * Holds the configured devices, keyed by each device's name, and lets the service enumerate,
 * replace and remove them. The configuration system creates an element through CreateNewElement
 * for every entry it reads and matches entries through GetElementKey. Removal by name and removal
 * by element therefore resolve to the same key.
 */
namespace Elvira.LorveRen.PresentationLayer.TopoService.Configuration {
    using System;
    using System.Configuration;

    /// <summary>
    /// All configured topographers, keyed by name, so names must be unique.
    /// </summary>
    [ConfigurationCollection(typeof(TopographerConfigurationElement))]
    public class TopographerConfigurationElementCollection : ConfigurationElementCollection {

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public TopographerConfigurationElementCollection() {
            Console.WriteLine("TopographerConfigurationElementCollection Constructor");
        }

        #endregion

        #region Public

        public TopographerConfigurationElement this[int index] {
            get {
                return (TopographerConfigurationElement)base.BaseGet(index);
            }
            // Replacing by index removes any existing entry first so the new one takes its slot.
            // Removing the old entry first keeps the replacement at the same index instead of
            // pushing the old entry one place down.
            set {
                if (BaseGet(index) != null) {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }

        public void Add(TopographerConfigurationElement serviceConfig) {
                BaseAdd(serviceConfig);
        }

        public void Clear() {
            BaseClear();
        }

        protected override ConfigurationElement CreateNewElement() {
            return new TopographerConfigurationElement();
        }

        /// <summary>
        /// The key matches the name attribute, so the remove element and Remove(string) both match
        /// on name.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element) {
            return ((TopographerConfigurationElement)element).Name;
        }

        /// <summary>
        /// Removes whichever entry carries this element's name, which need not be the same
        /// instance.
        /// </summary>
        public void Remove(TopographerConfigurationElement serviceConfig) {
            BaseRemove(serviceConfig.Name);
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
