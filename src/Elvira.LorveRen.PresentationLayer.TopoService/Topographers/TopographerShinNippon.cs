/*
 * Imports topography measurements from .nif files in the monitored directories. The constructor
 * first deletes any .nif files already present, subdirectories included, so only files created
 * while the service runs get imported. Each new .nif file is handed to ImportData after a
 * one-second pause. ParseImportData loads the file through ShinNipponDatFile and builds client
 * data, empty refraction data and cylindrical points. It files one measurement under the eye the
 * file reports and deletes the file after a successful parse.
 */
using log4net;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.ShinNippon;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    public class TopographerShinNippon : TopographerBase
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(TopographerShinNippon));

        private const string ImportFileExtension = ".nif";

        public TopographerShinNippon(List<MonitoringDirectory> monitoringDirectories, TopoServiceConfigurationSection serviceConfiguration, TopographerConfigurationElement topographerConfiguration)
            : base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
        {
            // DeleteFile logs its own failures, so this catch only sees errors from listing a
            // directory, such as a missing path. Such an error also stops the cleanup of the
            // remaining directories.
            try
            {
                foreach (var monitoringDirectory in monitoringDirectories)
                {
                    var filesInDirectory = Directory.GetFiles(monitoringDirectory.Path, "*" + ImportFileExtension, SearchOption.AllDirectories);
                    foreach (var fileInDirectory in filesInDirectory)
                    {
                        DeleteFile(fileInDirectory);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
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
            var fileName = e.FullPath.ToLowerInvariant();
            var extension = Path.GetExtension(fileName);
            // The extension comes from the lowercased path, so ".NIF" matches as well.
            if (ImportFileExtension != extension)
            {
                return;
            }
            // Blocks this handler for one second before the import starts.
            Thread.Sleep(1000);
            ImportData(fileName);
        }

        protected override ImportTopographicMeasurementsModel ParseImportData(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }

            var shinNipponDatFile = new ShinNipponDatFile(filePath);
            var clientData = GetClientData(shinNipponDatFile);
            if (clientData == null)
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }

            var refractionData = GetRefractionData(shinNipponDatFile);
            var readings = GetMeasurementsData(shinNipponDatFile, clientData, refractionData);

            // Reached only when parsing succeeded; a file that throws during parsing stays on
            // disk.
            DeleteFile(filePath);

            return readings;
        }

        /// <summary>
        /// Never throws: a failed delete is logged with the path and the exception, and the caller
        /// carries on.
        /// </summary>
        private static void DeleteFile(string filePath)
        {
            try
            {
                FileHelper.DeleteFile(filePath, 10);

                Log.DebugFormat("Deleted file '{0}'", filePath);
            }
            catch (Exception ex)
            {
                Log.ErrorFormat("Deleting file '{0}' is failed", filePath);

                Log.Error(ex);
            }
        }

        /// <summary>
        /// The whole patient name goes into LastName; the result is never null.
        /// </summary>
        protected ImportTopographicMeasurementClientModel GetClientData(ShinNipponDatFile shinNipponDatFile)
        {
            var clientData = new ImportTopographicMeasurementClientModel
            {
                LastName = shinNipponDatFile.PatientName
            };

            return clientData;
        }

        /// <summary>
        /// Each file yields exactly one measurement, dated by the file itself and placed in the
        /// right or left list by its Right flag.
        /// </summary>
        protected ImportTopographicMeasurementsModel GetMeasurementsData(ShinNipponDatFile shinNipponDatFile, ImportTopographicMeasurementClientModel clientData, ImportTopographicMeasurementRefractionModel refractionData)
        {
            var importTopographicMeasurementsModel = new ImportTopographicMeasurementsModel();

            var isRight = shinNipponDatFile.Right;
            var performed = shinNipponDatFile.Date;
            var cylindricalCoordinatesData = GetCylindricalCoordinatesData(shinNipponDatFile);
            var measurementData = new ImportTopographicMeasurementModel()
            {
                Performed = performed,
                TopographerModel = Model.ToString(),
                TopographerName = Name,
                ClientData = clientData,
                RefractionData = refractionData,
                CylindricalCoordinatesData = cylindricalCoordinatesData
            };

            if (isRight)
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
        /// Reads a fixed grid of 360 meridians by 20 rings from the two maps, indexed
        /// [meridian][ring], so each map must hold at least that many cells. Points with a NaN
        /// height or a radius of 5.50 or more are dropped, and a NaN radius fails the comparison as
        /// well. Heights are stored as absolute values, without shifting them against a maximum.
        /// </summary>
        private IList<CylindricalCoordinateDataModel> GetCylindricalCoordinatesData(ShinNipponDatFile shinNipponDatFile)
        {
            var cylindricalCoordinatesData = new List<CylindricalCoordinateDataModel>();

            var heights = shinNipponDatFile.Maps[ShinNipponDatFile.TopoMapTypeEnum.ZHeights];
            var distances = shinNipponDatFile.Maps[ShinNipponDatFile.TopoMapTypeEnum.DistanceFromAxis];

            var meridians = 360;
            var rings = 20;

            for (var j = 0; j < meridians; j++)
            {
                for (var i = 0; i < rings; i++)
                {
                    var height = heights[j][i];
                    var radius = distances[j][i];
                    // j = 90 gives 90/360 * 2π = π/2.
                    var angle = (j / (float)meridians) * Math.PI * 2.0;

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
        /// Returns a model with no values set; it is still attached to every measurement.
        /// </summary>
        protected ImportTopographicMeasurementRefractionModel GetRefractionData(ShinNipponDatFile shinNipponDatFile)
        {
            var refractionData = new ImportTopographicMeasurementRefractionModel
            {
            };

            return refractionData;
        }
    }
}
