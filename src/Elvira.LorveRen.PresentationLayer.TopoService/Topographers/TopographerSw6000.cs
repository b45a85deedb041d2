/*
 * Imports topography measurements from XML export files. At construction, files with the import
 * extension at the top level of each monitored directory are deleted. After that, each newly
 * created file is parsed with XPath: patient fields become the client data, and each test element
 * becomes one measurement filed by eye. Each test's corneal height and radius grids become
 * cylindrical points whose heights are measured down from the highest kept point. The file is
 * deleted after a successful parse, and the extension is a virtual property, so a derived type can
 * reuse the whole flow.
 */
using log4net;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.XPath;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    public class TopographerSw6000 : TopographerBase
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(TopographerSw6000));

        /// <summary>
        /// Read in the constructor and in FileCreated; an override takes effect in both, because C#
        /// dispatches virtual calls during base construction too. An override must return a
        /// lowercase value, since it is compared with a lowercased extension.
        /// </summary>
        protected virtual string ImportFileExtension { get { return ".xml"; } }

        public TopographerSw6000(List<MonitoringDirectory> monitoringDirectories, TopoServiceConfigurationSection serviceConfiguration, TopographerConfigurationElement topographerConfiguration)
            : base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
        {
            try
            {
                foreach (var monitoringDirectory in monitoringDirectories)
                {
                    // Only the top directory is searched, not subdirectories, and a listing error
                    // stops the cleanup of later directories.
                    var filesInDirectory = Directory.GetFiles(monitoringDirectory.Path, "*" + ImportFileExtension);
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
            if (ImportFileExtension != extension)
            {
                return;
            }
            ImportData(fileName);
        }

        protected override ImportTopographicMeasurementsModel ParseImportData(string filePath)
        {
            ImportTopographicMeasurementsModel readings;
            // The stream is disposed at the end of this block, before DeleteFile runs, so the file
            // is no longer held open when it is removed.
            using (var fs = FileHelper.ReadFile(filePath, 10))
            {
                var xPath = new XPathDocument(fs);
                XPathNavigator xPathNav = xPath.CreateNavigator();
                ImportTopographicMeasurementClientModel clientData = GetClientData(xPathNav);
                
                // Null means the Patient element had no child elements.
                if (clientData == null)
                {
                    throw new Exception("Topographer/Exception/ImportFileInvalid");
                }

                readings = GetMeasurementsData(xPathNav, clientData);
            }

            // Only reached after a successful parse; a file that throws stays in the directory.
            DeleteFile(filePath);

            return readings;
        }

        /// <summary>
        /// Never throws; a failure is logged and the import result is still returned.
        /// </summary>
        private void DeleteFile(string filePath)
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
        /// Reads the child elements of Patient, matching their names case-sensitively and ignoring
        /// other elements. Returns null when Patient has no child elements, which ParseImportData
        /// turns into an invalid-file error.
        /// </summary>
        protected ImportTopographicMeasurementClientModel GetClientData(XPathNavigator xPathNav)
        {
            XPathNodeIterator patientNodes = xPathNav.Select("SW6000ExportFile/Patient/*");
            if (patientNodes.Count == 0)
            {
                return null;
            }
            
            var clientData = new ImportTopographicMeasurementClientModel();
            while (patientNodes.MoveNext())
            {
                var name = patientNodes.Current.Name;
                if (!String.IsNullOrEmpty(name))
                {
                    switch (name)
                    {
                        case "LastName":
                            clientData.LastName = patientNodes.Current.Value;
                            break;
                        case "FirstName":
                            clientData.FirstName = patientNodes.Current.Value;
                            break;
                        case "BirthDate":
                            clientData.BirthDate = patientNodes.Current.Value;
                            break;
                    }
                }
            }

            return clientData;
        }

        protected ImportTopographicMeasurementsModel GetMeasurementsData(XPathNavigator xPathNav, ImportTopographicMeasurementClientModel clientData)
        {
            var importTopographicMeasurementsModel = new ImportTopographicMeasurementsModel();

            // The version attribute is optional. When present it must be the integer 0 or 1, and a
            // non-integer value makes ValueAsInt throw.
            XPathNavigator xPathNavSW6000ExportFileVersion = xPathNav.SelectSingleNode("SW6000ExportFile/@version");
            if (xPathNavSW6000ExportFileVersion != null)
            {
                if (xPathNavSW6000ExportFileVersion.ValueAsInt < 0 || xPathNavSW6000ExportFileVersion.ValueAsInt > 1)
                {
                    throw new Exception("Topographer/Exception/VersionNotSupported");
                }
            }

            // Children named SW6000PatientTest and SW6000Patient both count as tests and are taken
            // in document order.
            XPathNodeIterator xPathNodesTopographyTests = xPathNav.Select("SW6000ExportFile/*[self::SW6000PatientTest|self::SW6000Patient]");
            while (xPathNodesTopographyTests.MoveNext())
            {
                XPathNavigator xPathNavEyeType = xPathNodesTopographyTests.Current.SelectSingleNode("EyeType");

                // Only an EyeType of "right", ignoring case, files the test as right; a missing
                // element or any other value files it as left.
                bool isRight = xPathNavEyeType != null && (String.Compare(xPathNavEyeType.Value, "right", StringComparison.OrdinalIgnoreCase) == 0);

                DateTime performed = DateTime.Now;
                XPathNavigator xPathNavEntryDate = xPathNodesTopographyTests.Current.SelectSingleNode("EntryDate");
                // EntryDate is parsed with the current culture; when it is missing or cannot be
                // parsed, the import time is used.
                if (xPathNavEntryDate != null && !DateTime.TryParse(xPathNavEntryDate.InnerXml, out performed))
                {
                    performed = DateTime.Now;
                }
                // A test without a Data element passes null on, and the grid reader then fails on
                // it.
                XPathNavigator xPathNavPostMeasurementThings = xPathNodesTopographyTests.Current.SelectSingleNode("Data");
                var cylindricalCoordinatesData = GetCylindricalCoordinatesData(xPathNavPostMeasurementThings);
                var measurementData = new ImportTopographicMeasurementModel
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
        /// Both grids are flat token lists in meridian-major order, so token count = j * ringsCount
        /// + i, and each list needs at least ringsCount * anglesCount tokens or the indexer throws.
        /// Tokens are split on spaces, CRLF, tabs and commas, with empty entries dropped.
        /// </summary>
        private IList<CylindricalCoordinateDataModel> GetCylindricalCoordinatesData(XPathNavigator xPathNavCylindricalCoordinates)
        {
            var cylindricalCoordinatesData = new List<CylindricalCoordinateDataModel>();
            
            var ringsCount = xPathNavCylindricalCoordinates.SelectSingleNode("CornealHeight/Rings").ValueAsInt;
            var anglesCount = xPathNavCylindricalCoordinates.SelectSingleNode("CornealHeight/Angles").ValueAsInt;

            var cornealHeightDataMissingDataValue = xPathNavCylindricalCoordinates.SelectSingleNode("CornealHeight/MissingDataValue").ToString();
            var cornealHeightData = xPathNavCylindricalCoordinates.SelectSingleNode("CornealHeight/Data").ToString().Split(new string[] {" ", "\r\n", "\t", ",", },
                    StringSplitOptions.RemoveEmptyEntries);

            var radiusMillimeterDataMissingDataValue = xPathNavCylindricalCoordinates.SelectSingleNode("RadiusMillimeter/MissingDataValue").ToString();
            var radiusMillimeterData = xPathNavCylindricalCoordinates.SelectSingleNode("RadiusMillimeter/Data").ToString().Split(new string[] {" ", "\r\n", "\t", ",", },
                    StringSplitOptions.RemoveEmptyEntries);

            var maxValue = -999.0;
            var count = 0;

            for (var j = 0; j < anglesCount; j++)
            {
                for (var i = 0; i < ringsCount; i++)
                {
                    // Missing cells are found by exact string equality with the MissingDataValue
                    // text, so a token must be spelled exactly like the marker, not merely equal
                    // to it in value.
                    if (cornealHeightData[count] != cornealHeightDataMissingDataValue
                        && radiusMillimeterData[count] != radiusMillimeterDataMissingDataValue)
                    {
                        var height = Convert.ToDouble(cornealHeightData[count], CultureInfo.InvariantCulture);
                        var radius = Convert.ToDouble(radiusMillimeterData[count], CultureInfo.InvariantCulture);
                        // With 256 angles, j = 128 gives 128/256 * 2π = π.
                        var angle = (j / (double)anglesCount) * Math.PI * 2.0;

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
                    }
                    // Advanced for missing and filtered cells too, which keeps the index aligned
                    // with the grid.
                    count++;
                }
            }
            
            // Heights become depths below the highest kept point: kept heights 1.2 and 0.9 give a
            // maximum of 1.2 and stored values 0.0 and about 0.3.
            foreach (var point in cylindricalCoordinatesData)
            {
                point.Height = maxValue - point.Height;
            }

            return cylindricalCoordinatesData;
        }
    }
}
