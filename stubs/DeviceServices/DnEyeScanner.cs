/*
 * DN EyeScanner (aberrometer service) stand-in: GetPatients, GetMeasurements and
 * GetMeasurementResults, each answering an aberrometerDataSet XML string cut from the data file.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace DeviceServices
{
    public class DnEyeScanner
    {
        static readonly XNamespace Service = "http://Rodenstock.Measurement.AberrometerService";
        readonly XDocument _data;
        readonly XNamespace _x;

        public DnEyeScanner(XDocument data)
        {
            _data = data;
            _x = data.Root.Name.Namespace;
        }

        public XElement Answer(string action, XElement request)
        {
            string operation = request.Name.LocalName;
            string result;
            switch (operation)
            {
                case "GetPatients":
                    // Patients whose name holds the search text; an empty text or "*" lists all.
                    string search = ((string)request.Element(Service + "searchCriteria") ?? "").Trim('*');
                    result = DataSet(_data.Root.Element(_x + "patients").Elements(_x + "patient")
                        .Where(p => ((string)p.Element(_x + "name")).IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0)
                        .Select(p => new XElement(_x + "patient", p.Element(_x + "id"), p.Element(_x + "name"))));
                    break;
                case "GetMeasurements":
                    XElement patient = Patient(request);
                    var measurements = patient.Element(_x + "measurements").Elements(_x + "measurement").ToList();
                    result = measurements.Count == 0 ? "" : DataSet(new XElement(_x + "patient", patient.Element(_x + "id"),
                        new XElement(_x + "measurements", measurements.Select(m => new XElement(_x + "measurement", m.Element(_x + "id"), m.Element(_x + "timeStamp"))))));
                    break;
                case "GetMeasurementResults":
                    patient = Patient(request);
                    string measurementId = (string)request.Element(Service + "measurementID");
                    XElement measurement = patient.Element(_x + "measurements").Elements(_x + "measurement").Single(m => (string)m.Element(_x + "id") == measurementId);
                    result = DataSet(new XElement(_x + "patient", patient.Element(_x + "id"), patient.Element(_x + "name"), new XElement(_x + "measurements", measurement)));
                    break;
                default:
                    throw new InvalidOperationException("Operation not served: " + operation);
            }
            return new XElement(Service + (operation + "Response"), new XElement(Service + (operation + "Result"), result));
        }

        XElement Patient(XElement request)
        {
            string patientId = (string)request.Element(Service + "patientID");
            return _data.Root.Element(_x + "patients").Elements(_x + "patient").Single(p => (string)p.Element(_x + "id") == patientId);
        }

        string DataSet(params object[] patients)
        {
            return new XElement(_x + "aberrometerDataSet", new XElement(_x + "patients", patients)).ToString(SaveOptions.DisableFormatting);
        }
    }
}
