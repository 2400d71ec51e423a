using System;
using System.Xml.Serialization;

/// ****************************************************************
/// <comments>
/// This is a generic over current device class, which shall be substitutable 
/// by at least one class.
/// </comments>
/// *****************************************************************

namespace CylaVan.WebConsole.MS5
{
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/V5.0")]
    public class overcurrentDevice : object, System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private object itemField;

        [System.Xml.Serialization.XmlElementAttribute("breaker", typeof(breaker), Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute("extensions", typeof(extensions), Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute("extensionsList", typeof(extensionsList), Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute("fuse", typeof(fuse), Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute("recloser", typeof(recloser), Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute("sectionalizer", typeof(sectionalizer), Order = 0)]
        public object Item
        {
            get => this.itemField;
            set
            {
                this.itemField = value;
                this.RaisePropertyChanged("Item");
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
