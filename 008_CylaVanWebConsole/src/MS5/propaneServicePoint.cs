namespace CylaVan.WebConsole.MS5 {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class propaneServicePoint : mspPropaneUsagePoint {
        
        private objectID customerIDField;
        
        private objectID accountIDField;
        
        private objectID serviceLocationIDField;
        
        private objectID propaneMeterIDField;
        
        private billingStatusInformation billingStatusInformationField;
        
        private workReference workOrderIdentifierField;
        
        private objectID serviceOrderIDField;
        
        private string revenueClassField;
        
        private servicePointStatus servicePointStatusField;
        
        private string billingCycleField;
        
        private string routeField;
        
        private string budgetBillField;
        
        private System.DateTime shutOffDateField;
        
        private bool shutOffDateFieldSpecified;
        
        private System.DateTime connectDateField;
        
        private bool connectDateFieldSpecified;
        
        private System.DateTime disconnectDateField;
        
        private bool disconnectDateFieldSpecified;
        
        private propaneMeter propaneMeterField;
        
        private string rateCodeField;
        
        private string serviceSubTypeField;
        
        private deviceList deviceListField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public objectID customerID {
            get {
                return this.customerIDField;
            }
            set {
                this.customerIDField = value;
                this.RaisePropertyChanged("customerID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public objectID accountID {
            get {
                return this.accountIDField;
            }
            set {
                this.accountIDField = value;
                this.RaisePropertyChanged("accountID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public objectID serviceLocationID {
            get {
                return this.serviceLocationIDField;
            }
            set {
                this.serviceLocationIDField = value;
                this.RaisePropertyChanged("serviceLocationID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public objectID propaneMeterID {
            get {
                return this.propaneMeterIDField;
            }
            set {
                this.propaneMeterIDField = value;
                this.RaisePropertyChanged("propaneMeterID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public billingStatusInformation billingStatusInformation {
            get {
                return this.billingStatusInformationField;
            }
            set {
                this.billingStatusInformationField = value;
                this.RaisePropertyChanged("billingStatusInformation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public workReference workOrderIdentifier {
            get {
                return this.workOrderIdentifierField;
            }
            set {
                this.workOrderIdentifierField = value;
                this.RaisePropertyChanged("workOrderIdentifier");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public objectID serviceOrderID {
            get {
                return this.serviceOrderIDField;
            }
            set {
                this.serviceOrderIDField = value;
                this.RaisePropertyChanged("serviceOrderID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string revenueClass {
            get {
                return this.revenueClassField;
            }
            set {
                this.revenueClassField = value;
                this.RaisePropertyChanged("revenueClass");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public servicePointStatus servicePointStatus {
            get {
                return this.servicePointStatusField;
            }
            set {
                this.servicePointStatusField = value;
                this.RaisePropertyChanged("servicePointStatus");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string billingCycle {
            get {
                return this.billingCycleField;
            }
            set {
                this.billingCycleField = value;
                this.RaisePropertyChanged("billingCycle");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string route {
            get {
                return this.routeField;
            }
            set {
                this.routeField = value;
                this.RaisePropertyChanged("route");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string budgetBill {
            get {
                return this.budgetBillField;
            }
            set {
                this.budgetBillField = value;
                this.RaisePropertyChanged("budgetBill");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public System.DateTime shutOffDate {
            get {
                return this.shutOffDateField;
            }
            set {
                this.shutOffDateField = value;
                this.RaisePropertyChanged("shutOffDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool shutOffDateSpecified {
            get {
                return this.shutOffDateFieldSpecified;
            }
            set {
                this.shutOffDateFieldSpecified = value;
                this.RaisePropertyChanged("shutOffDateSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public System.DateTime connectDate {
            get {
                return this.connectDateField;
            }
            set {
                this.connectDateField = value;
                this.RaisePropertyChanged("connectDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool connectDateSpecified {
            get {
                return this.connectDateFieldSpecified;
            }
            set {
                this.connectDateFieldSpecified = value;
                this.RaisePropertyChanged("connectDateSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public System.DateTime disconnectDate {
            get {
                return this.disconnectDateField;
            }
            set {
                this.disconnectDateField = value;
                this.RaisePropertyChanged("disconnectDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool disconnectDateSpecified {
            get {
                return this.disconnectDateFieldSpecified;
            }
            set {
                this.disconnectDateFieldSpecified = value;
                this.RaisePropertyChanged("disconnectDateSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public propaneMeter propaneMeter {
            get {
                return this.propaneMeterField;
            }
            set {
                this.propaneMeterField = value;
                this.RaisePropertyChanged("propaneMeter");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string rateCode {
            get {
                return this.rateCodeField;
            }
            set {
                this.rateCodeField = value;
                this.RaisePropertyChanged("rateCode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string serviceSubType {
            get {
                return this.serviceSubTypeField;
            }
            set {
                this.serviceSubTypeField = value;
                this.RaisePropertyChanged("serviceSubType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public deviceList deviceList {
            get {
                return this.deviceListField;
            }
            set {
                this.deviceListField = value;
                this.RaisePropertyChanged("deviceList");
            }
        }
    }
}
