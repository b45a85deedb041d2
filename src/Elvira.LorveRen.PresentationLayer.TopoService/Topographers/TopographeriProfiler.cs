using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.ServiceModel;
using System.Linq;
using log4net;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.iProfiler;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;


namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
	/// <summary>
	/// Instrument details:
	///
	/// To begin:
	/// The iProfiler application has to be running on the configured host.
	///
	/// The iProfiler web service is reached over https on port 8036
	/// with the user iProfPublicUser; measurements of data type Topo are listed and imported.
	/// </summary>
	public class TopographeriProfiler : TopographerBase
	{

		private static readonly ILog Log = LogManager.GetLogger(typeof(TopoService));
		#region Constructors

		/// <summary>
		///     Constructor TopographeriProfiler.
		///     Checks that a host name is configured, creates the service binding
		/// </summary>
		public TopographeriProfiler(
			List<MonitoringDirectory> monitoringDirectories,
			TopoServiceConfigurationSection serviceConfiguration,
			TopographerConfigurationElement topographerConfiguration)
			: base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
		{
			if (string.IsNullOrEmpty(TopographerConfiguration.Hostname))
			{
				throw new Exception("Topographer/Exception/NoHostNameDefined");
			}

			CreateServiceBinding();
		}

		#endregion

		#region TopographerBase

		/// <summary>
		///     Partial implementation of TopographerBase.SupportsDirectoryMonitoring => false.
		///     iProfiler topographers MUST NOT monitor an import-directory
		/// </summary>
		public override bool SupportsDirectoryMonitoring()
		{
			return false;
		}

		/// <summary>
		///     Partial implementation of TopographerBase.SupportsMeasurementSelection => true.
		///     iProfiler topographers MUST select from a list of measurements.
		/// </summary>
		public override bool SupportsMeasurementSelection()
		{
			return true;
		}

		/// <summary>
		///     Partial implementation of TopographerBase.FileCreated.
		///     Will never be called for DirectoryMonitoring is not supported.
		/// </summary>
		///
		protected override void FileCreated(object sender, FileSystemEventArgs e)
		{
			// NOP
		}

		/// <summary>
		/// Not supported, iProfiler topographers have no import files
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		/// <exception cref="NotSupportedException"></exception>
		protected override ImportTopographicMeasurementsModel ParseImportData(string filePath)
		{
			throw new NotSupportedException();
		}

		public override IList<MeasurementInfo> GetAllMeasurement(string searchCriteria)
		{
			PatientDataClient client = GetPatientDataClient();

			Measurement[] allMeasurementsList = client.GetMeasurementsList(new MeasurementListRequest
			{
				DataType = enumDataType.ToPo,
				ignoreAlreadyTransfered = false
			}).Items;

			var measurements = allMeasurementsList.Select(m => new MeasurementInfo
			{
				// By ref, note that we parse back in the local ImportMeasurement
				Id = m.MeasurementId.ToString(CultureInfo.InvariantCulture),
				Date = m.MeasurementDate,
				ClientName = m.PatientName
			})
			.OrderByDescending(m => m.Date)
			.ToList();

			return measurements;
		}

		public override void ImportMeasurement(MeasurementInfo measurementInfo)
		{
			ImportTopographicMeasurementsModel import = new ImportTopographicMeasurementsModel();
			PatientDataClient patientDataClient = GetPatientDataClient();
			iProfiler.iProfiler iProfiler = null;
			if (!string.IsNullOrEmpty(measurementInfo.Id))
			{
				iProfiler = patientDataClient.GetPatientMeasurement(new MeasurementDataRequest
				{
					DataType = enumDataType.ToPo,
					measurementId = Convert.ToInt32(measurementInfo.Id)
				});
			}

			//check if measurements are present
			if (iProfiler != null && iProfiler.measurement.Length != 0)
			{
				ImportTopographicMeasurementClientModel clientData = GetClientData(measurementInfo.ClientName);

				// Handle Measurement-results to one or two sides
				foreach (IProfilerResult iProfilerResult in iProfiler.measurement[0].result)
				{
					if (iProfilerResult.side == Sides.UNDEFINED)
					{
						Log.Error("Unknown 'eyeSide' received in iProfiler response");
						continue;
					}
					bool isRight = iProfilerResult.side == Sides.RIGHT;

					// Get date
					DateTime dateVal = measurementInfo.Date;

					// Get cylindrical coordinates
					IList<CylindricalCoordinateDataModel> cylindricalCoordinatesData = GetCylindricalCoordinatesData(iProfilerResult);

					// Get refraction
					ImportTopographicMeasurementRefractionModel refraction = GetRefractionData(iProfilerResult);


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
			}
			ImportTopographicMeasurements(import);
		}
		#endregion TopographerBase

		#region Local methods

		private void CreateServiceBinding()
		{
			serviceBinding = new BasicHttpBinding
			{
				Name = "https",
				OpenTimeout = TimeSpan.FromMinutes(1),
				ReceiveTimeout = TimeSpan.FromMinutes(10),
				SendTimeout = TimeSpan.FromMinutes(1),
				AllowCookies = false,
				BypassProxyOnLocal = false,
				MaxBufferSize = 16384000,
				HostNameComparisonMode = HostNameComparisonMode.StrongWildcard
			};

			serviceBinding.MaxReceivedMessageSize = serviceBinding.MaxBufferSize;
			serviceBinding.MaxBufferPoolSize = 524288;
			serviceBinding.MessageEncoding = WSMessageEncoding.Text;
			serviceBinding.TextEncoding = System.Text.Encoding.UTF8;
			serviceBinding.TransferMode = TransferMode.Buffered;
			serviceBinding.UseDefaultWebProxy = true;
			serviceBinding.ReaderQuotas.MaxDepth = 32;
			serviceBinding.ReaderQuotas.MaxStringContentLength = 8192;
			serviceBinding.ReaderQuotas.MaxArrayLength = 16384;
			serviceBinding.ReaderQuotas.MaxBytesPerRead = 4096;
			serviceBinding.ReaderQuotas.MaxNameTableCharCount = 16384;
			serviceBinding.Security.Mode = BasicHttpSecurityMode.Transport;
			serviceBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;
			serviceBinding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
			serviceBinding.Security.Transport.Realm = "";
			serviceBinding.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;
			serviceBinding.Security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default;
			// handling certificate validation
			System.Net.ServicePointManager.ServerCertificateValidationCallback += ServerCertificateValidationCallback;
		}
		private BasicHttpBinding serviceBinding;

		// This callback is for handle certificate validation for https connection
		private bool ServerCertificateValidationCallback
		(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
			System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
		{
			// A certificate of the iProfiler's own counts only once this machine trusts it for its host
			return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
		}

		private PatientDataClient GetPatientDataClient()
		{
			EndpointAddress endpointAddress = new EndpointAddress($"https://{TopographerConfiguration.Hostname}:8036/iProfiler/httpep");
			PatientDataClient client = new PatientDataClient(serviceBinding, endpointAddress);
			client.ClientCredentials.UserName.UserName = "iProfPublicUser";
			client.ClientCredentials.UserName.Password = "<IPROFILER_PASSWORD>";
			client.InnerChannel.OperationTimeout = new TimeSpan(0, 10, 0);
			client.Endpoint.Binding.OpenTimeout = new TimeSpan(0, 6, 0);
			client.Endpoint.Binding.CloseTimeout = new TimeSpan(0, 6, 0);
			client.Endpoint.Binding.SendTimeout = new TimeSpan(0, 6, 0);
			client.Endpoint.Binding.ReceiveTimeout = new TimeSpan(0, 6, 0);
			return client;
		}

		private ImportTopographicMeasurementClientModel GetClientData(string name)
		{
			return new ImportTopographicMeasurementClientModel
			{
				LastName = name, //	measurement.PatientName
				FirstName = "", // This info is not available in 'measurement.PatientName'
				BirthDate = ""  // This info is not available in 'measurement.PatientName'
			};
		}

		// Measurement Measurement-results to one or two sides
		private static IList<CylindricalCoordinateDataModel> GetCylindricalCoordinatesData(IProfilerResult iProfilerResult)
		{
			List<CylindricalCoordinateDataModel> cylindricalCoordinatesData = new List<CylindricalCoordinateDataModel>();
			double maxHeight = -999;

			int itemCount = iProfilerResult.topography.topo.height.Count();

			for (int itemCounter = 0; itemCounter < itemCount; itemCounter++)
			{
				float height = iProfilerResult.topography.topo.height[itemCounter];
				float radius = iProfilerResult.topography.topo.radii[itemCounter];
				float phy = iProfilerResult.topography.topo.phy[itemCounter];

				if (double.IsNaN(height) || double.IsNaN(radius) || double.IsNaN(phy) || radius >= 5.5)
				{
					continue; // Avoid "Top Corneaal Elevatie fout - Classificeer opnieuw" in TOPO Web
				}

				if (height > maxHeight)
				{
					maxHeight = height;
				}

				CylindricalCoordinateDataModel cylindricalCoordinate = new CylindricalCoordinateDataModel
				{
					Angle = phy / 180.0 * Math.PI,
					Height = height,
					Radius = radius
				};

				cylindricalCoordinatesData.Add(cylindricalCoordinate);
			}

			// Heights in Red-Server are up side down
			foreach (CylindricalCoordinateDataModel cylindricalCoordinate in cylindricalCoordinatesData)
			{
				cylindricalCoordinate.Height = maxHeight - cylindricalCoordinate.Height;
			}

			return cylindricalCoordinatesData;
		}

		private ImportTopographicMeasurementRefractionModel GetRefractionData(IProfilerResult iProfilerResult)
		{
			if (iProfilerResult.autorefractorEye == null)
			{
				return null;
			}

			return new ImportTopographicMeasurementRefractionModel
			{
				Sphere = Convert.ToDecimal(!double.IsNaN(iProfilerResult.autorefractorEye.sphere) ? iProfilerResult.autorefractorEye.sphere : 0.0),
				Cylinder = Convert.ToDecimal(!double.IsNaN(iProfilerResult.autorefractorEye.cylinder.power) ? iProfilerResult.autorefractorEye.cylinder.power : 0.0),
				Axis = Convert.ToInt32(iProfilerResult.autorefractorEye.cylinder.axis)
			};
		}

		#endregion

		public class MeasurementData
		{
			public int TopoId { get; set; }
			public ImportTopographicMeasurementClientModel Client { get; set; } = new ImportTopographicMeasurementClientModel();
			public DateTime Date { get; set; }
			public bool RightPresent { get; set; }
			public bool LeftPresent { get; set; }

			public string ClientName => Client.LastName + ", " + Client.FirstName;

			public MeasurementData()
			{
				TopoId = -1;
			}
		}
	}
}
