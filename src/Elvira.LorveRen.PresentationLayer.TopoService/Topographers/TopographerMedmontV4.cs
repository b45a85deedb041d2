/*
 * Imports Medmont Studio XML export files dropped into monitored directories. A Created event for
 * a file with the configured extension passes the lowercased path to ImportData, and
 * ParseImportData is the override that reads it. It reads the patient fields and both eyes'
 * refraction, then takes each E300PatientTest with the same patient ID. Each test's corneal height
 * grid is turned into cylindrical points within radius 5.5 and filed under the left or right eye.
 * The file is deleted after a successful parse, and files of the same extension left from before
 * are deleted at construction. Three virtual names let a subclass change the extension and the eye
 * and date element names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using System.Xml.XPath;
using log4net;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers;

public class TopographerMedmontV4 : TopographerBase
{
  private static readonly ILog Log = LogManager.GetLogger(typeof(TopographerMedmontV4));

  /// <summary>
  /// The constructor cleanup and FileCreated both read this value, so an override changes which
  /// files are deleted at start and which are imported.
  /// </summary>
  protected virtual string ImportFileExtension => ".muf";

  protected virtual string EyeNodeName => "EyeType";
  
  protected virtual string ExamDateName => "EntryDate";

  public TopographerMedmontV4(List<MonitoringDirectory> monitoringDirectories, TopoServiceConfigurationSection serviceConfiguration, TopographerConfigurationElement topographerConfiguration) 
    : base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
  {
    // Files of this extension already in any monitored directory are deleted rather than imported.
    // Because the catch sits outside both loops, an error listing one directory also skips every
    // directory after it.
    try
    {
      foreach (MonitoringDirectory monitoringDirectory in monitoringDirectories)
      {
        foreach (string filePath in Directory.GetFiles(monitoringDirectory.Path, "*"+ImportFileExtension))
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
    // Only creation events are handled; renames and changes to existing files are ignored.
    if (e.ChangeType == WatcherChangeTypes.Created)
    {
      // Lowercasing the whole path makes the extension check case-insensitive, so "SCAN.MUF"
      // yields ".muf" and matches. The lowercased path is also the one imported and later deleted.
      string filePath = e.FullPath.ToLowerInvariant();
      string extension = Path.GetExtension(filePath);

      // Only the whole configured extension goes on to parsing.
      if(ImportFileExtension != extension)
      {
        return;
      }

      ImportData(filePath);
    }
  }

  protected override ImportTopographicMeasurementsModel ParseImportData(string filePath)
  {
    ImportTopographicMeasurementsModel importData;
    
    using (FileStream fileStream = FileHelper.ReadFile(filePath, 10))
    using (XmlReader reader = XmlReader.Create(fileStream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
    {
      XPathDocument doc = new XPathDocument(reader);
      XPathNavigator xPathNav = doc.CreateNavigator();

      ImportTopographicMeasurementClientModel clientData = GetClientData(xPathNav);

      // A file with no Patient children or an empty ID throws here, before DeleteFile, so it stays
      // on disk.
      if(clientData == null || string.IsNullOrEmpty(clientData.ClientId))
      {
        throw new Exception("Topographer/Exception/ImportFileInvalid");
      }

      // Either eye's refraction may be null; each measurement later takes the one matching its
      // eye.
      ImportTopographicMeasurementRefractionModel refractionData = GetRefractionData(xPathNav, right: false);
      ImportTopographicMeasurementRefractionModel rightRefractionData = GetRefractionData(xPathNav, right: true);

      importData = GetMeasurementsData(xPathNav, clientData, refractionData, rightRefractionData);
    }

    // Runs only after parsing succeeded and after the using block has closed the stream, so the
    // file handle is already released.
    DeleteFile(filePath);

    return importData;
  }

  /// <summary>
  /// Failures are logged and swallowed, so a locked file aborts neither the import nor the startup
  /// cleanup.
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

  protected ImportTopographicMeasurementClientModel GetClientData(XPathNavigator xPathNav)
  {
    // Selects every child element of Patient. Zero matches, meaning no Patient element or an empty
    // one, returns null, and ParseImportData rejects the file.
    XPathNodeIterator patientNavIter = xPathNav.Select("MedmontStudioExportFile/Patient/*");

    if (patientNavIter.Count == 0)
    {
      return null;
    }

    ImportTopographicMeasurementClientModel clientData = new ImportTopographicMeasurementClientModel();

    while (patientNavIter.MoveNext())
    {
      string name = patientNavIter.Current.Name;
      if (string.IsNullOrEmpty(name))
      {
        continue;
      }

      // Only these four names are read and others are ignored. If a name repeats, the last value
      // wins.
      switch (name)
      {
        case "ID": clientData.ClientId = patientNavIter.Current.Value; break;
        case "LastName": clientData.LastName = patientNavIter.Current.Value; break;
        case "FirstName": clientData.FirstName = patientNavIter.Current.Value; break;
        case "BirthDate": clientData.BirthDate = patientNavIter.Current.Value; break;
      }
    }

    return clientData;
  }

  protected ImportTopographicMeasurementsModel GetMeasurementsData(XPathNavigator xPathNav, ImportTopographicMeasurementClientModel clientData, ImportTopographicMeasurementRefractionModel leftRefractionData, ImportTopographicMeasurementRefractionModel rightRefractionData)
  {
    ImportTopographicMeasurementsModel importData = new ImportTopographicMeasurementsModel();

    // The version attribute is optional; when present it must be 2 or 3. A non-integer value
    // throws from ValueAsInt.
    XPathNavigator version = xPathNav.SelectSingleNode("MedmontStudioExportFile/@version");
    if (version != null)
    {
      if (version.ValueAsInt < 2 || version.ValueAsInt > 3)
      {
        throw new Exception("Topographer/Exception/VersionNotSupported");
      }
    }

    CultureInfo usCulture = new CultureInfo("en-US");

    XPathNodeIterator patientTestNavIter = xPathNav.Select("MedmontStudioExportFile/E300PatientTest");
    while (patientTestNavIter.MoveNext())
    {
      XPathNavigator clientIdNav = patientTestNavIter.Current.SelectSingleNode("PatientID");
      // Tests for another patient ID are skipped. The match is an exact text comparison of the
      // node's InnerXml.
      if (clientIdNav != null && clientIdNav.InnerXml == clientData.ClientId)
      {
        XPathNavigator eyeNav = patientTestNavIter.Current.SelectSingleNode(EyeNodeName);
        // Only "right", in any case, selects the right eye; any other value, or a missing element,
        // files the test under left.
        bool isRight = eyeNav != null && string.Compare(eyeNav.Value, "right", StringComparison.OrdinalIgnoreCase) == 0;

        DateTime performed = DateTime.Now;
        XPathNavigator examDateNav = patientTestNavIter.Current.SelectSingleNode(ExamDateName);
        // The date must match "MM/dd/yyyy HH:mm:ss" exactly in en-US. A missing or unparsable date
        // falls back to the current time.
        if (examDateNav != null && !DateTime.TryParseExact(examDateNav.InnerXml, "MM/dd/yyyy HH:mm:ss", usCulture, DateTimeStyles.None, out performed))
        {
          performed = DateTime.Now;
        }

        XPathNavigator dataNav = patientTestNavIter.Current.SelectSingleNode("Data");
        IList<CylindricalCoordinateDataModel> cylindricalCoordinatesData = GetCylindricalCoordinatesData(dataNav);

        ImportTopographicMeasurementModel measurementData = new ImportTopographicMeasurementModel()
        {
          Performed = performed,
          TopographerModel = Model.ToString(),
          TopographerName = Name,
          ClientData = clientData,
          RefractionData = isRight ? rightRefractionData : leftRefractionData,
          CylindricalCoordinatesData = cylindricalCoordinatesData
        };

        if (isRight)
        {
          importData.RightMeasurements.Add(measurementData);
        }
        else
        {
          importData.LeftMeasurements.Add(measurementData);
        }
      }
    }

    return importData;
  }

  /// <summary>
  /// Turns the CornealHeight grid into polar points. X steps across rows from xLow to xHigh and Y
  /// across cols from yLow to yHigh, and the Data tokens are read with row varying fastest inside
  /// each column.
  /// </summary>
  private IList<CylindricalCoordinateDataModel> GetCylindricalCoordinatesData(XPathNavigator xPathNavCylindricalCoordinates)
  {
    List<CylindricalCoordinateDataModel> cylindricalCoordinatesData = new List<CylindricalCoordinateDataModel>();

    int rows = xPathNavCylindricalCoordinates.SelectSingleNode("CornealHeight/Rows").ValueAsInt;
    int cols = xPathNavCylindricalCoordinates.SelectSingleNode("CornealHeight/Cols").ValueAsInt;

    double xLow = XmlConvert.ToDouble(xPathNavCylindricalCoordinates.SelectSingleNode("CornealHeight/WorldCoords/Low/X").ToString());
    double yLow = XmlConvert.ToDouble(xPathNavCylindricalCoordinates.SelectSingleNode("CornealHeight/WorldCoords/Low/Y").ToString());
    double xHigh = XmlConvert.ToDouble(xPathNavCylindricalCoordinates.SelectSingleNode("CornealHeight/WorldCoords/High/X").ToString());
    double yHigh = XmlConvert.ToDouble(xPathNavCylindricalCoordinates.SelectSingleNode("CornealHeight/WorldCoords/High/Y").ToString());

    string missingDataValue = xPathNavCylindricalCoordinates.SelectSingleNode("CornealHeight/MissingDataValue").ToString();
    string[] heightData = xPathNavCylindricalCoordinates.SelectSingleNode("CornealHeight/Data").ToString().Split(new string[] { " ", "\r\n", "\t", "," }, StringSplitOptions.RemoveEmptyEntries);

    // With xLow -6, xHigh 6 and 13 rows, deltaX is 12 / 12 = 1, so row 0 sits at x -6 and row 12
    // at x 6.
    double deltaX = (xHigh - xLow) / (rows - 1);
    double deltaY = (yHigh - yLow) / (cols - 1);

    int index = 0;
    for (int col = 0; col < cols; col++)
    {
      double y = yLow + deltaY * col;
      // Coordinates within 0.01 of zero are set to 1e-8. The grid centre therefore gets angle
      // Atan2(1e-8, 1e-8) = π/4 and a radius of about 1.41e-8.
      if (Math.Abs(y) < 0.01)
      {
        y = 0.00000001;
      }

      for (int row = 0; row < rows; row++)
      {
        // The missing-value test compares token text, so a value is skipped only if its text
        // equals MissingDataValue. The index still advances below, which keeps later tokens
        // aligned with their grid positions.
        if (heightData[index] != missingDataValue)
        {
          double x = xLow + deltaX * row;
          if (Math.Abs(x) < 0.01)
          {
            x = 0.00000001;
          }

          double angle = Math.Atan2(y, x);
          double height = Convert.ToDouble(heightData[index], CultureInfo.InvariantCulture);
          double radius = Math.Sqrt(x * x + y * y);

          // Points at radius 5.5 or more are dropped. A grid corner at (-6, -6) has radius about
          // 8.49 and is discarded.
          if (radius < 5.5)
          {
            // Height is stored negated, unlike the MyopiaExpert700 import, which keeps the sign.
            CylindricalCoordinateDataModel cylindricalCoordinateData = new CylindricalCoordinateDataModel()
            {
              Angle = angle,
              Height = -height,
              Radius = radius
            };

            cylindricalCoordinatesData.Add(cylindricalCoordinateData);
          }
        }

        ++index;
      }
    }

    return cylindricalCoordinatesData;
  }

  protected ImportTopographicMeasurementRefractionModel GetRefractionData(XPathNavigator xPathNav, bool right)
  {
    // Reads Patient/Refraction/Right or Patient/Refraction/Left.
    XPathNodeIterator refractionNodeIter = xPathNav.Select("MedmontStudioExportFile/Patient/Refraction/" + (right ? "Right" : "Left"));

    if (refractionNodeIter.Count == 0)
    {
      return null;
    }

    // Only the first matching element is used when several exist.
    refractionNodeIter.MoveNext();

    XPathNavigator sphere = refractionNodeIter.Current.SelectSingleNode("Sphere");
    XPathNavigator cylinder = refractionNodeIter.Current.SelectSingleNode("Cylinder");
    XPathNavigator axis = refractionNodeIter.Current.SelectSingleNode("Axis");

    // All three values must be present; otherwise the eye has no refraction data.
    if (sphere != null && cylinder != null && axis != null)
    {
      // Cylinder is forced to zero or below, so 1.25 and -1.25 both become -1.25. Casting to int
      // truncates the axis, so 90.7 becomes 90.
      return new ImportTopographicMeasurementRefractionModel()
      {
        Sphere = (decimal?)XmlConvert.ToDouble(sphere.Value),
        Cylinder = (decimal?)(Math.Abs(XmlConvert.ToDouble(cylinder.Value)) * -1),
        Axis = (int?)XmlConvert.ToDouble(axis.Value)
      };
    }

    return null;
  }
}
