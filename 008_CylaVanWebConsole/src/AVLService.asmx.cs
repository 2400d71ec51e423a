using System;
using System.Text;
using System.ServiceModel;
using System.Xml.Serialization;
using System.ComponentModel;
using CylaVan.Objects.Devices;
using BelneLin.Logic.Utils;
using CylaVan.Objects.Users;
using System.Configuration;
using CylaVan.ClientAPI;
using BelneLin.Network;
using GALVETIX.Time;
using System.Diagnostics;
using GALVETIX.Map;
using CylaVan.WebConsole.CustomData.MultiSpeak4;

namespace CylaVan.WebConsole {
	[ServiceBehavior(Namespace="http://www.multispeak.org/Version_4.1_Release")]
	public class AVLService : IAVL_ServerSoap {

		#region IAVL_ServerSoap Members

		public PingURLResponse PingURL(PingURLRequest request) {
			writerQuest("PingURL");
			PingURLResponse result = new PingURLResponse();
			result.PingURLResult = new errorObject[] { };

			return result;
		}

		public GetMethodsResponse GetMethods(GetMethodsRequest request) {
			writerQuest("GetMethods");
			GetMethodsResponse result = new GetMethodsResponse();
			result.GetMethodsResult=new string[]{"PingURL","GetMethods",  "GetLastAVLPositionByAVLID"};
			return result;
		}

		public GetLastAVLPositionByAVLIDResponse GetLastAVLPositionByAVLID(GetLastAVLPositionByAVLIDRequest request) {

			int radioID;
			if (!int.TryParse(request.AVLID, out radioID))
				throw new Exception("Cannot convert AVLID to int");
			GetLastAVLPositionByAVLIDResponse responce = new GetLastAVLPositionByAVLIDResponse();
			// The caller signs in with its header's UserID and Pwd; a request without the header takes
			// the service account of web.config (AVLServiceUser, AVLServicePwd), if one is set there.
			MultiSpeakMsgHeader header = request.MultiSpeakMsgHeader ?? new MultiSpeakMsgHeader { UserID = ConfigurationManager.AppSettings["AVLServiceUser"], Pwd = ConfigurationManager.AppSettings["AVLServicePwd"] };
			string user = header.UserID;
			string pwd = header.Pwd;
			if (user == null || pwd == null)
				throw new Exception("Wrong value of UserID or Pwd");

			IndividualServerManager man = null;
			foreach (IndividualServerManager servman in Settings.Clients) {
				if (servman.Client.User.Name.ToUpper() == user.ToUpper() && PasswordSerializer.Instance.Decrypt(servman.Pwd) == pwd && !servman.Disposed) {
					man = servman;
					break;
				}
			}
			if (man == null) {
				Client client = new Client();
				UserInfo userInfo = new UserInfo(AuthMethods.Password, user, pwd);
				client.ConnectInternal(new NetworkConnectionParam(ConfigurationManager.AppSettings["ip"], Convert.ToInt32(ConfigurationManager.AppSettings["port"])), userInfo, ClientInitFlags.Devices | ClientInitFlags.Users | ClientInitFlags.WebClient, ClientConnectionType.WebConsole);
				client.ClientManager.CollectionProvider = new WebCollectionProvider();
				man = new IndividualServerManager(client, userInfo, 1800);
			}
			Device device = man.Devices.Find(d=>d.RadioID == radioID);
			if (device==null)
				throw new Exception(string.Format("Radio {0} not found", radioID));

			GetLastAVLPositionByAVLIDResult avlp = new GetLastAVLPositionByAVLIDResult();
			avlp.gps = new GPS();
			avlp.gps.GPSValidity = device.DeviceState.HasFlag(DeviceState.Configured) && device.DeviceState.HasFlag(DeviceState.Connected);
			avlp.gps.latitude = device.GPSInfo.Latitude;
			avlp.gps.longitude = device.GPSInfo.Longitude;
			avlp.gps.latitudeSpecified = device.GPSInfo.Latitude != 0 ? true : false;
			avlp.gps.longitudeSpecified = device.GPSInfo.Longitude != 0 ? true : false;
			avlp.AVLID = radioID.ToString();
			avlp.vehicleID = radioID.ToString();
			avlp.speed = new speed();
			avlp.speed.Value = (float)UnitConverter.Speed_MetricToCurrent(device.GPSInfo.Speed);
			switch (UnitConverter.CurrentUnit) {
				case UnitTypes.USUnit:
					avlp.speed.units = speedUnits.nmph;
					break;
				case UnitTypes.Metric:
					avlp.speed.units = speedUnits.kmperhour;
					break;
				case UnitTypes.Imperial:
					avlp.speed.units = speedUnits.mph;
					break;
				default:
					avlp.speed.units = speedUnits.kmperhour;
					break;
			}
			avlp.speed.unitsSpecified = true;
			avlp.heading = device.GPSInfo.Direction;
			avlp.cardinalHeading = getCardinalHeading(device.GPSInfo.Direction);
			avlp.headingSpecified = true;
			avlp.GMTTime = device.GPSInfo.InfoDate;
			responce.GetLastAVLPositionByAVLIDResult = avlp;

			if (request != null)
				responce.MultiSpeakMsgHeader = request.MultiSpeakMsgHeader;

			return responce;
		}

