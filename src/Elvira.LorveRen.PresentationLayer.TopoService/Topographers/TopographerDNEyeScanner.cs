/*
 * Imports topography results from a networked eye scanner that is reached over a SOAP service,
 * rather than from files in a watched folder. The constructor builds one HTTPS binding, and every
 * call then opens a client on it against the configured host. GetAllMeasurement lists the patients
 * first and then asks for each patient's measurement list, producing the entries a user can pick
 * from. ImportMeasurement takes one picked entry, fetches its full results, splits them into
 * right-eye and left-eye models and passes the batch to the base class import. The XML helpers
 * turn the scanner's parallel height, radius and angle lists into cylindrical points and read the
 * optional autorefraction values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Xml;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.DNEyeScanner;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;
using Elvira.LorveRen.Shared.MyElvira.Gateway;
using log4net;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    /// <summary>
    /// A topographer that works only through measurement selection, so the file-based hooks of the
    /// base class are stubs here.
    /// </summary>
    public class TopographerDNEyeScanner : TopographerBase
    {
        /// <summary>
        /// Built once in the constructor and shared by every client that GetPatientDataClient
        /// creates.
        /// </summary>
        private BasicHttpBinding serviceBinding;


        public TopographerDNEyeScanner(List<MonitoringDirectory> monitoringDirectories,
            TopoServiceConfigurationSection serviceConfiguration, TopographerConfigurationElement topographerConfiguration)
            : base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
        {
            // A host name is required because it is the only variable part of the service address;
            // without one, construction fails before any binding exists.
            if(string.IsNullOrEmpty(TopographerConfiguration.Hostname))
                throw new Exception("Topographer/Exception/NoHostNameDefined");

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

        /// <summary>
        /// Left empty because SupportsDirectoryMonitoring returns false, so no file events are
        /// expected.
        /// </summary>
        protected override void FileCreated(object sender, FileSystemEventArgs e)
        {
        }

        protected override ImportTopographicMeasurementsModel ParseImportData(string filePath)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Makes one GetPatients call and then one GetMeasurements call per patient found, all on
        /// the same client.
        /// </summary>
        public override IList<MeasurementInfo> GetAllMeasurement(string searchCriteria)
        {
            AberrometerServiceClient patientDataClient = GetPatientDataClient();

            var measurementsResult = patientDataClient.GetPatients(searchCriteria, MeasurementType.Topography);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(measurementsResult);

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
            // Binding the prefix "x" to whatever namespace the root element uses lets the XPath
            // queries match regardless of the namespace URI the service returns.
            nsmgr.AddNamespace("x", doc.DocumentElement!.NamespaceURI);

            List<dynamic> patientProperties = new List<dynamic>();
            foreach (XmlNode xmlNode in doc.SelectNodes("x:aberrometerDataSet/x:patients/x:patient", nsmgr)!)
            {
                string patId = xmlNode.SelectSingleNode("x:id", nsmgr)?.InnerXml;
                string patName = xmlNode.SelectSingleNode("x:name", nsmgr)?.InnerXml;

                patientProperties.Add(new { Id = patId, Name = patName });
            }

            var measurements = new List<MeasurementInfo>();

            foreach (var patientProperty in patientProperties)
            {
                dynamic xmlMeasurements = patientDataClient.GetMeasurements(patientProperty.Id, MeasurementType.Topography);
                // A patient with no measurement XML is skipped rather than failing the whole
                // listing.
                if (String.IsNullOrWhiteSpace(xmlMeasurements))
                    continue;

                doc = new XmlDocument();
                doc.LoadXml(xmlMeasurements);
                nsmgr = new XmlNamespaceManager(doc.NameTable);
                nsmgr.AddNamespace("x", doc.DocumentElement!.NamespaceURI);
                foreach (XmlNode xmlMeasurement in doc.SelectNodes(
                             "x:aberrometerDataSet/x:patients/x:patient/x:measurements/x:measurement", nsmgr)!)
                {
                    string timeStamp = xmlMeasurement.SelectSingleNode("x:timeStamp", nsmgr)?.InnerXml;
                    // Measurements without a timeStamp element are dropped, because Date cannot be
                    // filled without it.
                    if (timeStamp == null)
                        continue;

                    measurements.Add(new MeasurementInfo
                    {
                        PatId = (string)patientProperty.Id,
                        Id = xmlMeasurement.SelectSingleNode("x:id", nsmgr)?.InnerXml,
                        Date = XmlConvert.ToDateTime(timeStamp, XmlDateTimeSerializationMode.Local),
                        ClientName = (string)patientProperty.Name
                    });
                }
            }

            return measurements;
        }

        public override void ImportMeasurement(MeasurementInfo measurementInfo)
        {
            var importData = new ImportTopographicMeasurementsModel();
            
            var measurementData =
                GetPatientDataClient().GetMeasurementResults(measurementInfo.PatId.ToString(CultureInfo.InvariantCulture),
                    measurementInfo.Id.ToString(CultureInfo.InvariantCulture), MeasurementType.Topography);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(measurementData);

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
            nsmgr.AddNamespace("x", doc.DocumentElement!.NamespaceURI);

            // The results must contain a patient element, because SelectNodes is called on this
            // node without a null check.
            XmlNode patientNode = doc.SelectSingleNode("x:aberrometerDataSet/x:patients/x:patient", nsmgr);

            // One client model is built from the listed name and is shared by every measurement
            // model in this import.
            var clientData = GetClientData(  measurementInfo.ClientName);

            foreach (XmlNode measurement in patientNode.SelectNodes(
                         "x:measurements/x:measurement/x:iProfilerData/x:result", nsmgr)!)
            {
                // Only the exact attribute value "RIGHT" counts as the right eye; any other value
                // puts the result in the left list, and a missing side attribute throws.
                bool isRight = measurement.SelectSingleNode("@side").InnerXml == "RIGHT";
                // Every eye result takes the date from the selected list entry rather than from
                // the results XML.
                var performed = measurementInfo.Date;
                var cylidricalCoordinatesData = GetCylindricalCoordinatesData(
                    measurement.SelectSingleNode("x:topography", nsmgr), nsmgr);
                var refractionData = GetRefractionData(measurement, nsmgr);
                var measurementModel = new ImportTopographicMeasurementModel()
                {
                    Performed = performed,
                    TopographerModel = Model.ToString(),
                    TopographerName = Name,
                    ClientData = clientData,
                    RefractionData = refractionData,
                    CylindricalCoordinatesData = cylidricalCoordinatesData
                };
                if (isRight)
                {
                    importData.RightMeasurements.Add(measurementModel);
                }
                else
                {
                    importData.LeftMeasurements.Add(measurementModel);
                }
            }

            ImportTopographicMeasurements(importData);
        }

        /// <summary>
        /// Configures the HTTPS binding: ten-minute timeouts, a buffered text/UTF-8 encoding with
        /// limits large enough for big XML payloads, and Basic credentials at the transport level.
        /// </summary>
        void CreateServiceBinding()
        {
            serviceBinding = new BasicHttpBinding
            {
                Name = "https",
                OpenTimeout = TimeSpan.FromMinutes(10),
                ReceiveTimeout = TimeSpan.FromMinutes(10),
                SendTimeout = TimeSpan.FromMinutes(10),
                AllowCookies = false,
                BypassProxyOnLocal = false,
                MaxBufferSize = 16384000,
                HostNameComparisonMode = HostNameComparisonMode.StrongWildcard
            };

            // Maximum incoming message size in bytes (16 Mb = 16.384.000 B)
            serviceBinding.MaxReceivedMessageSize = serviceBinding.MaxBufferSize;
            // The reader quotas below are raised to the buffer size so that long XML strings and
            // large name tables in a response are not rejected before they reach the parser.
            serviceBinding.MaxBufferPoolSize = 524288;
            serviceBinding.MessageEncoding = WSMessageEncoding.Text;
            serviceBinding.TextEncoding = Encoding.UTF8;
            serviceBinding.TransferMode = TransferMode.Buffered;
            serviceBinding.UseDefaultWebProxy = true;

            serviceBinding.ReaderQuotas.MaxDepth = 32;
            serviceBinding.ReaderQuotas.MaxStringContentLength = serviceBinding.MaxBufferSize;
            serviceBinding.ReaderQuotas.MaxArrayLength = serviceBinding.MaxBufferSize;
            serviceBinding.ReaderQuotas.MaxBytesPerRead = serviceBinding.MaxBufferSize;
            serviceBinding.ReaderQuotas.MaxNameTableCharCount = serviceBinding.MaxBufferSize;

            // Transport mode means HTTPS carries the security, and the Basic client credential
            // type sends the user name and password from GetPatientDataClient.
            serviceBinding.Security.Mode = BasicHttpSecurityMode.Transport;
            serviceBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;
            serviceBinding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
            serviceBinding.Security.Transport.Realm = "";
            serviceBinding.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;
            serviceBinding.Security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default;

            // The handler is added to the process-wide ServicePointManager, so it applies beyond
            // this binding, and each constructed instance adds it again.
            ServicePointManager.ServerCertificateValidationCallback += ServerCertificateValidationCallback;
        }

        private bool ServerCertificateValidationCallback(object sender,
            System.Security.Cryptography.X509Certificates.X509Certificate certificate,
            System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // The scanner's own certificate counts only once this machine trusts it for its host.
            return sslPolicyErrors == SslPolicyErrors.None;
        }


        /// <summary>
        /// A new client is built on every call, pointing at port 8443 of the configured host, with
        /// fixed user-name credentials.
        /// </summary>
        private AberrometerServiceClient GetPatientDataClient()
        {
            var endpoint_address = new EndpointAddress(
                "https://" + TopographerConfiguration.Hostname + ":8443/DNEyeScannerService");
            return new AberrometerServiceClient(serviceBinding, endpoint_address)
            {
                ClientCredentials =
                {
                    UserName =
                    {
                        UserName = "aberrometer",
                        Password = "PASSWORD_PLACEHOLDER"
                    }
                }
            };
        }

        

        /// <summary>
        /// The whole name returned by the service goes into LastName; FirstName and BirthDate are
        /// left as empty strings.
        /// </summary>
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

        public class MeasurementData
        {
            public int TopoId { get; set; }
            public ImportTopographicMeasurementClientModel Client { get; set; }

            public DateTime Date { get; set; }

            /// <summary>
            /// Joins the last name and first name with a comma; for a LastName of "Smith" and an
            /// empty FirstName this gives "Smith, ".
            /// </summary>
            public string ClientName => Client.LastName + ", " + Client.FirstName;

            public bool RightPresent { get; set; }

            public bool LeftPresent { get; set; }

            /// <summary>
            /// TopoId starts at -1, and Client is created here so that ClientName can be read
            /// without a null check.
            /// </summary>
            public MeasurementData()
            {
                Client = new ImportTopographicMeasurementClientModel();
                TopoId = -1;
            }
        }

        /// <summary>
        /// Treats the height, radii and phy lists as parallel by index, with the height list
        /// setting the count; a shorter radii or phy list makes the indexing throw.
        /// </summary>
        private static IList<CylindricalCoordinateDataModel> GetCylindricalCoordinatesData(XmlNode topography,
            XmlNamespaceManager xmlNamespaceManager)
        {
            var result = new List<CylindricalCoordinateDataModel>();
            var hList = ReadList(topography, xmlNamespaceManager, "height");
            var rList = ReadList(topography, xmlNamespaceManager, "radii");
            var pList = ReadList(topography, xmlNamespaceManager, "phy");
            // Tracks the largest height among kept points only, so NaN and peripheral points do
            // not affect the flip below.
            var maxHeight = -999.0;
            var count = hList.Count();
            for(int i=0; i<count; i++)
            {
                var height = hList[i];
                var radius = rList[i];
                var angle = pList[i];
                // XmlConvert reads the literal "NaN", so points with any unreadable value are
                // skipped as a whole.
                if (Double.IsNaN(height) || Double.IsNaN(radius) || Double.IsNaN(angle)) continue;
                // Ignore points in peripheral region, since they show artefacts
                if (radius >= 5.5) continue;
                if (height > maxHeight)
                    maxHeight = height;
                // The angle is converted from degrees to radians, so 90 becomes π/2 (about
                // 1.5708).
                var c = new CylindricalCoordinateDataModel
                {
                    Angle = (angle/180) * Math.PI,
                    Height = height,
                    Radius = radius
                };
                result.Add(c);
            }
            // Revert height values (distance -> height)
            foreach (var r in result)
            {
                // Example: kept heights 0.2 and 0.5 give a maximum of 0.5, and they become 0.3 and
                // 0.0. If no point was kept, the list is empty and nothing changes.
                r.Height = maxHeight - r.Height;
            }
            return result;
        }

        private ImportTopographicMeasurementRefractionModel GetRefractionData(XmlNode xmlNode,
            XmlNamespaceManager xmlNamespaceManager)
        {
            var autorefractionNode = xmlNode.SelectSingleNode("x:autorefractorEye", xmlNamespaceManager);
            // Returns null when the result has no autorefraction block, so the measurement model
            // carries no refraction data.
            if (autorefractionNode == null)
                return null;
            // Once the block exists, sphere, cylinder power and cylinder axis must all be present;
            // a missing element throws, and an axis that is not an integer string fails the Int32
            // conversion.
            var refractionModel = new ImportTopographicMeasurementRefractionModel()
            {
                Sphere = XmlConvert.ToDecimal(
                    xmlNode.SelectSingleNode("x:autorefractorEye/x:sphere", xmlNamespaceManager)!.InnerXml),
                Cylinder = XmlConvert.ToDecimal(
                    xmlNode.SelectSingleNode("x:autorefractorEye/x:cylinder/x:power", xmlNamespaceManager)!.InnerXml),
                Axis = XmlConvert.ToInt32(
                    xmlNode.SelectSingleNode("x:autorefractorEye/x:cylinder/x:axis", xmlNamespaceManager)!.InnerXml)
            };
            return refractionModel;
        }

        /// <summary>
        /// Selects x:topo/x:{listName}/x:v under the topography node and parses each value in XML
        /// number format, which keeps document order and yields an empty list when no values match.
        /// </summary>
        private static IList<double> ReadList(XmlNode topograhyNode, XmlNamespaceManager nsmgr, string listName)
        {
            return topograhyNode.SelectNodes(string.Format("x:topo/x:{0}/x:v", listName), nsmgr)
                .Cast<XmlNode>()
                .Select(xmlNode => XmlConvert.ToDouble(xmlNode.InnerXml))
                .ToList();
        }
    }
}
