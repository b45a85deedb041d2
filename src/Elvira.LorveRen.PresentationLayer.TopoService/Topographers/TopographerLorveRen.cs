/*
 * Imports topography measurements that arrive as XML files with the import extension in monitored
 * directories. On startup the constructor clears leftover import files. After that, each created
 * file whose extension matches is passed to the base class's ImportData, and ParseImportData reads
 * it with XPath. Client details are read once per file, and the same client object is attached to
 * every measurement. Each measurement node yields a date, refraction data and a list of
 * cylindrical points, and is sorted into the right or left list; the file is deleted only after
 * parsing succeeds.
 */
using System;
using System.Collections.Generic;
using System.IO;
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

		/// <summary>
		/// Entries are logged under the TopoService type's logger, not under this class.
		/// </summary>
		private static readonly ILog Log = LogManager.GetLogger(typeof(TopoService));

		#region Constructors

		/// <summary>
		///     Constructor TopographerLorveRen.
		///     Deletes left over import files from the monitoring directories
		/// </summary>
		public TopographerLorveRen(
			List<MonitoringDirectory> monitoringDirectories,
			TopoServiceConfigurationSection serviceConfiguration,
			TopographerConfigurationElement topographerConfiguration)
			: base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
		{
			// One try wraps every directory, so an exception from Directory.GetFiles, such as for
			// a path that does not exist, ends the cleanup for that directory and all those after
			// it. The exception is only written to the console, and construction still completes.
			try
			{
				// Empty directorys with left over .dat files
				foreach (MonitoringDirectory directory in monitoringDirectories)
				{
					foreach (string file in Directory.GetFiles(directory.Path, "*" + ImportFileExtension))
					{
						DeleteFile(file);
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Kept lowercase because FileCreated lowercases the path before comparing, so a file
		/// ending in ".DAT" still matches.
		/// </summary>
		protected string ImportFileExtension => ".dat";
		#endregion

		#region TopographerBase

		/// <summary>
		///     Partial implementation of TopographerBase.SupportsDirectoryMonitoring => true.
		///     LorveRen topographers MUST monitor an import-directory
		/// </summary>
		public override bool SupportsDirectoryMonitoring()
		{
			return true;
		}

		/// <summary>
		///     Partial implementation of TopographerBase.SupportsMeasurementSelection => false.
		///     LorveRen topographers MUST NOT select from a list of measurements.
		/// </summary>
		public override bool SupportsMeasurementSelection()
		{
			return false;
		}

		/// <summary>
		///     Partial implementation of TopographerBase.FileCreated.
		///     Handles the file-creation event from FileWatcher
		/// </summary>
		///
		protected override void FileCreated(object sender, FileSystemEventArgs e)
		{
			// Any change type other than creation returns without importing.
			if (e.ChangeType != WatcherChangeTypes.Created)
			{
				return;
			}

			// The lowercased path, not the original casing, is what reaches ImportData.
			string fullPath = e.FullPath.ToLowerInvariant();
			string ext = Path.GetExtension(fullPath);

			if (ImportFileExtension != ext)
			{
				return;
			}

			ImportData(fullPath);
		}

		/// <summary>
		/// Reads a given import file and return ImportTopographicMeasurementsModel
		/// </summary>
		/// <param name="filePath">Path to import file</param>
		/// <exception cref="Exception">On error</exception>
		/// <returns>ImportTopographicMeasurementsModel</returns>
		protected override ImportTopographicMeasurementsModel ParseImportData(string filePath)
		{
			ImportTopographicMeasurementsModel import;

			using (FileStream fileStream = FileHelper.ReadFile(filePath, 10))
			{
				XPathDocument xPathDoc = new XPathDocument(fileStream);

				XPathNavigator xPathNav = xPathDoc.CreateNavigator();

				// Get clientData
				ImportTopographicMeasurementClientModel clientData = GetClientData(xPathNav);

				// A file with no child elements under lorveren/client is rejected with an
				// exception and is left on disk, because the delete further down is never reached.
				if (clientData == null)
				{
					throw new Exception("Topographer/Exception/ImportFileInvalid");
				}

				// Get the query result
				import = GetMeasurementsData(xPathNav, clientData);
			}

			// Runs after the using block has closed the stream. DeleteFile swallows its own
			// errors, so a file that cannot be deleted still yields a result.
			DeleteFile(filePath);

			return import;
		}

		#endregion TopographerBase

		#region Local methods

		/// <summary>
		/// Failures are written to the console instead of thrown, which lets both the constructor's
		/// cleanup and ParseImportData continue.
		/// </summary>
		private static void DeleteFile(string filePath)
		{
			try
			{
				File.Delete(filePath);
				Console.WriteLine("Deleted file '{0}'", filePath);
			}
			catch (Exception ex)
			{
				Console.WriteLine("Deleting file '{0}' is failed", filePath);
				Console.WriteLine(ex);
			}
		}

		/// <summary>
		/// Parse client data
		/// </summary>
		/// <returns>Client data</returns>
		protected ImportTopographicMeasurementClientModel GetClientData(XPathNavigator xPathNav)
		{
			// Selects only the direct children of the client element; if there are none, the
			// caller treats the file as invalid.
			XPathNodeIterator clientInfoXPathNodeIterator = xPathNav.Select("lorveren/client/*");
			if (clientInfoXPathNodeIterator.Count == 0)
			{
				return null;
			}

			ImportTopographicMeasurementClientModel clientData = new ImportTopographicMeasurementClientModel();

			// Process node
			while (clientInfoXPathNodeIterator.MoveNext())
			{
				string key = clientInfoXPathNodeIterator.Current.Name;

				if (string.IsNullOrEmpty(key))
				{
					continue;
				}

				// Unrecognised element names are ignored, and a repeated name overwrites the
				// earlier value. An absent element leaves its property unset, and BirthDate is
				// stored as raw text, not parsed.
				switch (key)
				{
					case "name":
						clientData.LastName = clientInfoXPathNodeIterator.Current.Value;
						break;
					case "firstname":
						clientData.FirstName = clientInfoXPathNodeIterator.Current.Value;
						break;
					case "dob":
						clientData.BirthDate = clientInfoXPathNodeIterator.Current.Value;
						break;
				}
			}
			return clientData;
		}

		/// <summary>
		/// Treats the value as a count of days, including fractions, after a fixed base date in
		/// local time; for example, 1.5 gives the base date plus 36 hours.
		/// </summary>
		private static DateTime GetDateTimeFromVal(double ticks)
		{
			DateTime bday = new DateTime(1899, 12, 30, 0, 0, 0, DateTimeKind.Local);
			return bday.AddDays(ticks);
		}


		/// <summary>
		/// Parse import data and return a ImportTopographicMeasurementsModel
		/// </summary>
		/// <returns>ImportTopographicMeasurementsModel with right,left, both or none TopographeMeasurementsmodels</returns>
		protected ImportTopographicMeasurementsModel GetMeasurementsData(XPathNavigator xPathNav, ImportTopographicMeasurementClientModel clientData)
		{
			// Init
			ImportTopographicMeasurementsModel import = new ImportTopographicMeasurementsModel();

			XPathNodeIterator xPathNodeIterator = xPathNav.Select("lorveren/client/measuredata/measurement");

			while (xPathNodeIterator.MoveNext()) // For each measurement
			{
				// Get eye data
				XPathNavigator eyeXPathNav = xPathNodeIterator.Current.SelectSingleNode("odos");
				// Only an odos value equal to "200" (case ignored) marks the right eye. Any other
				// value, or no odos node, sends the measurement to the left list.
				bool isRight = eyeXPathNav != null && String.Compare(eyeXPathNav.Value, "200", StringComparison.OrdinalIgnoreCase) == 0;

				// Get date
				DateTime dateVal = DateTime.Now;
				// A measurement without a date node keeps the current time set just above.
				XPathNavigator dataXPathNav = xPathNodeIterator.Current.SelectSingleNode("date");
				if (dataXPathNav != null)
				{
					string dataValString = dataXPathNav.InnerXml;

					// Formats are tried in order: day-month-year, then the same with a 12-hour
					// time and AM/PM, then every pattern of the current culture, then a number of
					// days via GetDateTimeFromVal. Each failed TryParseExact overwrites dateVal,
					// so only the last successful step counts; if all fail, the current time is
					// used and a warning is logged.
					if (!DateTime.TryParseExact(dataValString, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture
							, System.Globalization.DateTimeStyles.None, out dateVal))
					{
						if (!DateTime.TryParseExact(dataValString, "dd-MM-yyyy hh:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture
								, System.Globalization.DateTimeStyles.None, out dateVal))
						{
							System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;
							string[] ciFormat = ci.DateTimeFormat.GetAllDateTimePatterns();

							if (!DateTime.TryParseExact(dataValString, ciFormat, ci, System.Globalization.DateTimeStyles.None, out dateVal))
							{
								try
								{
									dateVal = GetDateTimeFromVal(XmlConvert.ToDouble(dataValString));
								}
								catch (Exception)
								{
									dateVal = DateTime.Now;
									Log.Warn("ImportFile: Failed to parse date: " + dataValString);
								}
							}
						}
					}
				}

				// Get refraction
				ImportTopographicMeasurementRefractionModel refraction = GetRefractionData(xPathNodeIterator.Current);

				// Get cylindrical coordinates
				XPathNavigator xPathNavCylindricalCoordinates = xPathNodeIterator.Current.SelectSingleNode("hdata");
				// A missing hdata node gives an empty list rather than null.
				IList<CylindricalCoordinateDataModel> cylindricalCoordinatesData = GetCylindricalCoordinatesData(xPathNavCylindricalCoordinates);

				// clientData is the same instance for every measurement in the file, so a change
				// made through one measurement shows on all of them.
				ImportTopographicMeasurementModel measurement = new ImportTopographicMeasurementModel
				{
					Performed = dateVal,
					TopographerModel = Model.ToString(),
					TopographerName = Name,
					ClientData = clientData,
					RefractionData = refraction,
					CylindricalCoordinatesData = cylindricalCoordinatesData
				};

				if (isRight)
				{
					import.RightMeasurements.Add(measurement);
				}
				else
				{
					import.LeftMeasurements.Add(measurement);
				}
			}
			return import;
		}

		private IList<CylindricalCoordinateDataModel> GetCylindricalCoordinatesData(XPathNavigator xPathNavCylindricalCoordinates)
		{
			List<CylindricalCoordinateDataModel> cylindricalCoordinatesData = new List<CylindricalCoordinateDataModel>();
			// A measurement without height data has no points.
			if (xPathNavCylindricalCoordinates == null)
			{
				return cylindricalCoordinatesData;
			}
			XPathNodeIterator cylindricalCoordinateXPathNodeIterator = xPathNavCylindricalCoordinates.Select("point");
			while (cylindricalCoordinateXPathNodeIterator.MoveNext())
			{
				// alpha is kept as read, while h and rho are each multiplied by 5.5; for example,
				// rho 0.4 becomes 2.2.
				CylindricalCoordinateDataModel cylindricalCoordinate = new CylindricalCoordinateDataModel
				{
					Angle = XmlConvert.ToDouble(cylindricalCoordinateXPathNodeIterator.Current.GetAttribute("alpha", "")),
					Height = XmlConvert.ToDouble(cylindricalCoordinateXPathNodeIterator.Current.GetAttribute("h", "")) * 5.5,
					Radius = XmlConvert.ToDouble(cylindricalCoordinateXPathNodeIterator.Current.GetAttribute("rho", "")) * 5.5
				};
				cylindricalCoordinatesData.Add(cylindricalCoordinate);
			}

			return cylindricalCoordinatesData;
		}

		/// <summary>
		/// Parse Refraction data
		/// </summary>
		/// <returns>Refraction data</returns>
		protected ImportTopographicMeasurementRefractionModel GetRefractionData(XPathNavigator xPathNav)
		{
			// Called with the measurement node itself, so the refraction values are read from its
			// direct children.
			if (xPathNav == null)
			{
				return null;
			}

			XPathNavigator sphereXPathNav = xPathNav.SelectSingleNode("power");
			XPathNavigator cylinderXPathNav = xPathNav.SelectSingleNode("cyl");
			XPathNavigator axisXPathNav = xPathNav.SelectSingleNode("ax");
			XPathNavigator diaXPathNav = xPathNav.SelectSingleNode("corneadia");

			// All four of power, cyl, ax and corneadia must be present; if any is missing, the
			// measurement carries no refraction data at all.
			if (sphereXPathNav != null && cylinderXPathNav != null && axisXPathNav != null && diaXPathNav != null)
			{
				// The cast truncates Axis toward zero, so 12.7 becomes 12. XmlConvert reads
				// invariant-format numbers, so a comma decimal separator throws.
				return new ImportTopographicMeasurementRefractionModel
				{
					Sphere = Convert.ToDecimal(XmlConvert.ToDouble(sphereXPathNav.Value)),
					Cylinder = Convert.ToDecimal(XmlConvert.ToDouble(cylinderXPathNav.Value)),
					Axis = (int)XmlConvert.ToDouble(axisXPathNav.Value),
					CorneaDiameter = Convert.ToDecimal(XmlConvert.ToDouble(diaXPathNav.Value))
				};
			}
			return null;
		}

		#endregion local methods

	}
}
