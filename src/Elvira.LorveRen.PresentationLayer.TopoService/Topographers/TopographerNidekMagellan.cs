/*
 * Imports a single-eye measurement from a ".txt" export: patient name and birth date come from
 * labelled lines, and two blocks of 360 rows of 61 numbers supply radii and heights.
 * ParseImportData reads the lines, GetClientData picks out the labels, GetMeasurementsData locates
 * the two blocks and the eye side, and GetCylindricalCoordinatesData pairs the blocks into points.
 * The file is deleted after a successful parse, and the constructor clears leftover ".txt" files
 * from the watched directories at startup.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using log4net;
using Newtonsoft.Json.Linq;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    public class TopographerNidekMagellan : TopographerBase
    {        
        private static readonly ILog Log = LogManager.GetLogger(typeof(TopographerNidekMagellan));


        protected string ImportFileExtension { get { return ".txt"; } }

        public TopographerNidekMagellan(List<MonitoringDirectory> monitoringDirectories,
                                        TopoServiceConfigurationSection serviceConfiguration,
                                        TopographerConfigurationElement topographerConfiguration)
            : base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
        {
            // One try block covers both loops: the first failure is logged and stops deletion of
            // the remaining files, but construction still completes.
            try
            {
                foreach (var monitoringDirectory in monitoringDirectories)
                {
                    foreach (var file in Directory.GetFiles(monitoringDirectory.Path, "*" + ImportFileExtension))
                    {
                        FileHelper.DeleteFile(file, 10);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
            }
        }

        public override bool SupportsDirectoryMonitoring()
        {
            return true;
        }

        public override bool SupportsMeasurementSelection()
        {
            return false;
        }

        protected override void FileCreated(object sender, FileSystemEventArgs e)
        {
            if (e.ChangeType != WatcherChangeTypes.Created)
            {
                return;
            }

            // Lower-casing the path lets ".TXT" files match ImportFileExtension.
            var file = e.FullPath.ToLowerInvariant();
            var extension = Path.GetExtension(file);
            // Only the whole extension passes. The path was lower-cased first.
            if (ImportFileExtension != extension)
            {
                return;
            }
            
            ImportData(file);
        }

        public override void ImportMeasurement(string filePath)
        {
            // A missing file is ignored without an error.
            if (!File.Exists(filePath))
            {
                return;
            }

            ImportData(filePath);
        }

        protected override ImportTopographicMeasurementsModel ParseImportData(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }

            // The name is lower-cased so the side markers in GetMeasurementsData match whatever
            // casing the export used.
            var fileName = Path.GetFileNameWithoutExtension(filePath).ToLowerInvariant();
            var strings = FileHelper.ReadAllLines(filePath, 10);

            var clientData = GetClientData(strings);
            if (clientData == null)
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }         

            // Parsing runs before the deletion below, so an exception here or above leaves the
            // file on disk.
            var measurements = GetMeasurementsData(strings, clientData, fileName);

            // delete file
            FileHelper.DeleteFile(filePath, 10);

            return measurements;
        }

        /// <summary>
        /// Scans every line: one starting with "PATIENT: " sets LastName, and one starting with
        /// "BIRTH: " sets BirthDate, each to the text between the first and second colon, trimmed.
        /// Later matches overwrite earlier ones, absent labels leave the fields unset, and the
        /// result is never null.
        /// </summary>
        protected ImportTopographicMeasurementClientModel GetClientData(string[] strings)
        {
            var result = new ImportTopographicMeasurementClientModel();

            foreach (var s in strings)
            {
                if (s.StartsWith("PATIENT: "))
                {
                    result.LastName = s.Split(':')[1].Trim();
                }

                if (s.StartsWith("BIRTH: "))
                {
                    result.BirthDate = s.Split(':')[1].Trim();
                }
            }

            return result;
        }

        protected ImportTopographicMeasurementsModel GetMeasurementsData(string[] strings, ImportTopographicMeasurementClientModel clientData, string fileName)
        {
            var result = new ImportTopographicMeasurementsModel();
            var radiusStart = -1;
            var heightStart = -1;
            int counter;
            // radiusStart is the first row with exactly 61 tokens. If none is found, it stays -1 and
            // the later indexing fails.
            for (counter = 0; counter < strings.Length; counter++)
            {
                if (strings[counter].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Length != 61) continue;
                radiusStart = counter;
                break;
            } 

            // The height search starts 360 rows past the start of the radius block, so radiusStart
            // 12 searches from row 372 and the radius block is never taken for heights. When no
            // later 61-token row exists, heightStart stays -1.
            counter += 360;
            
            for (; counter < strings.Length; counter++)
            {
                if (strings[counter].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Length != 61) continue;
                heightStart = counter;
                break;
            }

            // A marker needs a space on both sides, so "scan od 2" is right but "od scan" and
            // "scan od" are filed as left; any name without a marker is left.
            var isRight = fileName.Contains(" od ") || fileName.Contains(" hø ") || fileName.Contains(" right ");
            var performed = DateTime.Now;

            var cylindricalCoordinatesData = GetCylindricalCoordinatesData(strings, radiusStart, heightStart);

            var model = new ImportTopographicMeasurementModel
            {
                Performed = performed,
                TopographerModel = Model.ToString(),
                TopographerName = Name,
                ClientData = clientData,
                CylindricalCoordinatesData = cylindricalCoordinatesData,
            };

            if (isRight)
            {
                result.RightMeasurements.Add(model);
            }
            else
            {
                result.LeftMeasurements.Add(model);
            }
            
            return result;
        }

        /// <summary>
        /// Reads 360 rows from each block, with row i at i/360 of a turn, and pairs tokens by
        /// column. Commas become dots so that decimal commas parse under the invariant culture.
        /// </summary>
        private IList<CylindricalCoordinateDataModel> GetCylindricalCoordinatesData(IList<string> strings, int radiusStart, int heightStart)
        {
            var result = new List<CylindricalCoordinateDataModel>();

            for (var i = 0; i < 360; i++)
            {
                var r = strings[radiusStart + i].Replace(',','.').Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                var h = strings[heightStart + i].Replace(',', '.').Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                for (var j = 0; j < r.Length; j++)
                {
                    var cyl = new CylindricalCoordinateDataModel
                        {
                            Angle = (i / 360.0 * Math.PI * 2.0),
                            Radius = Convert.ToDouble(r[j], CultureInfo.InvariantCulture),
                            Height = Convert.ToDouble(h[j], CultureInfo.InvariantCulture),
                        };

                    if (cyl.Radius > 0 && cyl.Height > 0 && cyl.Radius < 5.5 && j != 0)
                    {
                        result.Add(cyl);
                    }
                }
            }
            
            return result;
        }
    }
}
