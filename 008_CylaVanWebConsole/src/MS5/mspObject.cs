namespace CylaVan.WebConsole.MS5 {
  using System.Xml.Serialization;

  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(ppmTransaction))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(customersAttachedToDevice))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(clearanceCertificate))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(workType))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(workRequest))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(tariff))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(switchingOrder))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(recurringPaymentConfiguration))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(schedule))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(readingSchedule))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(premisesDisplayGroup))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(ppmLocation))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(ppmBalanceAdjustment))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(PANRegistration))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(PANDeviceGroup))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(PANCommission))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(outageSplit))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(outageMerge))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(meterExchanges))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspResultsBase))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(shortCircuitAnalysisResult))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(loadFlowResult))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(incidentReport))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(formattedBlockTemplate))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(DRProgramEnrollment))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(domain))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(demandResponseParameters))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(demandResponseEventStatus))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(clearanceInstanceRequest))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(clearanceInstance))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(thresholdNotificationItem))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(thresholdMonitoringItem))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(switchingSchedule))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(readingType))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(measurement))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(accumulatedValue))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPPSchedule))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(clearanceTag))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(resource))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspTopologyElement))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(waterTopologyElement))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(gasTopologyElement))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(electricTopologyElement))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(SCADAAnalog))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspElectricalDefinition))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(ZsmImpedanceEntry))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(transformerEntry))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(tapeShieldCableEntry))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(synchronousMachineEntry))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(switchEntry))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(sectionalizerEntry))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(secondaryConductorEntry))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(serviceDropEntry))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(ROWAttributes))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(regulatorEntry))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(recloserEntry))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(materialAttributes))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(loadMixEntry))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(lineEnvironmentalAttributes))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(lineConstructionEntry))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(inductionMachineEntry))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(fuseEntry))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(conductorEntry))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(concentricNeutralCableEntry))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(breakerEntry))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(organization))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspOutage))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(waterOutage))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(telecomOutage))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(otherOutage))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(internetOutage))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(gasOutage))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(electricOutage))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(cableOutage))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(voiceRecording))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(materialManagementAssembly))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(materialItem))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(laborCategory))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(DRProgram))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspMultiGeometryObject))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(station))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspWork))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(workOrder))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(workItem))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(switchingStepWork))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(serviceOrder))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(outageWork))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(design))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPR))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(feederWithImpedance))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspConnectivityModel))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(waterConnectivityModel))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(gasConnectivityModel))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(electricConnectivityModel))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(chargeableDevice))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspPolygonObject))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(parcel))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(genericPolygonFeature))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(loadGroup))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(feeder))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(premisesDisplayMessage))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(premisesDisplayBillingMessage))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(payableItem))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(tender))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(TOUSchedule))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(meterGroup))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(configurationGroup))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspAsset))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(transformer))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(thermostat))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(surgeArrestor))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(substation))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(regulator))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(pushPole))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(premisesDisplay))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(powerMonitor))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspSwitchingDevice))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(@switch))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspOverCurrentDevice))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(sectionalizer))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(recloser))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(fuse))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(breaker))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(jumper))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(elbow))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(cut))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(meterBase))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(locationTrackingDevice))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(equipmentItem))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(downGuy))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(capacitor))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(asset))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(anchor))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspDevice))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspMeter))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(waterMeter))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(receivedWaterMeter))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(receivedPropaneMeter))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(receivedGasMeter))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(receivedElectricMeter))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(propaneMeter))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(otherMeter))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(gasMeter))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(electricMeter))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(module))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDDevice))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(graphicSymbol))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(content))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(attachment))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspPointObject))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(secondaryJunctionBox))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(SCADAPoint))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(riser))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(primaryCabinet))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(serviceLocation))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(premises))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(powerSystemDevice))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(pole))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspConnectivityPoint))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspUsagePoint))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspWaterUsagePoint))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(waterServicePoint))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspPropaneUsagePoint))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(propaneServicePoint))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspOtherUsagePoint))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(otherServicePoint))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspGasUsagePoint))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(gasServicePoint))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspElectricUsagePoint))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(electricServicePoint))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(electricMeteringPoint))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspElectricPoint))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(virtualNodeSection))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(trafficLight))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(streetLight))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(securityLight))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspMotorGenerator))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(synchronousMachine))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(inductionMachine))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspBankObject))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(transformerBank))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(regulatorBank))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspSwitchingBank))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(switchingDeviceBank))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(overcurrentDeviceBank))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(capacitorBank))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(equivalentSource))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(measurementDevice))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(loadManagementDevice))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(genericPointFeature))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(genericAnnotationFeature))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(agreement))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(serviceAgreement))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspPerson))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(worker))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(responsiblePerson))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(requestingPerson))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(locationContact))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(customer))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspLineObject))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(genericLineFeature))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(spanGuy))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspConnectivityLine))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspElectricLine))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(ACLineSegment))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(conduit))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(account))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(ability))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(skill))]
  public abstract partial class mspObject : object, System.ComponentModel.INotifyPropertyChanged {
    
    private extensions extensionsField;
    
    private string commentsField;
    
    private extensionsItem[] extensionsListField;
    
    private errorObject[] errorObjectsField;
    
    private singleIdentifier primaryIdentifierField;
    
    private singleIdentifier secondaryIdentifierField;
    
    private identifiedObject identifiedObjectField;
    
    private string objectGUIDField;

    private string utilityField;
    
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public extensions extensions {
      get {
        return this.extensionsField;
      }
      set {
        this.extensionsField = value;
        this.RaisePropertyChanged("extensions");
      }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string comments {
      get {
        return this.commentsField;
      }
      set {
        this.commentsField = value;
        this.RaisePropertyChanged("comments");
      }
    }
    
    [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
    [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false, Namespace="http://www.multispeak.org/V5.0/commonTypes")]
    public extensionsItem[] extensionsList {
      get {
        return this.extensionsListField;
      }
      set {
        this.extensionsListField = value;
        this.RaisePropertyChanged("extensionsList");
      }
    }
    
    [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
    [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false, Namespace="http://www.multispeak.org/V5.0/commonTypes")]
    public errorObject[] errorObjects {
      get {
        return this.errorObjectsField;
      }
      set {
        this.errorObjectsField = value;
        this.RaisePropertyChanged("errorObjects");
      }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public singleIdentifier primaryIdentifier {
      get {
        return this.primaryIdentifierField;
      }
      set {
        this.primaryIdentifierField = value;
        this.RaisePropertyChanged("primaryIdentifier");
      }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=5)]
    public singleIdentifier secondaryIdentifier {
      get {
        return this.secondaryIdentifierField;
      }
      set {
        this.secondaryIdentifierField = value;
        this.RaisePropertyChanged("secondaryIdentifier");
      }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("identifiedObject", Order=6)]
    public identifiedObject IdentifiedObject {
      get {
        return this.identifiedObjectField;
      }
      set {
        this.identifiedObjectField = value;
        this.RaisePropertyChanged("IdentifiedObject");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string objectGUID {
      get {
        return this.objectGUIDField;
      }
      set {
        this.objectGUIDField = value;
        this.RaisePropertyChanged("objectGUID");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string utility {
      get {
        return this.utilityField;
      }
      set {
        this.utilityField = value;
        this.RaisePropertyChanged("utility");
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
}
