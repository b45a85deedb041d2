namespace Elvira.LorveRen.PresentationLayer.TopoService.DNEyeScanner {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchCriteria", Namespace="http://schemas.datacontract.org/2004/07/Rodenstock.Measurement.AberrometerSer" +
        "vice.DataAccessLayer.Criteria")]
    public partial class SearchCriteria : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> limitField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string projectionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> skipField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private SortCriterion[] sortField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sourceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WhereCriterion[] whereField;

        /// <remarks/>
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> limit {
            get {
                return this.limitField;
            }
            set {
                if ((this.limitField.Equals(value) != true)) {
                    this.limitField = value;
                    this.RaisePropertyChanged("limit");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string projection {
            get {
                return this.projectionField;
            }
            set {
                if ((object.ReferenceEquals(this.projectionField, value) != true)) {
                    this.projectionField = value;
                    this.RaisePropertyChanged("projection");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> skip {
            get {
                return this.skipField;
            }
            set {
                if ((this.skipField.Equals(value) != true)) {
                    this.skipField = value;
                    this.RaisePropertyChanged("skip");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SortCriterion[] sort {
            get {
                return this.sortField;
            }
            set {
                if ((object.ReferenceEquals(this.sortField, value) != true)) {
                    this.sortField = value;
                    this.RaisePropertyChanged("sort");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string source {
            get {
                return this.sourceField;
            }
            set {
                if ((object.ReferenceEquals(this.sourceField, value) != true)) {
                    this.sourceField = value;
                    this.RaisePropertyChanged("source");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WhereCriterion[] where {
            get {
                return this.whereField;
            }
            set {
                if ((object.ReferenceEquals(this.whereField, value) != true)) {
                    this.whereField = value;
                    this.RaisePropertyChanged("where");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
namespace Elvira.LorveRen.PresentationLayer.TopoService.DNEyeScanner {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SortCriterion", Namespace="http://schemas.datacontract.org/2004/07/Rodenstock.Measurement.AberrometerSer" +
        "vice.DataAccessLayer.Criteria")]
    public partial class SortCriterion : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string fieldField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private SortOrder orderField;

        /// <remarks/>
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string field {
            get {
                return this.fieldField;
            }
            set {
                if ((object.ReferenceEquals(this.fieldField, value) != true)) {
                    this.fieldField = value;
                    this.RaisePropertyChanged("field");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SortOrder order {
            get {
                return this.orderField;
            }
            set {
                if ((this.orderField.Equals(value) != true)) {
                    this.orderField = value;
                    this.RaisePropertyChanged("order");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
namespace Elvira.LorveRen.PresentationLayer.TopoService.DNEyeScanner {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WhereCriterion", Namespace="http://schemas.datacontract.org/2004/07/Rodenstock.Measurement.AberrometerSer" +
        "vice.DataAccessLayer.Criteria")]
    public partial class WhereCriterion : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Comparator comparatorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string fieldField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string valueField;

        /// <remarks/>
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Comparator comparator {
            get {
                return this.comparatorField;
            }
            set {
                if ((this.comparatorField.Equals(value) != true)) {
                    this.comparatorField = value;
                    this.RaisePropertyChanged("comparator");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string field {
            get {
                return this.fieldField;
            }
            set {
                if ((object.ReferenceEquals(this.fieldField, value) != true)) {
                    this.fieldField = value;
                    this.RaisePropertyChanged("field");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string value {
            get {
                return this.valueField;
            }
            set {
                if ((object.ReferenceEquals(this.valueField, value) != true)) {
                    this.valueField = value;
                    this.RaisePropertyChanged("value");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
namespace Elvira.LorveRen.PresentationLayer.TopoService.DNEyeScanner {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class AberrometerServiceClient : System.ServiceModel.ClientBase<IAberrometerService>, IAberrometerService {
        
        public AberrometerServiceClient() {
        }
        
        public AberrometerServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AberrometerServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AberrometerServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AberrometerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public int GetNumberOfPatientsByCriteria(SearchCriteria searchCriteria, MeasurementType measurementType) {
            return base.Channel.GetNumberOfPatientsByCriteria(searchCriteria, measurementType);
        }
        
        /// <remarks/>
        public string GetPatients(string searchCriteria, MeasurementType measurementType) {
            return base.Channel.GetPatients(searchCriteria, measurementType);
        }
        
        /// <remarks/>
        public string GetPatientsByCriteria(SearchCriteria searchCriteria, MeasurementType measurementType) {
            return base.Channel.GetPatientsByCriteria(searchCriteria, measurementType);
        }
        
        /// <remarks/>
        public int GetNumberOfPatientsExtendedByCriteria(SearchCriteria searchCriteria) {
            return base.Channel.GetNumberOfPatientsExtendedByCriteria(searchCriteria);
        }
        
        /// <remarks/>
        public string GetPatientsExtended(string searchCriteria) {
            return base.Channel.GetPatientsExtended(searchCriteria);
        }
        
        /// <remarks/>
        public string GetPatientsExtendedByCriteria(SearchCriteria searchCriteria) {
            return base.Channel.GetPatientsExtendedByCriteria(searchCriteria);
        }
        
        /// <remarks/>
        public string GetMeasurements(string patientID, MeasurementType measurementType) {
            return base.Channel.GetMeasurements(patientID, measurementType);
        }
        
        /// <remarks/>
        public string GetMeasurementsByPatientID(string patientID, MeasurementType measurementType) {
            return base.Channel.GetMeasurementsByPatientID(patientID, measurementType);
        }
        
        /// <remarks/>
        public string GetMeasurementsExtended(string patientID) {
            return base.Channel.GetMeasurementsExtended(patientID);
        }
        
        /// <remarks/>
        public string GetMeasurementResults(string patientID, string measurementID, MeasurementType measurementType) {
            return base.Channel.GetMeasurementResults(patientID, measurementID, measurementType);
        }
        
        /// <remarks/>
        public string GetLatestMeasurementResults(string patientID, MeasurementType measurementType) {
            return base.Channel.GetLatestMeasurementResults(patientID, measurementType);
        }
        
        /// <remarks/>
        public string GetMeasurementResultsExtended(string patientID, string measurementID) {
            return base.Channel.GetMeasurementResultsExtended(patientID, measurementID);
        }
        
        /// <remarks/>
        public string GetLatestMeasurementResultsExtended(string patientID) {
            return base.Channel.GetLatestMeasurementResultsExtended(patientID);
        }
    }
}
