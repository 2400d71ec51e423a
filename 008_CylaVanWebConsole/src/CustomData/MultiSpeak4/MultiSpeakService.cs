using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Diagnostics;
using System.CodeDom.Compiler;
using CylaVan.Objects.Map;
using CylaVan.Objects.Reports.Filters;
using GALVETIX.Time;
using BelneLin.Logic.Utils;
using BelneLin.Network;
using System.ServiceModel;
using System.ComponentModel;
using CylaVan.WebConsole.Exceptions;

namespace CylaVan.WebConsole.CustomData.MultiSpeak4
{
    [WebService(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [SoapDocumentService(RoutingStyle = SoapServiceRoutingStyle.RequestElement)]
    public class MultiSpeakService : System.Web.Services.WebService
    {
        public MultiSpeakMsgHeader Header;

        [WebMethod]
        [SoapHeader("Header", Direction = SoapHeaderDirection.InOut)]
        [SoapDocumentMethod(Action = "GetLastAVLPositionByAVLID",
                           RequestNamespace = "http://www.multispeak.org/Version_4.1_Release")]
        public GetLastAVLPositionByAVLIDResult GetLastAVLPositionByAVLID(string AVLID)
        {
            if (Header == null)
                throw new Exception("Wrong Request");

            int iAVLID;
            if (!Int32.TryParse(AVLID, out iAVLID))
                throw new Exception("Cannot convert AVLID to int");

            String userName = Header.UserID;
            String password = Header.Pwd;
            if (userName == null || password == null)
                throw new Exception("Wrong value of UserID or Pwd");

            Header = genResponseHeader();

            var serverManagers = Settings.Clients;
            IndividualServerManager serverManager = null;

            foreach (var client in serverManagers)
            {
                if (client.Client.User.Name.ToUpper() == userName.ToUpper() && PasswordSerializer.Instance.Decrypt(client.Pwd) == password)
                {
                    if (client.Disposed)
                        continue;

                    serverManager = client;
                    break;
                }
            }

            if (serverManager == null)
            {
                serverManager = Settings.ConnectAsService(userName, password, TimeSpan.Zero, 1800);
                serverManager.IsServiceMode = true;
            }


            var radio = serverManager.Devices.Find(d => d.RadioID == iAVLID);

            if (radio == null)
            {
                throw new RadioNotFoundException();
            }

            var res = new GetLastAVLPositionByAVLIDResult();

            res.gps = new GPS()
            {
                GPSValidity = radio.GPSInfo.InfoDate != DateTimeEx.MinValue,
                latitude = radio.GPSInfo.Latitude,
                longitude = radio.GPSInfo.Longitude
            };

            res.GPSLocation = new GPSLocation()
            {
                latitude = radio.GPSInfo.Latitude,
                longitude = radio.GPSInfo.Longitude,
                GPSValiditySpecified = radio.GPSInfo.InfoDate != DateTimeEx.MinValue,
                GPSValidity = radio.GPSInfo.InfoDate != DateTimeEx.MinValue,
                GPSMetadata = new GPSMetadata(),
            };


            res.vehicleID = radio.RadioID.ToString();
            res.AVLID = AVLID;

            res.GMTTime = radio.GPSInfo.InfoDate.UtcDateTime;

            res.speed = new speed()
            {
                Value = (float)UnitConverter.Speed_MetricToCurrent(radio.GPSInfo.Speed),
                units = UnitConverter.CurrentUnit == UnitTypes.Nautical ? speedUnits.nmph : UnitConverter.CurrentUnit == UnitTypes.Metric ? speedUnits.kmperhour : speedUnits.mph,
                unitsSpecified = true,
            };


            res.heading = radio.GPSInfo.Direction;
            res.headingSpecified = true;


            res.cardinalHeading = getCardinalHeading(radio.GPSInfo.Direction);

            return res;
        }





        [WebMethod]
        [SoapHeader("Header", Direction = SoapHeaderDirection.InOut)]
        [SoapDocumentMethod(Action = "GetAVLMessages",
                           RequestNamespace = "http://www.multispeak.org/Version_4.1_Release")]
        public AVLMessage[] GetAVLMessages(int numRequested, DateTime startDate, DateTime endDate, string lastReceived)
        {
            if (Header == null)
                throw new Exception("Wrong Request");

            var userName = Header.UserID;
            var pwd = Header.Pwd;

            if (userName == null || pwd == null)
                throw new Exception("Wrong value of UserID or Pwd");

            Header = genResponseHeader();
            Header.ObjectsRemaining = "0";

            var serverManagers = Settings.Clients;
            IndividualServerManager serverManager = null;

            foreach (var client in serverManagers)
            {
                if (client.Client.User.Name.ToUpper() == userName.ToUpper() && PasswordSerializer.Instance.Decrypt(client.Pwd) == pwd)
                {
                    if (client.Disposed)
                        continue;

                    serverManager = client;
                    break;
                }
            }

            if (serverManager == null)
            {
                serverManager = Settings.ConnectAsService(userName, pwd, TimeSpan.Zero, 1800);
                serverManager.IsServiceMode = true;
            }


            numRequested = numRequested <= 0 ? int.MaxValue : numRequested;

            var start = (DateTimeEx)DateTimeEx.SpecifyKind(startDate, DateTimeKind.Utc);
            var end = (DateTimeEx)DateTimeEx.SpecifyKind(endDate, DateTimeKind.Utc);

            var res = new List<AVLMessage>(serverManager.Devices.Count);

            var numResponceRadios = Math.Min(numRequested, serverManager.Devices.Count);

            string lastSent = string.Empty;
            var skipping = !string.IsNullOrEmpty(lastReceived);
            var remaining = 0;

            foreach (var device in serverManager.Devices)
            {
                var lst = serverManager.Client.GetDevicePath(device, start, end, false, false, new GPSCorrectParams(), false, false, 30);

                if (lst.Count == 0)
                    continue;

                if (skipping)
                {
                    if (lst.Any(g => g.ID.ToString() == lastReceived))
                        skipping = false;
                    continue;
                }

                if (numResponceRadios == 0)
                {
                    remaining++;
                    continue;
                }

                numResponceRadios--;

                var list = new AVLMessage();
                var log = new AVLLog();
                log.AVLID = device.RadioID.ToString();

                var states = new List<AVLState>(lst.Count);

                foreach (var gpsinfo in lst)
                {
                    var state = new AVLState()
                    {
                        GMTTime = gpsinfo.InfoDate.UtcDateTime,
                        GMTTimeSpecified = true,
                        GPS = new GPS()
                        {
                            latitude = gpsinfo.Latitude,
                            longitude = gpsinfo.Longitude,
                            GPSValidity = true
                        },
                        objectID = gpsinfo.ID.ToString()
                    };

                    states.Add(state);
                }


                log.AVLStateList = states.ToArray();
                list.AVLLog = new[] { log };

                if (states.Any())
                    lastSent = states.Last().objectID;

                res.Add(list);
            }

            Header.LastSent = lastSent;
            Header.ObjectsRemaining = remaining.ToString();
            return res.ToArray();
        }

        private MultiSpeakMsgHeader genResponseHeader()
        {
            return new MultiSpeakMsgHeader()
            {
                UserID = null,
                Pwd = null,
                MajorVersion = "4",
                MinorVersion = "1",
                Build = "6",
                Company = "Example Vendor",
                AppName = "RalreNexWebServer"
            };
        }


        [WebMethod]
        [SoapHeader("Header", Direction = SoapHeaderDirection.InOut)]
        [SoapDocumentMethod(Action = "GetMethods",
                            RequestNamespace = "http://www.multispeak.org/Version_4.1_Release")]
        public String[] GetMethods()
        {
            var methodNames = new List<string>();

            foreach (var methodInfo in this.GetType().GetMethods())
            {
                foreach (var attr in methodInfo.GetCustomAttributes(true))
                {
                    if (attr is WebMethodAttribute)
                    {
                        methodNames.Add(methodInfo.Name);
                        break;
                    }
                }
            }

            return methodNames.ToArray();
        }

        [WebMethod]
        [SoapHeader("Header", Direction = SoapHeaderDirection.InOut)]
        [SoapDocumentMethod(Action = "PingURL",
                            RequestNamespace = "http://www.multispeak.org/Version_4.1_Release")]
        public errorObject[] PingURL(PingURLRequest request)
        {
            return new errorObject[0];
        }

        #region Utils


        private void writerQuest(string methodName)
        {
            try
            {
                var clientip = System.Web.HttpContext.Current.Request.UserHostAddress;
                using (var file = System.IO.File.Open(
                    Server
                        .MapPath("~/log/quests.txt"),
                    System.IO.FileMode.OpenOrCreate,
                    System.IO.FileAccess.ReadWrite,
                    System.IO.FileShare.ReadWrite))
                {
                    using (var writer = new System.IO.StreamWriter(file, System.Text.Encoding.UTF8))
                    {

                        writer.BaseStream.Seek(0, System.IO.SeekOrigin.End);
                        writer.WriteLine(DateTimeEx.Now.ToString() + "\t" + clientip + "\t" + methodName);
                    }
                }
            }
            catch
            {
            }
        }

        private String getCardinalHeading(int direction)
        {
            if (23 < direction && direction <= 68) return "NE";
            if (68 < direction && direction <= 113) return "E";
            if (113 < direction && direction <= 158) return "SE";
            if (158 < direction && direction <= 203) return "S";
            if (203 < direction && direction <= 248) return "SW";
            if (248 < direction && direction <= 293) return "W";
            if (293 < direction && direction < 337) return "NW";
            return "N";
        }

        #endregion
    }

    [XmlType(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    [XmlRoot(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    public class MultiSpeakMsgHeader : SoapHeader
    {
        [XmlAttribute(DataType = "integer", Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string MajorVersion;

        [XmlAttribute(DataType = "integer", Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string MinorVersion;

        [XmlAttribute(DataType = "integer", Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string Build;

        [XmlAttribute(DataType = "integer", Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string Branch;

        [XmlAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public BuildDescriptor BuildString;

        [XmlAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string UserID;

        [XmlAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string Pwd;

        [XmlAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string AppName;

        [XmlAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string AppVersion;

        [XmlAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string Company;

        [XmlAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public DefaultCurrencyCode DefaultCurrencyCode;

        [XmlIgnore]
        public bool DefaultCurrencyCodeSpecified;

        [XmlAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release"), DefaultValue(MessageHeaderCSUnits.feet)]
        public MessageHeaderCSUnits CSUnits;

        [XmlAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string CoordinateSystemName;

        [XmlAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string CoordinateSystemAuthority;

        [XmlAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string CoordinateSystemAuthorityCode;

        [XmlAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string Datum;

        [XmlAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string SessionID;

        [XmlAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string PreviousSessionID;

        [XmlAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string ObjectsRemaining;

        [XmlAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string LastSent;

        [XmlAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string RegistrationID;

        [XmlAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string MessageID;

        [XmlElement(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public DateTime TimeStamp;

        [XmlIgnore]
        public bool TimeStampSpecified;

        [XmlAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public MessageContext Context;

        [XmlIgnore]
        public bool ContextSpecified;

        [XmlAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string AuditID;

        [XmlAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string AuditPassword;


        // Constructor
        public MultiSpeakMsgHeader()
        {
            CSUnits = MessageHeaderCSUnits.feet;
        }
    }


    [MessageContract(WrapperName = "PingURL",
                     WrapperNamespace = "http://www.multispeak.org/Version_4.1_Release",
                     IsWrapped = true)]
    public partial class PingURLRequest
    {
    }

    [MessageContract(WrapperName = "PingURLResponse",
                     WrapperNamespace = "http://www.multispeak.org/Version_4.1_Release",
                     IsWrapped = true)]
    public partial class PingURLResponse
    {

        [MessageBodyMember(Namespace = "http://www.multispeak.org/Version_4.1_Release", Order = 0)]
        public errorObject[] PingURLResult;

        public PingURLResponse()
        {
        }

        public PingURLResponse(errorObject[] PingURLResult)
        {
            this.PingURLResult = PingURLResult;
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    public partial class errorObject
    {

        private string objectIDField;

        private string errorStringField;

        private string nounTypeField;

        private System.DateTime eventTimeField;

        private bool eventTimeFieldSpecified;

        private string valueField;

        /// <remarks/>
        public string objectID
        {
            get
            {
                return this.objectIDField;
            }
            set
            {
                this.objectIDField = value;
            }
        }

        /// <remarks/>
        public string errorString
        {
            get
            {
                return this.errorStringField;
            }
            set
            {
                this.errorStringField = value;
            }
        }

        /// <remarks/>
        public string nounType
        {
            get
            {
                return this.nounTypeField;
            }
            set
            {
                this.nounTypeField = value;
            }
        }

        /// <remarks/>
        public System.DateTime eventTime
        {
            get
            {
                return this.eventTimeField;
            }
            set
            {
                this.eventTimeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool eventTimeSpecified
        {
            get
            {
                return this.eventTimeFieldSpecified;
            }
            set
            {
                this.eventTimeFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }


    [DebuggerStepThrough()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName = "GetMethods", WrapperNamespace = "http://www.multispeak.org/Version_4.1_Release", IsWrapped = true)]
    public partial class GetMethodsRequest
    {

        public GetMethodsRequest()
        {
        }
    }

    [DebuggerStepThrough()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName = "GetMethodsResponse", WrapperNamespace = "http://www.multispeak.org/Version_4.1_Release", IsWrapped = true)]
    public partial class GetMethodsResponse
    {
        [MessageBodyMember(Namespace = "http://www.multispeak.org/Version_4.1_Release", Order = 0)]
        public string[] GetMethodsResult;

        public GetMethodsResponse()
        {
        }

        public GetMethodsResponse(string[] GetMethodsResult)
        {
            this.GetMethodsResult = GetMethodsResult;
        }
    }


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.450")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    public partial class GetLastAVLPositionByAVLIDResult
    {

        private string vehicleIDField;

        private string aVLIDField;

        private System.DateTime gMTTimeField;

        private speed speedField;

        private float headingField;

        private bool headingFieldSpecified;

        private string cardinalHeadingField;

        private GPS gpsField;

        private GPSLocation gPSLocationField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string vehicleID
        {
            get
            {
                return this.vehicleIDField;
            }
            set
            {
                this.vehicleIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string AVLID
        {
            get
            {
                return this.aVLIDField;
            }
            set
            {
                this.aVLIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public System.DateTime GMTTime
        {
            get
            {
                return this.gMTTimeField;
            }
            set
            {
                this.gMTTimeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public speed speed
        {
            get
            {
                return this.speedField;
            }
            set
            {
                this.speedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public float heading
        {
            get
            {
                return this.headingField;
            }
            set
            {
                this.headingField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool headingSpecified
        {
            get
            {
                return this.headingFieldSpecified;
            }
            set
            {
                this.headingFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public string cardinalHeading
        {
            get
            {
                return this.cardinalHeadingField;
            }
            set
            {
                this.cardinalHeadingField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public GPS gps
        {
            get
            {
                return this.gpsField;
            }
            set
            {
                this.gpsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public GPSLocation GPSLocation
        {
            get
            {
                return this.gPSLocationField;
            }
            set
            {
                this.gPSLocationField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    public partial class speed
    {

        private speedUnits unitsField;

        private bool unitsFieldSpecified;

        private float valueField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public speedUnits units
        {
            get
            {
                return this.unitsField;
            }
            set
            {
                this.unitsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unitsSpecified
        {
            get
            {
                return this.unitsFieldSpecified;
            }
            set
            {
                this.unitsFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public float Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    public partial class GPS
    {

        private double latitudeField;

        private double longitudeField;

        private bool gPSValidityField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public double latitude
        {
            get
            {
                return this.latitudeField;
            }
            set
            {
                this.latitudeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public double longitude
        {
            get
            {
                return this.longitudeField;
            }
            set
            {
                this.longitudeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public bool GPSValidity
        {
            get
            {
                return this.gPSValidityField;
            }
            set
            {
                this.gPSValidityField = value;
            }
        }

        /// <summary>AVLService leaves a zero coordinate out; unset, both are written.</summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool latitudeSpecified = true;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool longitudeSpecified = true;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.450")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    public partial class GPSLocation
    {

        private double latitudeField;

        private double longitudeField;

        private double altitudeField;

        private bool altitudeFieldSpecified;

        private GPSMetadata gPSMetadataField;

        private bool gPSValidityField;

        private bool gPSValidityFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public double latitude
        {
            get
            {
                return this.latitudeField;
            }
            set
            {
                this.latitudeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public double longitude
        {
            get
            {
                return this.longitudeField;
            }
            set
            {
                this.longitudeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public double altitude
        {
            get
            {
                return this.altitudeField;
            }
            set
            {
                this.altitudeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool altitudeSpecified
        {
            get
            {
                return this.altitudeFieldSpecified;
            }
            set
            {
                this.altitudeFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public GPSMetadata GPSMetadata
        {
            get
            {
                return this.gPSMetadataField;
            }
            set
            {
                this.gPSMetadataField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool GPSValidity
        {
            get
            {
                return this.gPSValidityField;
            }
            set
            {
                this.gPSValidityField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GPSValiditySpecified
        {
            get
            {
                return this.gPSValidityFieldSpecified;
            }
            set
            {
                this.gPSValidityFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.450")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    public partial class GPSMetadata
    {

        private double eastingField;

        private bool eastingFieldSpecified;

        private double northingField;

        private bool northingFieldSpecified;

        private string sourceField;

        private long numberField;

        private bool numberFieldSpecified;

        private bool isRealTimeDiffCorrectionField;

        private bool isRealTimeDiffCorrectionFieldSpecified;

        private float hdopField;

        private bool hdopFieldSpecified;

        private float vdopField;

        private bool vdopFieldSpecified;

        private string diffIDField;

        private System.DateTime collectedField;

        private bool collectedFieldSpecified;

        private long numSatField;

        private bool numSatFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public double easting
        {
            get
            {
                return this.eastingField;
            }
            set
            {
                this.eastingField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool eastingSpecified
        {
            get
            {
                return this.eastingFieldSpecified;
            }
            set
            {
                this.eastingFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public double northing
        {
            get
            {
                return this.northingField;
            }
            set
            {
                this.northingField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool northingSpecified
        {
            get
            {
                return this.northingFieldSpecified;
            }
            set
            {
                this.northingFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string source
        {
            get
            {
                return this.sourceField;
            }
            set
            {
                this.sourceField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public long number
        {
            get
            {
                return this.numberField;
            }
            set
            {
                this.numberField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool numberSpecified
        {
            get
            {
                return this.numberFieldSpecified;
            }
            set
            {
                this.numberFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public bool isRealTimeDiffCorrection
        {
            get
            {
                return this.isRealTimeDiffCorrectionField;
            }
            set
            {
                this.isRealTimeDiffCorrectionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isRealTimeDiffCorrectionSpecified
        {
            get
            {
                return this.isRealTimeDiffCorrectionFieldSpecified;
            }
            set
            {
                this.isRealTimeDiffCorrectionFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public float hdop
        {
            get
            {
                return this.hdopField;
            }
            set
            {
                this.hdopField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hdopSpecified
        {
            get
            {
                return this.hdopFieldSpecified;
            }
            set
            {
                this.hdopFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public float vdop
        {
            get
            {
                return this.vdopField;
            }
            set
            {
                this.vdopField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vdopSpecified
        {
            get
            {
                return this.vdopFieldSpecified;
            }
            set
            {
                this.vdopFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public string diffID
        {
            get
            {
                return this.diffIDField;
            }
            set
            {
                this.diffIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public System.DateTime collected
        {
            get
            {
                return this.collectedField;
            }
            set
            {
                this.collectedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool collectedSpecified
        {
            get
            {
                return this.collectedFieldSpecified;
            }
            set
            {
                this.collectedFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public long numSat
        {
            get
            {
                return this.numSatField;
            }
            set
            {
                this.numSatField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool numSatSpecified
        {
            get
            {
                return this.numSatFieldSpecified;
            }
            set
            {
                this.numSatFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release", IsNullable = false)]
    public partial class AVLMessage
    {

        private AVLLog[] aVLLogField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AVLLog")]
        public AVLLog[] AVLLog
        {
            get
            {
                return this.aVLLogField;
            }
            set
            {
                this.aVLLogField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release", IsNullable = false)]
    public partial class AVLLog : mspObject
    {

        private string vehicleIDField;

        private string aVLIDField;

        private AVLState[] aVLStateListField;

        /// <remarks/>
        public string vehicleID
        {
            get
            {
                return this.vehicleIDField;
            }
            set
            {
                this.vehicleIDField = value;
            }
        }

        /// <remarks/>
        public string AVLID
        {
            get
            {
                return this.aVLIDField;
            }
            set
            {
                this.aVLIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public AVLState[] AVLStateList
        {
            get
            {
                return this.aVLStateListField;
            }
            set
            {
                this.aVLStateListField = value;
            }
        }
    }
}
