using System;
using System.Xml.Serialization;

/// ****************************************************************
/// <comments> 
/// This is a complex type containing the impedance values to be used by power 
/// equipment to convert voltage and current sensor values to current and 
/// power flow values.
/// </comments>
/// ***************************************************************

namespace CylaVan.WebConsole.MS5
{
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public class recloserImpedances : object, System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private resistance rField;

        private reactance xField;

        private resistance r0Field;

        private reactance x0Field;

        private susceptance bField;

        private susceptance b0Field;

        private conductance gField;

        private conductance g0Field;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public resistance r
        {
            get => this.rField;
            set
            {
                this.rField = value;
                this.RaisePropertyChanged("r");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public reactance x
        {
            get => this.xField;
            set
            {
                this.xField = value;
                this.RaisePropertyChanged("x");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public resistance r0
        {
            get => this.r0Field;
            set
            {
                this.r0Field = value;
                this.RaisePropertyChanged("r0");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public reactance x0
        {
            get => this.x0Field;
            set
            {
                this.x0Field = value;
                this.RaisePropertyChanged("x0");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public susceptance b
        {
            get => this.bField;
            set
            {
                this.bField = value;
                this.RaisePropertyChanged("b");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public susceptance b0
        {
            get => this.b0Field;
            set
            {
                this.b0Field = value;
                this.RaisePropertyChanged("b0");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public conductance g
        {
            get => this.gField;
            set
            {
                this.gField = value;
                this.RaisePropertyChanged("g");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public conductance g0
        {
            get => this.g0Field;
            set
            {
                this.g0Field = value;
                this.RaisePropertyChanged("g0");
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            var propertyChanged = this.PropertyChanged;
            if((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
