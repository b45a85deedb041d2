using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using log4net;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.iProfiler;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    public class TopographeriProfiler : TopographerBase
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(Topographers.TopoService));

        public class MeasurementData
        {
            public int TopoId { get; set; }
            public ImportTopographicMeasurementClientModel Client { get; set; }
            public DateTime Date { get; set; }
            public bool RightPresent { get; set; }
            public bool LeftPresent { get; set; }

            public string ClientName
            {
                get { return Client.LastName + ", " + Client.FirstName; }
            }


            public MeasurementData()
            {
                Client = new ImportTopographicMeasurementClientModel();
                TopoId = -1;
            }
        }

        BasicHttpBinding serviceBinding;

        public TopographeriProfiler(List<MonitoringDirectory> monitoringDirectories, TopoServiceConfigurationSection serviceConfiguration, TopographerConfigurationElement topographerConfiguration) : base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
        {
            if (String.IsNullOrEmpty(TopographerConfiguration.Hostname))
            {
                throw new Exception("Topographer/Exception/NoHostNameDefined");
            }
            CreateServiceBinding();
        }

        public override bool SupportsDirectoryMonitoring()
        {
            return false;
        }

        public override bool SupportsMeasurementSelection()
        {
            return true;
        }

        protected override void FileCreated(object sender, FileSystemEventArgs e)
        {
            // Nothing (only a measurement selection is possible)
        }

        protected override ImportTopographicMeasurementsModel ParseImportData(string filePath)
        {
            throw new NotSupportedException();
        }


        public override IList<MeasurementInfo> GetAllMeasurement(string searchCriteria)
        {
            var listItems = GetPatientDataClient().GetMeasurementsList(new MeasurementListRequest { DataType = enumDataType.ToPo, ignoreAlreadyTransfered = false }).Items;
            return listItems.Select(m => new MeasurementInfo
            {
                Id = m.MeasurementId.ToString(CultureInfo.InvariantCulture),
                Date = m.MeasurementDate,
                ClientName = m.PatientName
            }).OrderByDescending(m => m.Date).ToList();
        }

        public override void ImportMeasurement(MeasurementInfo measurementInfo)
        {
            var measurementsData = new ImportTopographicMeasurementsModel();

            var patientDataClient = GetPatientDataClient();
            Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.iProfiler measurement = null;
            if (!string.IsNullOrEmpty(measurementInfo.Id))
            {
                measurement = patientDataClient.GetPatientMeasurement(new MeasurementDataRequest { DataType = enumDataType.ToPo, measurementId = Convert.ToInt32(measurementInfo.Id) });
            }

            if (measurement != null && measurement.measurement.Length > 0)
            {
                var clientData = GetClientData(measurementInfo.ClientName);
                foreach (var iProfilerResult in measurement.measurement[0].result)
                {
                    if (iProfilerResult.side == Sides.UNDEFINED)
                    {
                        Log.Error("Unknown 'eyeSide' received in iProfiler response");
                        continue;
                    }
                    var isRight = (iProfilerResult.side == Sides.RIGHT);

                    var date = measurementInfo.Date;

                    var cylindricalCoordinatesData = GetCylindricalCoordinatesData(iProfilerResult);
                    var refractionData = GetRefractionData(iProfilerResult);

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
            }

            ImportTopographicMeasurements(measurementsData);
        }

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
                HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                MaxBufferSize = 16384000
            };
            serviceBinding.MaxReceivedMessageSize = serviceBinding.MaxBufferSize;
            serviceBinding.MaxBufferPoolSize = 524288;
            serviceBinding.MessageEncoding = WSMessageEncoding.Text;
            serviceBinding.TextEncoding = Encoding.UTF8;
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

            ServicePointManager.ServerCertificateValidationCallback += ServerCertificateValidationCallback;
        }

        private bool ServerCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.None)
            {
                return true;
            }
            var request = sender as HttpWebRequest;
            return request != null && request.RequestUri != null &&
                   string.Equals(request.RequestUri.Host, TopographerConfiguration.Hostname, StringComparison.OrdinalIgnoreCase);
        }


        private PatientDataClient GetPatientDataClient()
        {
            var patientDataClient = new PatientDataClient(
                    serviceBinding,
                    new EndpointAddress(string.Format("https://{0}:8036/iProfiler/httpep", TopographerConfiguration.Hostname))
                );

            patientDataClient.ClientCredentials.UserName.UserName = "iProfPublicUser";
            patientDataClient.ClientCredentials.UserName.Password = "<IPROFILER_PASSWORD>";
            
            patientDataClient.InnerChannel.OperationTimeout = new TimeSpan(0, 10, 0); // 10 minutes

            patientDataClient.Endpoint.Binding.OpenTimeout = new TimeSpan(0, 6, 0); // 6 minutes
            patientDataClient.Endpoint.Binding.CloseTimeout = new TimeSpan(0, 6, 0); // 6 minutes
            patientDataClient.Endpoint.Binding.SendTimeout = new TimeSpan(0, 6, 0); // 6 minutes
            patientDataClient.Endpoint.Binding.ReceiveTimeout = new TimeSpan(0, 6, 0); // 6 minutes

            return patientDataClient;
        }


        private ImportTopographicMeasurementClientModel GetClientData(string name)
        {
            var clientData = new ImportTopographicMeasurementClientModel
            {
                LastName = name,
                FirstName = "",
                BirthDate = ""
            };
            return clientData;
        }

        private static IList<CylindricalCoordinateDataModel> GetCylindricalCoordinatesData(IProfilerResult iProfilerResult)
        {
            var cylindricalCoordinates = new List<CylindricalCoordinateDataModel>();
            var maxHeight = -999.0;
            var count = iProfilerResult.topography.topo.height.Count();
            for (var ii = 0; ii < count; ii++)
            {
                float height = iProfilerResult.topography.topo.height[ii];
                float radii = iProfilerResult.topography.topo.radii[ii];
                float phy = iProfilerResult.topography.topo.phy[ii];
                // Skip points with corrupt data
                if (!double.IsNaN(height) && !double.IsNaN(radii) && !double.IsNaN(phy) && radii < 5.5)
                {
                    if (height > maxHeight)
                    {
                        maxHeight = height;
                    }

                    var data = new CylindricalCoordinateDataModel
                    {
                        Angle = (phy / 180.0) * Math.PI, //[rad]
                        Height = height, //[mm]
                        Radius = radii //[mm]
                    };
                    cylindricalCoordinates.Add(data);
                }
            }
            // Convert height scale
            foreach (var dataModel in cylindricalCoordinates)
            {
                dataModel.Height = maxHeight - dataModel.Height;
            }
            return cylindricalCoordinates;
        }

        private ImportTopographicMeasurementRefractionModel GetRefractionData(IProfilerResult iProfilerResult)
        {
            if (iProfilerResult.autorefractorEye == null)
            {
                return null;
            }

            return new ImportTopographicMeasurementRefractionModel
            {
                Sphere = Convert.ToDecimal(!double.IsNaN(iProfilerResult.autorefractorEye.sphere) ? iProfilerResult.autorefractorEye.sphere : 0d),
                Cylinder = Convert.ToDecimal(!double.IsNaN(iProfilerResult.autorefractorEye.cylinder.power) ? iProfilerResult.autorefractorEye.cylinder.power : 0d),
                Axis = Convert.ToInt32(iProfilerResult.autorefractorEye.cylinder.axis)
            };
        }
    }
}
