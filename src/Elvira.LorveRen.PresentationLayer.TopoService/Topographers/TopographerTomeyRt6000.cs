/*
 * Imports one height map per file from .hit files. When a new .hit file appears, ParseImportData
 * reads it together with the sibling file of the same name and a .RAD extension, each as 21
 * comma-separated lines of 256 values. It pairs height and radius cell by cell into cylindrical
 * points. The measurement carries only the file name as client reference, is stamped with the
 * import time, and is filed by the shared IsRightSided file-name rule. Neither file is deleted
 * here.
 */
using log4net;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    public class TopographerTomeyRt6000 : TopographerBase
    {
        /// <summary>
        /// Fixed grid size: each map file must supply at least 21 lines of at least 256
        /// comma-separated values; extra lines are ignored.
        /// </summary>
        private const int Rings = 21;
        private const int Meridians = 256;
        private const string ImportFileExtension = ".hit";


        public TopographerTomeyRt6000(List<MonitoringDirectory> monitoringDirectories, TopoServiceConfigurationSection serviceConfiguration, TopographerConfigurationElement topographerConfiguration)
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
            if (e.ChangeType != WatcherChangeTypes.Created)
            {
                return;
            }
            // The whole path is lowercased, so ".HIT" matches and the lowercased path is what gets
            // imported.
            var fileName = e.FullPath.ToLowerInvariant();
            var extension = Path.GetExtension(fileName);
            if (ImportFileExtension != extension)
            {
                return;
            }
            ImportData(fileName);
        }

        protected override ImportTopographicMeasurementsModel ParseImportData(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }

            return GetMeasurementsData(filePath);
        }

        protected ImportTopographicMeasurementsModel GetMeasurementsData(string filePath)
        {
            var importTopographicMeasurementsModel = new ImportTopographicMeasurementsModel();

            var cylindricalCoordinatesData = GetCylindricalCoordinatesData(filePath);
            var measurementData = new ImportTopographicMeasurementModel()
            {
                Performed = DateTime.Now,
                TopographerModel = Model.ToString(),
                TopographerName = Name,
                CylindricalCoordinatesData = cylindricalCoordinatesData,
                ClientData = new ImportTopographicMeasurementClientModel()
            };

            // Reference is the bare file name without directory and extension;
            // "c:\scans\eye01r.hit" gives "eye01r".
            var filePathOnly = Path.GetFileName(filePath);
            measurementData.ClientData.Reference = Path.GetFileNameWithoutExtension(filePathOnly);

            // The Tms4's rule: a file name ending in "R", ignoring case, files the measurement as
            // right. Everything else is left.
            if (TopographerTomeyTms4.IsRightSided(filePath))
            {
                importTopographicMeasurementsModel.RightMeasurements.Add(measurementData);
            }
            else
            {
                importTopographicMeasurementsModel.LeftMeasurements.Add(measurementData);
            }

            return importTopographicMeasurementsModel;
        }

        /// <summary>
        /// Each text line is one ring and each comma-separated column one meridian, stored
        /// transposed as map[meridian][ring]. Values are parsed with XmlConvert, which uses
        /// invariant formatting, and stored as absolute values. A missing line or column throws
        /// IndexOutOfRangeException, and a malformed value throws FormatException. maxValue returns
        /// the largest stored value.
        /// </summary>
        private static double[][] LoadMap(string fileName, out double maxValue)
        {
            maxValue = double.MinValue;
            var map = InitDoubleArray(Meridians, Rings);

            var lines = FileHelper.ReadAllLines(fileName, 10);
            for (var i = 0; i < Rings; i++)
            {
                var values = lines[i].Split(new[] { ',' });
                for (var j = 0; j < Meridians; j++)
                {
                    map[j][i] = Math.Abs(XmlConvert.ToDouble(values[j].Trim()));
                    if (map[j][i] > maxValue)
                    {
                        maxValue = map[j][i];
                    }
                }
            }

            return map;
        }

        private IList<CylindricalCoordinateDataModel> GetCylindricalCoordinatesData(string filePath)
        {
            double[][] heights = LoadMap(filePath, out _);

            // The radius map comes from the sibling file, so "c:\scans\eye01r.hit" reads
            // "c:\scans\eye01r.RAD"; the maximum values of both maps are discarded.
            double[][] distances = LoadMap(Path.ChangeExtension(filePath, ".RAD"), out _);

            var cylindricalCoordinatesData = new List<CylindricalCoordinateDataModel>();

            for (var j = 0; j < Meridians; j++)
            {
                for (var i = 0; i < Rings; i++)
                {
                    var height = heights[j][i];
                    var radius = distances[j][i];
                    // j = 64 gives 64/256 * 2π = π/2.
                    var angle = (j / (float)Meridians) * Math.PI * 2.0;

                    // NaN heights, which XmlConvert accepts as "NaN", are dropped, and so are
                    // radii of 5.50 or more; a NaN radius also fails the comparison.
                    if (!Double.IsNaN(height) && radius < 5.50)
                    {
                        var point = new CylindricalCoordinateDataModel
                        {
                            Angle = angle,
                            Height = Math.Abs(height),
                            Radius = radius
                        };
                        cylindricalCoordinatesData.Add(point);
                    }
                }
            }

            return cylindricalCoordinatesData;
        }

        /// <summary>
        /// Allocates a jagged array of rows arrays, each holding columns zeros; LoadMap passes
        /// meridians as rows and rings as columns.
        /// </summary>
        public static double[][] InitDoubleArray(int rows, int columns)
        {
            double[][] map = new double[rows][];
            for (int i = 0; i < rows; i++)
            {
                map[i] = new double[columns];
            }
            return map;
        }
    }
}
