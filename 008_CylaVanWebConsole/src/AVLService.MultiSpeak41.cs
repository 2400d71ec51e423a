// Older copy of the MultiSpeak 4.1 classes that CustomData/MultiSpeak4 holds (the built copy):
// moved here out of AVLService.asmx.cs, which now uses the CustomData/MultiSpeak4 ones. Not built.
using System;
using System.Text;
using System.ServiceModel;
using System.Xml.Serialization;
using System.ComponentModel;
using CylaVan.Objects.Devices;
using BelneLin.Logic.Utils;
using CylaVan.Objects.Collection;
using CylaVan.Objects.Users;
using System.Configuration;
using CylaVan.ClientAPI;
using BelneLin.Network;
using GALVETIX.Time;
using System.Diagnostics;
using CylaVan.Objects.Devices.Types;
using GALVETIX.Map;

namespace CylaVan.WebConsole {
	[XmlType(Namespace = "xxx")]
	[Serializable]
	public class MultiSpeakMsgHeader  {
		[XmlAttribute(Namespace = "xxx", AttributeName = "AppName")]
		public string AppName;
	}
		
		

	[XmlType(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
	public class errorObject : System.ComponentModel.INotifyPropertyChanged {

		private string objectIDField;

		private string errorStringField;

		private string nounTypeField;

		private GALVETIX.Time.DateTimeEx eventTimeField;

		private bool eventTimeFieldSpecified;

		private string valueField;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string objectID {
			get {
				return this.objectIDField;
			}
			set {
				this.objectIDField = value;
				this.RaisePropertyChanged("objectID");
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string errorString {
			get {
				return this.errorStringField;
			}
			set {
				this.errorStringField = value;
				this.RaisePropertyChanged("errorString");
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string nounType {
			get {
				return this.nounTypeField;
			}
			set {
				this.nounTypeField = value;
				this.RaisePropertyChanged("nounType");
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public GALVETIX.Time.DateTimeEx eventTime {
			get {
				return this.eventTimeField;
			}
			set {
				this.eventTimeField = value;
				this.RaisePropertyChanged("eventTime");
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool eventTimeSpecified {
			get {
				return this.eventTimeFieldSpecified;
			}
			set {
				this.eventTimeFieldSpecified = value;
				this.RaisePropertyChanged("eventTimeSpecified");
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

		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName) {
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null)) {
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	[MessageContract(WrapperName = "PingURL", WrapperNamespace = "http://www.multispeak.org/Version_4.1_Release", IsWrapped = true)]
	public class PingURLRequest {
		public PingURLRequest() {
		}
	}
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[MessageContract(WrapperName = "PingURLResponse", WrapperNamespace = "http://www.multispeak.org/Version_4.1_Release", IsWrapped = true)]
	public class PingURLResponse {

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release", Order = 0)]
		public errorObject[] PingURLResult;

		public PingURLResponse() {
		}

		public PingURLResponse(errorObject[] PingURLResult) {
			this.PingURLResult = PingURLResult;
		}
	}
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[MessageContract(WrapperName = "GetMethods", WrapperNamespace = "http://www.multispeak.org/Version_4.1_Release", IsWrapped = true)]
	public class GetMethodsRequest {
		public GetMethodsRequest() {
		}
	}
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[MessageContract(WrapperName = "GetMethodsResponse", WrapperNamespace = "http://www.multispeak.org/Version_4.1_Release", IsWrapped = true)]
	public class GetMethodsResponse {

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
		public string[] GetMethodsResult;

		public GetMethodsResponse() {
		}

		public GetMethodsResponse(string[] GetMethodsResult) {
			this.GetMethodsResult = GetMethodsResult;
		}
	}

	[Serializable]
	public class AVLPosition {

		public string vehicleID;

		public string AVLID;

		public GALVETIX.Time.DateTimeEx GMTTime;

		public speed speed;

		public float heading;

		public bool headingSpecified;

		public string cardinalHeading;


		public GPS gps;

		public GPSLocation GPSLocation;


	}

	[Serializable]
	public class speed {

		public speedUnits units;

		public bool unitsSpecified;

		public float Value;
	}

	[Serializable]
	public class GPS {

		public bool GPSValidity;

		public bool GPSValiditySpecified;

		public double latitude;

		[XmlIgnoreAttribute()]
		public bool latitudeSpecified;

		public double longitude;
	    
		[XmlIgnoreAttribute()]
		public bool longitudeSpecified;
	}

	[Serializable]
	public class GPSLocation {

		public double latitude;

		public double longitude;

		public double altitude;

		[XmlIgnoreAttribute()]
		public bool altitudeSpecified;

		public GPSMetadata GPSMetadata;

		public bool GPSValidity;

		[XmlIgnoreAttribute()]
		public bool GPSValiditySpecified;
	}

	[Serializable]
	public class GPSMetadata {

		public double easting;

		[XmlIgnoreAttribute()]
		public bool eastingSpecified;

		public double northing;

		[XmlIgnoreAttribute()]
		public bool northingSpecified;

		public string source;

		public long number;

		[XmlIgnoreAttribute()]
		public bool numberSpecified;

		public bool isRealTimeDiffCorrection;

		[XmlIgnoreAttribute()]
		public bool isRealTimeDiffCorrectionSpecified;

		public float hdop;

		[XmlIgnoreAttribute()]
		public bool hdopSpecified;

		public float vdop;

		[XmlIgnoreAttribute()]
		public bool vdopSpecified;

		public string diffID;

		public GALVETIX.Time.DateTimeEx collected;

		[XmlIgnoreAttribute()]
		public bool collectedSpecified;

		public long numSat;

		[XmlIgnoreAttribute()]
		public bool numSatSpecified;

	}

}
