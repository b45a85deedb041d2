/*
 * Watches for CSV exports from a Tomey RT-7000 and turns each one into right-eye and left-eye
 * topographic measurements. When the base watcher reports a new file, FileCreated accepts only
 * ".csv" files and hands them to ImportData, which calls ParseImportData. ParseImportData opens
 * the file as an Rt7000CsvFile, builds the patient record from it, then calls GetMeasurementsData.
 * For each eye present, GetMeasurementsData loads that eye's height and distance grids through
 * LoadMap and converts them to cylindrical points in GetCylindricalCoordinatesData.
 */
using log4net;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.Tomey;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    public class TopographerTomeyRt7000 : TopographerBase
    {
        #region Constants

        private const string ImportFileExtension = ".csv";

        #endregion Constants

        private static readonly ILog Log = LogManager.GetLogger(typeof(TopographerTomeyRt7000));

        public TopographerTomeyRt7000(List<MonitoringDirectory> monitoringDirectories, TopoServiceConfigurationSection serviceConfiguration, TopographerConfigurationElement topographerConfiguration)
            : base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
        { }

        public override bool SupportsDirectoryMonitoring() => true;

        public override bool SupportsMeasurementSelection() => false;

        protected override void FileCreated(object sender, FileSystemEventArgs e)
        {
            // Only Created events count; other change types on the watched directory are ignored.
            if (e.ChangeType == WatcherChangeTypes.Created)
            {
                // The path is lowercased before its extension is compared, so ".CSV" also matches,
                // and ImportData receives the lowercased path.
                var createdItemFullPath = e.FullPath.ToLowerInvariant();
                var extention = Path.GetExtension(createdItemFullPath);
                if (ImportFileExtension != extention)
                {
                    return;
                }

                ImportData(createdItemFullPath);
            }
        }

        protected override ImportTopographicMeasurementsModel ParseImportData(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) ||
                !File.Exists(filePath))
            {
                // The message is a resource key rather than display text, and the same key is used
                // when client data is missing.
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }

            var rt7000CsvFile = new Rt7000CsvFile(filePath);

            // Client Data
            var clientDataModel = GetClientData(rt7000CsvFile);
            if (clientDataModel == null)
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }

            return GetMeasurementsData(rt7000CsvFile, clientDataModel);
        }

        protected ImportTopographicMeasurementClientModel GetClientData(Rt7000CsvFile rt7000CsvFile)
        {
            // The patient reference is the export file's name without its extension, so each CSV
            // gives its own reference.
            return new ImportTopographicMeasurementClientModel
            {
                LastName = rt7000CsvFile.LastName,
                BirthDate = rt7000CsvFile.BirthDate,
                Reference = Path.GetFileNameWithoutExtension(rt7000CsvFile.FileName)
            };
        }

        protected ImportTopographicMeasurementsModel GetMeasurementsData(Rt7000CsvFile rt7000CsvFile, ImportTopographicMeasurementClientModel clientData)
        {
            var result = new ImportTopographicMeasurementsModel();

            // Exam date and time are joined with a space and must match month/day/year plus a
            // 24-hour clock exactly. On failure the import time is used instead and a warning is
            // logged, so a bad date never stops the import.
            if (!DateTime.TryParseExact($"{rt7000CsvFile.ExamDate} {rt7000CsvFile.ExamTime}", "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedTime))
            {
                parsedTime = DateTime.Now;
                Log.Warn($"TopographerTomeyRt7000: Failed to parse date: {rt7000CsvFile.ExamDate}");
            }

            // Both eyes share one timestamp and one client data object, and an eye missing from
            // the file adds nothing to its list.
            if (rt7000CsvFile.IsRightPresent)
            {
                var cylindricalCoordinates = GetCylindricalCoordinatesData(rt7000CsvFile.RightEye);
                var topographicMeasurement = new ImportTopographicMeasurementModel
                {
                    Performed = parsedTime,
                    TopographerModel = Model.ToString(),
                    TopographerName = Name,
                    ClientData = clientData,
                    CylindricalCoordinatesData = cylindricalCoordinates
                };

                result.RightMeasurements.Add(topographicMeasurement);
            }

            if (rt7000CsvFile.IsLeftPresent)
            {
                var cylindricalCoordinates = GetCylindricalCoordinatesData(rt7000CsvFile.LeftEye);
                var topographicMeasurement = new ImportTopographicMeasurementModel
                {
                    Performed = parsedTime,
                    TopographerModel = Model.ToString(),
                    TopographerName = Name,
                    ClientData = clientData,
                    CylindricalCoordinatesData = cylindricalCoordinates
                };

                result.LeftMeasurements.Add(topographicMeasurement);
            }

            return result;
        }

        /// <summary>
        /// Reads the first 15 lines of the file, each holding 256 comma-separated values, and
        /// transposes them so the result is indexed [meridian 0..255][ring 0..14]. Every value is
        /// stored as its absolute value, and maxValue returns the largest of them, starting from
        /// double.MinValue. Fewer than 15 lines or fewer than 256 fields on a line throws an index
        /// exception.
        /// </summary>
        private static double[][] LoadMap(string fileName, out double maxValue)
        {
            maxValue = double.MinValue;

            var data = InitDoubleArray(256, 15);

            var myLines = FileHelper.ReadAllLines(fileName, 10);

            for (var j = 0; j < 15; j++)
            {
                var lineData = myLines[j].Split(',');
                for (var i = 0; i < 256; i++)
                {
                    // XmlConvert parses with invariant rules, so a decimal point is required and
                    // the literal "NaN" is accepted. Math.Abs leaves NaN as NaN, so the NaN filter
                    // in GetCylindricalCoordinatesData still catches it.
                    data[i][j] = Math.Abs(XmlConvert.ToDouble(lineData[i].Trim()));

                    if (data[i][j] > maxValue)
                    {
                        maxValue = data[i][j];
                    }
                }
            }

            return data;
        }

        private IList<CylindricalCoordinateDataModel> GetCylindricalCoordinatesData(Rt7000CsvFile.EyeSide eyeSide)
        {
            var heightMap = LoadMap(eyeSide.HeightMap, out var maxHeight);
            var distanceMap = LoadMap(eyeSide.DistanceMap, out var maxRadius);

            var measurements = new List<CylindricalCoordinateDataModel>();

            // Meridian i becomes an angle in radians: i = 64 gives 64/256 × 2π = π/2, and i = 255
            // gives just under 2π.
            for (var i = 0; i < 256; i += 1)
            {
                for (var j = 0; j < 15; j++)
                {
                    var heightValue = heightMap[i][j];
                    var radiusValue = distanceMap[i][j];
                    var angle = i / 256f * Math.PI * 2;
                    // Points are kept only when the height is a number and the radius is under
                    // 5.5. A NaN radius also fails the comparison and is dropped.
                    if (!double.IsNaN(heightValue) && radiusValue < 5.5)
                    {
                        var measurement = new CylindricalCoordinateDataModel
                        {
                            Angle = angle,
                            Height = Math.Abs(heightValue),
                            Radius = radiusValue
                        };

                        measurements.Add(measurement);
                    }
                }
            }

            return measurements;
        }

        /// <summary>
        /// Builds a jagged array of rows × columns zeros. LoadMap calls it with 256 × 15.
        /// </summary>
        public static double[][] InitDoubleArray(int rows, int columns)
        {
            var a = new double[rows][];
            for (var i = 0; i < rows; ++i)
            {
                a[i] = new double[columns];
            }

            return a;
        }
    }

}
