/*
 * Imports a MediWorks .mwf export as soon as it appears in a watched folder, reading it as XML
 * whose root is either Dea520ExportFile or ScansysExportFile. Patient fields come from the Patient
 * element and must include an ID. Each case element becomes one measurement for the right or left
 * eye, with an exam time and a height map. The map's grid of heights is turned into angle, radius
 * and relative height per point. The export file is deleted once parsed, and the constructor
 * deletes .mwf files already present in the watched folders.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using log4net;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    /// <summary>
    /// Topographer class for 'MediWorks Dea520' topographer
    /// </summary>
    public class TopographerMediWorksDea520 : TopographerBase
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(TopographerMediWorksDea520));

        private const string ImportFileExtension = ".mwf";

        /// <summary>
        /// Initializes a new instance of the <see cref="TopographerMediWorksDea520"/> class.
        /// </summary>
        /// <param name="monitoringDirectories">The monitoring directories.</param>
        /// <param name="serviceConfiguration">The service configuration.</param>
        /// <param name="topographerConfiguration">The topographer instance configuration.</param>
        public TopographerMediWorksDea520(
            List<MonitoringDirectory> monitoringDirectories,
            TopoServiceConfigurationSection serviceConfiguration,
            TopographerConfigurationElement topographerConfiguration)
            : base(
                monitoringDirectories,
                serviceConfiguration,
                topographerConfiguration)
        {
            // Only .mwf files at the top level of each folder are removed, not subfolders. An
            // exception while listing one folder ends the sweep for the rest, while per-file
            // failures are absorbed by DeleteFile.
            try
            {
                //Delete old export files
                string[] filePaths;
                foreach (MonitoringDirectory monitoringDirectoryConfiguration in monitoringDirectories)
                {
                    filePaths = Directory.GetFiles(monitoringDirectoryConfiguration.Path, "*.mwf");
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
            // The path is lowercased before the extension test, so ".MWF" also matches; only the
            // whole extension passes.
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
            ImportTopographicMeasurementsModel result;
            // The using block ends before DeleteFile runs, so the stream is already closed when
            // the file is deleted.
            using (FileStream importFileStream = FileHelper.ReadFile(filePath, 10))
            {
                //parse the import file for measurements data
                var xPathDoc = new XPathDocument(importFileStream);
                XPathNavigator xPathNav = xPathDoc.CreateNavigator();


                // read client data
                ImportTopographicMeasurementClientModel clientData = GetClientData(xPathNav);
                // A Patient element without an ID child, or with an empty one, rejects the file,
                // and the exception skips the deletion below, leaving the file in place.
                if (clientData == null || string.IsNullOrEmpty(clientData.ClientId))
                    throw new Exception("Topographer/Exception/ImportFileInvalid");

                result = GetMeasurementsData(xPathNav, clientData);
            }

            // Reached only after parsing succeeded; a failed delete is logged by DeleteFile and
            // the parsed result is still returned.
            DeleteFile(filePath);

            return result;
        }

        /// <summary>
        /// Errors are logged and swallowed, so a failed delete never fails the constructor sweep or
        /// an import.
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
        /// Gets <see cref="ImportTopographicMeasurementClientModel"/> from report data from given <param name="xPathNav"/>
        /// </summary>
        /// <param name="xPathNav"></param>
        /// <returns>Returns <see cref="ImportTopographicMeasurementClientModel"/> containing the client data found in the import file</returns>
        protected ImportTopographicMeasurementClientModel GetClientData(XPathNavigator xPathNav)
        {
            // The union lets one query serve both root names by selecting the child elements of
            // Patient; a missing or empty Patient element makes the method return null.
            XPathNodeIterator xPathNit = xPathNav.Select("Dea520ExportFile/Patient/* | ScansysExportFile/Patient/*");
            if (xPathNit.Count == 0)
                return null;

            var clientData = new ImportTopographicMeasurementClientModel();
            while (xPathNit.MoveNext())
            {
                if (xPathNit.Current != null)
                {
                    string fieldName = xPathNit.Current.Name;
                    if (!string.IsNullOrEmpty(fieldName))
                    {
                        // Element names match case-sensitively. Unrecognised fields are ignored,
                        // and a repeated field keeps its last value. BirthDate is copied as raw
                        // text without parsing.
                        switch (fieldName)
                        {
                            case "ID":
                                clientData.ClientId = xPathNit.Current.Value;
                                break;
                            case "LastName":
                                clientData.LastName = xPathNit.Current.Value;
                                break;
                            case "FirstName":
                                clientData.FirstName = xPathNit.Current.Value;
                                break;
                            case "DateofBirth":
                                clientData.BirthDate = xPathNit.Current.Value;
                                break;
                        }
                    }
                }
            }

            return clientData;
        }

        /// <summary>
        /// Gets <see cref="ImportTopographicMeasurementsModel"/> from the import file report data from given <param name="xPathNav"/>
        /// </summary>
        /// <param name="xPathNav"></param>
        /// <param name="clientData"></param>
        /// <returns></returns>
        protected ImportTopographicMeasurementsModel GetMeasurementsData(XPathNavigator xPathNav, ImportTopographicMeasurementClientModel clientData)
        {
            var result = new ImportTopographicMeasurementsModel();

            // The version attribute is optional. When present it must be the integer 0 or 1; a
            // non-integer value makes ValueAsInt throw before the range check.
            XPathNavigator xPathNavVersion = xPathNav.SelectSingleNode("Dea520ExportFile/@version | ScansysExportFile/@version");
            if (xPathNavVersion != null)
            {
                if (xPathNavVersion.ValueAsInt < 0 || xPathNavVersion.ValueAsInt > 1)
                    throw new Exception("Topographer/Exception/VersionNotSupported");
            }

            // Each case element under either root becomes one measurement; a file with none yields
            // a model with both eye lists empty.
            XPathNodeIterator xPathNit = xPathNav.Select("Dea520ExportFile/Dea520Case | ScansysExportFile/ScansysCase");

            while (xPathNit.MoveNext())
            {
                if (xPathNit.Current != null)
                {
                    XPathNavigator xPathNavEye = xPathNit.Current.SelectSingleNode("EyeType");
                    // Only an EyeType equal to "right", ignoring case, counts as the right eye; a
                    // missing element or any other text puts the measurement on the left.
                    bool isRightEye = xPathNavEye != null && String.Compare(xPathNavEye.Value, "right", StringComparison.OrdinalIgnoreCase) == 0;


                    DateTime importDate = DateTime.Now;
                    XPathNavigator xPathNavExamDate = xPathNit.Current.SelectSingleNode("CheckDate");
                    // The exam time must match MM/dd/yyyy HH:mm:ss exactly in the invariant
                    // culture, read from the element's inner XML. A failed TryParseExact writes
                    // DateTime.MinValue into importDate, hence the reset to the current time; a
                    // missing element keeps the time set above.
                    if (xPathNavExamDate != null && !DateTime.TryParseExact(xPathNavExamDate.InnerXml, "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None,
                                                                            out importDate))
                        importDate = DateTime.Now;



                    XPathNavigator xPathNavCylindricalCoordinates = xPathNit.Current.SelectSingleNode("Data/Map");
                    IList<CylindricalCoordinateDataModel> cylindricalCoordinateData = GetCylindricalCoordinatesData(xPathNavCylindricalCoordinates);

                    // Every measurement in the file shares the same clientData instance.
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
            }

            return result;
        }

        /// <summary>
        /// Gets the corneal height data from given navigator at xml location Map
        /// </summary>
        /// <param name="xPathNavCylindricalCoordinates">The navigator at node Map.</param>
        /// <returns></returns>
        private IList<CylindricalCoordinateDataModel> GetCylindricalCoordinatesData(XPathNavigator xPathNavCylindricalCoordinates)
        {
            // A null map navigator yields an empty list rather than an error.
            var result = new List<CylindricalCoordinateDataModel>();

            if (xPathNavCylindricalCoordinates != null)
            {
                // 1. Collect the data from XML
                int? yRows = xPathNavCylindricalCoordinates.SelectSingleNode("CornealHeight/Rows")?.ValueAsInt;
                // Rows, Cols and all four WorldCoords values must be present. A missing coordinate
                // node throws when ToString is called on it, and a missing count leaves the
                // nullable step arithmetic null, so its cast to double throws.
                int? xCols = xPathNavCylindricalCoordinates.SelectSingleNode("CornealHeight/Cols")?.ValueAsInt;
                double worldCoordsLowX = XmlConvert.ToDouble((xPathNavCylindricalCoordinates.SelectSingleNode("CornealHeight/WorldCoords/Low/X")).ToString());
                double worldCoordsLowY = XmlConvert.ToDouble((xPathNavCylindricalCoordinates.SelectSingleNode("CornealHeight/WorldCoords/Low/Y")).ToString());

                double worldCoordsHighX = XmlConvert.ToDouble((xPathNavCylindricalCoordinates.SelectSingleNode("CornealHeight/WorldCoords/High/X")).ToString());
                double worldCoordsHighY = XmlConvert.ToDouble((xPathNavCylindricalCoordinates.SelectSingleNode("CornealHeight/WorldCoords/High/Y")).ToString());
                // Invalid samples are found by exact text comparison with this marker, so a token
                // must be spelled just like InvalidDataValue to be skipped.
                string invalidDataValue = xPathNavCylindricalCoordinates.SelectSingleNode("CornealHeight/InvalidDataValue")?.ToString();
                // Tokens may be separated by spaces, tabs, CRLF breaks or commas, and empty
                // entries are dropped, leaving one token per grid cell in file order.
                string[] cornealHeights = xPathNavCylindricalCoordinates.SelectSingleNode("CornealHeight/Data")?.ToString().Split(new [] { " ", "\r\n", "\t", ","}, StringSplitOptions.RemoveEmptyEntries);

                // 2. Compute the Map data - Cylindrical Coordinates (R, H, Alpha)
                double xDiv = (worldCoordsHighX - worldCoordsLowX) / (double)(yRows - 1);
                // The X step spreads the X span over yRows samples and the Y step spreads the Y
                // span over xCols samples, e.g. Low X -6, High X 6 and 121 rows give 12 / 120 =
                // 0.1.
                double yDiv = (worldCoordsHighY - worldCoordsLowY) / (double)(xCols - 1);
                double max = -999;

                // i walks the flat token array across both loops and advances once per cell, kept
                // or not, so tokens stay aligned with grid positions; the array needs at least
                // xCols × yRows tokens.
                int i = 0;
                // The outer loop fixes the Y coordinate and the inner loop steps X, so tokens are
                // read column by column.
                for (int x = 0; x < xCols; x++)
                {
                    double yWorldCoord = worldCoordsLowY + (yDiv * x);
                    // With both coordinates replaced, the centre cell gets radius about 1.4e-8,
                    // and Atan2 of two equal positive values gives π/4.
                    if (Math.Abs(yWorldCoord) < 0.01) 
                        yWorldCoord = 0.00000001; // we don't want yCoord to be zero
                    for (int y = 0; y < yRows; y++)
                    {
                        if (cornealHeights[i] != invalidDataValue)
                        {
                            double xWorldCoord = worldCoordsLowX + (xDiv * y);
                            if (Math.Abs(xWorldCoord) < 0.01) 
                                xWorldCoord = 0.00000001; // we don't want xCoord to be zero
                            // - Angle is atan of y/x
                            double angle = Math.Atan2(yWorldCoord, xWorldCoord);
                            // - Height is the value in the file
                            double height = Convert.ToDouble(cornealHeights[i], CultureInfo.InvariantCulture);
                            // - Radius is the length from the center to a position (x,y)
                            double radius = Math.Sqrt((xWorldCoord * xWorldCoord) + (yWorldCoord * yWorldCoord));

                            // 3. Populate the result
                            if (!double.IsNaN(height) && !double.IsNaN(radius) && !Double.IsNaN(angle) && radius < 5.5)
                            {
                                // Only points with no NaN and a radius below 5.5 are kept and
                                // count toward the maximum; a token Convert cannot read as a
                                // number throws and fails the whole import.
                                if (height > max)
                                {
                                    max = height;
                                }
                                var ccData = new CylindricalCoordinateDataModel()
                                {
                                    Angle = angle,
                                    Height = height,
                                    Radius = radius
                                };
                                result.Add(ccData);

                            }
                        }
                        i++;
                    }
                }
                // We need to reverse the map since the 0 is at 0 and others value increase in the bad direction
                foreach (CylindricalCoordinateDataModel cylindricalCoordinateData in result)
                    cylindricalCoordinateData.Height = -(cylindricalCoordinateData.Height - max);

            }
            // Heights are now depths below the highest kept point, e.g. heights 0.02 and -0.03
            // give max 0.02 and results 0 and 0.05.
            return result;
        }
        #endregion
    }
}