		private void writerQuest(string methodName) {
			try {
				using (System.IO.FileStream stream = System.IO.File.Open(System.IO.Path.Combine(System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath, @"log\quests.txt"), System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite)) {
					using (System.IO.StreamWriter wrt = new System.IO.StreamWriter(stream, Encoding.UTF8)) {
						wrt.BaseStream.Seek(0, System.IO.SeekOrigin.End);
						wrt.WriteLine(DateTimeEx.Now.ToString() + "\t" + methodName);
					}
				}
			}
			catch { }
		}


		private string getCardinalHeading(int direction) {
			if(direction>23&&direction<=68)
				return "NE";
			if(direction>68&&direction<=113)
				return "E";
			if(direction>113&&direction<=158)
				return "SE";
			if(direction>158&&direction<=203)
				return "S";
			if(direction>203&&direction<=248)
				return "SW";
			if (direction > 248 && direction <= 293)
				return "W";
			if(direction>293&&direction<337)
				return "NW";
			return "N";
		}
		#endregion
	}

	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[MessageContract(WrapperName = "GetLastAVLPositionByAVLIDResponse", WrapperNamespace = "http://www.multispeak.org/Version_4.1_Release", IsWrapped = true)]
	public class GetLastAVLPositionByAVLIDResponse {

		[System.ServiceModel.MessageHeaderAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
		public MultiSpeakMsgHeader MultiSpeakMsgHeader;

		[System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release", Order = 0)]
		public GetLastAVLPositionByAVLIDResult GetLastAVLPositionByAVLIDResult;

		public GetLastAVLPositionByAVLIDResponse() {
		}

		public GetLastAVLPositionByAVLIDResponse(MultiSpeakMsgHeader MultiSpeakMsgHeader, GetLastAVLPositionByAVLIDResult GetLastAVLPositionByAVLIDResult) {
			this.MultiSpeakMsgHeader = MultiSpeakMsgHeader;
			this.GetLastAVLPositionByAVLIDResult = GetLastAVLPositionByAVLIDResult;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[MessageContract(WrapperName = "GetLastAVLPositionByAVLID", WrapperNamespace = "http://www.multispeak.org/Version_4.1_Release", IsWrapped = true)]
	public class GetLastAVLPositionByAVLIDRequest {

		[System.ServiceModel.MessageHeaderAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
		public MultiSpeakMsgHeader MultiSpeakMsgHeader;

		[MessageBodyMember(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
		public string AVLID;

		public GetLastAVLPositionByAVLIDRequest() {
		}

		public GetLastAVLPositionByAVLIDRequest(MultiSpeakMsgHeader MultiSpeakMsgHeader, string AVLID) {
			this.MultiSpeakMsgHeader = MultiSpeakMsgHeader;
			this.AVLID = AVLID;
		}
	}

}
