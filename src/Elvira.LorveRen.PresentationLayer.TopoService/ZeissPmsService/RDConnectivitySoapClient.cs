namespace Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService {
    using Configuration;
    using System;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Threading.Tasks;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    public class RDConnectivitySoapClient : System.ServiceModel.ClientBase<IRDConnectivitySoap>, IRDConnectivitySoap {
        
        public enum EndpointConfiguration {
            
            BasicHttpBinding_IRDConnectivitySoap = 0,
        }

        public RDConnectivitySoapClient() : 
                base(GetDefaultBinding(), GetDefaultEndpointAddress()) {
            this.Endpoint.Name = EndpointConfiguration.BasicHttpBinding_IRDConnectivitySoap.ToString();
        }
        
        public RDConnectivitySoapClient(EndpointConfiguration endpointConfiguration) : 
                base(GetBindingForEndpoint(endpointConfiguration), GetEndpointAddress(endpointConfiguration)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public RDConnectivitySoapClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public RDConnectivitySoapClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public RDConnectivitySoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
            this.ChannelFactory.Credentials.ServiceCertificate.SslCertificateAuthentication = new System.ServiceModel.Security.X509ServiceCertificateAuthentication();
            this.ChannelFactory.Credentials.ServiceCertificate.SslCertificateAuthentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.ChainTrust;
            this.ChannelFactory.Credentials.ServiceCertificate.SslCertificateAuthentication.RevocationMode = System.Security.Cryptography.X509Certificates.X509RevocationMode.NoCheck;
        }

        public PatientList GetPatientList(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetPatientList request) {
            return base.Channel.GetPatientList(request);
        }

        public System.Threading.Tasks.Task<PatientList> GetPatientListAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetPatientList request) {
            return base.Channel.GetPatientListAsync(request);
        }

        public PersonData GetPatient(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetPatient request) {
            return base.Channel.GetPatient(request);
        }

        public System.Threading.Tasks.Task<PersonData> GetPatientAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetPatient request) {
            return base.Channel.GetPatientAsync(request);
        }

        public Identifier SetPatient(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.SetPatient request) {
            return base.Channel.SetPatient(request);
        }

        public System.Threading.Tasks.Task<Identifier> SetPatientAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.SetPatient request) {
            return base.Channel.SetPatientAsync(request);
        }

        public void AssociatePatient(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.AssociatePatient request) {
            base.Channel.AssociatePatient(request);
        }

        public System.Threading.Tasks.Task AssociatePatientAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.AssociatePatient request) {
            return base.Channel.AssociatePatientAsync(request);
        }

        public void DeletePatient(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.DeletePatient request) {
            base.Channel.DeletePatient(request);
        }

        public System.Threading.Tasks.Task DeletePatientAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.DeletePatient request) {
            return base.Channel.DeletePatientAsync(request);
        }

        public MeasurementList GetMeasurementList(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetMeasurementList request) {
            return base.Channel.GetMeasurementList(request);
        }

        public System.Threading.Tasks.Task<MeasurementList> GetMeasurementListAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetMeasurementList request) {
            return base.Channel.GetMeasurementListAsync(request);
        }

        public Measurement GetMeasurement(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetMeasurement request) {
            return base.Channel.GetMeasurement(request);
        }

        public System.Threading.Tasks.Task<Measurement> GetMeasurementAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetMeasurement request) {
            return base.Channel.GetMeasurementAsync(request);
        }

        public Identifier SetMeasurement(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.SetMeasurement request) {
            return base.Channel.SetMeasurement(request);
        }

        public System.Threading.Tasks.Task<Identifier> SetMeasurementAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.SetMeasurement request) {
            return base.Channel.SetMeasurementAsync(request);
        }

        public ConsultationList GetConsultationList(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetConsultationList request) {
            return base.Channel.GetConsultationList(request);
        }

        public System.Threading.Tasks.Task<ConsultationList> GetConsultationListAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetConsultationList request) {
            return base.Channel.GetConsultationListAsync(request);
        }

        public Consultation GetConsultation(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetConsultation request) {
            return base.Channel.GetConsultation(request);
        }

        public System.Threading.Tasks.Task<Consultation> GetConsultationAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetConsultation request) {
            return base.Channel.GetConsultationAsync(request);
        }

        public SupportedList GetSupportedList(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetSupportedList request) {
            return base.Channel.GetSupportedList(request);
        }

        public System.Threading.Tasks.Task<SupportedList> GetSupportedListAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetSupportedList request) {
            return base.Channel.GetSupportedListAsync(request);
        }

        public bool IsSupported(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.IsSupported request) {
            return base.Channel.IsSupported(request);
        }

        public System.Threading.Tasks.Task<bool> IsSupportedAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.IsSupported request) {
            return base.Channel.IsSupportedAsync(request);
        }

        public DeviceInfoList GetDeviceInfoList(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetDeviceInfoList request) {
            return base.Channel.GetDeviceInfoList(request);
        }

        public System.Threading.Tasks.Task<DeviceInfoList> GetDeviceInfoListAsync(Elvira.LorveRen.PresentationLayer.TopoService.ZeissPmsService.GetDeviceInfoList request) {
            return base.Channel.GetDeviceInfoListAsync(request);
        }
        
        public virtual System.Threading.Tasks.Task OpenAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }
        
        public virtual System.Threading.Tasks.Task CloseAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginClose(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndClose));
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.BasicHttpBinding_IRDConnectivitySoap))
            {
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = 2147483647;
                result.AllowCookies = true;
                return result;
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.BasicHttpBinding_IRDConnectivitySoap))
            {
                return new System.ServiceModel.EndpointAddress("http://pms-host.example/Connectivity/soapapi/PmsService.svc");
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.Channels.Binding GetDefaultBinding() {
            return RDConnectivitySoapClient.GetBindingForEndpoint(EndpointConfiguration.BasicHttpBinding_IRDConnectivitySoap);
        }
        
        private static System.ServiceModel.EndpointAddress GetDefaultEndpointAddress() {
            return RDConnectivitySoapClient.GetEndpointAddress(EndpointConfiguration.BasicHttpBinding_IRDConnectivitySoap);
        }
    }
}
