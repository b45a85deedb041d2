/*
 * Imports measurements from a topographer that writes binary files into a monitored directory. A
 * created file with the trigger extension starts an import, and the base class then calls
 * ParseImportData with that path. Patient data comes from the first .pat file in the same
 * directory. One measurement is built per .ZLB file, reading heights from it and radii from the
 * .xlb file with the same name. After a successful parse, every file under that directory is
 * deleted, and the constructor clears the monitored directories the same way at startup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.XPath;
using log4net;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.Keratron;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    public class TopographerKeratronScout : TopographerBase
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(TopographerKeratronScout));
        private const string ImportFileExtension = ".trg";

        /// <summary>
        /// Removes every file, subdirectories included, from each monitored directory so leftovers
        /// from an earlier session cannot start an import. DeleteFile handles its own errors, so
        /// the catch here mostly receives directory listing failures, and one such failure stops
        /// the directories after it from being cleared.
        /// </summary>
        public TopographerKeratronScout(List<MonitoringDirectory> monitoringDirectories, TopoServiceConfigurationSection serviceConfiguration, TopographerConfigurationElement topographerConfiguration)
            : base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
        {
            // Clear output directories
            try
            {
                foreach (MonitoringDirectory monitoringDirectory in monitoringDirectories)
                {
                    foreach (string filePath in Directory.GetFiles(monitoringDirectory.Path, "*.*", SearchOption.AllDirectories))
                    {
                        DeleteFile(filePath);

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

        /// <summary>
        /// Only Created events count, and the path is lowercased before its extension is compared,
        /// so ".TRG" also matches. The lowercased full path is what gets passed to ImportData.
        /// </summary>
        protected override void FileCreated(object sender, FileSystemEventArgs e)
        {
            if (e.ChangeType == WatcherChangeTypes.Created)
            {
                var extension = e.FullPath.ToLowerInvariant();
                var fileName = Path.GetExtension(extension);
                if (ImportFileExtension != fileName)
                    return;
                ImportData(extension);
            }
        }

        /// <summary>
        /// The trigger file's path is used only to check that it exists and to find its directory;
        /// its contents are never read. Each failure throws an exception whose message is a key
        /// string rather than readable text.
        /// </summary>
        protected override ImportTopographicMeasurementsModel ParseImportData(string filePath)
        {
            if (String.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }
            string dirPath = Path.GetDirectoryName(filePath);
            if (String.IsNullOrEmpty(dirPath))
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }
            // Only the first match from Directory.GetFiles is used, and that method does not
            // guarantee any order when several .pat files exist.
            var patFiles = Directory.GetFiles(dirPath, "*.pat");
            if (patFiles == null || patFiles.Length == 0)
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }
            var keratronPatFile = new KeratronPatFile(patFiles[0]);
            var clientData = GetClientData(keratronPatFile);
            if (clientData == null)
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }
            // Deletion comes only after parsing succeeds, so if any exception is thrown above, the
            // files stay in place.
            var measurementsData = GetMeasurementsData(filePath, clientData);

            // Delete file
            foreach (string topographerFilePath in Directory.GetFiles(dirPath, "*.*", SearchOption.AllDirectories))
            {
                DeleteFile(topographerFilePath);

            }

            return measurementsData;
        }

        private static void DeleteFile(string filePath)
        {
            try
            {
                File.Delete(filePath);
                Log.DebugFormat("Deleted file '{0}'", filePath);
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Deleting file '{0}' is failed", filePath);
                Log.Error(e);
            }
        }

        /// <summary>
        /// Reference joins last and first name with a space, so "Smith" and "Anna" give "Smith
        /// Anna".
        /// </summary>
        protected ImportTopographicMeasurementClientModel GetClientData(KeratronPatFile keratronPatFile)
        {
            var clientData = new ImportTopographicMeasurementClientModel
            {
                LastName = keratronPatFile.Patient.LastName,
                FirstName = keratronPatFile.Patient.FirstName,
                BirthDate = keratronPatFile.Patient.BirthDate,
                Reference = String.Format("{0} {1}", keratronPatFile.Patient.LastName, keratronPatFile.Patient.FirstName)
            };

            return clientData;
        }

        protected ImportTopographicMeasurementsModel GetMeasurementsData(string filePath, ImportTopographicMeasurementClientModel clientData)
        {
            var measurementsData = new ImportTopographicMeasurementsModel();

            var directoryPath = Path.GetDirectoryName(filePath);
            if (directoryPath == null) return null;

            // Each .ZLB file becomes one measurement, so an empty directory yields a model whose
            // two lists are both empty.
            var zlbFilePaths = Directory.GetFiles(directoryPath, "*.ZLB");
            foreach (var zlbfp in zlbFilePaths)
            {
                var fileName = Path.GetFileName(zlbfp);
                if (fileName == null) continue;

                // A file name starting with "R" in any case is filed as right; every other name is
                // filed as left.
                var isRight = fileName.ToUpper().StartsWith("R");
                var date = DateTime.Now; // Not included
                var cylindricalCoordinatesData = GetCylindricalCoordinatesData(zlbfp);

                var data = new ImportTopographicMeasurementModel
                {
                    Performed = date,
                    TopographerModel = Model.ToString(),
                    TopographerName = Name,
                    ClientData = clientData,
                    CylindricalCoordinatesData = cylindricalCoordinatesData
                };
                if (isRight)
                {
                    measurementsData.RightMeasurements.Add(data);
                }
                else
                {
                    measurementsData.LeftMeasurements.Add(data);
                }
            }
            return measurementsData;
        }

        private IList<CylindricalCoordinateDataModel> GetCylindricalCoordinatesData(string filePath)
        {
            // Both files share the .ZLB file's base name, and only their extensions differ.
            using var zlbfs = FileHelper.ReadFile(Path.ChangeExtension(filePath, ".zlb"), 10);
            using var xlbfs = FileHelper.ReadFile(Path.ChangeExtension(filePath, ".xlb"), 10);

            BinaryReader zlbbr = new BinaryReader(zlbfs);
            BinaryReader xlbbr = new BinaryReader(xlbfs);

            // The ring count is stored as a 4-byte float at offset 2 and is truncated to an int.
            // Point data begins at offset 6, directly after it.
            zlbbr.BaseStream.Seek(2, SeekOrigin.Begin);
            int numRings = (int)zlbbr.ReadSingle();

            // Both readers advance in step, so the j-th height pairs with the j-th radius. A file
            // shorter than 6 + rings × 256 × 4 bytes makes ReadSingle throw EndOfStreamException.
            zlbbr.BaseStream.Seek(6, SeekOrigin.Begin);
            xlbbr.BaseStream.Seek(6, SeekOrigin.Begin);
            var cylindricalCoordinates = new List<CylindricalCoordinateDataModel>();
            var maxHeight = -999.0;

            for (int i = 0; i < numRings; i++)
            {
                const int numPointsPerRing = 256;

                for (int j = 0; j < numPointsPerRing; j++)
                {
                    var height = zlbbr.ReadSingle(); //[mm]
                    var radii = xlbbr.ReadSingle(); //[mm]
                    // The angle depends only on the point index within the ring, so j = 64 gives
                    // 64/256 × 2π = π/2.
                    var angle = (j / (float)numPointsPerRing) * Math.PI * 2; //[rad]

                    // Skip points with corrupt data
                    if (!double.IsNaN(height) && !double.IsNaN(radii) && !double.IsNaN(angle) && radii < 5.5)
                    {
                        if (height > maxHeight)
                        {
                            maxHeight = height;
                        }


                        var data = new CylindricalCoordinateDataModel
                        {
                            Angle = angle,
                            Height = height, //[mm]
                            Radius = radii //[mm]
                        };

                        cylindricalCoordinates.Add(data);
                    }
                }
            }

            // Convert height scale
            foreach (var dataModel in cylindricalCoordinates)
            {
                // Heights are flipped so that they are measured down from the highest kept point.
                // With heights 0.2 and 0.5, the maximum is 0.5, so they become 0.3 and 0. If no
                // point passed the filter, the list is empty and the initial -999 is never
                // applied.
                dataModel.Height = maxHeight - dataModel.Height;
            }

            zlbfs.Close();
            xlbfs.Close();
            return cylindricalCoordinates;
        }
    }
}
