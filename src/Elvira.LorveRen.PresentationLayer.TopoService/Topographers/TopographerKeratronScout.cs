/*
 * Imports a Keratron Scout export when a new .trg file appears in a watched folder. The .trg file
 * only triggers the import; the data comes from its sibling files in the same directory. Patient
 * details come from the first .pat file found there. Each .ZLB file, paired with the .xlb file of
 * the same base name, becomes one measurement, and the first letter of its file name picks the
 * eye. Once parsing succeeds, every file under that directory is deleted, and the constructor
 * likewise deletes files already in the watched folders.
 */
using System;
using System.Collections.Generic;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.Keratron;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;
using log4net;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils;
using System.IO;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    /// <summary>
    /// Topographer class for 'Keratron Scout' topographer
    /// </summary>
    public class TopographerKeratronScout : TopographerBase
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(TopographerKeratronScout));

        /// <summary>
        /// Only this extension starts an import; the .pat, .ZLB and .xlb files are read as siblings
        /// of the trigger file, never matched here.
        /// </summary>
        private const string ImportFileExtension = ".trg";

        /// <summary>
        /// Initializes a new instance of the <see cref="TopographerKeratronScout"/> class.
        /// </summary>
        /// <param name="monitoringDirectories">The monitoring directories.</param>
        /// <param name="serviceConfiguration">The service configuration.</param>
        /// <param name="topographerConfiguration">The topographer instance configuration.</param>
        public TopographerKeratronScout(
            List<MonitoringDirectory> monitoringDirectories,
            TopoServiceConfigurationSection serviceConfiguration,
            TopographerConfigurationElement topographerConfiguration)
            : base(
                monitoringDirectories,
                serviceConfiguration,
                topographerConfiguration)
        {
            // One try spans all directories, so an exception while listing one directory is logged
            // and the rest are not cleared; per-file failures are absorbed inside DeleteFile and
            // do not stop the loop.
            try
            {
                foreach (MonitoringDirectory monitoringDirectoryConfiguration in monitoringDirectories)
                {
                    // Lists every file in the folder and all its subfolders, whatever the
                    // extension.
                    string[] filePaths = Directory.GetFiles(monitoringDirectoryConfiguration.Path, "*.*", SearchOption.AllDirectories);
                    foreach (string filePath in filePaths)
                    {
                        DeleteFile(filePath);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        /// <summary>
        /// Gets whether topographer supports monitoring directory functionality.
        /// </summary>
        /// <returns>Return true if topographer supports monitoring directory functionality, false otherwise.</returns>
        public override bool SupportsDirectoryMonitoring()
        {
            return true;
        }

        /// <summary>
        /// Gets whether topographer supports measurement selection functionality.
        /// </summary>
        /// <returns>Return true if topographer supports measurement selection functionality, false otherwise.</returns>
        public override bool SupportsMeasurementSelection()
        {
            return false;
        }

        protected override void FileCreated(object sender, FileSystemEventArgs e)
        {
            if (e.ChangeType != WatcherChangeTypes.Created) return;
            // The path is lowercased before the extension test, so ".TRG" also matches, and this
            // lowercased path is what goes on to ImportData; only the whole extension passes.
            var filePath = e.FullPath.ToLowerInvariant();
            var fileExtension = Path.GetExtension(filePath);
            if (ImportFileExtension != fileExtension)
                return;

            ImportData(filePath);
        }
        #region ImportData Methods

        /// <summary>
        /// Parses the import data and return the resulting ImportTopographicMeasurementsModel data
        /// </summary>
        /// <param name="filePath">The import file path</param>
        /// <returns>Returns the ImportTopographicMeasurementsModel resulting from parsing the import file.</returns>
        protected override ImportTopographicMeasurementsModel ParseImportData(string filePath)
        {
            // Each check below throws the same message key, so a missing trigger file, directory,
            // .pat file or client surfaces as one invalid-import error, and nothing is deleted in
            // those cases.
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                throw new Exception("Topographer/Exception/ImportFileInvalid");

            // get the file directory
            string filePathDirectory = Path.GetDirectoryName(filePath);
            if (string.IsNullOrEmpty(filePathDirectory))
                throw new Exception("Topographer/Exception/ImportFileInvalid");

            // get the .pat file
            string[] patFilePaths = Directory.GetFiles(filePathDirectory, "*.pat");
            // Only the top level of the trigger file's directory is searched; with several .pat
            // files, the first one returned is used.
            if (patFilePaths == null || patFilePaths.Length == 0)
                throw new Exception("Topographer/Exception/ImportFileInvalid");

            // read the PAT file
            var keratronPatFile = new KeratronPatFile(patFilePaths[0]);

            // read client data
            ImportTopographicMeasurementClientModel clientData = GetClientData(keratronPatFile);
            if (clientData == null)
                throw new Exception("Topographer/Exception/ImportFileInvalid");

            // Measurements are read before any deletion because GetMeasurementsData opens the .ZLB
            // and .xlb files in this same directory.
            ImportTopographicMeasurementsModel result = GetMeasurementsData(filePath, clientData);

            // The recursive listing removes the whole export: trigger, .pat, .ZLB, .xlb and any
            // subfolder contents. This runs only when nothing above has thrown.
            var filePaths = Directory.GetFiles(filePathDirectory, "*.*", SearchOption.AllDirectories);
            foreach (string exportFile in filePaths)
            {
                DeleteFile(exportFile);
            }

            return result;
        }

        /// <summary>
        /// Failures are logged and swallowed, so one undeletable file neither stops the cleanup
        /// loops nor fails the import.
        /// </summary>
        private static void DeleteFile(string filePath)
        {
            try
            {
                File.Delete(filePath);
                Log.DebugFormat("Deleted file '{0}'", filePath);
            }
            catch (Exception ex)
            {
                Log.ErrorFormat("Deleting file '{0}' is failed", filePath);
                Log.Error(ex);
            }
        }


        /// <summary>
        /// Gets <see cref="ImportTopographicMeasurementClientModel"/> from given <param name="keratronPatFile"/>
        /// </summary>
        /// <param name="keratronPatFile"></param>
        /// <returns>Returns <see cref="ImportTopographicMeasurementClientModel"/> containing the client data found in the PAT file</returns>
        protected ImportTopographicMeasurementClientModel GetClientData(KeratronPatFile keratronPatFile)
        {
            // ClientId is left unset here; Reference joins last and first name with one space,
            // e.g. LastName "A" and FirstName "B" give "A B".
            var result = new ImportTopographicMeasurementClientModel()
                {
                    LastName = keratronPatFile.Patient.LastName,
                    FirstName = keratronPatFile.Patient.FirstName,
                    BirthDate = keratronPatFile.Patient.BirthDate,
                    Reference = string.Format("{0} {1}", keratronPatFile.Patient.LastName, keratronPatFile.Patient.FirstName),
                };
            return result;
        }

        /// <summary>
        /// Gets <see cref="ImportTopographicMeasurementsModel"/> from the import file report data at given <param name="filePath"/>
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="clientData"></param>
        /// <returns></returns>
        protected ImportTopographicMeasurementsModel GetMeasurementsData(string filePath, ImportTopographicMeasurementClientModel clientData)
        {
            var result = new ImportTopographicMeasurementsModel();

            string dirName = Path.GetDirectoryName(filePath);
            if (dirName == null) return null;

            // Each .ZLB file at the top of the directory yields one measurement, so an export
            // holding files for both eyes gives one right and one left entry.
            string[] zlbFilePaths = Directory.GetFiles(dirName, "*.ZLB");
            foreach (string zlbFilePath in zlbFilePaths)
            {
                string fileName = Path.GetFileName(zlbFilePath);
                if (fileName == null) continue;
                // A file name starting with R or r goes to the right eye; any other name goes to
                // the left eye.
                bool isRightEye = fileName.ToUpper().StartsWith("R");


                // Performed records the import time, as no exam time is read from these files.
                DateTime importDate = DateTime.Now;


                IList<CylindricalCoordinateDataModel> cylindricalCoordinateData = GetCylindricalCoordinatesData(zlbFilePath);

                var measurementData = new ImportTopographicMeasurementModel()
                        {
                            Performed = importDate,
                            TopographerModel = Model.ToString(),
                            TopographerName = Name,
                            ClientData = clientData,
                            CylindricalCoordinatesData = cylindricalCoordinateData,
                        };

                if (isRightEye)
                {
                    result.RightMeasurements.Add(measurementData);
                }
                else
                {
                    result.LeftMeasurements.Add(measurementData);
                }
            }

            return result;
        }

        private IList<CylindricalCoordinateDataModel> GetCylindricalCoordinatesData(string filePath)
        {
            // The height file and its radius companion share a base name and differ only in
            // extension, so both must sit side by side.
            using FileStream zlbFileStream = FileHelper.ReadFile(Path.ChangeExtension(filePath, ".zlb"), 10);
            using FileStream xlbFileStream = FileHelper.ReadFile(Path.ChangeExtension(filePath, ".xlb"), 10);
            BinaryReader heightReader = new(zlbFileStream);
            BinaryReader radiusReader = new(xlbFileStream);
            // The float at byte offset 2 gives the ring count, truncated to an int; the point data
            // in both files starts at offset 6.
            heightReader.BaseStream.Seek(2L, SeekOrigin.Begin);
            int ringCount = (int)heightReader.ReadSingle();
            heightReader.BaseStream.Seek(6L, SeekOrigin.Begin);
            radiusReader.BaseStream.Seek(6L, SeekOrigin.Begin);
            var result = new List<CylindricalCoordinateDataModel>();
            // Starting value for the running maximum of kept heights; it survives only when no
            // point passes the filter, and then the list is empty.
            var max = -999.0;

            for (int i = 0; i < ringCount; i++)
            {
                // Each ring has 256 samples read in lockstep: the height file gives h and the
                // radius file gives r for the same point. Each file needs ringCount × 256 floats after
                // offset 6, or ReadSingle throws at end of stream.
                for (int j = 0; j < 256; j++)
                {
                    float h = heightReader.ReadSingle();
                    float r = radiusReader.ReadSingle();
                    // The sample index maps evenly onto a full turn in radians, e.g. j = 64 gives
                    // 64/256 × 2π = π/2.
                    var alpha = (double)j / 256f * Math.PI * 2.0;
                    // Points with a NaN or a radius of 5.5 or more are dropped. Skipped samples
                    // still advance both readers, so later points stay paired.
                    if (!double.IsNaN(h) && !double.IsNaN(r) && !double.IsNaN(alpha) && r < 5.5)
                    {
                        if (h > max)
                        {
                            max = h;
                        }
                        var ccData = new CylindricalCoordinateDataModel()
                            {
                                Angle = alpha,
                                Height = h,
                                Radius = r
                            };
                        result.Add(ccData); 
                    }
                }
            }

            // Heights become depths below the highest kept point: heights 1.2 and 0.9 give max 1.2
            // and results 0 and 0.3.
            foreach (CylindricalCoordinateDataModel cylindricalCoordinateData in result)
                cylindricalCoordinateData.Height = max - cylindricalCoordinateData.Height;

            return result;
        }
        #endregion
    }
}
