using System;
using System.Xml.Serialization;

/// ****************************************************************
/// <comments> 
/// This represents a collection of overcurrentDevices. It is a downward pointing 
/// Bank that shall use the object id field to identify the collection object.
/// </comments>
/// *****************************************************************

namespace CylaVan.WebConsole.MS5
{
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public class overcurrentDeviceBank : mspSwitchingBank
    {
        private overcurrentDevice[] overcurrentDevicesField;

        private objectID materialManagementAssemblyIDField;

        [System.Xml.Serialization.XmlArrayAttribute(Order = 0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public overcurrentDevice[] overcurrentDevices
        {
            get => this.overcurrentDevicesField;
            set
            {
                this.overcurrentDevicesField = value;
                this.RaisePropertyChanged("overcurrentDevices");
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
    }
}
