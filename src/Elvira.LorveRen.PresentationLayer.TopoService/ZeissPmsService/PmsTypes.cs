/*
 * The PMS connectivity service's request and answer types that IRDConnectivitySoap names and the
 * files lacked, written from their callers: TopographerZeissPms reads patients, their measurement
 * headers and a measurement's per-eye results; the operations it does not call keep empty types.
 * XmlSerializer, in the service's data namespace as the enums beside them.
 */
using System;
using System.Xml.Serialization;

namespace Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService
{
    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    public class Identifier
    {
        [XmlElement(Order = 0)]
        public string Value { get; set; }
    }

    /// <summary>
    /// Patients whose family name meets PatientName as the filter says.
    /// </summary>
    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    public class GetPatientList
    {
        [XmlElement(Order = 0)]
        public string PatientName { get; set; }

        [XmlElement(Order = 1)]
        public StringFilterType PatientNameFilter { get; set; }
    }

    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    public class PatientList
    {
        [XmlElement("Patient", Order = 0)]
        public PersonData[] Patients { get; set; }
    }

    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    public class PersonData
    {
        [XmlElement(Order = 0)]
        public Identifier Id { get; set; }

        [XmlElement(Order = 1)]
        public string FamilyName { get; set; }

        [XmlElement(Order = 2)]
        public string GivenName { get; set; }
    }

    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    public class GetMeasurementList
    {
        [XmlElement(Order = 0)]
        public Identifier PatientId { get; set; }
    }

    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    public class MeasurementList
    {
        [XmlElement("Measurement", Order = 0)]
        public MeasurementHeader[] Measurements { get; set; }
    }

    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    [XmlInclude(typeof(Measurement))]
    public class MeasurementHeader
    {
        [XmlElement(Order = 0)]
        public Identifier Id { get; set; }

        [XmlElement(Order = 1)]
        public DateTime AcquisitionDateTime { get; set; }
    }

    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    public class GetMeasurement
    {
        [XmlElement(Order = 0)]
        public Identifier MeasurementId { get; set; }
    }

    /// <summary>
    /// A measurement with one result per measured eye.
    /// </summary>
    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    public class Measurement : MeasurementHeader
    {
        [XmlElement("Result", Order = 0)]
        public MeasurementResult[] Results { get; set; }
    }

    /// <summary>
    /// One eye (Laterality "OD" right, "OS" left): the corneal map as three lists of equal length,
    /// height and radius in mm and angle in degrees, and the refraction if one was measured.
    /// </summary>
    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    public class MeasurementResult
    {
        [XmlElement(Order = 0)]
        public string Laterality { get; set; }

        [XmlArray(Order = 1), XmlArrayItem("v")]
        public double[] Heights { get; set; }

        [XmlArray(Order = 2), XmlArrayItem("v")]
        public double[] Radii { get; set; }

        [XmlArray(Order = 3), XmlArrayItem("v")]
        public double[] Angles { get; set; }

        [XmlElement(Order = 4)]
        public Refraction Refraction { get; set; }
    }

    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    public class Refraction
    {
        [XmlElement(Order = 0)]
        public decimal Sphere { get; set; }

        [XmlElement(Order = 1)]
        public decimal Cylinder { get; set; }

        [XmlElement(Order = 2)]
        public int Axis { get; set; }
    }

    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    public class GetPatient { }

    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    public class SetPatient { }

    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    public class AssociatePatient { }

    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    public class DeletePatient { }

    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    public class SetMeasurement { }

    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    public class ConsultationHeader { }

    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    public class Consultation { }

    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    public class ConsultationList { }

    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    public class GetConsultationList { }

    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    public class GetConsultation { }

    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    public class SupportedList { }

    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    public class GetSupportedList { }

    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    public class IsSupported { }

    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    public class DeviceInfoList { }

    [XmlType(Namespace = "http://www.zeiss.com/rd")]
    public class GetDeviceInfoList { }
}
