/*
 * The iProfiler service's messages and the measurement data they carry, as PatientData,
 * PatientDataClient, FakePatientDataClient and TopographeriProfiler use them. Document/literal
 * SOAP through the XmlSerializer, as the contract's XmlSerializerFormat asks: requests in the "ipr"
 * namespace, the measurement list in the list response namespace (mlrm) and a measurement's data
 * in the data response namespace (mdrm), beside the Measurement and Sides types there.
 */
using System.ServiceModel;
using System.Xml.Serialization;

namespace Elvira.LorveRen.PresentationLayer.TopoService.iProfiler
{
    /// <summary>
    /// These strings must match the service's XML namespaces exactly. Elements in any other
    /// namespace are not bound to the response types.
    /// </summary>
    public static class ResponseNamespaces
    {
        public const string MeasurementList = "http://www.zeiss.de/iprofiler/2007/response/mlrm";
        public const string MeasurementData = "http://www.zeiss.de/iprofiler/2007/response/mdrm";
    }

    /// <summary>
    /// With IsWrapped false, the body member is written directly into the SOAP body, with no
    /// wrapper element named after the message.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class MeasurementListRequestMessage
    {
        /// <summary>
        /// "ipr" is used literally as the namespace, and the field name GetMeasurementList becomes
        /// the element name.
        /// </summary>
        [MessageBodyMember(Namespace = "ipr", Order = 0)]
        public MeasurementListRequest GetMeasurementList;
    }

    [MessageContract(IsWrapped = false)]
    public class MeasurementListResponseMessage
    {
        /// <summary>
        /// The field name "measurements" is the element read from the body, in the measurement list
        /// namespace.
        /// </summary>
        [MessageBodyMember(Namespace = ResponseNamespaces.MeasurementList, Order = 0)]
        public MeasurementListResponse measurements;
    }

    [XmlType(Namespace = ResponseNamespaces.MeasurementList)]
    public class MeasurementListResponse
    {
        /// <summary>
        /// Each "measurement" child element becomes one item of the array.
        /// </summary>
        [XmlElement("measurement", Order = 0)]
        public Measurement[] Items { get; set; }
    }

    [MessageContract(IsWrapped = false)]
    public class MeasurementDataRequestMessage
    {
        /// <summary>
        /// The request element is named GetPatientMeasurement after this field.
        /// </summary>
        [MessageBodyMember(Namespace = "ipr", Order = 0)]
        public MeasurementDataRequest GetPatientMeasurement;
    }

    [XmlType(Namespace = "ipr")]
    public class MeasurementDataRequest
    {
        /// <summary>
        /// Order fixes the element sequence, so DataType is written before measurementId.
        /// </summary>
        [XmlElement(Order = 0)]
        public enumDataType DataType { get; set; }

        [XmlElement(Order = 1)]
        public int measurementId { get; set; }
    }

    [MessageContract(IsWrapped = false)]
    public class MeasurementDataResponseMessage
    {
        /// <summary>
        /// The body element named "iProfiler" in the data namespace is read into the iProfiler
        /// type.
        /// </summary>
        [MessageBodyMember(Namespace = ResponseNamespaces.MeasurementData, Order = 0)]
        public iProfiler iProfiler;
    }

    [MessageContract(IsWrapped = false)]
    public class MeasurementLastestDataMessage
    {
        /// <summary>
        /// The request carries no parameters, so only the empty GetLatestMeasurementData element is
        /// sent.
        /// </summary>
        [MessageBodyMember(Namespace = "ipr", Order = 0)]
        public MeasurementLatestDataRequest GetLatestMeasurementData;
    }

    [XmlType(Namespace = "ipr")]
    public class MeasurementLatestDataRequest
    {
    }

    [MessageContract(IsWrapped = false)]
    public class MeasurementLastestPatientMessage
    {
        /// <summary>
        /// As with the latest-data request, only an empty GetLatestMeasurement element is sent.
        /// </summary>
        [MessageBodyMember(Namespace = "ipr", Order = 0)]
        public MeasurementLatestPatientRequest GetLatestMeasurement;
    }

    [XmlType(Namespace = "ipr")]
    public class MeasurementLatestPatientRequest
    {
    }

    /// <summary>
    /// One measurement's data: its results, one per measured eye.
    /// </summary>
    [XmlType(Namespace = ResponseNamespaces.MeasurementData)]
    public class iProfiler
    {
        /// <summary>
        /// Each "measurement" element becomes one entry of this array.
        /// </summary>
        [XmlElement(Order = 0)]
        public IProfilerMeasurement[] measurement { get; set; }
    }

    [XmlType(Namespace = ResponseNamespaces.MeasurementData)]
    public class IProfilerMeasurement
    {
        /// <summary>
        /// Each "result" element becomes one entry, one for each eye that was measured.
        /// </summary>
        [XmlElement(Order = 0)]
        public IProfilerResult[] result { get; set; }
    }

    [XmlType(Namespace = ResponseNamespaces.MeasurementData)]
    public class IProfilerResult
    {
        /// <summary>
        /// The side is read from an attribute of the result element, not from a child element.
        /// </summary>
        [XmlAttribute]
        public Sides side { get; set; }

        [XmlElement(Order = 0)]
        public IProfilerTopography topography { get; set; }

        [XmlElement(Order = 1)]
        public IProfilerAutorefractorEye autorefractorEye { get; set; }
    }

    [XmlType(Namespace = ResponseNamespaces.MeasurementData)]
    public class IProfilerTopography
    {
        [XmlElement(Order = 0)]
        public IProfilerTopo topo { get; set; }
    }

    /// <summary>
    /// The corneal map as three lists of equal length: height and radius (mm) and angle (degrees).
    /// </summary>
    [XmlType(Namespace = ResponseNamespaces.MeasurementData)]
    public class IProfilerTopo
    {
        /// <summary>
        /// Each value is a "v" item, and index i across height, radii and phy describes one point
        /// of the map.
        /// </summary>
        [XmlArray(Order = 0), XmlArrayItem("v")]
        public float[] height { get; set; }

        [XmlArray(Order = 1), XmlArrayItem("v")]
        public float[] radii { get; set; }

        [XmlArray(Order = 2), XmlArrayItem("v")]
        public float[] phy { get; set; }
    }

    [XmlType(Namespace = ResponseNamespaces.MeasurementData)]
    public class IProfilerAutorefractorEye
    {
        [XmlElement(Order = 0)]
        public double sphere { get; set; }

        /// <summary>
        /// The cylinder is nested as its own element, holding power and axis.
        /// </summary>
        [XmlElement(Order = 1)]
        public IProfilerCylinder cylinder { get; set; }
    }

    [XmlType(Namespace = ResponseNamespaces.MeasurementData)]
    public class IProfilerCylinder
    {
        /// <summary>
        /// Power and axis must appear in this order inside the cylinder element.
        /// </summary>
        [XmlElement(Order = 0)]
        public double power { get; set; }

        [XmlElement(Order = 1)]
        public int axis { get; set; }
    }
}
