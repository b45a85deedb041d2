/*
 * Imports topographer measurement files that appear in watched directories. The constructor first
 * deletes leftover .bcs files. FileCreated reacts to newly created .bcs, .tmp or .el files,
 * pauses, and hands the path to ImportData. ParseImportData opens the file as a CsoPhoenixDatFile
 * and builds client, refraction and height-map data from it. It puts one measurement in the
 * right-eye or left-eye list and deletes the file once everything has been built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using log4net;
using Elvira.LorveRen.PresentationLayer.TopoService.Cso;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    public class TopographerCsoPhoenix : TopographerBase
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof (TopographerCsoPhoenix));
        /// <summary>
        /// Only this extension is searched for in the startup cleanup; the array below also lists
        /// the extensions that trigger an import.
        /// </summary>
        private const string ImportFileExtension = ".bcs";
        private static readonly string[] ImportFileExtensions = {ImportFileExtension, ".tmp", ".el"};

        public TopographerCsoPhoenix(List<MonitoringDirectory> monitoringDirectories,
            TopoServiceConfigurationSection serviceConfiguration, TopographerConfigurationElement topographerConfiguration)
            : base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
        {
            // Remove leftover import files if any exist
            try
            {
                // An exception from any directory, such as a missing path, stops the remaining
                // cleanup; it is logged and swallowed, so construction still succeeds.
                foreach (MonitoringDirectory monitoringDirectory in monitoringDirectories)
                {
                    // The search is recursive, so leftovers in subdirectories are removed as well.
                    string[] files = Directory.GetFiles(monitoringDirectory.Path, "*" + ImportFileExtension,
                        SearchOption.AllDirectories);

                    foreach (string file in files)
                        DeleteFile(file);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                // ignored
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
            if (e.ChangeType == WatcherChangeTypes.Created)
            {
                // Lowercasing makes the extension check case-insensitive, so "SCAN.BCS" yields
                // ".bcs"; the lowercased path is also what gets imported and deleted.
                string filePath = e.FullPath.ToLowerInvariant();

                string extension = Path.GetExtension(filePath);
                if (!ImportFileExtensions.Contains(extension))
                    return;

                // Blocks the watcher callback for one second before the file is imported.
                Thread.Sleep(1000);

                ImportData(filePath);
            }
        }

        protected override ImportTopographicMeasurementsModel ParseImportData(string filePath)
        {
            // A null, empty or nonexistent path all raise the same exception, whose message is a
            // key string.
            if (String.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                throw new Exception("Topographer/Exception/ImportFileInvalid");

            var csoPhoenixDatFile = new CsoPhoenixDatFile(filePath);

            ImportTopographicMeasurementClientModel clientData = GetClientData(csoPhoenixDatFile);

            if (clientData == null)
                throw new Exception("Topographer/Exception/ImportFileInvalid");

            ImportTopographicMeasurementRefractionModel refractionData = GetRefractionData(csoPhoenixDatFile);

            ImportTopographicMeasurementsModel measurements = GetMeasurementsData(csoPhoenixDatFile, clientData,
                refractionData);

            // The file is deleted only after every part has been built; if parsing throws, the
            // file stays in place.
            DeleteFile(filePath);

            return measurements;
        }

        /// <summary>
        /// Deletion failures are logged and swallowed, so neither the constructor loop nor the
        /// import is interrupted by a locked file.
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
                // ignored if file cannot be delete
            }
        }

        protected ImportTopographicMeasurementClientModel GetClientData(
            CsoPhoenixDatFile csoPhoenixDatFile)
        {
            // ToShortDateString uses the current thread culture, so the birth-date text format
            // depends on machine settings.
            return new ImportTopographicMeasurementClientModel
            {
                LastName = csoPhoenixDatFile.ClientLastname,
                FirstName = csoPhoenixDatFile.ClientFirstname,
                BirthDate = csoPhoenixDatFile.ClientBirthDate.ToShortDateString(),
            };
        }

        protected ImportTopographicMeasurementsModel GetMeasurementsData(CsoPhoenixDatFile csoPhoenixDatFile,
            ImportTopographicMeasurementClientModel clientData, ImportTopographicMeasurementRefractionModel refractionData)
        {
            var measurementModel = new ImportTopographicMeasurementsModel();

            // Is left (false) or right (true) eye?
            bool isRightEye = csoPhoenixDatFile.Right;
            DateTime studyDate = csoPhoenixDatFile.StudyDate;

            IList<CylindricalCoordinateDataModel> cylindricalCoordinatesData =
                this.GetCylindricalCoordinatesData(csoPhoenixDatFile);

            var importTopographicMeasurement = new ImportTopographicMeasurementModel
            {
                Performed = studyDate,
                TopographerModel = Model.ToString(),
                TopographerName = Name,
                ClientData = clientData,
                RefractionData = refractionData,
                CylindricalCoordinatesData = cylindricalCoordinatesData
            };

            // Each parsed file yields exactly one measurement, placed in only one of the two eye
            // lists.
            if (isRightEye)
                measurementModel.RightMeasurements.Add(importTopographicMeasurement);
            else
                measurementModel.LeftMeasurements.Add(importTopographicMeasurement);

            return measurementModel;
        }

        private IList<CylindricalCoordinateDataModel> GetCylindricalCoordinatesData(
            CsoPhoenixDatFile csoPhoenixDatFile)
        {
            var cylindricalCoordinatesData = new List<CylindricalCoordinateDataModel>();

            int numberOfRings = csoPhoenixDatFile.NumberOfRings;
            int numberOfMeridians = csoPhoenixDatFile.NumberOfMeridians;

            // HeightMap is indexed first by meridian and then by ring, which matches this loop
            // order.
            for (int j = 0; j < numberOfMeridians; j++)
            {
                for (int i = 0; i < numberOfRings; i++)
                {
                    double z = csoPhoenixDatFile.HeightMap[j][i];

                    // The radius grows linearly with the ring index; for example, with Distance
                    // 0.2, ring 10 gives r = 2.0.
                    double r = csoPhoenixDatFile.Distance*i;
                    // The angle is the meridian's fraction of a full turn; with 256 meridians, j =
                    // 64 gives π/2. The division is done in single precision.
                    double phi = (((float) j)/((float) numberOfMeridians))*Math.PI*2;

                    // NaN heights and points at radius 5.5 or more are dropped. Heights are stored
                    // as absolute values, so their sign is lost.
                    if (!double.IsNaN(z) && r < 5.5)
                    {
                        var cylindricalCoordinateData = new CylindricalCoordinateDataModel
                        {
                            Angle = phi,
                            Height = Math.Abs(z),
                            Radius = r
                        };

                        cylindricalCoordinatesData.Add(cylindricalCoordinateData);
                    }
                }
            }
            return cylindricalCoordinatesData;
        }

        protected ImportTopographicMeasurementRefractionModel GetRefractionData(CsoPhoenixDatFile csoPhoenixDatFile)
        {
            // NaN sphere or cylinder values become 0, and an axis of zero or below becomes 0; for
            // example, a NaN sphere is stored as 0m.
            return new ImportTopographicMeasurementRefractionModel
            {
                Sphere = (decimal) (!double.IsNaN(csoPhoenixDatFile.RefractionSphere)
                    ? csoPhoenixDatFile.RefractionSphere
                    : 0.0),
                Cylinder = (decimal) (!double.IsNaN(csoPhoenixDatFile.RefractionCylinder)
                    ? csoPhoenixDatFile.RefractionCylinder
                    : 0.0),
                Axis = csoPhoenixDatFile.RefractionAxis > 0 ? csoPhoenixDatFile.RefractionAxis : 0
            };
        }
    }
}
