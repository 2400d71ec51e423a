namespace CylaVan.WebConsole.MS5 {
  using System.Xml.Serialization;

  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
  public partial class organizationAssociation : mspExtensible {
    
    private objectRef organizationRefField;
    
    private string organizationRoleField;
    
    private contactInfo contactInfoField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public objectRef organizationRef {
      get {
        return this.organizationRefField;
      }
      set {
        this.organizationRefField = value;
        this.RaisePropertyChanged("organizationRef");
      }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string organizationRole {
      get {
        return this.organizationRoleField;
      }
      set {
        this.organizationRoleField = value;
        this.RaisePropertyChanged("organizationRole");
      }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public contactInfo contactInfo {
      get {
        return this.contactInfoField;
      }
      set {
        this.contactInfoField = value;
        this.RaisePropertyChanged("contactInfo");
      }
    }
  }
}
