using System;
using System.Xml.Serialization;

/// ****************************************************************
/// <comments> 
/// This is a list of class extensions that are to be added to the base class 
/// defined by the object that extensionsList is a component of. Vendors that 
/// that need to provide additional static information should add this 
/// extensions element with a list of extensions. The extension list is 
/// unbounded, and the extension element is defined as an any with lax 
/// processing.
/// </comments>
/// ***************************************************************

namespace CylaVan.WebConsole.MS5
{
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0/commonTypes")]
    public class extensionsList : object, System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private extensionsItem[] extensionsItemField;

        [System.Xml.Serialization.XmlElementAttribute("extensionsItem", Order = 0)]
        public extensionsItem[] extensionsItem
        {
            get => this.extensionsItemField;
            set
            {
                this.extensionsItemField = value;
                this.RaisePropertyChanged("extensionsItem");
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
