/*
 * Imports through the inherited pipeline when "EXPORT.CSV" is created or rewritten, with no file
 * removal and at most one import started per two seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;

using System.Threading;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    public class TopographerOculusHaagStreit : TopographerOculusKeratograph
    {
        protected override string CsvFileName { get { return "EXPORT.CSV"; } }

        private DateTime lastImport;

        public TopographerOculusHaagStreit(List<MonitoringDirectory> monitoringDirectories,
                                           TopoServiceConfigurationSection serviceConfiguration,
                                           TopographerConfigurationElement topographerConfiguration)
            : base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
        {
            lastImport = DateTime.MinValue;
        }

        /// <summary>
        /// This empty override replaces the base class's removal step with no action.
        /// </summary>
        protected override void RemoveOculusFiles(string importPath)
        {
        }

        protected override void FileCreated(object sender, FileSystemEventArgs e)
        {
            if (e.ChangeType == WatcherChangeTypes.Changed || e.ChangeType == WatcherChangeTypes.Created)
            {
                var timeSinceLastImport = (DateTime.Now - lastImport).TotalSeconds;
                // lastImport starts at MinValue, so the first event always passes. After that, an
                // event 1.5 s after the previous import began is dropped and one at 2 s is
                // processed. Only matching files update lastImport, so other files never block an
                // import.
                if (timeSinceLastImport >= 2)
                {
                    var fileName = e.FullPath.ToLowerInvariant();
                    if (string.Compare(Path.GetFileName(fileName), CsvFileName, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        return;
                    }

                    // Waits 800 ms before importing and sets lastImport first, so further events
                    // within the next two seconds are skipped.
                    Thread.Sleep(800);
                    lastImport = DateTime.Now;
                    ImportData(fileName);
                }
            }
        }
    }
}
