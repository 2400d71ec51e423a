namespace CylaVan.WebConsole.MS5 {
  using System.Xml.Serialization;

  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/cpsm")]
  public partial class identifiedObject : IdentifiedObjectType {
  }
  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/cpsm")]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(identifiedObject))]
  public abstract partial class IdentifiedObjectType : object, System.ComponentModel.INotifyPropertyChanged {
    
    private string descriptionField;
    
    private string mRIDField;
    
    private Name[] namesField;
    
    private System.Xml.XmlAttribute[] anyAttrField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string description {
      get {
        return this.descriptionField;
      }
      set {
        this.descriptionField = value;
        this.RaisePropertyChanged("description");
      }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string mRID {
      get {
        return this.mRIDField;
      }
      set {
        this.mRIDField = value;
        this.RaisePropertyChanged("mRID");
      }
    }
    
    [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
    [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
    public Name[] Names {
      get {
        return this.namesField;
      }
      set {
        this.namesField = value;
        this.RaisePropertyChanged("Names");
      }
    }
    
    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
      get {
        return this.anyAttrField;
      }
      set {
        this.anyAttrField = value;
        this.RaisePropertyChanged("AnyAttr");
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
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/cpsm")]
  public partial class Name : object, System.ComponentModel.INotifyPropertyChanged {
    
    private string descriptionField;
    
    private string nameStringField;
    
    private NameType nameTypeField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string description {
      get {
        return this.descriptionField;
      }
      set {
        this.descriptionField = value;
        this.RaisePropertyChanged("description");
      }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string nameString {
      get {
        return this.nameStringField;
      }
      set {
        this.nameStringField = value;
        this.RaisePropertyChanged("nameString");
      }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public NameType NameType {
      get {
        return this.nameTypeField;
      }
      set {
        this.nameTypeField = value;
        this.RaisePropertyChanged("NameType");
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
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/cpsm")]
  public partial class NameType : object, System.ComponentModel.INotifyPropertyChanged {
    
    private string nameStringField;
    
    private string descriptionField;
    
    private NameTypeAuthority nameTypeAuthorityField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string nameString {
      get {
        return this.nameStringField;
      }
      set {
        this.nameStringField = value;
        this.RaisePropertyChanged("nameString");
      }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string description {
      get {
        return this.descriptionField;
      }
      set {
        this.descriptionField = value;
        this.RaisePropertyChanged("description");
      }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public NameTypeAuthority NameTypeAuthority {
      get {
        return this.nameTypeAuthorityField;
      }
      set {
        this.nameTypeAuthorityField = value;
        this.RaisePropertyChanged("NameTypeAuthority");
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
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/cpsm")]
  public partial class NameTypeAuthority : object, System.ComponentModel.INotifyPropertyChanged {
    
    private string descriptionField;
    
    private string nameStringField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string description {
      get {
        return this.descriptionField;
      }
      set {
        this.descriptionField = value;
        this.RaisePropertyChanged("description");
      }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string nameString {
      get {
        return this.nameStringField;
      }
      set {
        this.nameStringField = value;
        this.RaisePropertyChanged("nameString");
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
