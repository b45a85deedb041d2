/*
 * Handles OCULUS Pentacam exports with the Keratograph import unchanged except for two overrides.
 * The trigger name is now Patient.txt, the same as PatientFilename, so an import starts when
 * Patient.txt is created and patient data always comes from its line format.
 */
using System.Collections.Generic;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    /// <summary>
    /// OCULUS Pentacam
    /// </summary>
    public class TopographerOculusPentacam : TopographerOculusKeratograph
    {
        protected override string CsvFileName => "Patient.txt";
        protected override int AxisFlatCsvIndex => 11;

        #region constructor

        public TopographerOculusPentacam(List<MonitoringDirectory> monitoringDirectories,
            TopoServiceConfigurationSection serviceConfiguration,
            TopographerConfigurationElement topographerConfiguration)
            : base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
        {
        }

        #endregion
    }
}
