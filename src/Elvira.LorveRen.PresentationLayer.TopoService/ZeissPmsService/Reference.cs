namespace Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zeiss.com/rd")]
    public enum PatientNameType {
        
        Alphabetic,
        
        Ideographic,
        
        Phonetic,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zeiss.com/rd")]
    public enum TelecommunicationsUseCode {
        
        PrimaryResidenceNumber,
        
        WorkNumber,
        
        VacationHomeNumber,
        
        OtherResidenceNumber,
        
        AnsweringServiceNumber,
        
        BeeperNumber,
        
        EmergencyNumber,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zeiss.com/rd")]
    public enum TelecommunicationsEquipmentType {
        
        Telephone,
        
        CellularPhone,
        
        Fax,
        
        Modem,
        
        Beeper,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zeiss.com/rd")]
    public enum StringFilterType {
        
        Exact,
        
        StartsWith,
        
        Contains,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zeiss.com/rd")]
    public enum IssuerFilterFlag {
        
        OnlyPatientsFromThisIssuer,
        
        OnlyPatientsNotFromThisIssuer,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zeiss.com/rd")]
    public enum MeasurementSource {
        
        Device,
        
        PMS,
        
        Manual,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zeiss.com/rd")]
    public enum PatientSortOrder {
        
        FamilyGivenDoB,
        
        GivenFamiliyDoB,
        
        ActivationTimeStamp,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.zeiss.com/rd/soap", ConfigurationName="Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.IRDConnectivi" +
        "tySoap")]
    public interface IRDConnectivitySoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetPatientList", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetPatientListResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Document, SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ConsultationHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MeasurementHeader))]
        Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.PatientList GetPatientList(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetPatientList request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetPatientList", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetPatientListResponse")]
        System.Threading.Tasks.Task<Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.PatientList> GetPatientListAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetPatientList request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetPatient", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetPatientResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Document, SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ConsultationHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MeasurementHeader))]
        Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.PersonData GetPatient(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetPatient request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetPatient", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetPatientResponse")]
        System.Threading.Tasks.Task<Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.PersonData> GetPatientAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetPatient request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/SetPatient", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/SetPatientResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Document, SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ConsultationHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MeasurementHeader))]
        Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.Identifier SetPatient(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.SetPatient request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/SetPatient", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/SetPatientResponse")]
        System.Threading.Tasks.Task<Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.Identifier> SetPatientAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.SetPatient request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/AssociatePatient", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/AssociatePatientResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Document, SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ConsultationHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MeasurementHeader))]
        void AssociatePatient(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.AssociatePatient request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/AssociatePatient", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/AssociatePatientResponse")]
        System.Threading.Tasks.Task AssociatePatientAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.AssociatePatient request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/DeletePatient", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/DeletePatientResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Document, SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ConsultationHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MeasurementHeader))]
        void DeletePatient(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.DeletePatient request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/DeletePatient", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/DeletePatientResponse")]
        System.Threading.Tasks.Task DeletePatientAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.DeletePatient request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetMeasurementList", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetMeasurementListResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Document, SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ConsultationHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MeasurementHeader))]
        Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.MeasurementList GetMeasurementList(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetMeasurementList request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetMeasurementList", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetMeasurementListResponse")]
        System.Threading.Tasks.Task<Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.MeasurementList> GetMeasurementListAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetMeasurementList request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetMeasurement", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetMeasurementResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Document, SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ConsultationHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MeasurementHeader))]
        Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.Measurement GetMeasurement(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetMeasurement request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetMeasurement", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetMeasurementResponse")]
        System.Threading.Tasks.Task<Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.Measurement> GetMeasurementAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetMeasurement request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/SetMeasurement", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/SetMeasurementResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Document, SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ConsultationHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MeasurementHeader))]
        Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.Identifier SetMeasurement(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.SetMeasurement request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/SetMeasurement", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/SetMeasurementResponse")]
        System.Threading.Tasks.Task<Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.Identifier> SetMeasurementAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.SetMeasurement request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetConsultationList", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetConsultationListResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Document, SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ConsultationHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MeasurementHeader))]
        Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.ConsultationList GetConsultationList(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetConsultationList request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetConsultationList", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetConsultationListResponse")]
        System.Threading.Tasks.Task<Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.ConsultationList> GetConsultationListAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetConsultationList request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetConsultation", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetConsultationResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Document, SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ConsultationHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MeasurementHeader))]
        Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.Consultation GetConsultation(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetConsultation request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetConsultation", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetConsultationResponse")]
        System.Threading.Tasks.Task<Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.Consultation> GetConsultationAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetConsultation request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetSupportedList", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetSupportedListResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Document, SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ConsultationHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MeasurementHeader))]
        Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.SupportedList GetSupportedList(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetSupportedList request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetSupportedList", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetSupportedListResponse")]
        System.Threading.Tasks.Task<Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.SupportedList> GetSupportedListAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetSupportedList request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/IsSupported", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/IsSupportedResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Document, SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ConsultationHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MeasurementHeader))]
        bool IsSupported(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.IsSupported request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/IsSupported", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/IsSupportedResponse")]
        System.Threading.Tasks.Task<bool> IsSupportedAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.IsSupported request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetDeviceInfoList", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetDeviceInfoListResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Document, SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ConsultationHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MeasurementHeader))]
        Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.DeviceInfoList GetDeviceInfoList(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetDeviceInfoList request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetDeviceInfoList", ReplyAction="http://www.zeiss.com/rd/soap/IRDConnectivitySoap/GetDeviceInfoListResponse")]
        System.Threading.Tasks.Task<Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.DeviceInfoList> GetDeviceInfoListAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetDeviceInfoList request);
    }
}
