using System;
using System.Configuration;
namespace Elvira.LorveRen.PresentationLayer.TopoService.Configuration
{
    /// <summary>
    /// All configured topographers, keyed by name, so names must be unique.
    /// </summary>
    public class TopographerConfigurationElementCollection : ConfigurationElementCollection
    {
        public TopographerConfigurationElementCollection()
        {
            Console.WriteLine("TopographerConfigurationElementCollection Constructor");
        }
        public TopographerConfigurationElement this[int index]
        {
            get { return (TopographerConfigurationElement)BaseGet(index); }
            // Replacing by index removes any existing entry first so the new one takes its slot.
            set
            {
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }
        public void Add(TopographerConfigurationElement serviceConfig)
        {
            BaseAdd(serviceConfig);
        }
        public new void Clear()
        {
            BaseClear();
        }
        protected override ConfigurationElement CreateNewElement()
        {
            return new TopographerConfigurationElement();
        }
        /// <summary>
        /// The key matches the name attribute, so the remove element and Remove(string) both match
        /// on name.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((TopographerConfigurationElement)element).Name;
        }
        public void Remove(TopographerConfigurationElement serviceConfig)
        {
            BaseRemove(serviceConfig.Name);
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
