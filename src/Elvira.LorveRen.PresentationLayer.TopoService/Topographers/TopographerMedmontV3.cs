using System.Collections.Generic;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    /// <summary>
    /// Topographer class for 'Medmont' topographer
    /// </summary>
    public class TopographerMedmontV3 : TopographerMedmontV4
    {
        /// <summary>
        /// Gets the extension of the import file
        /// </summary>
        protected override string ImportFileExtension => ".mxf";

        /// <summary>
        /// Gets the node name for the Eye data xml node
        /// </summary>
        protected override string EyeNodeName => "Eye";

        /// <summary>
        /// Gets the node name for the Exam Date
        /// </summary>
        protected override string ExamDateName => "Date";

        /// <summary>
        /// Initializes a new instance of the <see cref="TopographerMedmontV3"/> class.
        /// </summary>
        /// <param name="monitoringDirectories">The monitoring directories.</param>
        /// <param name="serviceConfiguration">The service configuration.</param>
        /// <param name="topographerConfiguration">The topographer instance configuration.</param>
        public TopographerMedmontV3(
            List<MonitoringDirectory> monitoringDirectories, 
            TopoServiceConfigurationSection serviceConfiguration,
            TopographerConfigurationElement topographerConfiguration) 
            : base(
            monitoringDirectories, 
            serviceConfiguration, 
            topographerConfiguration)
        {

        }
    }
}
