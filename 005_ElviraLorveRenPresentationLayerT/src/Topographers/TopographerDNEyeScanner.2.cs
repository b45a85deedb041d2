namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
    using Elvira.LorveRen.PresentationLayer.TopoService.DNEyeScanner;
    using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;
    using System.ServiceModel;
    using System.Xml;

    public class TopographerDNEyeScanner : TopographerBase
    {
        private BasicHttpBinding serviceBinding;

        public TopographerDNEyeScanner(List<MonitoringDirectory> monitoringDirectories, TopoServiceConfigurationSection serviceConfiguration, TopographerConfigurationElement topographerConfiguration)
            : base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
        {
            if (string.IsNullOrEmpty(TopographerConfiguration.Hostname))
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

        protected override void FileCreated(object sender, System.IO.FileSystemEventArgs e)
        {
        }

        protected override ImportTopographicMeasurementsModel ParseImportData(string filePath)
        {
            throw new NotSupportedException();
        }

        public override IList<MeasurementInfo> GetAllMeasurement(string searchCriteria)
        {
            var aberrometerServiceClient = GetPatientDataClient();

            var patientInfoXmlString = aberrometerServiceClient.GetPatients(searchCriteria, MeasurementType.Topography);
            var patientInfoXmlDocument = new XmlDocument();
            patientInfoXmlDocument.LoadXml(patientInfoXmlString);
            var patientInfoNamespaceManager = new XmlNamespaceManager(patientInfoXmlDocument.NameTable);
            patientInfoNamespaceManager.AddNamespace("x", patientInfoXmlDocument.DocumentElement!.NamespaceURI);

            var patientInfos = new List<dynamic>();

            foreach (XmlNode xmlNode in patientInfoXmlDocument.SelectNodes("x:aberrometerDataSet/x:patients/x:patient", patientInfoNamespaceManager)!)
            {
                var patientId = xmlNode.SelectSingleNode("x:id", patientInfoNamespaceManager)!.InnerXml;
                var patientName = xmlNode.SelectSingleNode("x:name", patientInfoNamespaceManager)!.InnerXml;
                patientInfos.Add(new { Id = patientId, Name = patientName });
            }

            var measurementInfos = new List<MeasurementInfo>();

            foreach (var patientInfo in patientInfos)
            {
                var measurementXmlString = aberrometerServiceClient.GetMeasurements(patientInfo.Id, MeasurementType.Topography);
                var measurementXmlDocument = new XmlDocument();
                measurementXmlDocument.LoadXml(measurementXmlString);
                var measurementNamespaceManager = new XmlNamespaceManager(measurementXmlDocument.NameTable);
                measurementNamespaceManager.AddNamespace("x", measurementXmlDocument.DocumentElement!.NamespaceURI);

                foreach (XmlNode xmlNode in measurementXmlDocument.SelectNodes("x:aberrometerDataSet/x:patients/x:patient/x:measurements/x:measurement", measurementNamespaceManager)!)
                {
                    var measurementItem = new MeasurementInfo()
                    {
                        PatId = patientInfo.Id,
                        Id = xmlNode.SelectSingleNode("x:id", measurementNamespaceManager)!.InnerXml,
                        Date = XmlConvert.ToDateTime(xmlNode.SelectSingleNode("x:timeStamp", measurementNamespaceManager)!.InnerXml, XmlDateTimeSerializationMode.Local),
                        ClientName = patientInfo.Name
                    };

                    measurementInfos.Add(measurementItem);
                }
            }

            return measurementInfos;
        }

        public override void ImportMeasurement(MeasurementInfo measurementInfo)
        {
            var importTopographicMeasurements = new ImportTopographicMeasurementsModel();

            var aberrometerServiceClient = GetPatientDataClient();
            var patientMeasurementXmlString = aberrometerServiceClient.GetMeasurementResults(measurementInfo.PatId.ToString(CultureInfo.InvariantCulture), measurementInfo.Id.ToString(CultureInfo.InvariantCulture), MeasurementType.Topography);

            var patientMeasurementXmlDocument = new XmlDocument();
            patientMeasurementXmlDocument.LoadXml(patientMeasurementXmlString);
            var patientMeasurementNamespaceManager = new XmlNamespaceManager(patientMeasurementXmlDocument.NameTable);
            patientMeasurementNamespaceManager.AddNamespace("x", patientMeasurementXmlDocument.DocumentElement!.NamespaceURI);
            var patientNode = patientMeasurementXmlDocument.SelectSingleNode("x:aberrometerDataSet/x:patients/x:patient", patientMeasurementNamespaceManager)!;
            var clientData = GetClientData(measurementInfo.ClientName);

            foreach (XmlNode xmlNode in patientNode.SelectNodes("x:measurements/x:measurement/x:iProfilerData/x:result", patientMeasurementNamespaceManager)!)
            {
                bool isRight = xmlNode.SelectSingleNode("@side")!.InnerXml == "RIGHT";
                var performed = measurementInfo.Date;
                IList<CylindricalCoordinateDataModel> cylindricalCoordinateDatas = GetCylindricalCoordinatesData(xmlNode.SelectSingleNode("x:topography", patientMeasurementNamespaceManager)!, patientMeasurementNamespaceManager);
                var refractionData = GetRefractionData(xmlNode, patientMeasurementNamespaceManager);

                var importTopographicMeasurementModel =
                    new ImportTopographicMeasurementModel
                    {
                        Performed = performed,
                        TopographerModel = Model.ToString(),
                        TopographerName = Name,
                        ClientData = clientData,
                        RefractionData = refractionData,
                        CylindricalCoordinatesData = cylindricalCoordinateDatas
                    };

                if (isRight)
                {
                    importTopographicMeasurements.RightMeasurements.Add(importTopographicMeasurementModel);
                }
                else
                {
                    importTopographicMeasurements.LeftMeasurements.Add(importTopographicMeasurementModel);
                }
            }

            ImportTopographicMeasurements(importTopographicMeasurements);
        }

        private void CreateServiceBinding()
        {
            serviceBinding = new BasicHttpBinding
            {
                Name = "https",
                OpenTimeout = TimeSpan.FromMinutes(10.00),
                ReceiveTimeout = TimeSpan.FromMinutes(10.00),
                SendTimeout = TimeSpan.FromMinutes(10.00),
                AllowCookies = false,
                BypassProxyOnLocal = false,
                HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                MaxBufferSize = 16384000
            };
            serviceBinding.MaxReceivedMessageSize = serviceBinding.MaxBufferSize;
            serviceBinding.MaxBufferPoolSize = 524288;
            serviceBinding.MessageEncoding = WSMessageEncoding.Text;
            serviceBinding.TextEncoding = System.Text.Encoding.UTF8;
            serviceBinding.TransferMode = TransferMode.Buffered;
            serviceBinding.UseDefaultWebProxy = true;
            serviceBinding.ReaderQuotas.MaxDepth = 32;
            serviceBinding.ReaderQuotas.MaxStringContentLength = serviceBinding.MaxBufferSize;
            serviceBinding.ReaderQuotas.MaxArrayLength = serviceBinding.MaxBufferSize;
            serviceBinding.ReaderQuotas.MaxBytesPerRead = serviceBinding.MaxBufferSize;
            serviceBinding.ReaderQuotas.MaxNameTableCharCount = serviceBinding.MaxBufferSize;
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

            // The scanner presents its own certificate; only its host is exempt from validation
            return sender is HttpWebRequest request
                && string.Equals(request.RequestUri.Host, TopographerConfiguration.Hostname, StringComparison.OrdinalIgnoreCase);
        }

        private AberrometerServiceClient GetPatientDataClient()
        {
            return new AberrometerServiceClient(serviceBinding, new EndpointAddress($"https://{TopographerConfiguration.Hostname}:8443/DNEyeScannerService"))
            {
                ClientCredentials =
                {
                    UserName =
                    {
                        UserName = "aberrometer",
                        Password = "<password>"
                    }
                }
            };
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

        private static IList<CylindricalCoordinateDataModel> GetCylindricalCoordinatesData(XmlNode topography, XmlNamespaceManager xmlNamespaceManager)
        {
            // Get arrays of data
            var cylindricalCoordinatesData = new List<CylindricalCoordinateDataModel>();

            IList<double> heights = ReadList(topography, xmlNamespaceManager, "height");
            IList<double> radii = ReadList(topography, xmlNamespaceManager, "radii");
            IList<double> angles = ReadList(topography, xmlNamespaceManager, "phy");
            
            var maxHeight = -999.0;

            int resultSize = heights.Count();
            for (int i = 0; i < resultSize; i++)
            {
                var height = heights[i];
                var radius = radii[i];
                var angle = angles[i];

                if (double.IsNaN(height) || double.IsNaN(radius) || double.IsNaN(angle))
                {
                    continue;
                }

                if (radius >= 5.5)
                {
                    continue;
                }

                if (height > maxHeight)
                {
                    maxHeight = height;
                }

                var cylindricalCoordinateData = new CylindricalCoordinateDataModel()
                {
                    Angle = angle / 180.0 * Math.PI,
                    Height = height,
                    Radius = radius
                };

                cylindricalCoordinatesData.Add(cylindricalCoordinateData);
            }

            foreach (var cylindricalCoordinateData in cylindricalCoordinatesData)
            {
                cylindricalCoordinateData.Height = maxHeight - cylindricalCoordinateData.Height;
            }

            return cylindricalCoordinatesData;
        }

        /// <summary>
        /// Gets the refraction data.
        /// </summary>
        /// <param name="xmlNode">The XML node.</param>
        /// <param name="xmlNamespaceManager">The XML namespace manager.</param>
        private ImportTopographicMeasurementRefractionModel GetRefractionData(XmlNode xmlNode, XmlNamespaceManager xmlNamespaceManager)
        {
            if (xmlNode.SelectSingleNode("x:autorefractorEye", xmlNamespaceManager) is null)
            {
                return null;
            }

            var refractionData = new ImportTopographicMeasurementRefractionModel
            {
                Sphere = XmlConvert.ToDecimal(xmlNode.SelectSingleNode("x:autorefractorEye/x:sphere", xmlNamespaceManager)!.InnerXml),
                Cylinder = XmlConvert.ToDecimal(xmlNode.SelectSingleNode("x:autorefractorEye/x:cylinder/x:power", xmlNamespaceManager)!.InnerXml),
                Axis = XmlConvert.ToInt32(xmlNode.SelectSingleNode("x:autorefractorEye/x:cylinder/x:axis", xmlNamespaceManager)!.InnerXml)
            };

            return refractionData;
        }

        private static IList<double> ReadList(XmlNode topograhyNode, XmlNamespaceManager nsmgr, string listName)
        {
            return topograhyNode.SelectNodes($"x:topo/x:{listName}/x:v", nsmgr)!.Cast<XmlNode>().Select(xmlNode => XmlConvert.ToDouble(xmlNode.InnerXml)).ToList();
        }

        public class MeasurementData
        {
            public int TopoId { get; set; }
            public ImportTopographicMeasurementClientModel Client { get; set; }
            public DateTime Date { get; set; }
            public bool RightPresent { get; set; }
            public bool LeftPresent { get; set; }

            public string ClientName => Client.LastName + ", " + Client.FirstName;

            public MeasurementData()
            {
                Client = new ImportTopographicMeasurementClientModel();
                TopoId = -1;
            }
        }
    }
}
