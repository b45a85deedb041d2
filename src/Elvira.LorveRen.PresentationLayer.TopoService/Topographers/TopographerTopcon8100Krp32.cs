/*
 * Imports Topcon KR-8100 measurements from a main file, either when a watched folder gets a new
 * file with one of the known extensions or when a path is given directly. ParseImportData checks
 * the file with KrpMainFile and then builds a measurement for each eye whose cornea map is
 * flagged. Both eyes share one client record named after the file. Each eye's height map file is
 * located from the main file's path, and its grid is turned into cylindrical points.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.Topcon;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    /// <summary>
    /// Topcon KR-8100 (KRP 32): a main file (.krp, .kp8, .kp) holds both eyes' refraction and flags
    /// which eyes have a cornea map; each eye's height map lies beside it (".rht", ".lht"). The
    /// map's rows are read as meridians and its columns as rings RingDistance mm apart, an assumed
    /// spacing the files do not state.
    /// </summary>
    public class TopographerTopcon8100Krp32 : TopographerBase
    {
        /// <summary>
        /// FileCreated lowercases the path before it compares the extension, so these entries must
        /// stay lowercase for files named ".KRP" or ".Kp8" to match.
        /// </summary>
        private static readonly string[] ImportFileExtensions = { ".krp", ".kp8", ".kp" };

        /// <summary>
        /// Column i of a map row lies i * 0.05 mm from the centre. For example, column 100 is 5 mm
        /// out, and the 5.5 mm limit in GetCylindricalCoordinatesData cuts each row at about column
        /// 110.
        /// </summary>
        private const double RingDistance = 0.05;

        public TopographerTopcon8100Krp32(List<MonitoringDirectory> monitoringDirectories,
                                          TopoServiceConfigurationSection serviceConfiguration,
                                          TopographerConfigurationElement topographerConfiguration)
            : base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
        {
        }

        /// <summary>
        /// True because new main files are picked up through FileCreated from the monitored
        /// directories.
        /// </summary>
        public override bool SupportsDirectoryMonitoring()
        {
            return true;
        }

        /// <summary>
        /// False because nothing is listed for the user to choose from; imports are driven by a
        /// file path instead.
        /// </summary>
        public override bool SupportsMeasurementSelection()
        {
            return false;
        }

        protected override void FileCreated(object sender, FileSystemEventArgs e)
        {
            // Only creation events lead to an import; a file that is changed or renamed in the
            // folder is ignored.
            if (e.ChangeType != WatcherChangeTypes.Created)
            {
                return;
            }

            // The lowercased path is also what ImportData receives, so the Reference built from it
            // later is lowercase as well.
            var file = e.FullPath.ToLowerInvariant();
            var extension = Path.GetExtension(file);
            if (!ImportFileExtensions.Contains(extension))
            {
                return;
            }

            ImportData(file);
        }

        public override void ImportMeasurement(string filePath)
        {
            // A missing file is ignored silently here, while ParseImportData throws for the same
            // case.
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

            var krpMainFile = new KrpMainFile(filePath);
            // A file that KrpMainFile does not recognise as KR-8100 is refused rather than parsed.
            if (!krpMainFile.IsTopcon8100())
            {
                throw new Exception("Topographer/Exception/VersionNotSupported");
            }

            // One client record is shared by both eyes, and only Reference is set on it. For
            // example, "c:\data\p12.krp" gives the reference "p12".
            var clientData = new ImportTopographicMeasurementClientModel
            {
                Reference = Path.GetFileNameWithoutExtension(filePath)
            };

            var result = new ImportTopographicMeasurementsModel();
            // An eye without a cornea map adds no measurement. If neither flag is set, the result
            // comes back with both lists empty.
            if (krpMainFile.RightCorneaMapPresent)
            {
                result.RightMeasurements.Add(GetMeasurementData(filePath, clientData, krpMainFile.RightRefraction, true));
            }

            if (krpMainFile.LeftCorneaMapPresent)
            {
                result.LeftMeasurements.Add(GetMeasurementData(filePath, clientData, krpMainFile.LeftRefraction, false));
            }

            return result;
        }

        /// <summary>
        /// Performed is the time of the import, not a time read from the file. A null refraction
        /// leaves RefractionData null. The `right` flag selects which eye's height map file
        /// GenerateFilename names.
        /// </summary>
        protected ImportTopographicMeasurementModel GetMeasurementData(string filePath, ImportTopographicMeasurementClientModel clientData, KrpMainFile.RefractionStruct refraction, bool right)
        {
            return new ImportTopographicMeasurementModel
            {
                Performed = DateTime.Now,
                TopographerModel = Model.ToString(),
                TopographerName = Name,
                ClientData = clientData,
                RefractionData = refraction == null ? null : new ImportTopographicMeasurementRefractionModel
                {
                    Sphere = (decimal)refraction.Spherical,
                    Cylinder = (decimal)refraction.Cylindric,
                    Axis = refraction.Axis
                },
                CylindricalCoordinatesData = GetCylindricalCoordinatesData(new MapDataFile(MapDataFile.GenerateFilename(filePath, right, MapDataFile.MapTypeEnum.HeightData), MapDataFile.MapTypeEnum.HeightData))
            };
        }

        private IList<CylindricalCoordinateDataModel> GetCylindricalCoordinatesData(MapDataFile heightMap)
        {
            var cylindricalCoordinatesData = new List<CylindricalCoordinateDataModel>();
            // A map without valid data yields an empty point list, but the eye's measurement is
            // still added.
            if (!heightMap.MapContainsValidData)
            {
                return cylindricalCoordinatesData;
            }

            // Rows are spread evenly over the full circle. With 4 rows, for example, row j gets
            // angle j/4 · 2π, which gives 0, π/2, π and 3π/2 radians.
            var meridians = heightMap.Data.Length;
            for (var j = 0; j < meridians; j++)
            {
                for (var i = 0; i < heightMap.Data[j].Length; i++)
                {
                    var height = heightMap.Data[j][i];
                    var radius = i * RingDistance;
                    // NaN cells are skipped, and so is every column whose radius reaches 5.5 mm.
                    if (!double.IsNaN(height) && radius < 5.5)
                    {
                        cylindricalCoordinatesData.Add(new CylindricalCoordinateDataModel
                        {
                            Angle = j / (double)meridians * Math.PI * 2.0,
                            Height = height,
                            Radius = radius
                        });
                    }
                }
            }

            return cylindricalCoordinatesData;
        }
    }
}
