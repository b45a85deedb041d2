/*
 * Imports measurements from XML files with the .dat extension. A created .dat file starts an
 * import, and ParseImportData loads it into an XPathDocument. Client fields are read from the
 * children of lorveren/client, and each lorveren/client/measuredata/measurement node then becomes
 * one measurement. A measurement combines a parsed date, optional refraction values and scaled
 * height points. The file is deleted after a successful parse, and the constructor deletes
 * leftover .dat files at startup.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using log4net;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    public class TopographerLorveRen : TopographerBase
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(Topographers.TopoService));
        protected string ImportFileExtension { get { return ".dat"; } }
        /// <summary>
        /// Only top-level files ending in .dat are removed, not subdirectories or other files. A
        /// failure while listing a directory is written to the console and stops the directories
        /// after it from being cleared.
        /// </summary>
        public TopographerLorveRen(List<MonitoringDirectory> monitoringDirectories, TopoServiceConfigurationSection serviceConfiguration, TopographerConfigurationElement topographerConfiguration)
            : base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
        {
            try
            {
                foreach (MonitoringDirectory monitoringDirectory in monitoringDirectories)
                {
                    foreach (string filePath in Directory.GetFiles(monitoringDirectory.Path, "*" + ImportFileExtension))
                    {
                        DeleteFile(filePath);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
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
        /// The extension comparison runs on the lowercased path, so ".DAT" matches. That lowercased
        /// path is also the one handed to ImportData.
        /// </summary>
        protected override void FileCreated(object sender, FileSystemEventArgs e)
        {
            if ((e.ChangeType == WatcherChangeTypes.Created))
            {
                var extension = e.FullPath.ToLowerInvariant();
                var fileName = Path.GetExtension(extension);
                if (ImportFileExtension != fileName)
                    return;
                ImportData(extension);
            }
        }

        /// <summary>
        /// The stream is closed before DeleteFile runs, so the file is no longer held open when it
        /// is deleted. If parsing throws, the delete is skipped and the file remains.
        /// </summary>
        protected override ImportTopographicMeasurementsModel ParseImportData(string filePath)
        {
            ImportTopographicMeasurementsModel importMeasurementsData;
            using (var stream = FileHelper.ReadFile(filePath, 10))
            {
                var doc = new XPathDocument(stream);
                var nav = doc.CreateNavigator();
                var clientData = GetClientData(nav);
                if (clientData == null)
                {
                    throw new Exception("Topographer/Exception/ImportFileInvalid");
                }
                importMeasurementsData = GetMeasurementsData(nav, clientData);
            }
            DeleteFile(filePath);
            return importMeasurementsData;
        }

        private static void DeleteFile(string filePath)
        {
            try
            {
                File.Delete(filePath);
                Console.WriteLine("Deleted file '{0}'", filePath);
            }
            catch (Exception e)
            {
                Console.WriteLine("Deleting file '{0}' is failed", filePath);
                Console.WriteLine(e);
            }
        }


        /// <summary>
        /// Child element names are matched exactly. Unknown children such as measuredata are
        /// ignored, and a repeated name overwrites the earlier value. Reference is not filled here.
        /// A client element with no children returns null, and ParseImportData turns that into an
        /// exception.
        /// </summary>
        protected ImportTopographicMeasurementClientModel GetClientData(XPathNavigator xPathNav)
        {
            var xPathNavClient = xPathNav.Select("lorveren/client/*");
            if (xPathNavClient.Count == 0)
                return null;
            var clientData = new ImportTopographicMeasurementClientModel();
            while (xPathNavClient.MoveNext())
            {
                var clientKey = xPathNavClient.Current.Name;
                if (string.IsNullOrEmpty(clientKey)) continue;
                switch (clientKey)
                {
                    case "name":
                        clientData.LastName = xPathNavClient.Current.Value;
                        break;
                    case "firstname":
                        clientData.FirstName = xPathNavClient.Current.Value;
                        break;
                    case "dob":
                        clientData.BirthDate = xPathNavClient.Current.Value;
                        break;
                }
            }
            return clientData;
        }

        /// <summary>
        /// The value is a count of days from the base date, with any fraction kept, and the result
        /// is local time. For example, 1.5 gives one and a half days after the base.
        /// </summary>
        private static DateTime GetDateTimeFromVal(double ticks)
        {
            DateTime zeroDate = new DateTime(1899, 12, 30, 0, 0, 0, DateTimeKind.Local);
            return zeroDate.AddDays(ticks);
        }

        protected ImportTopographicMeasurementsModel GetMeasurementsData(XPathNavigator xPathNav, ImportTopographicMeasurementClientModel clientData)
        {
            var measurementsData = new ImportTopographicMeasurementsModel();

            var xPathNavMeasurements = xPathNav.Select("lorveren/client/measuredata/measurement");
            while (xPathNavMeasurements.MoveNext())
            {
                var xPathNavDistance = xPathNavMeasurements.Current.SelectSingleNode("odos");
                // Only an odos value of "200" marks the right eye. A missing node or any other
                // value puts the measurement in the left list.
                var isRight = (xPathNavDistance != null && (string.Compare(xPathNavDistance.Value, "200", StringComparison.OrdinalIgnoreCase) == 0));

                // The current time is used when there is no date node, or when every parse below
                // fails.
                var date = DateTime.Now;
                var xPathNavDate = xPathNavMeasurements.Current.SelectSingleNode("date");
                if (xPathNavDate != null)
                {
                    var dateString = xPathNavDate.InnerXml;
                    // Two fixed invariant formats are tried first, the second using a 12-hour
                    // clock with an AM/PM marker. After those, every pattern of the current
                    // culture is tried, then a numeric day count, and finally the current time
                    // with a warning.
                    if (!DateTime.TryParseExact(dateString, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date) &&
                        !DateTime.TryParseExact(dateString, "dd-MM-yyyy hh:mm:ss tt", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                    {
                        CultureInfo culture = CultureInfo.CurrentCulture;
                        string[] allPatterns = culture.DateTimeFormat.GetAllDateTimePatterns();
                        if (!DateTime.TryParseExact(dateString, allPatterns, culture,
                                                    DateTimeStyles.None, out date))
                        {
                            //OLE Automation format:
                            try
                            {
                                date = GetDateTimeFromVal(XmlConvert.ToDouble(dateString));
                            }
                            catch (Exception)
                            {
                                date = DateTime.Now;
                                Log.Warn("ImportFile: Failed to parse date: " + dateString);
                            }
                        }
                    }
                }

                var refractionData = GetRefractionData(xPathNavMeasurements.Current);

                var xPathNavCylindricalCoordinates = xPathNavMeasurements.Current.SelectSingleNode("hdata");
                // A measurement without an hdata node still gets added, with an empty point list.
                var cylindricalCoordinatesData = GetCylindricalCoordinatesData(xPathNavCylindricalCoordinates);

                var data = new ImportTopographicMeasurementModel
                {
                    Performed = date,
                    TopographerModel = Model.ToString(),
                    TopographerName = Name,
                    ClientData = clientData,
                    RefractionData = refractionData,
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

        /// <summary>
        /// Alpha is taken unscaled, while h and rho are each multiplied by 5.5, so rho="0.5"
        /// becomes a radius of 2.75. Any attribute value that XmlConvert cannot parse throws, and
        /// that exception escapes ParseImportData.
        /// </summary>
        private IList<CylindricalCoordinateDataModel> GetCylindricalCoordinatesData(XPathNavigator xPathNavCylindricalCoordinates)
        {
            var cylindricalCoordinates = new List<CylindricalCoordinateDataModel>();
            // A measurement without height data has no points.
            if (xPathNavCylindricalCoordinates == null)
            {
                return cylindricalCoordinates;
            }
            var xPathNavPoints = xPathNavCylindricalCoordinates.Select("point");
            while (xPathNavPoints.MoveNext())
            {
                var data = new CylindricalCoordinateDataModel
                {
                    Angle = XmlConvert.ToDouble(xPathNavPoints.Current.GetAttribute("alpha", "")),
                    Height = XmlConvert.ToDouble(xPathNavPoints.Current.GetAttribute("h", "")) * 5.5,
                    Radius = XmlConvert.ToDouble(xPathNavPoints.Current.GetAttribute("rho", "")) * 5.5
                };
                cylindricalCoordinates.Add(data);
            }
            return cylindricalCoordinates;
        }

        /// <summary>
        /// Refraction data is returned only if all four child nodes exist; if any is missing, the
        /// result is null. The axis is truncated toward zero by the int cast, so "92.7" becomes 92.
        /// </summary>
        protected ImportTopographicMeasurementRefractionModel GetRefractionData(XPathNavigator xPathNav)
        {
            if (xPathNav == null)
            {
                return null;
            }
            var xPathNavPower = xPathNav.SelectSingleNode("power");
            var xPathNavCyl = xPathNav.SelectSingleNode("cyl");
            var xPathNavAxe = xPathNav.SelectSingleNode("ax");
            var xPathNavIOLCone = xPathNav.SelectSingleNode("corneadia");

            if (xPathNavPower != null && xPathNavCyl != null && xPathNavAxe != null && xPathNavIOLCone != null)
            {
                return new ImportTopographicMeasurementRefractionModel
                {
                    Sphere = Convert.ToDecimal(XmlConvert.ToDouble(xPathNavPower.Value)),
                    Cylinder = Convert.ToDecimal(XmlConvert.ToDouble(xPathNavCyl.Value)),
                    Axis = (int)XmlConvert.ToDouble(xPathNavAxe.Value),
                    CorneaDiameter = Convert.ToDecimal(XmlConvert.ToDouble(xPathNavIOLCone.Value))
                };
            }
            return null;
        }
    }
}
