using System;
using System.Xml.Serialization;

/// ****************************************************************
/// <comments> 
/// This class is used for enumerating a collection of capacitors. It need not be 
/// a replacement for a balanced three phase capacitor bank. It also supports the 
/// model of a single-phase capacitor bank for example.
/// </comments>
/// *****************************************************************

namespace CylaVan.WebConsole.MS5
{
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public class capacitorBank : mspBankObject
    {
        private capacitorConnectionCode capacitorConnectionCodeField;

        private bool capacitorConnectionCodeFieldSpecified;

        private objectID materialManagementAssemblyIDField;

        private reactivePower bankRatingField;

        private voltage nominalVoltageField;

        private capacitorPhaseUnit[] capacitorPhaseUnitsField;

        private impedances impedancesField;

        private objectID regulatingControlIDField;

        private capacitorBankSwitch[] capacitorBankSwitchesField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public capacitorConnectionCode capacitorConnectionCode
        {
            get => this.capacitorConnectionCodeField;
            set
            {
                this.capacitorConnectionCodeField = value;
                this.RaisePropertyChanged("capacitorConnectionCode");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool capacitorConnectionCodeSpecified
        {
            get => this.capacitorConnectionCodeFieldSpecified;
            set
            {
                this.capacitorConnectionCodeFieldSpecified = value;
                this.RaisePropertyChanged("capacitorConnectionCodeSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public objectID materialManagementAssemblyID
        {
            get => this.materialManagementAssemblyIDField;
            set
            {
                this.materialManagementAssemblyIDField = value;
                this.RaisePropertyChanged("materialManagementAssemblyID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public reactivePower bankRating
        {
            get => this.bankRatingField;
            set
            {
                this.bankRatingField = value;
                this.RaisePropertyChanged("bankRating");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public voltage nominalVoltage
        {
            get => this.nominalVoltageField;
            set
            {
                this.nominalVoltageField = value;
                this.RaisePropertyChanged("nominalVoltage");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 4)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public capacitorPhaseUnit[] capacitorPhaseUnits
        {
            get => this.capacitorPhaseUnitsField;
            set
            {
                this.capacitorPhaseUnitsField = value;
                this.RaisePropertyChanged("capacitorPhaseUnits");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public impedances impedances
        {
            get => this.impedancesField;
            set
            {
                this.impedancesField = value;
                this.RaisePropertyChanged("impedances");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public objectID regulatingControlID
        {
            get => this.regulatingControlIDField;
            set
            {
                this.regulatingControlIDField = value;
                this.RaisePropertyChanged("regulatingControlID");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 7)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public capacitorBankSwitch[] capacitorBankSwitches
        {
            get => this.capacitorBankSwitchesField;
            set
            {
                this.capacitorBankSwitchesField = value;
                this.RaisePropertyChanged("capacitorBankSwitches");
            }
        }
    }
}
