namespace CylaVan.WebConsole.MS5 {
  using System.Xml.Serialization;

  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
  public partial class locationTrackingDeviceRef : object, System.ComponentModel.INotifyPropertyChanged {
    
    private string lTDIDField;
    
    private string sourceSystemIDField;
    
    private string lTCommunicationsAddressField;
    
    private string valueField;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string LTDID {
      get {
        return this.lTDIDField;
      }
      set {
        this.lTDIDField = value;
        this.RaisePropertyChanged("LTDID");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string sourceSystemID {
      get {
        return this.sourceSystemIDField;
      }
      set {
        this.sourceSystemIDField = value;
        this.RaisePropertyChanged("sourceSystemID");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string LTCommunicationsAddress {
      get {
        return this.lTCommunicationsAddressField;
      }
      set {
        this.lTCommunicationsAddressField = value;
        this.RaisePropertyChanged("LTCommunicationsAddress");
      }
    }
    
    [System.Xml.Serialization.XmlTextAttribute()]
    public string Value {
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
}
