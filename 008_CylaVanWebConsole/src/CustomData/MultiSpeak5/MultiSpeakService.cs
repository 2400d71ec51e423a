/*
 * Serves the MultiSpeak 5.0 location-tracking server contract as an ASMX SOAP service, answering
 * from the devices and GPS history of a per-user server session. Each data-returning web method
 * first resolves that session with getManager, using the caller credentials in the request header.
 * It then turns device GPS records into positions through getLocationTrackingPosition. getManager
 * searches the shared Settings.Clients list and opens a new service-mode connection through
 * Settings.ConnectAsService when no live session matches. Every reply carries a new header from
 * GenResponseHeader.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Services;
using CylaVan.Objects.Devices;
using CylaVan.Objects.Map;
using CylaVan.Objects.Reports.Filters;
using BelneLin.Common;
using BelneLin.Network;
using GALVETIX.Time;

namespace CylaVan.WebConsole.CustomData.MultiSpeak5
{
	using CylaVan.WebConsole.MS5;

	/// <summary>
	/// ASMX exposes only the methods marked [WebMethod] as SOAP operations; the remaining interface
	/// members are plain methods.
	/// </summary>
	[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
	[ToolboxItem(false)]
	[WebService(Namespace = "http://www.multispeak.org/V5.0/wsdl/LT_Server")]
	public class MultiSpeakService : WebService, LT_ServerSoap
	{
		[WebMethod]
		public GetMethodsResponse GetMethods(GetMethodsRequest request)
		{
			// The names match the five methods marked [WebMethod] in this class, so the list must
			// change along with them.
			var response = new GetMethodsResponse
			{
				MultiSpeakResponseMsgHeader = GenResponseHeader(),
				ArrayOfString = new[]
				{
					"GetMethods",
					"PingURL",
					"GetLastLocationTrackingPositions",
					"GetLocationTrackingPositionsByResourceIDs",
					"GetAllLocationTrackingDevices"
				}
			};
			return response;
		}

		[WebMethod]
		public PingURLResponse PingURL(PingURLRequest request)
		{
			// Needs no credentials: no session is resolved, and only a header is returned.
			var response = new PingURLResponse { MultiSpeakResponseMsgHeader = GenResponseHeader() };
			return response;
		}

		[WebMethod]
		public GetLastLocationTrackingPositionsResponse GetLastLocationTrackingPositions(GetLastLocationTrackingPositionsRequest request)
		{
			// getManager throws when either credential is missing, before any response is built.
			var clientManager = getManager(request.MultiSpeakRequestMsgHeader);
			var response = new GetLastLocationTrackingPositionsResponse { MultiSpeakResponseMsgHeader = GenResponseHeader() };
			// No radio filter is passed, so each device of the session that has non-empty GPS info
			// yields one position.
			var list = getLastLocationTrackingPositions(clientManager);
			response.ArrayOfLTPosition = list.ToArray();
			return response;
		}

		[WebMethod]
		public GetLocationTrackingPositionsByResourceIDsResponse GetLocationTrackingPositionsByResourceIDs(GetLocationTrackingPositionsByResourceIDsRequest request)
		{
			var clientManager = getManager(request.MultiSpeakRequestMsgHeader);
			var radioIds = new HashSet<int>();
			// Both bounds are marked as UTC before they are handed to the path query.
			var startDate = (DateTimeEx)DateTimeEx.SpecifyKind(request.startDate, DateTimeKind.Utc);
			var endDate = (DateTimeEx)DateTimeEx.SpecifyKind(request.endDate, DateTimeKind.Utc);
			// The same interval and correction settings are used for every requested device.
			var gpsCorrectParams = new GPSCorrectParams();
			var list = new List<locationTrackingPosition>();
			// Positions are appended in request order, with all points of one resource before the
			// next. For example, IDs 101 and 102 with three and two returned points give five
			// positions, with 101's first.
			foreach (var objectId in request.ArrayOfObjectID)
			{
				int radioId;
				// The primary identifier is read as a decimal radio ID.
				if (Int32.TryParse(objectId.primaryIdentifier.Value, out radioId))
				{
					radioIds.Add(radioId);
				}
				// Find returns the first device with that radio ID, and an ID with no device adds
				// nothing to the reply.
				var device = clientManager.Devices.Find(d => d.RadioID == radioId);
				if (device != null)
				{
					var gpsInfo = clientManager.Client.GetDevicePath(device, startDate, endDate, false, false, gpsCorrectParams, false, false, 30);
					foreach (var path in gpsInfo)
					{
						// Passing the path point makes the position describe that fix instead of
						// the device's current one.
						var pos = getLocationTrackingPosition(device, path);
						list.Add(pos);
					}
				}
			}
			return new GetLocationTrackingPositionsByResourceIDsResponse
			{
				MultiSpeakResponseMsgHeader = GenResponseHeader(),
				ArrayOfLTPosition = list.ToArray()
			};
		}

		[WebMethod]
		public GetAllLocationTrackingDevicesResponse GetAllLocationTrackingDevices(GetAllLocationTrackingDevicesRequest request)
		{
			var clientManager = getManager(request.MultiSpeakRequestMsgHeader);
			var response = new GetAllLocationTrackingDevicesResponse { MultiSpeakResponseMsgHeader = GenResponseHeader() };
			// Capacity is preset to the device count because each device yields exactly one entry,
			// whether or not it has GPS data.
			var list = new List<locationTrackingDevice>(clientManager.Devices.Count);
			foreach (var device in clientManager.Devices)
			{
				var dev = new locationTrackingDevice
				{
					LTDID = device.RadioID.ToString()
				};
				list.Add(dev);
			}

			response.ArrayOfLTDevice = list.ToArray();
			return response;
		}

		#region Not implemented

		public GetLastLocationTrackingLogsResponse GetLastLocationTrackingLogs(GetLastLocationTrackingLogsRequest request)
		{
			throw new NotSupportedException();
		}

		public GetLocationTrackingLogsResponse GetLocationTrackingLogs(GetLocationTrackingLogsRequest request)
		{
			throw new NotSupportedException();
		}

		public GetAllDomainsResponse GetAllDomains(GetAllDomainsRequest request)
		{
			throw new NotSupportedException();
		}

		public Task<GetAllDomainsResponse> GetAllDomainsAsync(GetAllDomainsRequest request)
		{
			throw new NotSupportedException();
		}

		public Task<GetAllLocationTrackingDevicesResponse> GetAllLocationTrackingDevicesAsync(GetAllLocationTrackingDevicesRequest request)
		{
			throw new NotSupportedException();
		}

		public GetAttachmentsByObjectRefsResponse GetAttachmentsByObjectRefs(GetAttachmentsByObjectRefsRequest request)
		{
			throw new NotSupportedException();
		}

		public Task<GetAttachmentsByObjectRefsResponse> GetAttachmentsByObjectRefsAsync(GetAttachmentsByObjectRefsRequest request)
		{
			throw new NotSupportedException();
		}

		public GetDomainNamesResponse GetDomainNames(GetDomainNamesRequest request)
		{
			throw new NotSupportedException();
		}

		public Task<GetDomainNamesResponse> GetDomainNamesAsync(GetDomainNamesRequest request)
		{
			throw new NotSupportedException();
		}

		public GetDomainsByDomainNamesResponse GetDomainsByDomainNames(GetDomainsByDomainNamesRequest request)
		{
			throw new NotSupportedException();
		}

		public Task<GetDomainsByDomainNamesResponse> GetDomainsByDomainNamesAsync(GetDomainsByDomainNamesRequest request)
		{
			throw new NotSupportedException();
		}

		public Task<GetLastLocationTrackingLogsResponse> GetLastLocationTrackingLogsAsync(GetLastLocationTrackingLogsRequest request)
		{
			throw new NotSupportedException();
		}

		public Task<GetLastLocationTrackingPositionsResponse> GetLastLocationTrackingPositionsAsync(GetLastLocationTrackingPositionsRequest request)
		{
			throw new NotSupportedException();
		}

		public GetLastLocationTrackingPositionsByResourceIDsResponse GetLastLocationTrackingPositionsByResourceIDs(GetLastLocationTrackingPositionsByResourceIDsRequest request)
		{
			throw new NotSupportedException();
		}

		public Task<GetLastLocationTrackingPositionsByResourceIDsResponse> GetLastLocationTrackingPositionsByResourceIDsAsync(GetLastLocationTrackingPositionsByResourceIDsRequest request)
		{
			throw new NotSupportedException();
		}

		public Task<GetLocationTrackingLogsResponse> GetLocationTrackingLogsAsync(GetLocationTrackingLogsRequest request)
		{
			throw new NotSupportedException();
		}

		public GetLocationTrackingLogsByResourceIDsResponse GetLocationTrackingLogsByResourceIDs(GetLocationTrackingLogsByResourceIDsRequest request)
		{
			throw new NotSupportedException();
		}

		public Task<GetLocationTrackingLogsByResourceIDsResponse> GetLocationTrackingLogsByResourceIDsAsync(GetLocationTrackingLogsByResourceIDsRequest request)
		{
			throw new NotSupportedException();
		}

		public Task<GetLocationTrackingPositionsByResourceIDsResponse> GetLocationTrackingPositionsByResourceIDsAsync(GetLocationTrackingPositionsByResourceIDsRequest request)
		{
			throw new NotSupportedException();
		}

		public GetLocationTrackingSupportedResourcesResponse GetLocationTrackingSupportedResources(GetLocationTrackingSupportedResourcesRequest request)
		{
			throw new NotSupportedException();
		}

		public Task<GetLocationTrackingSupportedResourcesResponse> GetLocationTrackingSupportedResourcesAsync(GetLocationTrackingSupportedResourcesRequest request)
		{
			throw new NotSupportedException();
		}

		public Task<GetMethodsResponse> GetMethodsAsync(GetMethodsRequest request)
		{
			throw new NotSupportedException();
		}

		public GetObjectRefsByNounAndPrimaryIdentifiersResponse GetObjectRefsByNounAndPrimaryIdentifiers(GetObjectRefsByNounAndPrimaryIdentifiersRequest request)
		{
			throw new NotSupportedException();
		}

		public Task<GetObjectRefsByNounAndPrimaryIdentifiersResponse> GetObjectRefsByNounAndPrimaryIdentifiersAsync(GetObjectRefsByNounAndPrimaryIdentifiersRequest request)
		{
			throw new NotSupportedException();
		}

		public LinkAttachmentsToObjectsResponse LinkAttachmentsToObjects(LinkAttachmentsToObjectsRequest request)
		{
			throw new NotSupportedException();
		}

		public Task<LinkAttachmentsToObjectsResponse> LinkAttachmentsToObjectsAsync(LinkAttachmentsToObjectsRequest request)
		{
			throw new NotSupportedException();
		}

		public Task<PingURLResponse> PingURLAsync(PingURLRequest request)
		{
			throw new NotSupportedException();
		}

		public UnlinkAttachmentsFromObjectsResponse UnlinkAttachmentsFromObjects(UnlinkAttachmentsFromObjectsRequest request)
		{
			throw new NotSupportedException();
		}

		public Task<UnlinkAttachmentsFromObjectsResponse> UnlinkAttachmentsFromObjectsAsync(UnlinkAttachmentsFromObjectsRequest request)
		{
			throw new NotSupportedException();
		}

		#endregion


		private static IndividualServerManager getManager(MultiSpeakRequestMsgHeader header)
		{
			// Credentials come from the header's Caller audit fields, and a null in either aborts
			// the request with a generic exception.
			var login = header.Caller.AuditID;
			var pwd = header.Caller.AuditPassword;
			if (login == null || pwd == null)
			{
				throw new Exception("Wrong value of AuditID or AuditPassword");
			}
			var clients = Settings.Clients;
			IndividualServerManager clientManager = null;
			foreach (var client in clients)
			{
				// A session matches when its user name equals the login ignoring case via ToUpper,
				// its stored password decrypts to the given one, and it is not disposed. The first
				// match is used.
				if (client.Client.User.Name.ToUpper() == login.ToUpper() &&
					PasswordSerializer.Instance.Decrypt(client.Pwd) == pwd &&
					!client.Disposed)
				{
					clientManager = client;
					break;
				}
			}
			if (clientManager == null)
			{
				// With no live match, a new connection is opened with the same credentials and
				// flagged as service mode.
				clientManager = Settings.ConnectAsService(login, pwd, TimeSpan.Zero, 1800, null);
				clientManager.IsServiceMode = true;
			}
			return clientManager;
		}

		private static MultiSpeakResponseMsgHeader GenResponseHeader()
		{
			// Each reply gets a new GUID message ID and the current UTC time. Version fields are
			// fixed at 5, 0 and build 3, with the build string taken from BuildDescriptor.PR, and
			// the result index is always "0".
			return new MultiSpeakResponseMsgHeader
			{
				MessageID = Guid.NewGuid().ToString(),
				TimeStamp = DateTime.UtcNow,
				Caller = new Caller { Company = "Prinoren Software", AppName = "RalreNex", SystemID = "RalreNexWebServer" },
				MultiSpeakVersion = new MultiSpeakVersion { MajorVersion = "5", MinorVersion = "0", Build = "3", BuildString = BuildDescriptor.PR },
				Result = new result
				{
					resultIdentifier = new replyCodeIdentifier
					{
						index = "0",
						replyCodeCategory = new replyCodeCategory
						{
							Value = replyCodeCategoryKind.Item0
						}
					}
				}
			};
		}

		/// <summary>
		/// A null radioIds means no filter. Devices whose GPSInfo is empty are skipped either way,
		/// so every returned position has data behind it.
		/// </summary>
		private List<locationTrackingPosition> getLastLocationTrackingPositions(IndividualServerManager clientManager, HashSet<int> radioIds = null)
		{
			var list = new List<locationTrackingPosition>(clientManager.Devices.Count);
			foreach (var device in clientManager.Devices)
			{
				if (!device.GPSInfo.IsEmpty)
				{
					if (radioIds == null || radioIds.Contains(device.RadioID))
					{
						var pos = getLocationTrackingPosition(device);
						list.Add(pos);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// When gpsInfo is given, the position describes that point. When it is null, the method
		/// falls back to the device's current GPSInfo, which the last-position query relies on.
		/// </summary>
		private static locationTrackingPosition getLocationTrackingPosition(Device device, GPSInfo gpsInfo = null)
		{
			var deviceRef = new locationTrackingDeviceRef
			{
				LTDID = device.RadioID.ToString()
			};
			var pos = new locationTrackingPosition();
			var info = gpsInfo ?? device.GPSInfo;
			// GMTTime takes the UTC form of the record's InfoDate.
			pos.GMTTime = info.InfoDate.UtcDateTime;
			pos.speed = new speed
			{
				units = speedUnits.kmPerHour,
				unitsSpecified = true,
				Value = info.Speed
			};
			pos.heading = info.Direction;
			pos.headingSpecified = true;
			// Altitude is labelled in meters, with its units flag set for the same reason.
			var currGps = new GPSLocation
			{
				latitude = info.Latitude,
				longitude = info.Longitude,
				altitude = new altitude
				{
					heightUnits = lengthUnits.Meters,
					heightUnitsSpecified = true,
					Value = info.Altitude
				}
			};
			pos.GPSLocation = currGps;
			// The device reference ties the position to its radio ID.
			pos.LTDeviceRef = deviceRef;
			return pos;
		}
	}
}
