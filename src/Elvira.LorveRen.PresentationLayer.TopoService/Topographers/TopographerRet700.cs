/*
 * Imports corneal height measurements from plain-text .txt exports made of key=value lines. A new
 * .txt file seen by the watcher, or a path passed to ImportMeasurement, is handed to ImportData.
 * ParseImportData reads the lines into a Ret700Data that holds one client and one measurement,
 * then copies the client fields. It turns the measurement's flat height and radius lists into
 * cylindrical points and files them under the right or left eye. The eye comes only from the file
 * name, and heights are stored as depths below the highest kept point.
 */
using log4net;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    public class TopographerRet700 : TopographerBase
    {
        /// <summary>
        /// Compared with the lowercased extension in FileCreated, so ".TXT" files match too.
        /// </summary>
        private static readonly string[] ImportFileExtensions = { ".txt" };

        public TopographerRet700(List<MonitoringDirectory> monitoringDirectories, TopoServiceConfigurationSection serviceConfiguration, TopographerConfigurationElement topographerConfiguration)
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
            // Only creation events import; changes to or renames of an existing file are ignored
            // here.
            if (e.ChangeType != WatcherChangeTypes.Created)
            {
                return;
            }
            // The whole path is lowercased, so the extension test ignores case and ImportData
            // receives the lowercased path.
            var fileName = e.FullPath.ToLowerInvariant();

            var extension = Path.GetExtension(fileName);
            if (!ImportFileExtensions.Contains(extension))
            {
                return;
            }
            ImportData(fileName);
        }

        /// <summary>
        /// Does nothing for a path that does not exist, instead of throwing as ParseImportData
        /// does.
        /// </summary>
        public override void ImportMeasurement(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return;
            }
            ImportData(filePath);
        }

        /// <summary>
        /// Throws the same resource-key message for a missing file and for a path with no directory
        /// part; a bare "scan.txt" gives an empty directory name and is rejected.
        /// </summary>
        protected override ImportTopographicMeasurementsModel ParseImportData(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }

            if (string.IsNullOrEmpty(Path.GetDirectoryName(filePath)))
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }

            var topoData = LoadTXT(filePath);
            var clientData = GetClientData(topoData);
            if (clientData == null)
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }

            var readings = GetMeasurementsData(topoData, clientData);

            return readings;
        }

        /// <summary>
        /// Reads every line and builds a fresh Ret700Data with one measurement whose eye tag comes
        /// from the file name.
        /// </summary>
        private Ret700Data LoadTXT(string fileName)
        {
            var lines = FileHelper.ReadAllLines(fileName, 10);
            return LoadData(null, lines, GetOdos(fileName));
        }

        /// <summary>
        /// Case-insensitive substring test on the whole path: a path containing "lefttopo" gives
        /// "OS", one containing "righttopo" gives "OD", and anything else gives an empty string,
        /// which GetMeasurementsData files as left. "lefttopo" is tested first, so a path
        /// containing both gives "OS".
        /// </summary>
        protected static string GetOdos(string fileName)
        {
            var odos = "";
            if (fileName.ToLower().Contains("lefttopo"))
            {
                odos = "OS";
            }
            else if (fileName.ToLower().Contains("righttopo"))
            {
                odos = "OD";
            }
            return odos;
        }

        /// <summary>
        /// Adds exactly one measurement per call to topoData and creates topoData when it is null,
        /// so several files can be merged by passing the same instance. Client fields are
        /// overwritten by whichever matching line comes last. Each line is matched by substring in
        /// the order below, and only the first key that matches is used.
        /// </summary>
        protected static Ret700Data LoadData(Ret700Data topoData, IEnumerable<string> lines, string odos)
        {
            if (topoData == null)
            {
                topoData = new Ret700Data();
            }
            var measurement = new Ret700Measurement()
            {
                Odos = odos
            };

            foreach (var line in lines)
            {
                if (line.Contains("Surname="))
                {
                    topoData.Client.LastName = GetValue(line);
                }
                else if (line.Contains("Firstname="))
                {
                    topoData.Client.FirstName = GetValue(line);
                }
                else if (line.Contains("Sex="))
                {
                    topoData.Client.Gender = GetValue(line);
                }
                else if (line.Contains("BirthDate="))
                {
                    topoData.Client.BirthDate = GetValue(line);
                }
                else if (line.Contains("CurrentDate="))
                {
                    measurement.Date = GetValue(line);
                }
                else if (line.Contains("CurrentTime="))
                {
                    measurement.Time = GetValue(line);
                }
                else if (line.Contains("N_Rings="))
                {
                    // A value that fails to parse leaves n at 0, and the grid loops in
                    // GetCylindricalCoordinatesData then run zero times.
                    int n;
                    int.TryParse(GetValue(line), out n);
                    measurement.Rings = n;
                }
                else if (line.Contains("N_Phy="))
                {
                    int n;
                    int.TryParse(GetValue(line), out n);
                    measurement.Meridians = n;
                }
                else if (line.Contains("Height_"))
                {
                    // The first space-separated token is the label, and every remaining token
                    // becomes one value. A token that fails to parse is stored as 0, and so are
                    // the empty tokens that consecutive spaces produce. Values from several
                    // Height_ lines are appended in file order.
                    List<string> list = line.Split(new[] { ' ' }).ToList();
                    list.RemoveAt(0);
                    foreach (var val in list)
                    {
                        double v = 0;
                        double.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out v);
                        measurement.Height.Add(v);
                    }
                }
                else if (line.Contains("Radii_"))
                {
                    // Parsed the same way as the height lines; values from several Radii_ lines
                    // are appended in file order.
                    List<string> list = line.Split(new[] { ' ' }).ToList();
                    list.RemoveAt(0);
                    foreach (var val in list)
                    {
                        double v = 0;
                        double.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out v);
                        measurement.Radii.Add(v);
                    }
                }
            }
            topoData.Measurements.Add(measurement);
            return topoData;
        }

        /// <summary>
        /// Returns the text between the first and second '='; "Surname=Doe" gives "Doe", and
        /// surrounding spaces are kept.
        /// </summary>
        private static string GetValue(string input)
        {
            return input.Split(new[] { '=' })[1];
        }

        /// <summary>
        /// Copies name and birth date only; the Gender read by LoadData is not carried over, and
        /// the result is never null.
        /// </summary>
        protected ImportTopographicMeasurementClientModel GetClientData(Ret700Data topoData)
        {
            ImportTopographicMeasurementClientModel clientData = new ImportTopographicMeasurementClientModel
            {
                LastName = topoData.Client.LastName,
                FirstName = topoData.Client.FirstName,
                BirthDate = topoData.Client.BirthDate
            };

            return clientData;
        }

        /// <summary>
        /// Each measurement becomes one model stamped with the import time. An Odos that starts
        /// with "OD", in any case, goes to RightMeasurements, and every other Odos goes to
        /// LeftMeasurements.
        /// </summary>
        protected ImportTopographicMeasurementsModel GetMeasurementsData(Ret700Data topoData, ImportTopographicMeasurementClientModel clientData)
        {
            var importTopographicMeasurementsModel = new ImportTopographicMeasurementsModel();

            foreach (Ret700Measurement visionixMeasurement in topoData.Measurements)
            {
                var isRight = visionixMeasurement.Odos.ToUpper().StartsWith("OD");

                var performed = DateTime.Now;
                var cylindricalCoordinatesData = GetCylindricalCoordinatesData(visionixMeasurement);

                var measurementData = new ImportTopographicMeasurementModel()
                {
                    Performed = performed,
                    TopographerModel = Model.ToString(),
                    TopographerName = Name,
                    ClientData = clientData,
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
            }

            return importTopographicMeasurementsModel;
        }

        /// <summary>
        /// Walks the flat lists meridian by meridian, so index count holds meridian j and ring i
        /// with count = j * Rings + i. Both lists need at least Rings * Meridians entries, or the
        /// indexer throws. Points with a NaN value or a radius of 5.50 or more are dropped, and a
        /// NaN radius also fails the comparison.
        /// </summary>
        private IList<CylindricalCoordinateDataModel> GetCylindricalCoordinatesData(Ret700Measurement visionixMeasurement)
        {
            var cylindricalCoordinatesData = new List<CylindricalCoordinateDataModel>();

            var maxValue = -999.0;
            var count = 0;

            for (var j = 0; j < visionixMeasurement.Meridians; j++)
            {
                for (var i = 0; i < visionixMeasurement.Rings; i++)
                {
                    var height = visionixMeasurement.Height[count];
                    var radius = visionixMeasurement.Radii[count];
                    // With 256 meridians, j = 64 gives 64/256 * 2π = π/2.
                    var angle = (j / (double)visionixMeasurement.Meridians) * Math.PI * 2.0;


                    if (!Double.IsNaN(height) && !Double.IsNaN(radius) && !Double.IsNaN(angle) && radius < 5.50)
                    {
                        if (height > maxValue)
                        {
                            maxValue = height;
                        }
                        var point = new CylindricalCoordinateDataModel
                        {
                            Angle = angle,
                            Height = height,
                            Radius = radius
                        };
                        cylindricalCoordinatesData.Add(point);
                    }
                    // Advanced for skipped points too, which keeps the index aligned with the
                    // grid.
                    count++;
                }
            }
            
            // Heights become depths below the highest kept point: kept heights 0.2 and 0.5 give a
            // maximum of 0.5 and stored values 0.3 and 0.0. maxValue covers only kept points, and
            // when none were kept the list is empty and -999 is never applied.
            foreach (CylindricalCoordinateDataModel point in cylindricalCoordinatesData)
            {
                point.Height = maxValue - point.Height;
            }

            return cylindricalCoordinatesData;
        }
    }
}
