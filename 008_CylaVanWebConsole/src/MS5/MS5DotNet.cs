namespace CylaVan.WebConsole.MS5 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(workSchedulingItem))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(workScheduleChange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(workRequestStatusReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(workRequestResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(workProgressItem))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(workOrderUpdate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(workOrderSelection))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(workItemSummary))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(workItemDeletionRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(workItemAttachmentContainer))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(workHistoryReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(workAssignmentChange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(viewDefinition))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(verifiedElementStatesReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(usage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(transformerBankCollectionChanges))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(topologyElements))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(topologyElementCollectionChanges))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(thermostatScheduleConfirmation))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(thermostatSchedule))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(thermostatConfigurationReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(thermostatConfiguration))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(thermostatCurrentConfiguration))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(temperatureTierStructure))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(surgeArrestorCollectionChanges))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(substationLoadControlStatus))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(streetLightCollectionChanges))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(spatialFeaturesReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(spatialFeaturesCollectionChanges))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(spatialDetailsReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(spatialDetailsCollectionChanges))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(setOutageReasonsReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(servicePointStatusReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(servicePointsAffectedByOutage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(servicePoints))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(servicePointOutageHistory))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(servicePointOutageDurations))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(servicePointCollectionChanges))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(serviceLocationsAffectedByOutage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(serviceLocationCollectionChanges))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(securityLightCollectionChanges))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(schedulingResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SCADAPointCollectionChanges))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(returnedCatalogEntries))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(restoredOutage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(requestedNumber))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(readingScheduleResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(readingObject))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(profileObject))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(priceTierStructure))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(presumedElementStatesReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(premisesDisplayMessageStatus))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(premisesDisplayMessageConfirmation))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(premisesDisplayGroupNamesReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(premisesDisplayCapabilitySetting))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ppmStatus))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(poleCollectionChanges))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(pointSubscriptionList))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PANGroupNamesReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PANAddressingGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(outageWorkUpdate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(outages))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(outageRemarkReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(outageRefReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(outageReasonReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(outageReasonList))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(outageReasonCodeList))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(outagePriorityLocation))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(outageStatusReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(outageLocationStatusReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(outageLocationReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(outageETOR))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(outageCustomer))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(outageContact))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(otherSpatialFeaturesCollectionChanges))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(objectRefChange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(objectDeletionRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspContactRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(outageContactRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(contactRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(meterTopology))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(metersAffectedByOutage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(meters))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(meterConnectionStatusReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(meterConfigurationStatus))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(meterCollectionChanges))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(materialManagementAssemblyCollectionChanges))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(materialItemCollectionChanges))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(locationTrackingPosition))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(locationTrackingLog))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(locationOutageStatusReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(loadManagementDeviceCollectionChanges))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(loadCycleTierStructure))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(laborCategoryCollectionChanges))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(incidentEvaluation))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(historyComment))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(highlightDisplayObject))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventMonitoringItems))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventMonitoringItem))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(equipmentCollectionChanges))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(endDeviceEventList))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(electricLocationFieldsReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DRProgramCollectionChanges))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(discardedOutage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(workProgress))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(designSubmission))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(dateTypeReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(customerOutageHistory))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(customerCollectionChanges))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CPRCollectionChanges))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(contactRequestStatusReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(contactInfoReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(connectivityCollectionChanges))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(connectivity))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(connectDisconnectList))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(chargeableDevicesReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDState))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(capacitorBankSwitchesReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(otherSpatialFeatures))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(bufferedObjectCollection))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(billingDetail))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(billingData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(billingAccountLoad))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(billedUsage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(attachmentUnlinkContainer))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(attachmentLinkContainer))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(meter))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(associatedMetersList))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(assetsReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(assetLocationReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(assetHistoryEventsReferable))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(meterGroups))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(meterReading))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(workItemDeletion))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(workHistoryEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SCADAStatus))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SCADAControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(pricingEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(powerFactorManagementEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(paymentTransaction))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(outageHistoryEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspMeterExchange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(waterMeterExchange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(propaneMeterExchange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ppmMeterExchange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(otherMeterExchange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(gasMeterExchange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(electricMeterExchange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspGenericExchange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspServiceDeviceExchange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(premisesDisplayExchange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(meterBaseExchange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LMDeviceExchange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDDeviceExchange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspAssetHistoryEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(meterHistoryEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(assetHistoryEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(locationTrackingEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(loadManagementEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(endDeviceStateChange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(endDeviceState))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(endDeviceEventReset))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(demandResponseEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(demandResetEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(demandResetCancel))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(demandReset))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(connectDisconnectEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(endDeviceEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CDStateChange))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(assetContainer))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(assetCollectionChanges))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(assembly))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(accountOutageHistory))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(objectDeletion))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(accountCollectionChanges))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public abstract partial class mspReferable : mspExtensible {
        
        private errorObject[] errorObjectsField;
        
        private string referableIDField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://www.multispeak.org/V5.0/commonTypes", IsNullable=false)]
        public errorObject[] errorObjects {
            get {
                return this.errorObjectsField;
            }
            set {
                this.errorObjectsField = value;
                this.RaisePropertyChanged("errorObjects");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string referableID {
            get {
                return this.referableIDField;
            }
            set {
                this.referableIDField = value;
                this.RaisePropertyChanged("referableID");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class workSchedulingItem : mspReferable {
        
        private workItem workItemField;
        
        private scheduleRequests scheduleRequestsField;
        
        private resource resourceRequestField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public workItem workItem {
            get {
                return this.workItemField;
            }
            set {
                this.workItemField = value;
                this.RaisePropertyChanged("workItem");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public scheduleRequests scheduleRequests {
            get {
                return this.scheduleRequestsField;
            }
            set {
                this.scheduleRequestsField = value;
                this.RaisePropertyChanged("scheduleRequests");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public resource resourceRequest {
            get {
                return this.resourceRequestField;
            }
            set {
                this.resourceRequestField = value;
                this.RaisePropertyChanged("resourceRequest");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class workItem : mspWork {
        
        private objectRef primaryReferenceField;
        
        private objectRef[] referencedObjectListField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public objectRef primaryReference {
            get {
                return this.primaryReferenceField;
            }
            set {
                this.primaryReferenceField = value;
                this.RaisePropertyChanged("primaryReference");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public objectRef[] referencedObjectList {
            get {
                return this.referencedObjectListField;
            }
            set {
                this.referencedObjectListField = value;
                this.RaisePropertyChanged("referencedObjectList");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class scheduleRequests : mspExtensible {
        
        private dateTimeRequest[] dateTimeRequestsField;
        
        private duration durationRequestField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public dateTimeRequest[] dateTimeRequests {
            get {
                return this.dateTimeRequestsField;
            }
            set {
                this.dateTimeRequestsField = value;
                this.RaisePropertyChanged("dateTimeRequests");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public duration durationRequest {
            get {
                return this.durationRequestField;
            }
            set {
                this.durationRequestField = value;
                this.RaisePropertyChanged("durationRequest");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class dateTimeRequest : mspExtensible {
        
        private requestByType requestByTypeField;
        
        private bool requestByTypeFieldSpecified;
        
        private System.DateTime requestByValueField;
        
        private bool requestByValueFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public requestByType requestByType {
            get {
                return this.requestByTypeField;
            }
            set {
                this.requestByTypeField = value;
                this.RaisePropertyChanged("requestByType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool requestByTypeSpecified {
            get {
                return this.requestByTypeFieldSpecified;
            }
            set {
                this.requestByTypeFieldSpecified = value;
                this.RaisePropertyChanged("requestByTypeSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public System.DateTime requestByValue {
            get {
                return this.requestByValueField;
            }
            set {
                this.requestByValueField = value;
                this.RaisePropertyChanged("requestByValue");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool requestByValueSpecified {
            get {
                return this.requestByValueFieldSpecified;
            }
            set {
                this.requestByValueFieldSpecified = value;
                this.RaisePropertyChanged("requestByValueSpecified");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class resource : mspObject {
        
        private string resourceTypeField;
        
        private resourceGroup[] resourceGroupsField;
        
        private resourceComposition[] resourceCompositionHistoryField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string resourceType {
            get {
                return this.resourceTypeField;
            }
            set {
                this.resourceTypeField = value;
                this.RaisePropertyChanged("resourceType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public resourceGroup[] resourceGroups {
            get {
                return this.resourceGroupsField;
            }
            set {
                this.resourceGroupsField = value;
                this.RaisePropertyChanged("resourceGroups");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public resourceComposition[] resourceCompositionHistory {
            get {
                return this.resourceCompositionHistoryField;
            }
            set {
                this.resourceCompositionHistoryField = value;
                this.RaisePropertyChanged("resourceCompositionHistory");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class resourceGroup : mspExtensible {
        
        private string groupNameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string groupName {
            get {
                return this.groupNameField;
            }
            set {
                this.groupNameField = value;
                this.RaisePropertyChanged("groupName");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class resourceComposition : object, System.ComponentModel.INotifyPropertyChanged {
        
        private resourceEffectivePeriod effectivePeriodField;
        
        private objectID responsibleWorkerIDField;
        
        private string baseLocationField;
        
        private contactInfo contactInfoField;
        
        private resourceMember[] resourceMembersField;
        
        private objectRef[] abilityRefsField;
        
        private organizationAssociation[] organizationAssociationsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public resourceEffectivePeriod effectivePeriod {
            get {
                return this.effectivePeriodField;
            }
            set {
                this.effectivePeriodField = value;
                this.RaisePropertyChanged("effectivePeriod");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public objectID responsibleWorkerID {
            get {
                return this.responsibleWorkerIDField;
            }
            set {
                this.responsibleWorkerIDField = value;
                this.RaisePropertyChanged("responsibleWorkerID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string baseLocation {
            get {
                return this.baseLocationField;
            }
            set {
                this.baseLocationField = value;
                this.RaisePropertyChanged("baseLocation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public contactInfo contactInfo {
            get {
                return this.contactInfoField;
            }
            set {
                this.contactInfoField = value;
                this.RaisePropertyChanged("contactInfo");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=4)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public resourceMember[] resourceMembers {
            get {
                return this.resourceMembersField;
            }
            set {
                this.resourceMembersField = value;
                this.RaisePropertyChanged("resourceMembers");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=5)]
        [System.Xml.Serialization.XmlArrayItemAttribute("abilityRef", IsNullable=false)]
        public objectRef[] abilityRefs {
            get {
                return this.abilityRefsField;
            }
            set {
                this.abilityRefsField = value;
                this.RaisePropertyChanged("abilityRefs");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=6)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public organizationAssociation[] organizationAssociations {
            get {
                return this.organizationAssociationsField;
            }
            set {
                this.organizationAssociationsField = value;
                this.RaisePropertyChanged("organizationAssociations");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class resourceEffectivePeriod : object, System.ComponentModel.INotifyPropertyChanged {
        
        private System.DateTime startTimeField;
        
        private System.DateTime endTimeField;
        
        private bool endTimeFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public System.DateTime startTime {
            get {
                return this.startTimeField;
            }
            set {
                this.startTimeField = value;
                this.RaisePropertyChanged("startTime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public System.DateTime endTime {
            get {
                return this.endTimeField;
            }
            set {
                this.endTimeField = value;
                this.RaisePropertyChanged("endTime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool endTimeSpecified {
            get {
                return this.endTimeFieldSpecified;
            }
            set {
                this.endTimeFieldSpecified = value;
                this.RaisePropertyChanged("endTimeSpecified");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class resourceMember : mspExtensible {
        
        private resourceMemberRef memberRefField;
        
        private locationTrackingDeviceRef[] lTDeviceRefsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public resourceMemberRef memberRef {
            get {
                return this.memberRefField;
            }
            set {
                this.memberRefField = value;
                this.RaisePropertyChanged("memberRef");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("LTDeviceRef", IsNullable=false)]
        public locationTrackingDeviceRef[] LTDeviceRefs {
            get {
                return this.lTDeviceRefsField;
            }
            set {
                this.lTDeviceRefsField = value;
                this.RaisePropertyChanged("LTDeviceRefs");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0")]
    public partial class resourceMemberRef : object, System.ComponentModel.INotifyPropertyChanged {
        
        private objectID itemField;
        
        private ItemChoiceType1 itemElementNameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("equipmentItemID", typeof(objectID), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("resourceID", typeof(objectID), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("workerID", typeof(objectID), Order=0)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public objectID Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
                this.RaisePropertyChanged("Item");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType1 ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
                this.RaisePropertyChanged("ItemElementName");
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
