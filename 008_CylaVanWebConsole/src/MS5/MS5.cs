using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace CylaVan.WebConsole.MS5
{
	/// <remarks/>
	[GeneratedCode("System.Xml", "4.8.3752.0"), DesignerCategory("code"), DebuggerStepThrough, XmlType(Namespace = "http://www.multispeak.org/V5.0/commonTypes")]
	[Serializable]
	public class result : INotifyPropertyChanged
	{
		private replyCodeIdentifier resultIdentifierField;

		private string resultDescriptionField;

		private messageResultLevel levelField;

		private errorObject[] errorObjectsField;

		private string dataSetIDField;

		private string lastSentField;

		private string objectsRemainingField;

		/// <remarks/>
		[XmlElement(Order = 0)]
		public replyCodeIdentifier resultIdentifier
		{
			get
			{
				return resultIdentifierField;
			}
			set
			{
				resultIdentifierField = value;
				RaisePropertyChanged("resultIdentifier");
			}
		}

		/// <remarks/>
		[XmlElement(Order = 1)]
		public string resultDescription
		{
			get
			{
				return resultDescriptionField;
			}
			set
			{
				resultDescriptionField = value;
				RaisePropertyChanged("resultDescription");
			}
		}

		/// <remarks/>
		[XmlElement(Order = 2)]
		public messageResultLevel level
		{
			get
			{
				return levelField;
			}
			set
			{
				levelField = value;
				RaisePropertyChanged("level");
			}
		}

		/// <remarks/>
		[XmlArray(Order = 3)]
		[XmlArrayItem(IsNullable = false)]
		public errorObject[] errorObjects
		{
			get
			{
				return errorObjectsField;
			}
			set
			{
				errorObjectsField = value;
				RaisePropertyChanged("errorObjects");
			}
		}

		/// <remarks/>
		[XmlElement(Order = 4)]
		public string dataSetID
		{
			get
			{
				return dataSetIDField;
			}
			set
			{
				dataSetIDField = value;
				RaisePropertyChanged("dataSetID");
			}
		}

		/// <remarks/>
		[XmlElement(Order = 5)]
		public string lastSent
		{
			get
			{
				return lastSentField;
			}
			set
			{
				lastSentField = value;
				RaisePropertyChanged("lastSent");
			}
		}

		/// <remarks/>
		[XmlElement(Order = 6, DataType = "integer")]
		public string objectsRemaining
		{
			get
			{
				return objectsRemainingField;
			}
			set
			{
				objectsRemainingField = value;
				RaisePropertyChanged("objectsRemaining");
			}
		}

		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	[GeneratedCode("System.Xml", "4.8.3752.0"), DesignerCategory("code"), DebuggerStepThrough, XmlType(Namespace = "http://www.multispeak.org/V5.0")]
	[Serializable]
	public class meterTypeGroup : INotifyPropertyChanged
	{
		private serviceType serviceTypeField;

		private meterID[] meterIDsField;

		/// <remarks/>
		[XmlElement(Order = 0)]
		public serviceType serviceType
		{
			get
			{
				return serviceTypeField;
			}
			set
			{
				serviceTypeField = value;
				RaisePropertyChanged("serviceType");
			}
		}

		/// <remarks/>
		[XmlArray(Order = 1)]
		[XmlArrayItem(IsNullable = false)]
		public meterID[] meterIDs
		{
			get
			{
				return meterIDsField;
			}
			set
			{
				meterIDsField = value;
				RaisePropertyChanged("meterIDs");
			}
		}

		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	[GeneratedCode("System.Xml", "4.8.3752.0"), DesignerCategory("code"), DebuggerStepThrough, XmlType(Namespace = "http://www.multispeak.org/V5.0")]
	[Serializable]
	public class linkedTransformer : INotifyPropertyChanged
	{
		private objectID bankIDField;

		private objectID[] unitIDsField;

		/// <remarks/>
		[XmlElement(Order = 0)]
		public objectID bankID
		{
			get
			{
				return bankIDField;
			}
			set
			{
				bankIDField = value;
				RaisePropertyChanged("bankID");
			}
		}

		/// <remarks/>
		[XmlArray(Order = 1)]
		[XmlArrayItem("unitID", IsNullable = false)]
		public objectID[] unitIDs
		{
			get
			{
				return unitIDsField;
			}
			set
			{
				unitIDsField = value;
				RaisePropertyChanged("unitIDs");
			}
		}

		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	[GeneratedCode("System.Xml", "4.8.3752.0"), DesignerCategory("code"), DebuggerStepThrough, XmlType(Namespace = "http://www.multispeak.org/V5.0")]
	[Serializable]
	public class intervalProfile : INotifyPropertyChanged
	{
		private string nameField;

		private duration intervalLengthField;

		private intervalChannel[] channelsField;

		private string profileIDField;

		/// <remarks/>
		[XmlElement(Order = 0)]
		public string name
		{
			get
			{
				return nameField;
			}
			set
			{
				nameField = value;
				RaisePropertyChanged("name");
			}
		}

		/// <remarks/>
		[XmlElement(Order = 1)]
		public duration intervalLength
		{
			get
			{
				return intervalLengthField;
			}
			set
			{
				intervalLengthField = value;
				RaisePropertyChanged("intervalLength");
			}
		}

		/// <remarks/>
		[XmlArray(Order = 2)]
		[XmlArrayItem("channel", IsNullable = false)]
		public intervalChannel[] channels
		{
			get
			{
				return channelsField;
			}
			set
			{
				channelsField = value;
				RaisePropertyChanged("channels");
			}
		}

		/// <remarks/>
		[XmlAttribute]
		public string profileID
		{
			get
			{
				return profileIDField;
			}
			set
			{
				profileIDField = value;
				RaisePropertyChanged("profileID");
			}
		}

		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	[GeneratedCode("System.Xml", "4.8.3752.0"), DesignerCategory("code"), DebuggerStepThrough, XmlType(Namespace = "http://www.multispeak.org/V5.0")]
	[Serializable]
	public class intervalData : INotifyPropertyChanged
	{
		private string statusDelimiterField;

		private string intervalDelimiterField;

		private string commentField;

		private intervalProfile[] profilesField;

		private intervalBlock[] blocksField;

		/// <remarks/>
		[XmlElement(Order = 0)]
		public string statusDelimiter
		{
			get
			{
				return statusDelimiterField;
			}
			set
			{
				statusDelimiterField = value;
				RaisePropertyChanged("statusDelimiter");
			}
		}

		/// <remarks/>
		[XmlElement(Order = 1)]
		public string intervalDelimiter
		{
			get
			{
				return intervalDelimiterField;
			}
			set
			{
				intervalDelimiterField = value;
				RaisePropertyChanged("intervalDelimiter");
			}
		}

		/// <remarks/>
		[XmlElement(Order = 2)]
		public string comment
		{
			get
			{
				return commentField;
			}
			set
			{
				commentField = value;
				RaisePropertyChanged("comment");
			}
		}

		/// <remarks/>
		[XmlArray(Order = 3)]
		[XmlArrayItem("profile", IsNullable = false)]
		public intervalProfile[] profiles
		{
			get
			{
				return profilesField;
			}
			set
			{
				profilesField = value;
				RaisePropertyChanged("profiles");
			}
		}

		/// <remarks/>
		[XmlArray(Order = 4)]
		[XmlArrayItem("block", IsNullable = false)]
		public intervalBlock[] blocks
		{
			get
			{
				return blocksField;
			}
			set
			{
				blocksField = value;
				RaisePropertyChanged("blocks");
			}
		}

		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	[GeneratedCode("System.Xml", "4.8.3752.0"), DesignerCategory("code"), DebuggerStepThrough, XmlType(Namespace = "http://www.multispeak.org/V5.0")]
	[Serializable]
	public class intervalBlock : INotifyPropertyChanged
	{
		private string profileIDField;

		private meterID meterIDField;

		private endReading[] endReadingsField;

		private System.DateTime logTimeField;

		private bool logTimeFieldSpecified;

		private System.DateTime intervalStartField;

		private dB dbField;

		/// <remarks/>
		[XmlElement(Order = 0)]
		public string profileID
		{
			get
			{
				return profileIDField;
			}
			set
			{
				profileIDField = value;
				RaisePropertyChanged("profileID");
			}
		}

		/// <remarks/>
		[XmlElement(Order = 1)]
		public meterID meterID
		{
			get
			{
				return meterIDField;
			}
			set
			{
				meterIDField = value;
				RaisePropertyChanged("meterID");
			}
		}

		/// <remarks/>
		[XmlArray(Order = 2)]
		[XmlArrayItem(IsNullable = false)]
		public endReading[] endReadings
		{
			get
			{
				return endReadingsField;
			}
			set
			{
				endReadingsField = value;
				RaisePropertyChanged("endReadings");
			}
		}

		/// <remarks/>
		[XmlElement(Order = 3)]
		public System.DateTime logTime
		{
			get
			{
				return logTimeField;
			}
			set
			{
				logTimeField = value;
				RaisePropertyChanged("logTime");
			}
		}

		/// <remarks/>
		[XmlIgnore]
		public bool logTimeSpecified
		{
			get
			{
				return logTimeFieldSpecified;
			}
			set
			{
				logTimeFieldSpecified = value;
				RaisePropertyChanged("logTimeSpecified");
			}
		}

		/// <remarks/>
		[XmlElement(Order = 4)]
		public System.DateTime intervalStart
		{
			get
			{
				return intervalStartField;
			}
			set
			{
				intervalStartField = value;
				RaisePropertyChanged("intervalStart");
			}
		}

		/// <remarks/>
		[XmlElement(Order = 5)]
		public dB dB
		{
			get
			{
				return dbField;
			}
			set
			{
				dbField = value;
				RaisePropertyChanged("dB");
			}
		}

		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	[GeneratedCode("System.Xml", "4.8.3752.0"), DesignerCategory("code"), DebuggerStepThrough, XmlType(Namespace = "http://www.multispeak.org/V5.0")]
	[Serializable]
	public class endReading : INotifyPropertyChanged
	{
		private string channelIndexField;

		private string readingField;

		private System.DateTime readingDateField;

		/// <remarks/>
		[XmlElement(Order = 0, DataType = "integer")]
		public string channelIndex
		{
			get
			{
				return channelIndexField;
			}
			set
			{
				channelIndexField = value;
				RaisePropertyChanged("channelIndex");
			}
		}

		/// <remarks/>
		[XmlElement(Order = 1)]
		public string reading
		{
			get
			{
				return readingField;
			}
			set
			{
				readingField = value;
				RaisePropertyChanged("reading");
			}
		}

		/// <remarks/>
		[XmlElement(Order = 2)]
		public System.DateTime readingDate
		{
			get
			{
				return readingDateField;
			}
			set
			{
				readingDateField = value;
				RaisePropertyChanged("readingDate");
			}
		}

		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	[GeneratedCode("System.Xml", "4.8.3752.0"), DesignerCategory("code"), DebuggerStepThrough, XmlType(Namespace = "http://www.multispeak.org/V5.0")]
	[Serializable]
	public class dB : INotifyPropertyChanged
	{
		private ch[] chsField;

		private string csField;

		/// <remarks/>
		[XmlArray(Order = 0)]
		[XmlArrayItem(IsNullable = false)]
		public ch[] chs
		{
			get
			{
				return chsField;
			}
			set
			{
				chsField = value;
				RaisePropertyChanged("chs");
			}
		}

		/// <remarks/>
		[XmlElement(Order = 1)]
		public string cS
		{
			get
			{
				return csField;
			}
			set
			{
				csField = value;
				RaisePropertyChanged("cS");
			}
		}

		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	[GeneratedCode("System.Xml", "4.8.3752.0"), DesignerCategory("code"), DebuggerStepThrough, XmlType(Namespace = "http://www.multispeak.org/V5.0")]
	[Serializable]
	public class ch : INotifyPropertyChanged
	{
		private int idxField;

		private string dField;

		/// <remarks/>
		[XmlElement(Order = 0)]
		public int idx
		{
			get
			{
				return idxField;
			}
			set
			{
				idxField = value;
				RaisePropertyChanged("idx");
			}
		}

		/// <remarks/>
		[XmlElement(Order = 1)]
		public string d
		{
			get
			{
				return dField;
			}
			set
			{
				dField = value;
				RaisePropertyChanged("d");
			}
		}

		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	[GeneratedCode("System.Xml", "4.8.3752.0"), DesignerCategory("code"), DebuggerStepThrough, XmlType(Namespace = "http://www.multispeak.org/V5.0")]
	[Serializable]
	public class formattedBlock : INotifyPropertyChanged
	{
		private formatChoice formatChoiceField;

		private string commentField;

		private contentModelGroup contentModelGroupField;

		private string[] valueListField;

		/// <remarks/>
		[XmlElement(Order = 0)]
		public formatChoice formatChoice
		{
			get
			{
				return formatChoiceField;
			}
			set
			{
				formatChoiceField = value;
				RaisePropertyChanged("formatChoice");
			}
		}

		/// <remarks/>
		[XmlElement(Order = 1)]
		public string comment
		{
			get
			{
				return commentField;
			}
			set
			{
				commentField = value;
				RaisePropertyChanged("comment");
			}
		}

		/// <remarks/>
		[XmlElement(Order = 2)]
		public contentModelGroup contentModelGroup
		{
			get
			{
				return contentModelGroupField;
			}
			set
			{
				contentModelGroupField = value;
				RaisePropertyChanged("contentModelGroup");
			}
		}

		/// <remarks/>
		[XmlArray(Order = 3)]
		[XmlArrayItem("val", IsNullable = false)]
		public string[] valueList
		{
			get
			{
				return valueListField;
			}
			set
			{
				valueListField = value;
				RaisePropertyChanged("valueList");
			}
		}

		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	[GeneratedCode("System.Xml", "4.8.3752.0"), DesignerCategory("code"), DebuggerStepThrough, XmlType(Namespace = "http://www.multispeak.org/V5.0")]
	[Serializable]
	public class formatChoice : INotifyPropertyChanged
	{
		private object itemField;

		/// <remarks/>
		[XmlElement("formattedBlockMetaData", typeof(formattedBlockMetaData), Order = 0)]
		[XmlElement("formattedBlockTemplateID", typeof(objectID), Order = 0)]
		public object Item
		{
			get
			{
				return itemField;
			}
			set
			{
				itemField = value;
				RaisePropertyChanged("Item");
			}
		}

		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	[GeneratedCode("System.Xml", "4.8.3752.0"), DesignerCategory("code"), DebuggerStepThrough, XmlType(Namespace = "http://www.multispeak.org/V5.0")]
	[Serializable]
	public class deletedContainer : INotifyPropertyChanged
	{
		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	[GeneratedCode("System.Xml", "4.8.3752.0"), DesignerCategory("code"), DebuggerStepThrough, XmlType(Namespace = "http://www.multispeak.org/V5.0")]
	[Serializable]
	public class createdCustomers : INotifyPropertyChanged
	{
		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	[GeneratedCode("System.Xml", "4.8.3752.0"), DesignerCategory("code"), DebuggerStepThrough, XmlType(Namespace = "http://www.multispeak.org/V5.0")]
	[Serializable]
	public class conductor : INotifyPropertyChanged
	{
		private equipmentCatalogRef conductorTypeField;

		private mspPhase phaseField;

		private bool phaseFieldSpecified;

		/// <remarks/>
		[XmlElement(Order = 0)]
		public equipmentCatalogRef conductorType
		{
			get
			{
				return conductorTypeField;
			}
			set
			{
				conductorTypeField = value;
				RaisePropertyChanged("conductorType");
			}
		}

		/// <remarks/>
		[XmlElement(Order = 1)]
		public mspPhase phase
		{
			get
			{
				return phaseField;
			}
			set
			{
				phaseField = value;
				RaisePropertyChanged("phase");
			}
		}

		/// <remarks/>
		[XmlIgnore]
		public bool phaseSpecified
		{
			get
			{
				return phaseFieldSpecified;
			}
			set
			{
				phaseFieldSpecified = value;
				RaisePropertyChanged("phaseSpecified");
			}
		}

		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	[GeneratedCode("System.Xml", "4.8.3752.0"), DesignerCategory("code"), DebuggerStepThrough, XmlType(Namespace = "http://www.multispeak.org/V5.0")]
	[Serializable]
	public class CDDeviceCollectionChanges : INotifyPropertyChanged
	{
		private CDDevice[] changedCDDevicesField;

		private CDDevice[] createdCDDevicesField;

		private objectDeletion[] deletedCDDevicesField;

		/// <remarks/>
		[XmlArray(Order = 0)]
		[XmlArrayItem(IsNullable = false)]
		public CDDevice[] changedCDDevices
		{
			get
			{
				return changedCDDevicesField;
			}
			set
			{
				changedCDDevicesField = value;
				RaisePropertyChanged("changedCDDevices");
			}
		}

		/// <remarks/>
		[XmlArray(Order = 1)]
		[XmlArrayItem(IsNullable = false)]
		public CDDevice[] createdCDDevices
		{
			get
			{
				return createdCDDevicesField;
			}
			set
			{
				createdCDDevicesField = value;
				RaisePropertyChanged("createdCDDevices");
			}
		}

		/// <remarks/>
		[XmlArray(Order = 2)]
		[XmlArrayItem(IsNullable = false)]
		public objectDeletion[] deletedCDDevices
		{
			get
			{
				return deletedCDDevicesField;
			}
			set
			{
				deletedCDDevicesField = value;
				RaisePropertyChanged("deletedCDDevices");
			}
		}

		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	[GeneratedCode("System.Xml", "4.8.3752.0"), DesignerCategory("code"), DebuggerStepThrough, XmlType(Namespace = "http://www.multispeak.org/V5.0")]
	[Serializable]
	public class abilities : INotifyPropertyChanged
	{
		private ability abilityField;

		/// <remarks/>
		[XmlElement(Order = 0)]
		public ability ability
		{
			get
			{
				return abilityField;
			}
			set
			{
				abilityField = value;
				RaisePropertyChanged("ability");
			}
		}

		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

    [GeneratedCode("System.Xml", "4.8.3752.0")]
    [Serializable]
    [DebuggerStepThrough]
    [XmlType(Namespace = "http://www.multispeak.org/V5.0/commonTypes")]
    [DesignerCategory("code")]
    public class RequestDataSetState : INotifyPropertyChanged
    {
        private string dataSetIDField;

        private string previousDataSetIDField;

        [XmlElement("dataSetID", Order = 0)]
        public string DataSetID
        {
            get
            {
                return dataSetIDField;
            }
            set
            {
                dataSetIDField = value;
                RaisePropertyChanged("DataSetID");
            }
        }

        [XmlElement("previousDataSetID", Order = 1)]
        public string PreviousDataSetID
        {
            get
            {
                return previousDataSetIDField;
            }
            set
            {
                previousDataSetIDField = value;
                RaisePropertyChanged("PreviousDataSetID");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
