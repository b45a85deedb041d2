using System;
using System.Configuration;
namespace Elvira.LorveRen.PresentationLayer.TopoService.Configuration
{
    /// <summary>
    /// Watched folders of one topographer, keyed by path.
    /// </summary>
    public class MonitoringDirectoryConfigurationElementCollection : ConfigurationElementCollection
    {
        public MonitoringDirectoryConfigurationElementCollection()
        {
            Console.WriteLine("MonitoringDirectoryConfigurationElementCollection Constructor");
        }
        public MonitoringDirectoryConfigurationElement this[int index]
        {
            get { return (MonitoringDirectoryConfigurationElement)BaseGet(index); }
            // Replacing by index removes any existing entry first so the new one takes its slot.
            set
            {
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                // BaseAdd with a key already in the collection throws.
                BaseAdd(index, value);
            }
        }
        public void Add(MonitoringDirectoryConfigurationElement serviceConfig)
        {
            BaseAdd(serviceConfig);
        }
        public new void Clear()
        {
            BaseClear();
        }
        protected override ConfigurationElement CreateNewElement()
        {
            return new MonitoringDirectoryConfigurationElement();
        }
        /// <summary>
        /// The key matches the path attribute, so the remove element and Remove(string) both match
        /// on path.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((MonitoringDirectoryConfigurationElement)element).Path;
        }
        public void Remove(MonitoringDirectoryConfigurationElement serviceConfig)
        {
            BaseRemove(serviceConfig.Path);
        }
        public new void RemoveAt(int index)
        {
            BaseRemoveAt(index);
        }
        public void Remove(string name)
        {
            BaseRemove(name);
        }
    }
}
