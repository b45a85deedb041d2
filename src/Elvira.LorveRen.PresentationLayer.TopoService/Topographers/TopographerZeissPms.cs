/*
 * Reads measurements from a ZEISS PMS SOAP service on the configured host instead of from files,
 * so directory monitoring is off and ParseImportData is not supported. GetAllMeasurement searches
 * patients by family name and lists the measurement headers of each one, newest first.
 * ImportMeasurement fetches the chosen measurement by id and turns each OD or OS result into a
 * right or left measurement. It then passes them to ImportTopographicMeasurements. Each call
 * builds a new SOAP client.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;
using log4net;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    /// <summary>
    /// Instrument details:
    ///
    /// The ZEISS PMS connectivity service (SOAP, RDConnectivitySoapClient) runs on the configured
    /// host; its patients' measurements are listed and one is imported, like the DN EyeScanner and
    /// iProfiler topographers do.
    /// </summary>
    public class TopographerZeissPms : TopographerBase
    {
        /// <summary>
        /// The logger is named after TopoService, so this class's entries appear under that logger.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(TopoService));

        public TopographerZeissPms(List<MonitoringDirectory> monitoringDirectories,
            TopoServiceConfigurationSection serviceConfiguration, TopographerConfigurationElement topographerConfiguration)
            : base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
        {
            // Construction fails early without a host name, because every service URL is built
            // from it.
            if (string.IsNullOrEmpty(TopographerConfiguration.Hostname))
                throw new Exception("Topographer/Exception/NoHostNameDefined");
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
        /// Left empty because no folder is watched for this topographer.
        /// </summary>
        protected override void FileCreated(object sender, FileSystemEventArgs e)
        {
        }

        protected override ImportTopographicMeasurementsModel ParseImportData(string filePath)
        {
            // Imports only go through measurement selection, so there is never a file path to
            // parse.
            throw new NotSupportedException();
        }

        /// <summary>
        /// The measurements of every patient whose family name holds the search text.
        /// </summary>
        public override IList<MeasurementInfo> GetAllMeasurement(string searchCriteria)
        {
            var client = GetPmsClient();
            // Null search text is sent as an empty string. A null patient array becomes an empty
            // one, which means no measurements are returned.
            var patients = client.GetPatientList(new GetPatientList
            {
                PatientName = searchCriteria ?? "",
                PatientNameFilter = StringFilterType.Contains
            }).Patients ?? new PersonData[0];

            var measurements = new List<MeasurementInfo>();
            foreach (var patient in patients)
            {
                // This makes one service call per patient. A patient whose measurement list is
                // null contributes nothing.
                var headers = client.GetMeasurementList(new GetMeasurementList { PatientId = patient.Id }).Measurements ?? new MeasurementHeader[0];
                // Each patient and each header must carry an Id, because Id.Value is read without
                // a null check.
                measurements.AddRange(headers.Select(header => new MeasurementInfo
                {
                    PatId = patient.Id.Value,
                    Id = header.Id.Value,
                    Date = header.AcquisitionDateTime,
                    ClientName = patient.FamilyName
                }));
            }

            // The sort is by acquisition time across all patients together, newest first.
            return measurements.OrderByDescending(m => m.Date).ToList();
        }

        public override void ImportMeasurement(MeasurementInfo measurementInfo)
        {
            var importData = new ImportTopographicMeasurementsModel();
            // Only the id goes to the service. The family name and the date are taken from the
            // chosen list entry.
            var measurement = GetPmsClient().GetMeasurement(new GetMeasurement { MeasurementId = new Identifier { Value = measurementInfo.Id } });
            // FirstName and BirthDate are set to empty strings because the list entry carries only
            // the family name.
            var clientData = new ImportTopographicMeasurementClientModel
            {
                LastName = measurementInfo.ClientName,
                FirstName = "",
                BirthDate = ""
            };

            // A null measurement or null Results adds nothing, yet ImportTopographicMeasurements
            // is still called with both lists empty.
            foreach (var result in measurement?.Results ?? new MeasurementResult[0])
            {
                // The comparison is exact, so "od" in lower case is logged as unknown and skipped.
                if (result.Laterality != "OD" && result.Laterality != "OS")
                {
                    Log.Error("Unknown laterality received from ZEISS PMS: " + result.Laterality);
                    continue;
                }

                var measurementModel = new ImportTopographicMeasurementModel
                {
                    Performed = measurementInfo.Date,
                    TopographerModel = Model.ToString(),
                    TopographerName = Name,
                    ClientData = clientData,
                    RefractionData = result.Refraction == null ? null : new ImportTopographicMeasurementRefractionModel
                    {
                        Sphere = result.Refraction.Sphere,
                        Cylinder = result.Refraction.Cylinder,
                        Axis = result.Refraction.Axis
                    },
                    CylindricalCoordinatesData = GetCylindricalCoordinatesData(result)
                };
                if (result.Laterality == "OD")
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
        /// The service's own endpoint and plain HTTP binding, on the configured host.
        /// </summary>
        private RDConnectivitySoapClient GetPmsClient()
        {
            return new RDConnectivitySoapClient(RDConnectivitySoapClient.EndpointConfiguration.BasicHttpBinding_IRDConnectivitySoap,
                $"http://{TopographerConfiguration.Hostname}/Connectivity/soapapi/PmsService.svc");
        }

        /// <summary>
        /// As the DN EyeScanner and iProfiler maps: points from 5.5 mm out and incomplete points are
        /// dropped, and heights are turned into distances below the highest point.
        /// </summary>
        private static IList<CylindricalCoordinateDataModel> GetCylindricalCoordinatesData(MeasurementResult result)
        {
            var coordinates = new List<CylindricalCoordinateDataModel>();
            // The loop runs over Heights, so Radii and Angles must be at least as long.
            for (int i = 0; i < result.Heights.Length; i++)
            {
                // A point is dropped if any of its three values is NaN or if its radius is 5.5 mm
                // or more, so a radius of exactly 5.5 is excluded.
                if (double.IsNaN(result.Heights[i]) || double.IsNaN(result.Radii[i]) || double.IsNaN(result.Angles[i]) || result.Radii[i] >= 5.5)
                    continue;
                coordinates.Add(new CylindricalCoordinateDataModel
                {
                    Angle = result.Angles[i] / 180.0 * Math.PI,
                    Height = result.Heights[i],
                    Radius = result.Radii[i]
                });
            }

            // An empty list uses 0, because Max would throw on an empty sequence.
            var maxHeight = coordinates.Count == 0 ? 0 : coordinates.Max(c => c.Height);
            foreach (var coordinate in coordinates)
            {
                // The highest point becomes 0 and every other point becomes positive. For example,
                // heights 2.0 and 1.5 become 0 and 0.5.
                coordinate.Height = maxHeight - coordinate.Height;
            }

            return coordinates;
        }
    }
}
