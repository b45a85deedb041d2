using System.Xml.Serialization;

namespace Elvira.LorveRen.PresentationLayer.TopoService.iProfiler
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "ipr")]
    // ReSharper disable once InconsistentNaming
    public class MeasurementListRequest : object, System.ComponentModel.INotifyPropertyChanged
    {
        /// <remarks/>
        private enumDataType dataTypeField;

        private bool ignoreAlreadyTransferedField;

        /// <remarks/>
        private string versionField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public enumDataType DataType
        {
            get
            {
                return this.dataTypeField;
            }
            set
            {
                this.dataTypeField = value;
                this.RaisePropertyChanged("DataType");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public bool ignoreAlreadyTransfered
        {
            get
            {
                return this.ignoreAlreadyTransferedField;
            }
            set
            {
                this.ignoreAlreadyTransferedField = value;
                this.RaisePropertyChanged("ignoreAlreadyTransfered");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public string version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
                this.RaisePropertyChanged("version");
            }
        }

        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
