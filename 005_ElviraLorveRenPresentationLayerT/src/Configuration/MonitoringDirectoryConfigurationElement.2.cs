using System.Configuration;
namespace Elvira.LorveRen.PresentationLayer.TopoService.Configuration
{
    /// <summary>
    /// One watched folder; the path is the key, so a path can appear only once per topographer.
    /// </summary>
    public class MonitoringDirectoryConfigurationElement : ConfigurationElement
    {
        public MonitoringDirectoryConfigurationElement()
        {
        }
        public MonitoringDirectoryConfigurationElement(string path)
        {
            Path = path;
        }
        [ConfigurationProperty("path", IsRequired = true, IsKey = true)]
        public string Path
        {
            get { return (string)base["path"]; }
            set { base["path"] = value; }
        }
        /// <summary>
        /// Required, so each entry must set includeSubdirectories explicitly.
        /// </summary>
        [ConfigurationProperty("includeSubdirectories", IsRequired = true, IsKey = false)]
        public bool IncludeSubdirectories
        {
            get { return (bool)base["includeSubdirectories"]; }
            set { base["includeSubdirectories"] = value; }
        }
    }
}
