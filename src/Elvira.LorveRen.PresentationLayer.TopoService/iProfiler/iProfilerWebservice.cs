using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.ServiceModel;
namespace Elvira.LorveRen.PresentationLayer.TopoService.iProfiler
{
    [Serializable()]
    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [XmlType(Namespace = "ipr")]
    public enum enumDataType
    {
        All,
        WF,
        ToPo,
        WF_ToPo,
    }
    [Serializable()]
    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [XmlType(Namespace = "http://www.zeiss.de/iprofiler/2007/response/mdrm")]
    public enum Sides
    {
        RIGHT,
        LEFT,
        UNDEFINED,
    }
    [Serializable()]
    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [XmlType(Namespace = "ipr")]
    public enum EnumGender
    {
        male,
        female,
        none,
    }
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(ConfigurationName = "iProfiler.PatientData")]
    public interface PatientData
    {
        [OperationContractAttribute(Action = "GetMeasurementsList", ReplyAction = "GetMeasurementsListReply")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        MeasurementListResponseMessage GetMeasurementsList(MeasurementListRequestMessage request);
        [OperationContractAttribute(Action = "GetPatientMeasurement", ReplyAction = "GetPatientMeasurementReply")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        MeasurementDataResponseMessage GetPatientMeasurement(MeasurementDataRequestMessage request);
        [OperationContractAttribute(Action = "GetLatestMeasurementData", ReplyAction = "GetLatestMeasurementDataReply")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        MeasurementDataResponseMessage GetLatestMeasurementData(MeasurementLastestDataMessage request);
        [OperationContractAttribute(Action = "GetLatestMeasurement", ReplyAction = "GetLatestMeasurementReply")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        MeasurementListResponseMessage GetLatestMeasurement(MeasurementLastestPatientMessage request);
        [OperationContractAttribute(Action = "GetErrorMessage", ReplyAction = "GetErrorMessageReply")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        string GetErrorMessage(string errorNumber, string languageCode);
        [OperationContractAttribute(Action = "GetDeviceID", ReplyAction = "GetDeviceIDReply")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        string GetDeviceID();
        [OperationContractAttribute(Action = "GetSoftwareVersion", ReplyAction = "GetSoftwareVersionReply")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        string GetSoftwareVersion();
        [OperationContractAttribute(Action = "GetProtocolVersion", ReplyAction = "GetProtocolVersionReply")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        string GetProtocolVersion();
    }
}
