/*
 * Extends the Ret700 importer so that it also takes a zip archive. A path that is not a zip goes
 * to the base parser unchanged. Inside a zip, each entry that GetOdos assigns to an eye and that
 * ends in ".txt" is read line by line and merged through LoadData into one Ret700Data. That data
 * becomes the measurements, with client data taken from it. An archive with no usable entry throws
 * ImportFileInvalid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ionic.Zip;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    /// <summary>
    /// Imports the Visionix text export: a ".txt" file is read as the Ret700 reader reads it, one
    /// eye per file. A chosen ".zip" gives one measurement from its "lefttopo"/"righttopo" .txt
    /// entries, both eyes together.
    /// </summary>
    public class TopographerVisionix : TopographerRet700
    {
        public TopographerVisionix(List<MonitoringDirectory> monitoringDirectories, TopoServiceConfigurationSection serviceConfiguration, TopographerConfigurationElement topographerConfiguration)
            : base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
        {
        }

        protected override ImportTopographicMeasurementsModel ParseImportData(string filePath)
        {
            // The comparison ignores case, so ".ZIP" is treated as an archive too.
            if (!".zip".Equals(Path.GetExtension(filePath), StringComparison.OrdinalIgnoreCase))
            {
                return base.ParseImportData(filePath);
            }

            Ret700Data topoData = null;
            using (var zip = ZipFile.Read(filePath))
            {
                foreach (var entry in zip.Entries)
                {
                    var odos = GetOdos(entry.FileName);
                    // An empty eye code skips the entry, and so does any entry that does not end
                    // in ".txt".
                    if (odos == "" || !".txt".Equals(Path.GetExtension(entry.FileName), StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    var lines = new List<string>();
                    using (var reader = new StreamReader(entry.OpenReader()))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            lines.Add(line);
                        }
                    }
                    // LoadData receives the result so far and returns the one to keep, so the left
                    // and right entries end up in a single Ret700Data.
                    topoData = LoadData(topoData, lines, odos);
                }
            }
            // Null means no entry was loaded at all, for example an archive that holds only
            // images.
            if (topoData == null)
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }

            return GetMeasurementsData(topoData, GetClientData(topoData));
        }
    }
}
