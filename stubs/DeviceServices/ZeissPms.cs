/*
 * ZEISS PMS (connectivity service) stand-in: GetPatientList (family name filtered Exact,
 * StartsWith or Contains), GetMeasurementList (a patient's measurement headers) and
 * GetMeasurement (one measurement with its per-eye results), answered from the data file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace DeviceServices
{
    public class ZeissPms
    {
        static readonly XNamespace Soap = "http://www.zeiss.com/rd/soap";
        readonly XDocument _data;
        readonly XNamespace _rd;

        public ZeissPms(XDocument data)
        {
            _data = data;
            _rd = data.Root.Name.Namespace;
        }

        public XElement Answer(string action, XElement request)
        {
            string operation = action.Substring(action.LastIndexOf('/') + 1);
            object result;
            switch (operation)
            {
                case "GetPatientList":
                    string name = Value(request, "PatientName") ?? "";
                    string filter = Value(request, "PatientNameFilter") ?? "Exact";
                    result = Patients().Where(p => Meets((string)p.Element(_rd + "FamilyName"), name, filter))
                        .Select(p => new XElement(_rd + "Patient", p.Elements().Where(e => e.Name != _rd + "Measurement")));
                    break;
                case "GetMeasurementList":
                    string patientId = Value(request, "PatientId");
                    result = Patients().Where(p => (string)p.Element(_rd + "Id") == patientId).Elements(_rd + "Measurement")
                        .Select(m => new XElement(_rd + "Measurement", m.Element(_rd + "Id"), m.Element(_rd + "AcquisitionDateTime")));
                    break;
                case "GetMeasurement":
                    string measurementId = Value(request, "MeasurementId");
                    result = Patients().Elements(_rd + "Measurement").Single(m => (string)m.Element(_rd + "Id") == measurementId).Elements();
                    break;
                default:
                    throw new InvalidOperationException("Operation not served: " + operation);
            }
            // The answer's outer elements follow the request's namespace (see IProfiler).
            XNamespace outer = request.Name.Namespace == XNamespace.None ? XNamespace.None : Soap;
            return new XElement(outer + (operation + "Response"), new XElement(outer + (operation + "Result"), result));
        }

        IEnumerable<XElement> Patients() => _data.Root.Elements(_rd + "Patient");

        static string Value(XElement request, string name)
        {
            return (string)request.Descendants().FirstOrDefault(e => e.Name.LocalName == name);
        }

        static bool Meets(string familyName, string text, string filter)
        {
            switch (filter)
            {
                case "StartsWith": return familyName.StartsWith(text, StringComparison.OrdinalIgnoreCase);
                case "Contains": return familyName.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
                default: return familyName.Equals(text, StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
