namespace CylaVan.WebConsole.MS5 {
    
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class accountOutageHistory : mspReferable {
        
        private objectID accountIDField;
        
        private outageInstance[] outageInstancesField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public objectID accountID {
            get {
                return this.accountIDField;
            }
            set {
                this.accountIDField = value;
                this.RaisePropertyChanged("accountID");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public outageInstance[] outageInstances {
            get {
                return this.outageInstancesField;
            }
            set {
                this.outageInstancesField = value;
                this.RaisePropertyChanged("outageInstances");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class accountCollectionChanges : mspReferable {
        
        private account[] createdAccountsField;

        private account[] changedAccountsField;

        private objectDeletion[] deletedAccountsField;

        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public account[] createdAccounts {
            get {
                return this.createdAccountsField;
            }
            set {
                this.createdAccountsField = value;
                this.RaisePropertyChanged("createdAccounts");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public account[] changedAccounts {
            get {
                return this.changedAccountsField;
            }
            set {
                this.changedAccountsField = value;
                this.RaisePropertyChanged("changedAccounts");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public objectDeletion[] deletedAccounts {
            get {
                return this.deletedAccountsField;
            }
            set {
                this.deletedAccountsField = value;
                this.RaisePropertyChanged("deletedAccounts");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class otherIdentificationFields : mspExtensible {
        
        private string departmentCodeField;

        private string activityCodeField;

        private string accountingCodeField;

        private string budgetCodeField;

        private string warehouseIDField;

        private string groupCodeField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string departmentCode {
            get {
                return this.departmentCodeField;
            }
            set {
                this.departmentCodeField = value;
                this.RaisePropertyChanged("departmentCode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string activityCode {
            get {
                return this.activityCodeField;
            }
            set {
                this.activityCodeField = value;
                this.RaisePropertyChanged("activityCode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string accountingCode {
            get {
                return this.accountingCodeField;
            }
            set {
                this.accountingCodeField = value;
                this.RaisePropertyChanged("accountingCode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string budgetCode {
            get {
                return this.budgetCodeField;
            }
            set {
                this.budgetCodeField = value;
                this.RaisePropertyChanged("budgetCode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string warehouseID {
            get {
                return this.warehouseIDField;
            }
            set {
                this.warehouseIDField = value;
                this.RaisePropertyChanged("warehouseID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string groupCode {
            get {
                return this.groupCodeField;
            }
            set {
                this.groupCodeField = value;
                this.RaisePropertyChanged("groupCode");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class workOrder : mspWork {
        
        private actionCode actionCodeField;

        private objectID customerIDField;

        private design[] designsField;

        private workOrderAccountingFields workOrderAccountingFieldsField;

        private organizationAssociation[] organizationAssociationsField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public actionCode actionCode {
            get {
                return this.actionCodeField;
            }
            set {
                this.actionCodeField = value;
                this.RaisePropertyChanged("actionCode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public objectID customerID {
            get {
                return this.customerIDField;
            }
            set {
                this.customerIDField = value;
                this.RaisePropertyChanged("customerID");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public design[] designs {
            get {
                return this.designsField;
            }
            set {
                this.designsField = value;
                this.RaisePropertyChanged("designs");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public workOrderAccountingFields workOrderAccountingFields {
            get {
                return this.workOrderAccountingFieldsField;
            }
            set {
                this.workOrderAccountingFieldsField = value;
                this.RaisePropertyChanged("workOrderAccountingFields");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order=4)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public organizationAssociation[] organizationAssociations {
            get {
                return this.organizationAssociationsField;
            }
            set {
                this.organizationAssociationsField = value;
                this.RaisePropertyChanged("organizationAssociations");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/enumerations")]
    public class actionCode : System.ComponentModel.INotifyPropertyChanged {
        
        private string otherKindField;

        private actionCodeKind valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string otherKind {
            get {
                return this.otherKindField;
            }
            set {
                this.otherKindField = value;
                this.RaisePropertyChanged("otherKind");
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public actionCodeKind Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("Value");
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public class workOrderAccountingFields : mspExtensible {
        
        private objectID accountIDField;

        private budgetAccount budgetAccountField;

        private string loanNumberField;

        private string workPlanYearField;

        private string workPlanCodeField;

        private string budgetPurposeField;

        private string cfmsCodeField;

        private money atcField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public objectID accountID {
            get {
                return this.accountIDField;
            }
            set {
                this.accountIDField = value;
                this.RaisePropertyChanged("accountID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public budgetAccount budgetAccount {
            get {
                return this.budgetAccountField;
            }
            set {
                this.budgetAccountField = value;
                this.RaisePropertyChanged("budgetAccount");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string loanNumber {
            get {
                return this.loanNumberField;
            }
            set {
                this.loanNumberField = value;
                this.RaisePropertyChanged("loanNumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string workPlanYear {
            get {
                return this.workPlanYearField;
            }
            set {
                this.workPlanYearField = value;
                this.RaisePropertyChanged("workPlanYear");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string workPlanCode {
            get {
                return this.workPlanCodeField;
            }
            set {
                this.workPlanCodeField = value;
                this.RaisePropertyChanged("workPlanCode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string budgetPurpose {
            get {
                return this.budgetPurposeField;
            }
            set {
                this.budgetPurposeField = value;
                this.RaisePropertyChanged("budgetPurpose");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string cfmsCode {
            get {
                return this.cfmsCodeField;
            }
            set {
                this.cfmsCodeField = value;
                this.RaisePropertyChanged("cfmsCode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public money atc {
            get {
                return this.atcField;
            }
            set {
                this.atcField = value;
                this.RaisePropertyChanged("atc");
            }
        }
    }
}
