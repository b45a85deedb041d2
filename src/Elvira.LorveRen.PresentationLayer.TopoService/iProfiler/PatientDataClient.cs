namespace Elvira.LorveRen.PresentationLayer.TopoService.iProfiler {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class PatientDataClient : System.ServiceModel.ClientBase<PatientData>, PatientData
    {
        public PatientDataClient()
        {
        }

        public PatientDataClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public PatientDataClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public PatientDataClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public PatientDataClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementListResponseMessage Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.PatientData.GetMeasurementsList(Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementListRequestMessage request)
        {
            return base.Channel.GetMeasurementsList(request);
        }

        public Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementListResponse GetMeasurementsList(Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementListRequest GetMeasurementList) {
            Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementListRequestMessage inValue = new Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementListRequestMessage();
            inValue.GetMeasurementList = GetMeasurementList;
            Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementListResponseMessage retVal = ((Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.PatientData)(this)).GetMeasurementsList(inValue);
            return retVal.measurements;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementDataResponseMessage Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.PatientData.GetPatientMeasurement(Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementDataRequestMessage request)
        {
            return base.Channel.GetPatientMeasurement(request);
        }

        public Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.iProfiler GetPatientMeasurement(Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementDataRequest GetPatientMeasurement1) {
            Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementDataRequestMessage inValue = new Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementDataRequestMessage();
            inValue.GetPatientMeasurement = GetPatientMeasurement1;
            Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementDataResponseMessage retVal = ((Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.PatientData)(this)).GetPatientMeasurement(inValue);
            return retVal.iProfiler;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementDataResponseMessage Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.PatientData.GetLatestMeasurementData(Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementLastestDataMessage request)
        {
            return base.Channel.GetLatestMeasurementData(request);
        }

        public Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.iProfiler GetLatestMeasurementData(Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementLatestDataRequest GetLatestMeasurementData1) {
            Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementLastestDataMessage inValue = new Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementLastestDataMessage();
            inValue.GetLatestMeasurementData = GetLatestMeasurementData1;
            Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementDataResponseMessage retVal = ((Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.PatientData)(this)).GetLatestMeasurementData(inValue);
            return retVal.iProfiler;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementListResponseMessage Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.PatientData.GetLatestMeasurement(Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementLastestPatientMessage request)
        {
            return base.Channel.GetLatestMeasurement(request);
        }

        public Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementListResponse GetLatestMeasurement(Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementLatestPatientRequest GetLatestMeasurement1) {
            Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementLastestPatientMessage inValue = new Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementLastestPatientMessage();
            inValue.GetLatestMeasurement = GetLatestMeasurement1;
            Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.MeasurementListResponseMessage retVal = ((Elvira.LorveRen.PresentationLayer.TopoService.iProfiler.PatientData)(this)).GetLatestMeasurement(inValue);
            return retVal.measurements;
        }
        
        /// <remarks/>
        public string GetErrorMessage(string errorNumber, string languageCode) {
            return base.Channel.GetErrorMessage(errorNumber, languageCode);
        }
        
        /// <remarks/>
        public string GetDeviceID() {
            return base.Channel.GetDeviceID();
        }
        
        /// <remarks/>
        public string GetSoftwareVersion() {
            return base.Channel.GetSoftwareVersion();
        }
        
        /// <remarks/>
        public string GetProtocolVersion() {
            return base.Channel.GetProtocolVersion();
        }
    }
}
