namespace Elvira.LorveRen.PresentationLayer.TopoService
{
    /// <summary>
    /// A folder to watch for new topographic files, taken from configuration.
    /// </summary>
    public class MonitoringDirectory
    {
        public MonitoringDirectory(string path, bool includeSubdirectories)
        {
            Path = path;
            IncludeSubdirectories = includeSubdirectories;
        }

        /// <summary>
        /// Path for the directory that will be monitored for new topographic files
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Shows if also the sub directories should be monitored
        /// </summary>
        public bool IncludeSubdirectories { get; set; }
    }
}
