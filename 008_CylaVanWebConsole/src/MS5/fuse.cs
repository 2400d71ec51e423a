using System;
using System.Xml.Serialization;

/// ****************************************************************
/// <comments> 
/// This is used to represent a fuse in the electric system. It is a 
/// type of overcurrentDevice using the bav:eqOverCurrent base class.
/// </comments>
/// *****************************************************************

namespace CylaVan.WebConsole.MS5
{
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public class fuse : mspOverCurrentDevice
    {
        private objectID materialManagementAssemblyIDField;

        private objectID overcurrentDeviceBankIDField;

        private objectID switchingDeviceBankIDField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public objectID materialManagementAssemblyID
        {
            get => this.materialManagementAssemblyIDField;
            set
            {
                this.materialManagementAssemblyIDField = value;
                this.RaisePropertyChanged("materialManagementAssemblyID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public objectID overcurrentDeviceBankID
        {
            get => this.overcurrentDeviceBankIDField;
            set
            {
                this.overcurrentDeviceBankIDField = value;
                this.RaisePropertyChanged("overcurrentDeviceBankID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public objectID switchingDeviceBankID
        {
            get => this.switchingDeviceBankIDField;
            set
            {
                this.switchingDeviceBankIDField = value;
                this.RaisePropertyChanged("switchingDeviceBankID");
            }
        }
    }
}
