/*
 * Behaves exactly like TopographerOculusKeratograph: the constructor only passes its directories
 * and configuration to the base, and nothing is overridden, so file names, parsing and import
 * rules are all inherited unchanged.
 */
using System.Collections.Generic;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    public class TopographerOculusEasygraph : TopographerOculusKeratograph
    {
        public TopographerOculusEasygraph(List<MonitoringDirectory> monitoringDirectories,
                                          TopoServiceConfigurationSection serviceConfiguration,
                                          TopographerConfigurationElement topographerConfiguration)
            : base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
        {
        }
    }
}
