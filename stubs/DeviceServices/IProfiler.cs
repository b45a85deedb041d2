/*
 * iProfiler (patient data service) stand-in: GetMeasurementsList answers the data file's
 * measurement list, less those of another data type; GetPatientMeasurement answers the data of
 * the asked measurement id (an empty iProfiler element for an unknown id).
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace DeviceServices
{
    public class IProfiler
    {
        static readonly XNamespace List = "http://www.zeiss.de/iprofiler/2007/response/mlrm";
        static readonly XNamespace Data = "http://www.zeiss.de/iprofiler/2007/response/mdrm";
        readonly XDocument _data;

        public IProfiler(XDocument data)
        {
            _data = data;
        }

        public XElement Answer(string action, XElement request)
        {
            // Mono's client writes and reads a message's outer element without the namespace the
            // contract gives it, .NET's with it: the answer's outer element follows the request's.
            bool qualified = request.Name.Namespace != XNamespace.None;
            switch (action)
            {
                case "GetMeasurementsList":
                    // "All" lists every measurement; "ToPo" also lists those of type "WF_ToPo".
                    string type = (string)request.Elements().Single(e => e.Name.LocalName == "DataType");
                    return new XElement((qualified ? List : XNamespace.None) + "measurements", _data.Root.Element(List + "measurements").Elements(List + "measurement")
                        .Where(m => type == "All" || ((string)m.Element(List + "DataType")).Split('_').Contains(type)));
                case "GetPatientMeasurement":
                    string id = (string)request.Elements().Single(e => e.Name.LocalName == "measurementId");
                    XElement found = _data.Root.Elements(Data + "iProfiler").FirstOrDefault(p => (string)p.Attribute("measurementId") == id);
                    return new XElement((qualified ? Data : XNamespace.None) + "iProfiler", found?.Elements());
                default:
                    throw new InvalidOperationException("Operation not served: " + action);
            }
        }
    }
}
