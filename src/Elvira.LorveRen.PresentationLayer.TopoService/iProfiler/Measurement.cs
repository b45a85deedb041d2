namespace Elvira.LorveRen.PresentationLayer.TopoService.iProfiler {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zeiss.de/iprofiler/2007/response/mlrm")]
    public partial class Measurement : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string measurementGUIDField;
        
        private string dataTypeField;
        
        private string surnameField;
        
        private string firstnameField;
        
        private int measurementIdField;
        
        private string patientNameField;
        
        private int measurementNumberField;
        
        private System.DateTime measurementDateField;
        
        private bool valuesLeftField;
        
        private bool valuesRightField;
        
        private string versionField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string MeasurementGUID {
            get {
                return this.measurementGUIDField;
            }
            set {
                this.measurementGUIDField = value;
                this.RaisePropertyChanged("MeasurementGUID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string DataType {
            get {
                return this.dataTypeField;
            }
            set {
                this.dataTypeField = value;
                this.RaisePropertyChanged("DataType");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Surname {
            get {
                return this.surnameField;
            }
            set {
                this.surnameField = value;
                this.RaisePropertyChanged("Surname");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Firstname {
            get {
                return this.firstnameField;
            }
            set {
                this.firstnameField = value;
                this.RaisePropertyChanged("Firstname");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int MeasurementId {
            get {
                return this.measurementIdField;
            }
            set {
                this.measurementIdField = value;
                this.RaisePropertyChanged("MeasurementId");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string PatientName {
            get {
                return this.patientNameField;
            }
            set {
                this.patientNameField = value;
                this.RaisePropertyChanged("PatientName");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public int measurementNumber {
            get {
                return this.measurementNumberField;
            }
            set {
                this.measurementNumberField = value;
                this.RaisePropertyChanged("measurementNumber");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public System.DateTime MeasurementDate {
            get {
                return this.measurementDateField;
            }
            set {
                this.measurementDateField = value;
                this.RaisePropertyChanged("MeasurementDate");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public bool valuesLeft {
            get {
                return this.valuesLeftField;
            }
            set {
                this.valuesLeftField = value;
                this.RaisePropertyChanged("valuesLeft");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public bool valuesRight {
            get {
                return this.valuesRightField;
            }
            set {
                this.valuesRightField = value;
                this.RaisePropertyChanged("valuesRight");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
                this.RaisePropertyChanged("version");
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
