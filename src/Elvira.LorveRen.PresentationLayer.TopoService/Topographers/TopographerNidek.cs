/*
 * Imports a topographer measurement from a file dropped into a watched directory or passed in
 * directly. The file that starts the import is checked for existence, but only its name is used:
 * the data comes from two sibling files whose names replace its first two characters with "ED" and
 * "HT". LoadDAT reads the siblings as text, and LoadZip unpacks each one from a single-entry
 * cabinet. Both hand the lines to LoadData, which pairs ED values as radii with HT values as
 * heights, row by row and column by column. GetMeasurementsData then files the single measurement
 * under the right or left eye according to its OD/OS tag.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Deployment.Compression;
using Microsoft.Deployment.Compression.Cab;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    public class TopographerNidek : TopographerBase
    {
        // ReSharper disable once InconsistentNaming
        private static readonly string[] ImportFileExtensions = { ".CAB", ".DAT" };


        public TopographerNidek(List<MonitoringDirectory> monitoringDirectories,
                                TopoServiceConfigurationSection serviceConfiguration,
                                TopographerConfigurationElement topographerConfiguration)
            : base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
        {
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
            // Only creation events start an import; change and rename events for the same file are
            // ignored.
            if (e.ChangeType != WatcherChangeTypes.Created)
            {
                return;
            }

            // The upper-cased path is what ImportData receives, so a created "ab01l.cab" is
            // imported as "AB01L.CAB".
            var file = e.FullPath.ToUpperInvariant();
            var extension = Path.GetExtension(file);
            if (!ImportFileExtensions.Contains(extension))
            {
                return;
            }
            
            ImportData(file);
        }

        public override void ImportMeasurement(string filePath)
        {
            // A missing path is dropped silently instead of raising an error.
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

            // A bare file name with no directory part is rejected, because AllFilesExists and the
            // ED/HT name builders combine the sibling names with this directory.
            if (string.IsNullOrEmpty(Path.GetDirectoryName(filePath)))
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }

            // Only ".DAT" selects the plain-text reader; every other extension, including ".CAB"
            // and anything ImportMeasurement passes, is treated as cabinet input.
            var nidekData = Path.GetExtension(filePath).ToUpper() == ".DAT" ? LoadDAT(filePath) : LoadZip(filePath);

            var clientData = GetClientData(nidekData);
            if (clientData == null)
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }                       
            // The reference is the trigger file's name without extension, e.g. "AB01L" for
            // "AB01L.CAB".
            clientData.Reference = Path.GetFileNameWithoutExtension(filePath);
            return GetMeasurementsData(nidekData, clientData);
        }

        /// <summary>
        /// Builds both sibling paths by replacing the first two characters of the name, extension
        /// kept, with "ED" and "HT": "XX01L.CAB" needs "ED01L.CAB" and "HT01L.CAB" in the same
        /// directory. It returns false instead of throwing, so the caller decides the error.
        /// </summary>
        private static bool AllFilesExists(string fileName)
        {
            var fileNameWithoutExtension = Path.GetFileName(fileName);
            var directoryName = Path.GetDirectoryName(fileName);
            if (string.IsNullOrEmpty(fileNameWithoutExtension) || string.IsNullOrEmpty(directoryName))
            {
                return false;
            }

            var edFileName = Path.Combine(directoryName, "ED" + fileNameWithoutExtension.Substring(2));
            var htFileName = Path.Combine(directoryName, "HT" + fileNameWithoutExtension.Substring(2));

            return File.Exists(edFileName) && File.Exists(htFileName);
        }

        /// <summary>
        /// Builds the same ED path that AllFilesExists checks, but throws instead of returning
        /// false and also rejects names of two characters or fewer.
        /// </summary>
        private static string GetEDFileName(string fileName)
        {
            var fileNameWithoutExtension = Path.GetFileName(fileName);
            var directoryName = Path.GetDirectoryName(fileName);
            if (string.IsNullOrEmpty(fileNameWithoutExtension) || string.IsNullOrEmpty(directoryName))
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }

            return fileNameWithoutExtension.Length > 2 ? Path.Combine(directoryName, "ED" + fileNameWithoutExtension.Substring(2)) : throw new Exception("Topographer/Exception/ImportFileInvalid");
        }

        /// <summary>
        /// Mirror of GetEDFileName with the "HT" prefix; both must keep producing the names
        /// AllFilesExists checks, or an import could pass the check and then open a different file.
        /// </summary>
        private static string GetHTFileName(string fileName)
        {
            var fileNameWithoutExtension = Path.GetFileName(fileName);
            var directoryName = Path.GetDirectoryName(fileName);
            if (string.IsNullOrEmpty(fileNameWithoutExtension) || string.IsNullOrEmpty(directoryName))
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }

            return fileNameWithoutExtension.Length > 2 ? Path.Combine(directoryName, "HT" + fileNameWithoutExtension.Substring(2)) : throw new Exception("Topographer/Exception/ImportFileInvalid");
        }

        /// <summary>
        /// Reads both siblings as text lines. The eye comes from the trigger name without
        /// extension: ending in "L" in any case gives "OS", anything else "OD", so "AB01L.DAT" is
        /// left while "AB01R.DAT" and "AB01.DAT" are right.
        /// </summary>
        private NidekData LoadDAT(string fileName)
        {
            if (!AllFilesExists(fileName))
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }

            var edLines = FileHelper.ReadAllLines(GetEDFileName(fileName), 10);
            var htLines = FileHelper.ReadAllLines(GetHTFileName(fileName), 10);
            var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
            var odos = fileNameWithoutExtension != null && fileNameWithoutExtension.ToUpper().EndsWith("L") ? "OS" : "OD";
            return LoadData(null, edLines, htLines, odos);
        }

        /// <summary>
        /// Uses the same eye rule and sibling names as LoadDAT, but each sibling is a cabinet whose
        /// only entry holds the text.
        /// </summary>
        private static NidekData LoadZip(string fileName)
        {
            if (!AllFilesExists(fileName))
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }

            var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
            var odos = fileNameWithoutExtension != null && fileNameWithoutExtension.ToUpper().EndsWith("L") ? "OS" : "OD";

            var nidekData = new NidekData();

            var edLines = new List<string>();

            using (var fileStream = FileHelper.ReadFile(GetEDFileName(fileName), 10))
            {
                using (var cab = new CabEngine())
                {
                    // Single throws when the cabinet holds zero entries or more than one, so each
                    // sibling must carry exactly one file.
                    var archiveFileInfo = cab.GetFileInfo(fileStream).Single();
                    using (var memoryStream = cab.Unpack(fileStream, archiveFileInfo.Name))
                    {
                        var buffer = new byte[memoryStream.Length];
                        memoryStream.Read(buffer, 0, (int)memoryStream.Length);
                        // The bytes are decoded as ASCII and split on CRLF or bare LF, giving the
                        // same kind of line list that LoadDAT gets. Empty strings between
                        // consecutive breaks are kept, so row indices stay aligned with the file.
                        var content = System.Text.Encoding.ASCII.GetString(buffer);
                        edLines.AddRange(content.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None));
                    } 
                }
            }

            var htLines = new List<string>();

            using (var fileStream = FileHelper.ReadFile(GetHTFileName(fileName), 10))
            {
                using (var cab = new CabEngine())
                {
                    var archiveFileInfo = cab.GetFileInfo(fileStream).Single();
                    using (var memoryStream = cab.Unpack(fileStream, archiveFileInfo.Name))
                    {
                        var buffer = new byte[memoryStream.Length];
                        memoryStream.Read(buffer, 0, (int)memoryStream.Length);
                        var content = System.Text.Encoding.ASCII.GetString(buffer);
                        htLines.AddRange(content.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None));
                    } 
                }
            }

            nidekData = LoadData(nidekData, edLines, htLines, odos);
               
            return nidekData;
        }

        /// <summary>
        /// Builds one measurement from at most 360 paired rows. Row 0 of each list is never read,
        /// and row i (1 to 360) covers (i-1)/360 of a turn, so row 1 is at 0 rad and row 91 at π/2.
        /// The loop stops at the shorter list, and within a row at the shorter token list.
        /// </summary>
        private static NidekData LoadData(NidekData nidekData, IList<string> edLines, IList<string> htLines, string odos)
        {
            // LoadDAT passes null and LoadZip passes a fresh object; either way, exactly one
            // measurement is appended per call.
            if (nidekData == null)
            {
                nidekData = new NidekData();
            }

            var nidekMeasurement = new NidekMeasurement { Odos = odos };

            for (var i = 1; i <= 360 && i < edLines.Count() && i < htLines.Count(); i++)
            {
                // Semicolons count as separators and the first token of each row is dropped, so
                // "5;1.2;1.3" yields the values 1.2 and 1.3.
                var edLine = edLines[i].Replace(';', ' ').Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries).ToList();
                edLine.RemoveAt(0);
                var htLine = htLines[i].Replace(';', ' ').Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                htLine.RemoveAt(0);

                for (var j = 0; j < edLine.Count && j < htLine.Count; j++)
                {
                    var coordinate = new CylindricalCoordinateDataModel();


                    double res;
                    // A failed TryParse sets res to 0, which the Radius > 0 and Height > 0 tests
                    // below then discard. The NaN checks matter because the invariant culture
                    // parses "NaN".
                    double.TryParse(edLine[j], NumberStyles.Float, CultureInfo.InvariantCulture, out res);
                    coordinate.Radius = res;

                    double.TryParse(htLine[j], NumberStyles.Float, CultureInfo.InvariantCulture, out res);
                    coordinate.Height = res;

                    coordinate.Angle = ((i - 1)/360.0)*Math.PI*2.0;
                    // A point is kept only when 0 < radius < 5.5 and height > 0; zero, negative
                    // and unparsable values are skipped silently.
                    if (!double.IsNaN(coordinate.Height) && !double.IsNaN(coordinate.Radius) && !double.IsNaN(coordinate.Angle) && coordinate.Radius < 5.5 && coordinate.Height > 0 && coordinate.Radius > 0)
                    {
                        nidekMeasurement.Data.Add(coordinate);
                    }
                }
            }

            nidekData.Measurements.Add(nidekMeasurement);

            return nidekData;
        }

        protected ImportTopographicMeasurementClientModel GetClientData(NidekData nidekData)
        {
            return new ImportTopographicMeasurementClientModel();
        }

        /// <summary>
        /// A measurement goes to RightMeasurements when its Odos starts with "OD" and to
        /// LeftMeasurements otherwise. Performed is the import time rather than a time read from
        /// the files, and every model shares the same clientData object.
        /// </summary>
        protected ImportTopographicMeasurementsModel GetMeasurementsData(NidekData nidekData, ImportTopographicMeasurementClientModel clientData)
        {
            var result = new ImportTopographicMeasurementsModel();

            foreach (var nidekMeasurement in nidekData.Measurements)
            {
                var isRight = nidekMeasurement.Odos.ToUpper().StartsWith("OD");
                var performed = DateTime.Now;
               
                var model = new ImportTopographicMeasurementModel
                {
                    Performed = performed,
                    TopographerModel = Model.ToString(),
                    TopographerName = Name,
                    ClientData = clientData,
                    CylindricalCoordinatesData = nidekMeasurement.Data,
                };

                if (isRight)
                {
                    result.RightMeasurements.Add(model);
                }
                else
                {
                    result.LeftMeasurements.Add(model);
                }
            }


            return result;
        }
    }
}
