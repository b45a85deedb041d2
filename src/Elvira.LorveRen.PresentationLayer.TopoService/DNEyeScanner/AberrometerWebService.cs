using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.ServiceModel;
namespace Elvira.LorveRen.PresentationLayer.TopoService.DNEyeScanner
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace = "http://Rodenstock.Measurement.AberrometerService", ConfigurationName = "DNEyeScanner.IAberrometerService")]
    public interface IAberrometerService
    {
        [OperationContract(Action = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetNumberOfPatientsByCriteria", ReplyAction = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetNumberOfPatientsByCriteriaResponse")]
        int GetNumberOfPatientsByCriteria(SearchCriteria searchCriteria, MeasurementType measurementType);
        [OperationContract(Action = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetPatients", ReplyAction = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetPatientsResponse")]
        string GetPatients(string searchCriteria, MeasurementType measurementType);
        [OperationContract(Action = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetPatientsByCriteria", ReplyAction = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetPatientsByCriteriaResponse")]
        string GetPatientsByCriteria(SearchCriteria searchCriteria, MeasurementType measurementType);
        [OperationContract(Action = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetNumberOfPatientsExtendedByCriteria", ReplyAction = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetNumberOfPatientsExtendedByCriteriaResponse")]
        int GetNumberOfPatientsExtendedByCriteria(SearchCriteria searchCriteria);
        [OperationContract(Action = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetPatientsExtended", ReplyAction = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetPatientsExtendedResponse")]
        string GetPatientsExtended(string searchCriteria);
        [OperationContract(Action = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetPatientsExtendedByCriteria", ReplyAction = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetPatientsExtendedByCriteriaResponse")]
        string GetPatientsExtendedByCriteria(SearchCriteria searchCriteria);
        [OperationContract(Action = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetMeasurements", ReplyAction = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetMeasurementsResponse")]
        string GetMeasurements(string patientID, MeasurementType measurementType);
        [OperationContract(Action = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetMeasurementsByPatientID", ReplyAction = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetMeasurementsByPatientIDResponse")]
        string GetMeasurementsByPatientID(string patientID, MeasurementType measurementType);
        [OperationContract(Action = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetMeasurementsExtended", ReplyAction = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetMeasurementsExtendedResponse")]
        string GetMeasurementsExtended(string patientID);
        [OperationContract(Action = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetMeasurementResults", ReplyAction = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetMeasurementResultsResponse")]
        string GetMeasurementResults(string patientID, string measurementID, MeasurementType measurementType);
        [OperationContract(Action = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetLatestMeasurementResults", ReplyAction = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetLatestMeasurementResultsResponse")]
        string GetLatestMeasurementResults(string patientID, MeasurementType measurementType);
        [OperationContract(Action = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetMeasurementResultsExtended", ReplyAction = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetMeasurementResultsExtendedResponse")]
        string GetMeasurementResultsExtended(string patientID, string measurementID);
        [OperationContract(Action = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetLatestMeasurementResultsExtended", ReplyAction = "http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetLatestMeasurementResultsExtendedResponse")]
        string GetLatestMeasurementResultsExtended(string patientID);
    }
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "Comparator", Namespace = "http://schemas.datacontract.org/2004/07/Rodenstock.Measurement.AberrometerService.DataAccessLayer.Criteria")]
    public enum Comparator
    {
        [EnumMember()]
        eq = 0,
        [EnumMember()]
        ne = 1,
        [EnumMember()]
        gt = 2,
        [EnumMember()]
        ge = 3,
        [EnumMember()]
        lt = 4,
        [EnumMember()]
        le = 5,
    }
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "MeasurementType", Namespace = "http://schemas.datacontract.org/2004/07/Rodenstock.Measurement.AberrometerService.BusinessLogic")]
    public enum MeasurementType
    {
        [EnumMember()]
        Spectacle = 0,
        [EnumMember()]
        DNEye1 = 1,
        [EnumMember()]
        DNEye2 = 2,
        [EnumMember()]
        DNEye2WithPachymetry = 3,
        [EnumMember()]
        DNEye2WithPachymetryAndTonometry = 4,
        [EnumMember()]
        Topography = 5,
        [EnumMember()]
        Complete = 6,
        [EnumMember()]
        ContactLens = 7,
        [EnumMember()]
        ContactLensWithPachymetry = 8,
    }
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "SortOrder", Namespace = "http://schemas.datacontract.org/2004/07/Rodenstock.Measurement.AberrometerService.DataAccessLayer.Criteria")]
    public enum SortOrder
    {
        [EnumMember()]
        asc = 0,
        [EnumMember()]
        desc = 1,
    }
}
