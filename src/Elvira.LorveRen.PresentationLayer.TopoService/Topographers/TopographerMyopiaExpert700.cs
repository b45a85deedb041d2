/*
 * Imports Myopia Expert 700 polar XML exports dropped into monitored directories. The flow mirrors
 * the Medmont import: a startup cleanup, a Created-event filter on ".xml", and a parse followed by
 * deletion of the file. Here the patient section has no ID, so every PatientEyeData record is
 * imported, and no refraction is read. Each record already supplies height, radius and angle as
 * three parallel token lists, which are filtered by the missing-value markers, NaN and radius 5.5.
 * Heights are kept with their sign.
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

public class TopographerMyopiaExpert700 : TopographerBase
{
  private static readonly ILog Log = LogManager.GetLogger(typeof(TopographerMyopiaExpert700));

  /// <summary>
  /// The constructor cleanup and FileCreated both read this value.
  /// </summary>
  protected virtual string ImportFileExtension => ".xml";

  public TopographerMyopiaExpert700(List<MonitoringDirectory> monitoringDirectories, TopoServiceConfigurationSection serviceConfiguration, TopographerConfigurationElement topographerConfiguration) 
    : base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
  {
    // Deletes ".xml" files already in the monitored directories, so they are never imported. An
    // error on one directory stops the cleanup for every directory after it.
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
    if (e.ChangeType == WatcherChangeTypes.Created)
    {
      // Lowercasing makes the extension check case-insensitive, and the lowercased path is what
      // gets imported and deleted.
      string filePath = e.FullPath.ToLowerInvariant();
      string extension = Path.GetExtension(filePath);

      // Any file with the ".xml" extension is parsed.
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

      // The only check is that Patient has at least one child element. No ID is read, so ClientId
      // keeps its default.
      if(clientData == null)
      {
        throw new Exception("Topographer/Exception/ImportFileInvalid");
      }

      // No refraction is read for this device, so measurements carry none.
      importData = GetMeasurementsData(xPathNav, clientData);
    }

    // Reached only when parsing succeeded and the stream is closed; a failed parse leaves the file
    // in place.
    DeleteFile(filePath);

    return importData;
  }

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
    XPathNodeIterator patientNavIter = xPathNav.Select("XMLDataPolarExportation/Patient/*");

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

      // Unlike the Medmont import, there is no ID case, so the client has only name and birth
      // date.
      switch (name)
      {
        case "LastName": clientData.LastName = patientNavIter.Current.Value; break;
        case "FirstName": clientData.FirstName = patientNavIter.Current.Value; break;
        case "BirthDate": clientData.BirthDate = patientNavIter.Current.Value; break;
      }
    }

    return clientData;
  }

  protected ImportTopographicMeasurementsModel GetMeasurementsData(XPathNavigator xPathNav, ImportTopographicMeasurementClientModel clientData)
  {
    ImportTopographicMeasurementsModel importData = new ImportTopographicMeasurementsModel();

    // The optional version attribute must be 0 or 1 when present.
    XPathNavigator version = xPathNav.SelectSingleNode("XMLDataPolarExportation/@version");
    if (version != null)
    {
      if (version.ValueAsInt < 0 || version.ValueAsInt > 1)
      {
        throw new Exception("Topographer/Exception/VersionNotSupported");
      }
    }

    XPathNodeIterator patientTestNavIter = xPathNav.Select("XMLDataPolarExportation/PatientEyeData");
    // Every PatientEyeData record is imported, because there is no patient ID to filter on.
    while (patientTestNavIter.MoveNext())
    {
      XPathNavigator eyeNav = patientTestNavIter.Current.SelectSingleNode("Eye");
      // A missing Eye element, or any value other than "right", files the record under left.
      bool isRight = eyeNav != null && string.Compare(eyeNav.Value, "right", StringComparison.OrdinalIgnoreCase) == 0;

      DateTime performed = DateTime.Now;
      XPathNavigator examDateNav = patientTestNavIter.Current.SelectSingleNode("Date");
      // TryParse uses the current culture, so which date formats are accepted depends on the
      // machine's settings. On failure, the current time is used.
      if (examDateNav != null && !DateTime.TryParse(examDateNav.InnerXml, out performed))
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

    return importData;
  }

  /// <summary>
  /// Index i ties together the i-th tokens of the height, radius and angle lists, so all three must
  /// be in the same order.
  /// </summary>
  private  IList<CylindricalCoordinateDataModel> GetCylindricalCoordinatesData(XPathNavigator xPathNavCylindricalCoordinates)
  {
    List<CylindricalCoordinateDataModel> cylindricalCoordinatesData = new List<CylindricalCoordinateDataModel>();

    int cols = xPathNavCylindricalCoordinates.SelectSingleNode("CornealHeight/Cols").ValueAsInt;
    int rows = xPathNavCylindricalCoordinates.SelectSingleNode("CornealHeight/Rows").ValueAsInt;

    string cornealMissingDataValue = xPathNavCylindricalCoordinates.SelectSingleNode("CornealHeight/MissingDataValue").ToString();
    string[] cornealData = xPathNavCylindricalCoordinates.SelectSingleNode("CornealHeight/Data").ToString().Split(new string[] { " ", "\r\n", "\t", "," }, StringSplitOptions.RemoveEmptyEntries);

    string radiusMissingValue = xPathNavCylindricalCoordinates.SelectSingleNode("PolarRadius/MissingDataValue").ToString();
    string[] radiusData = xPathNavCylindricalCoordinates.SelectSingleNode("PolarRadius/Data").ToString().Split(new string[] { " ", "\r\n", "\t", "," }, StringSplitOptions.RemoveEmptyEntries);

    string angleMissingDataValue = xPathNavCylindricalCoordinates.SelectSingleNode("PolarAngle/MissingDataValue").ToString();
    string[] angleData = xPathNavCylindricalCoordinates.SelectSingleNode("PolarAngle/Data").ToString().Split(new string[] { " ", "\r\n", "\t", "," }, StringSplitOptions.RemoveEmptyEntries);

    // With 10 cols and 20 rows, the first 200 tokens of each list are read, so each list needs at
    // least that many.
    int dataCount = cols * rows;
    for (int i = 0; i < dataCount; ++i)
    {
      // A point is skipped when any of its three tokens textually equals that list's own
      // missing-value marker.
      if(cornealData[i] == cornealMissingDataValue || radiusData[i] == radiusMissingValue || angleData[i] == angleMissingDataValue)
      {
        continue;
      }

      double height = Convert.ToDouble(cornealData[i], CultureInfo.InvariantCulture);
      double radius = Convert.ToDouble(radiusData[i], CultureInfo.InvariantCulture);
      double angle = Convert.ToDouble(angleData[i], CultureInfo.InvariantCulture);

      // Tokens such as "NaN" parse to NaN under the invariant culture and are skipped here.
      if(double.IsNaN(height) || double.IsNaN(radius) || double.IsNaN(angle))
      {
        continue;
      }

      // This is the same 5.5 radius cutoff as the Medmont import, but the height is kept as read
      // rather than negated.
      if (radius < 5.5)
      {
        CylindricalCoordinateDataModel cylindricalCoordinateData = new CylindricalCoordinateDataModel()
        {
          Angle = angle,
          Height = height,
          Radius = radius
        };

        cylindricalCoordinatesData.Add(cylindricalCoordinateData);
      }
    }

    return cylindricalCoordinatesData;
  }
}
