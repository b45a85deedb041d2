/*
 * Imports Tomey TMS-4 exams, where one eye's result is a set of eight ".dat" files ending in R or
 * L. The constructor makes sure the capture program is running. Each new ".dat" file triggers
 * ParseImportData, which decides the side from the file name and does nothing until all eight
 * files for that side exist. It then reads the patient from ExamLink, builds cylindrical points
 * from the Rad and Hit files, and deletes the set through CleanUpDir so the same exam is not
 * imported again.
 */
using log4net;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    public class TopographerTomeyTms4 : TopographerBase
    {

        #region Constants

        /// <summary>
        /// Rings is how many values per meridian line are read, and Meridians is how many lines are
        /// read from each of Rad and Hit.
        /// </summary>
        private const int Rings = 34;
        private const int Meridians = 256;
        private const string ImportFileExtension = ".dat";

        #endregion Constants

        private static readonly ILog Log = LogManager.GetLogger(typeof(TopoService));
        /// <summary>
        /// Values may be separated by any mix of spaces, tabs, commas or line breaks, and empty
        /// entries are removed during splitting.
        /// </summary>
        private static readonly string[] Seperators = { " ", "\r\n", "\t", "," };

        public TopographerTomeyTms4(List<MonitoringDirectory> monitoringDirectories, TopoServiceConfigurationSection serviceConfiguration, TopographerConfigurationElement topographerConfiguration)
            : base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
        {
            InitCaptureProgram();
        }

        /// <summary>
        /// Deletes every file of the side's set that still exists. An IOException stops the loop,
        /// so later files may remain, and it is logged instead of thrown.
        /// </summary>
        private static void CleanUpDir(string measurementDir, bool isRightSide)
        {
            try
            {
                foreach (var measurementFileName in GetMeasurementFileNames())
                {
                    var filePath = Path.Combine(measurementDir, measurementFileName + (isRightSide ? "R" : "L") + ImportFileExtension);
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }
                }
            }
            catch (IOException)
            {
                Log.Info("Failed to remove measurement dir: " + measurementDir);
            }
        }

        public override bool SupportsDirectoryMonitoring() => true;

        public override bool SupportsMeasurementSelection() => false;

        protected override void FileCreated(object sender, FileSystemEventArgs e)
        {
            if (e.ChangeType == WatcherChangeTypes.Created)
            {
                // Lowercasing means ".DAT" also matches, and IsRightSided later uppercases the
                // name again.
                var createdItemFullPath = e.FullPath.ToLowerInvariant();
                var extention = Path.GetExtension(createdItemFullPath);
                if (ImportFileExtension != extention)
                {
                    return;
                }

                ImportData(createdItemFullPath);
            }
        }

        /// <summary>
        /// A missing path, or a side whose set is still incomplete, returns null rather than
        /// throwing. Only a set with unreadable patient data throws.
        /// </summary>
        protected override ImportTopographicMeasurementsModel ParseImportData(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) ||
                !File.Exists(filePath))
            {
                return null;
            }
            var fileDir = Path.GetDirectoryName(filePath);

            // Determine Right or left eye
            var isRightSided = IsRightSided(filePath);
            // Every file in the set raises its own event, and the import runs for the event that
            // finds all eight present.
            if (AreFilesPresent(fileDir, isRightSided))
            {
                // Client Data
                var clientDataModel = GetClientData(fileDir, isRightSided);
                if (clientDataModel == null)
                {
                    throw new Exception("Topographer/Exception/ImportFileInvalid");
                }

                var result = GetMeasurementsData(fileDir, isRightSided, clientDataModel);

                // Cleanup only runs after the measurements have been built. An exception while
                // parsing leaves the files in place.
                CleanUpDir(fileDir, isRightSided);

                return result;
            }

            return null;
        }

        internal static bool IsRightSided(string filePath)
        {
            // The side comes from the last letter of the file name: "hitr.dat" becomes "HITR" and
            // is treated as right, while anything else, such as "hitl.dat", is treated as left.
            return !string.IsNullOrEmpty(filePath) && Path.GetFileNameWithoutExtension(filePath).ToUpper().EndsWith("R");
        }

        protected ImportTopographicMeasurementClientModel GetClientData(string fileDir, bool isRightSide)
        {
            // The first line of ExamLinkR.dat or ExamLinkL.dat is read as last name, first name
            // and birth date, and any fields after the third are ignored.
            var myLines = FileHelper.ReadAllLines(Path.Combine(fileDir, "ExamLink" + (isRightSide ? "R" : "L") + ImportFileExtension), 10);
            if (myLines.Length == 0)
            {
                Log.Error("ReadPatient");
                return null;
            }
            var parts = myLines[0].Trim().Split(',');
            // Returning null here makes ParseImportData throw the invalid-file exception.
            if (parts.Count() < 3)
            {
                Log.Error("Not enough info in measurement file. Line=" + myLines[0].Trim());
                return null;
            }

            return new ImportTopographicMeasurementClientModel
            {
                LastName = parts[0],
                FirstName = parts[1],
                BirthDate = parts[2]
            };
        }

        protected ImportTopographicMeasurementsModel GetMeasurementsData(string fileDir, bool isRightSide, ImportTopographicMeasurementClientModel clientData)
        {
            var result = new ImportTopographicMeasurementsModel();

            // Topographer Measurements      
            var parsedTime = DateTime.Now;
            var cylindricalCoordinates = GetCylindricalCoordinatesData(fileDir, isRightSide);
            var topographicMeasurement = new ImportTopographicMeasurementModel
            {
                Performed = parsedTime,
                TopographerModel = Model.ToString(),
                TopographerName = Name,
                ClientData = clientData,
                CylindricalCoordinatesData = cylindricalCoordinates
            };
            // Each import fills exactly one side's list. The other side comes from its own set of
            // files.
            if (isRightSide)
            {
                result.RightMeasurements.Add(topographicMeasurement);
            }
            else
            {
                result.LeftMeasurements.Add(topographicMeasurement);
            }

            return result;
        }

        private IList<CylindricalCoordinateDataModel> GetCylindricalCoordinatesData(string fileDir, bool isRightSide)
        {
            var sideText = isRightSide ? "R" : "L";
            // Rad holds radii and Hit holds heights, with line i being meridian i. Each file needs
            // at least 256 lines, each with at least 34 values, or indexing throws.
            var myLinesRadius = FileHelper.ReadAllLines(Path.Combine(fileDir, string.Format(@"Rad{0}.dat", sideText)), 10);
            var myLinesHeight = FileHelper.ReadAllLines(Path.Combine(fileDir, string.Format(@"Hit{0}.dat", sideText)), 10);
            var measurements = new List<CylindricalCoordinateDataModel>();

            for (var i = 0; i < Meridians; i += 1)
            {
                var radiusString = myLinesRadius[i].Split(Seperators, StringSplitOptions.RemoveEmptyEntries);
                var heightString = myLinesHeight[i].Split(Seperators, StringSplitOptions.RemoveEmptyEntries);
                // Tear segments are Not important so we need limit to Rings.
                for (var j = 0; j < Rings; j++)
                {
                    // XmlConvert uses invariant parsing, so a decimal comma in a value fails.
                    // Commas are already consumed as separators.
                    var heightValue = XmlConvert.ToDouble(heightString[j]);
                    var radiusValue = XmlConvert.ToDouble(radiusString[j]);
                    var angle = i / 256f * Math.PI * 2;
                    // The filter is the same as the RT-7000 import: heights that are not numbers
                    // and radii of 5.5 or more are skipped, and the stored height is made
                    // absolute.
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
        /// Starts the capture program unless a process with its name already runs, and returns
        /// quietly when the program cannot be found.
        /// </summary>
        private void InitCaptureProgram()
        {
            var program = GetCaptureProgram();
            if (program == null)
            {
                return;
            }

            // The full path without ".exe" is passed in, and IsRunning reduces it to the bare file
            // name: "C:\x\Program.exe" becomes "C:\x\Program", which becomes "Program".
            if (IsRunning(program.Replace(".exe", "")))
            {
                return;
            }

            Execute(program);
        }

        /// <summary>
        /// Looks first beside the running service, then in a Libs\TomeyTms4 folder reached by going
        /// three directories up from it, and returns null when neither location has Program.exe.
        /// </summary>
        private string GetCaptureProgram()
        {
            var executableDirectory = AppDomain.CurrentDomain.BaseDirectory;
            if (!Directory.Exists(executableDirectory))
            {
                return null;
            }

            // We assume this executable is in the same directory as the bootstrapper executable
            var appPath = Path.Combine(executableDirectory, "Program.exe");
            if (File.Exists(appPath))
            {
                return appPath;
            }

            executableDirectory = Path.Combine(executableDirectory, @"..\..\..\PresentationLayer.TopoService\Libs\TomeyTms4");
            appPath = Path.Combine(executableDirectory, "Program.exe");
            if (File.Exists(appPath))
            {
                return appPath;
            }

            return null;
        }

        /// <summary>
        /// The working directory is set to the program's own folder, so relative paths inside that
        /// program resolve there.
        /// </summary>
        protected void Execute(string command)
        {
            var info = new ProcessStartInfo(command)
            {
                WorkingDirectory = Path.GetDirectoryName(command)
            };
            Process.Start(info);
        }

        protected bool IsRunning(string processName)
        {
            return Process.GetProcessesByName(Path.GetFileNameWithoutExtension(processName)).Length > 0;
        }

        /// <summary>
        /// True only when all eight files of the requested side exist in the directory.
        /// </summary>
        private bool AreFilesPresent(string filePath, bool isRightSide)
        {
            var fileNames = GetMeasurementFileNames();
            var sideText = isRightSide ? "R" : "L";
            return fileNames.Select(t => Path.Combine(filePath, t + sideText + ImportFileExtension)).All(File.Exists);
        }

        private static IEnumerable<string> GetMeasurementFileNames()
        {
            // This one list drives both the completeness check and the cleanup, so a name added
            // here is required before import and deleted afterwards.
            return new[] { "ExamLink", "Dio", "Hit", "Pow", "Pup", "Rad", "Rng", "Roc" };
        }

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
