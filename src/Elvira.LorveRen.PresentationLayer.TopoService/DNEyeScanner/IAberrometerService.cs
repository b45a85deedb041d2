namespace Elvira.LorveRen.PresentationLayer.TopoService.DNEyeScanner {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://Rodenstock.Measurement.AberrometerService", ConfigurationName="DNEyeScanner.IAberrometerSer" +
        "vice")]
    public interface IAberrometerService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetNumberOfPatie" +
            "ntsByCriteria", ReplyAction="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetNumberOfPatie" +
            "ntsByCriteriaResponse")]
        int GetNumberOfPatientsByCriteria(SearchCriteria searchCriteria, MeasurementType measurementType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetPatients" +
            "", ReplyAction="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetPatientsResponse" +
            "")]
        string GetPatients(string searchCriteria, MeasurementType measurementType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetPatientsBy" +
            "Criteria", ReplyAction="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetPatientsByC" +
            "riteriaResponse")]
        string GetPatientsByCriteria(SearchCriteria searchCriteria, MeasurementType measurementType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetNumberOfPatie" +
            "ntsExtendedByCriteria", ReplyAction="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetNumberOfPatie" +
            "ntsExtendedByCriteriaResponse")]
        int GetNumberOfPatientsExtendedByCriteria(SearchCriteria searchCriteria);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetPatientsEx" +
            "tended", ReplyAction="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetPatientsExtende" +
            "dResponse")]
        string GetPatientsExtended(string searchCriteria);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetPatientsEx" +
            "tendedByCriteria", ReplyAction="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetPatientsExtende" +
            "dByCriteriaResponse")]
        string GetPatientsExtendedByCriteria(SearchCriteria searchCriteria);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetMeasurements" +
            "", ReplyAction="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetMeasurementsResponse" +
            "")]
        string GetMeasurements(string patientID, MeasurementType measurementType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetMeasurements" +
            "ByPatientID", ReplyAction="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetMeasurements" +
            "ByPatientIDResponse")]
        string GetMeasurementsByPatientID(string patientID, MeasurementType measurementType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetMeasurements" +
            "Extended", ReplyAction="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetMeasurements" +
            "ExtendedResponse")]
        string GetMeasurementsExtended(string patientID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetMeasurement" +
            "Results", ReplyAction="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetMeasurementRe" +
            "sultsResponse")]
        string GetMeasurementResults(string patientID, string measurementID, MeasurementType measurementType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetLatestMeas" +
            "urementResults", ReplyAction="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetLatestMea" +
            "surementResultsResponse")]
        string GetLatestMeasurementResults(string patientID, MeasurementType measurementType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetMeasurement" +
            "ResultsExtended", ReplyAction="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetMeasurement" +
            "ResultsExtendedResponse")]
        string GetMeasurementResultsExtended(string patientID, string measurementID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetLatestMeas" +
            "urementResultsExtended", ReplyAction="http://Rodenstock.Measurement.AberrometerService/IAberrometerService/GetLatestMea" +
            "surementResultsExtendedResponse")]
        string GetLatestMeasurementResultsExtended(string patientID);
    }

}
