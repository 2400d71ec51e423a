/*
 * Exposes script-callable web methods for a radio dispatch console. Each method first gets the
 * current server manager from Settings, throwing ClientNotFoundException when there is none, then
 * looks up devices, job tickets or policies and hands the work to the manager or its client. Route
 * methods turn GPS paths into RoutePoint lists, one list per device. Commands that wait for a
 * radio's reply go through startTask, which subscribes to the client's WorkflowCommandFinished
 * event. The caller then blocks on a shared AutoResetEvent until Client_WorkflowCommandFinished
 * stores an Information result under the request ID, or until the wait times out.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web.Services;
using System.Web.Script.Services;
using System.Threading;
using CylaVan.Objects;
using CylaVan.Objects.JobTickets;
using CylaVan.Objects.Users;
using CylaVan.Objects.Devices;
using CylaVan.Objects.Messages;
using CylaVan.Objects.Exceptions;
using CylaVan.Objects.Event_args;
using CylaVan.Objects.Policies;
using CylaVan.Objects.Map;
using CylaVan.Objects.Reports.Filters;
using CylaVan.WebConsole.Helpers;
using GALVETIX.Map;
using GALVETIX.Map.Objects;
using BelneLin.Common;
using BelneLin.Objects;
using GALVETIX.Time;
using CylaVan.WebConsole.Exceptions;
using CylaVan.WebConsole.WebObjects;
using System.Linq.Expressions;
using CylaVan.Objects.Reports;

namespace CylaVan.WebConsole
{
	[WebService(Namespace = "http://radioconsole.example/")]
	[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
	[ScriptService]
	public class RalreNexWebService : System.Web.Services.WebService
	{

		/// <summary>
		/// Returns the device's path for the day ending at the given ISO time, wrapped in a
		/// one-element outer list so it has the same shape as GetRoute's result. The speed limit is
		/// fixed at 120 here, whereas GetRoute reads it from configuration.
		/// </summary>
		[WebMethod(EnableSession = false)]
		public List<List<RoutePoint>> GetRoute24(int deviceId, string currentTimeIso)
		{
			IndividualServerManager manager;
			if (!Settings.GetServerManager(out manager))
				throw new ClientNotFoundException();

			var device = manager.Devices.FindById(deviceId);
			if (device == null)
				throw new RadioNotFoundException();

			var cgps = new GPSCorrectParams();
			cgps.AvailableSpeed = 120;

			var currTime = DateTimeEx.Parse(currentTimeIso);
			// For example, a currentTimeIso of noon gives a window from noon on the previous day
			// up to noon.
			var prevTime = currTime.Subtract(TimeSpan.FromDays(1));

			var gpsRoute = manager.Client.GetDevicePath(device, prevTime, currTime, true, true, cgps, false, false, 30);

			var route = new List<RoutePoint>(gpsRoute.Count);
			foreach (var gps in gpsRoute)
				route.Add(new RoutePoint(gps));

			return new List<List<RoutePoint>>{route};
		}

		/// <summary>
		/// Builds one route list per entry in deviceIds, in the same order. The first unknown ID
		/// aborts the whole call with RadioNotFoundException, and any routes already built are
		/// discarded.
		/// </summary>
		[WebMethod(EnableSession = false)]
		public List<List<RoutePoint>> GetRoute(int[] deviceIds, string beginIso, string endIso, bool optimizeRoute)
		{
			IndividualServerManager manager;
			if (!Settings.GetServerManager(out manager))
				throw new ClientNotFoundException();

			var result = new List<List<RoutePoint>>(deviceIds.Length);

			foreach (var id in deviceIds)
			{
				var device = manager.Devices.FindById(id);
				if (device == null)
					throw new RadioNotFoundException();

				// The time bounds and the settings below do not depend on the device, yet they are
				// parsed again on each pass.
				var begin = DateTimeEx.Parse(beginIso);
				var end = DateTimeEx.Parse(endIso);
				var cgps = new GPSCorrectParams();

				bool correctGps;
				// A missing or unparsable CorrectRoute setting leaves correctGps false, because
				// bool.TryParse sets its out value to false when it fails.
				bool.TryParse(ConfigurationManager.AppSettings["CorrectRoute"], out correctGps);

				int speedMaxValue;
				// When MaxSpeedOnRoute or GpsAccuracyOnRoute is missing or not an integer, the
				// GPSCorrectParams default for that value is kept.
				if (int.TryParse(ConfigurationManager.AppSettings["MaxSpeedOnRoute"], out speedMaxValue))
				{
				    cgps.AvailableSpeed = speedMaxValue;
				}
				    
                int accuracy;
                if (int.TryParse(ConfigurationManager.AppSettings["GpsAccuracyOnRoute"], out accuracy))
				{
				    cgps.GpsAccuracy = accuracy;
				}
				    

				var gpsRoute = manager.Client.GetDevicePath(device, begin, end, optimizeRoute, correctGps, cgps, false, false, 30);

				var route = new List<RoutePoint>(gpsRoute.Count);
				foreach (var gps in gpsRoute)
					route.Add(new RoutePoint(gps));

				result.Add(route);
			}

			return result;
		}

		[WebMethod(EnableSession = false)]
		public Information SendTextMessage(string[] recipients, string text, int taskId, bool allowPassive)
		{
			IndividualServerManager manager;
			if (!Settings.GetServerManager(out manager))
				throw new ClientNotFoundException();

            // An empty recipient array returns a failed Information with "Error" as the radio
            // name, rather than throwing.
            if (recipients.Length == 0)
                return new Information("Error", "No recipients selected", false, DateTimeEx.Now);

		    List<ContactInfo> contacts = new List<ContactInfo>(recipients.Length);

			foreach (var item in recipients)
			{
				// Each recipient must have the form <type>_<id>, where both parts are integers and
				// the type is a RecipientType value; int.Parse throws on anything else. Types not
				// handled in the switch are skipped.
				var mas = item.Split('_');
				var recipientType = (RecipientType) int.Parse(mas[0]);
				var id = int.Parse(mas[1]);

			    switch (recipientType)
			    {
                    case RecipientType.RadioGroup:
                        contacts.Add(new ContactInfo(ContactTypes.BroadcastGroup, id, string.Empty));
			            break;
                    case RecipientType.Radio:
                        contacts.Add(new ContactInfo(ContactTypes.Device, id, string.Empty));
			            break;
                    case RecipientType.Dispatcher:
			            contacts.Add(new ContactInfo(ContactTypes.User, id, string.Empty));
			            break;
                    // OnlineDispatchers ignores the parsed id and always uses contact ID 0.
                    case RecipientType.OnlineDispatchers:
			            contacts.Add(new ContactInfo(ContactTypes.SupplementaryUserGroup, 0, string.Empty));
			            break;
                    case RecipientType.DispatcherGroup:
			            contacts.Add(new ContactInfo(ContactTypes.SupplementaryUserGroup, id, string.Empty));
			            break;
			    }
			}

		    SendMessageParams smFlags = new SendMessageParams {AllowOffline = allowPassive};

            // Only a single device recipient takes the waiting path. It requires the device to
            // have a screen (HasTMS) and returns either the workflow result or a timed-out
            // Information.
            if (contacts.Count == 1)
            {
                if (contacts[0].ContactType == ContactTypes.Device)
                {
                    Device device = manager.Devices.Find(d => d.ID == contacts[0].ContactId);

                    if (device == null)
                        throw new RadioNotFoundException();

                    if (!device.HasTMS)
                        throw new Exception("The radio has no screen");

                    int requestId = startTask(manager, () => manager.Client.SendSmsToDevice(device, "Send Text Message", text, allowPassive, out var devCommand));

                    // m_set is shared by every waiting call on this instance, so the wait can end
                    // on any finished command. The result dictionary is then checked for this
                    // request's own ID.
                    m_set.WaitOne(new TimeSpan(0, 0, 60));

                    if (m_workflowResults.ContainsKey(requestId))
                    {
                        Information info = m_workflowResults[requestId];
                        info.TaskID = taskId;
                        m_workflowResults.Remove(requestId);
                        return info;
                    }
                    // On timeout the handler is detached here, because
                    // Client_WorkflowCommandFinished never removed it for this request.
                    manager.Client.WorkflowCommandFinished -= Client_WorkflowCommandFinished;
                    return new Information(device.Name, "Timed out of message sending", false, DateTimeEx.Now, taskId);
                }
            }
            
            // Multiple recipients, or one recipient that is not a device, go through the client's
            // generic send, with allowPassive passed as AllowOffline. No wait takes place, and the
            // method returns null.
            manager.Client.SendTextMessage(contacts, text, string.Empty, null, smFlags, "Text Message", out var lstInfo, out var devCommand2);
		    return null;
		}

		/// <summary>
		/// Lists the device's workflow commands. Alarm-clearing commands are included only when the
		/// user holds AllowAlarmCancel.
		/// </summary>
		[WebMethod(EnableSession = false)]
		public List<WebWorkflowCommand> GetWorkflowCommands(int deviceId)
		{
			IndividualServerManager manager;
			if (!Settings.GetServerManager(out manager))
				throw new ClientNotFoundException();

			var device = manager.Devices.FindById(deviceId);
			if (device == null)
				throw new RadioNotFoundException();

			var result = new List<WebWorkflowCommand>();
			var commands = manager.GetDeviceCommands(device, false);

			foreach (var cmd in commands)
			{
                // Amounts to: the command does not clear an alarm, or the user has the cancel
                // permission.
                if ((!cmd.ClearAlarmCommand) ||
                    ((manager.Client.User.TestPermission(Permission.AllowAlarmCancel)) && 
                     (cmd.ClearAlarmCommand)))
                    result.Add(new WebWorkflowCommand(cmd.Id, cmd.Description, cmd.Enabled));
			}

			return result;
		}

		/// <summary>
		/// An unknown device throws, but an unknown commandId is ignored and nothing runs.
		/// </summary>
		[WebMethod(EnableSession = false)]
		public void ExecuteWorkflowCommands(int deviceId, int commandId, string note)
		{
			note = note ?? string.Empty;

			IndividualServerManager manager;
			if (!Settings.GetServerManager(out manager))
				throw new ClientNotFoundException();

			var device = manager.Devices.FindById(deviceId);
			if (device == null)
				throw new RadioNotFoundException();

			var command = manager.GetCommand(commandId);
			if (command != null)
			{
				if (command.ClearAlarmCommand && !manager.Client.User.TestPermission(Permission.AllowAlarmCancel))
					throw new AccessDeniedException();

				// An empty note is accepted for a MandatoryNote command only when the user holds
				// AllowAlarmCancelWithoutReason.
				if (string.IsNullOrEmpty(note) && command.MandatoryNote && !manager.Client.User.TestPermission(Permission.AllowAlarmCancelWithoutReason))
					throw new Exception("Comment field is mandatory");
				
				manager.ExecuteCommand(device, command, note);
			}
		}

		/// <summary>
		/// A lockRadio of true disables the radio and false enables it. A request for the state the
		/// device is already in throws before anything is sent. On success the reply is awaited for
		/// 60 seconds.
		/// </summary>
		[WebMethod(EnableSession = false)]
		public Information LockRadio(int deviceId, string reason, bool lockRadio, int taskId)
		{
			IndividualServerManager manager;
			if (!Settings.GetServerManager(out manager))
				throw new ClientNotFoundException();

			var device = manager.Devices.Find(d => d.ID == deviceId);
			if (device == null)
				throw new RadioNotFoundException();

			if (!manager.Client.User.TestPermission(Permission.AllowRemoteDisable))
				throw new Exception("Remote disable is not allowed!");

			var requestId = 0;
			DeviceCommand devCommand;
			if (lockRadio)
			{
				if (device.IsLocked)
					throw new Exception("Radio already disabled");
				requestId = startTask(manager, () => manager.Client.LockDevice(device, "Disable Radio", reason, DateTimeEx.MinValue, out devCommand));
			}
			else
			{
				if (!device.IsLocked)
					throw new Exception("Radio already enabled");
				requestId = startTask(manager, () => manager.Client.UnlockDevice(device, "Enable Radio", reason, out devCommand));
			}

			m_set.WaitOne(new TimeSpan(0, 0, 60));

			if (m_workflowResults.ContainsKey(requestId))
			{
				Information info = m_workflowResults[requestId];
				info.TaskID = taskId;
				m_workflowResults.Remove(requestId);
				return info;
			}

			manager.Client.WorkflowCommandFinished -= Client_WorkflowCommandFinished;
			return new Information(device.Name, "Timed out of message sending", false, DateTimeEx.Now, taskId);
		}

		/// <summary>
		/// Missing permission and an inactive device return a failed Information instead of
		/// throwing. The reply wait here is two minutes, against 60 seconds elsewhere.
		/// </summary>
		[WebMethod (EnableSession = false)]
		public Information RequestLocation(int deviceId, int taskId)
		{
			IndividualServerManager manager;
			if (!Settings.GetServerManager(out manager))
				throw new ClientNotFoundException();

			var device = manager.Devices.Find(d => d.ID == deviceId);
			if (device == null)
				throw new RadioNotFoundException();

			if (!manager.Client.User.TestPermission(Permission.AllowRequestLocation))
				return new Information(device.Name, "Request Location is not allowed!", false, DateTimeEx.Now, taskId);

			if (device.IsActive)
			{
				var requestId = startTask(manager, () => manager.Client.QueryDeviceLocation(device, "Request Location", out var devCommand));

				m_set.WaitOne(new TimeSpan(0, 2, 0));

				if (m_workflowResults.ContainsKey(requestId))
				{
					Information info = m_workflowResults[requestId];
					info.TaskID = taskId;
					m_workflowResults.Remove(requestId);
					return info;
				}

				manager.Client.WorkflowCommandFinished -= Client_WorkflowCommandFinished;
				return new Information(device.Name, "Timed out of Request Location", false, DateTimeEx.Now, taskId);
			}

			return new Information(device.Name, "Radio is turned off", false, DateTimeEx.Now, taskId);
		}

		[WebMethod(EnableSession = false)]
		public List<Place> GetCoordByName(string name)
		{
			IndividualServerManager manager;
			if (!Settings.GetServerManager(out manager))
				throw new ClientNotFoundException();

			// The online geocoder is tried first. The server client's own lookup is added only
			// when the geocoder finds no places.
			var coord = MapUtils.GetCoordinatesByPlaceNameOnline(Settings.GeoGeocodingUrlParams, name, null, "", "");

			if (coord.Count == 0)
				coord.AddRange(manager.Client.GetCoordinates(name));

			return coord;
		}

		[WebMethod (EnableSession = false)]
		public AsyncOperation<string> GetNameByCoord(double lat, double lon, int asyncId)
		{
			IndividualServerManager manager;
			if (!Settings.GetServerManager(out manager))
				throw new ClientNotFoundException();

			var info = System.Web.HttpContext.Current.Request.UserLanguages;

		    // Takes the first two characters of the browser's first preferred language, so "de-DE"
		    // gives "de". Without such a header, the default language's name is cut to two
		    // characters in the same way.
		    string lang = info != null && info.Length > 0 ? info[0].Substring(0, 2) : Langs.GetDefaultLang().ToString().Substring(0, 2);

			// asyncId is echoed back with the value, which lets the caller pair the answer with
			// its request.
			var operation = new AsyncOperation<string> { ID = asyncId };

		    // .Result blocks until the online lookup finishes. wasError is not checked; only an
		    // exactly empty street name falls back to the server's GetAddress.
		    operation.Value = MapUtils.GetStreetNameOnline(Settings.GeoGeocodingUrlParams, lat, lon, null, lang, Settings.GoogleClientID, Settings.GoogleSignature, out var wasError).Result;

            if (operation.Value == string.Empty)
                operation.Value = manager.Client.GetAddress(lat, lon);

            return operation;
		}

		[WebMethod(EnableSession = false)]
		public void AssignJobTicket(string[] recipients, int[] jobTicketIds)
		{
			IndividualServerManager manager;
			if (!Settings.GetServerManager(out manager))
				throw new ClientNotFoundException();

			// Unknown ticket IDs are skipped; the call throws only if none of the IDs resolve.
			var jobTickets = new List<JobTicket>(jobTicketIds.Length);
			foreach (var jobTicketId in jobTicketIds)
			{
				var jobTicket = manager.JobTickets.FindById(jobTicketId);
				if (jobTicket != null)
					jobTickets.Add(jobTicket);
			}
			if (jobTickets.Count == 0)
				throw new Exception("Job Ticket not found");

			var radioGroups = new List<int>(1);
			var radios = new List<int>(1);
			// Only Radio and RadioGroup recipients count here; other recipient types are ignored,
			// and their ids are still parsed. Each ticket is then assigned to the same radio and
			// group lists.
			foreach (var item in recipients)
			{
				var mas = item.Split(new[] { '_' });
				var recipientType = (RecipientType)int.Parse(mas[0]);
				var id = int.Parse(mas[1]);
				switch (recipientType)
				{
					case RecipientType.RadioGroup:
						radioGroups.Add(id);
						break;
					case RecipientType.Radio:
						radios.Add(id);
						break;
				}
			}
			if (radioGroups.Count == 0 && radios.Count == 0)
				throw new Exception("No recipients are selected");

			foreach (var jobTicket in jobTickets)
				manager.Client.AssignJobTicket(radios, radioGroups, jobTicket.ID, false, false);
		}

		[WebMethod (EnableSession = false)]
		public void CancelJobTicket(int[] jobTicketIds)
		{
			IndividualServerManager manager;
			if (!Settings.GetServerManager(out manager))
				throw new ClientNotFoundException();

			// Null or empty input returns quietly, as does a list with nothing cancellable.
			if ((jobTicketIds == null) || (jobTicketIds.Length == 0))
				return;

			var jobTickets = new List<JobTicket>();
			foreach (var jobTicketId in jobTicketIds)
			{
				var jobTicket = manager.JobTickets.FindById(jobTicketId);
				// Tickets that are Done, Draft or already completed are skipped without error.
				if (jobTicket != null
					&& jobTicket.Status != JobStatus.Done
					&& jobTicket.Status != JobStatus.Draft
					&& !jobTicket.IsCompleted)
					jobTickets.Add(jobTicket);
			}

			if (jobTickets.Count == 0)
				return;

			foreach (var jobTicket in jobTickets)
				manager.CancelJobTicket(jobTicket);
		}

		[WebMethod (EnableSession = false)]
		public void DeleteJobTicket(int[] jobTicketIds)
		{
			IndividualServerManager manager;
			if (!Settings.GetServerManager(out manager))
				throw new ClientNotFoundException();

			if ((jobTicketIds == null) || (jobTicketIds.Length == 0))
				return;

			var jobTickets = new List<JobTicket>();
			foreach (var jobTicketId in jobTicketIds)
			{
				var jobTicket = manager.JobTickets.FindById(jobTicketId);
				if (jobTicket != null)
				{
					// Only Draft, Closed or Done tickets are deleted; tickets in any other status
					// are skipped silently.
					if (jobTicket.Status == JobStatus.Draft
						|| jobTicket.Status == JobStatus.Closed
						|| jobTicket.Status == JobStatus.Done)
						jobTickets.Add(jobTicket);
				}
			}

			if (jobTickets.Count == 0)
				return;

			foreach (var jobTicket in jobTickets)
				manager.DeleteJobTicket(jobTicket);
		}

		[WebMethod(EnableSession = false)]
	    public void StopTimer(int timerId, int deviceId)
	    {
	        IndividualServerManager manager;
	        if (!Settings.GetServerManager(out manager))
	            throw new ClientNotFoundException();

	        // Matches an active policy whose info is a timer policy with this ID and stops it for
	        // the given device. If no policy matches, nothing happens.
	        var activePolicy = manager.ActivePolicies.Find(p => p.PolicyInfo is Objects.Policies.PolicyTimer.PolicyInfoTimer && p.PolicyInfo.Id == timerId);
            if (activePolicy != null)
            {
                var host = manager.Devices.FindById(deviceId);
                manager.Client.StartStopPolicy(activePolicy.Policy, false, host);
            }
	    }

        #region Workflow command zapuskaet i dojidaetsa otveta metod

        /// <summary>
        /// Signalled after each tracked finish. Being an AutoResetEvent, it releases one waiter and
        /// then resets itself.
        /// </summary>
        private AutoResetEvent m_set = new AutoResetEvent(false);

		/// <summary>
		/// Maps each request ID to the manager whose client sent it. The entry is removed when the
		/// finish event is handled.
		/// </summary>
		private Dictionary<int, IndividualServerManager> m_tasks = new Dictionary<int, IndividualServerManager>();
		/// <summary>
		/// Holds finished results until the waiting web method reads and removes them.
		/// </summary>
		private Dictionary<int, Information> m_workflowResults = new Dictionary<int, Information>();
		/// <summary>
		/// Buffers finish events that arrive before their request ID has been registered in
		/// m_tasks.
		/// </summary>
		private List<WorkflowCommandFinishedEventArgs> m_early = new List<WorkflowCommandFinishedEventArgs>();

		/// <summary>
		/// Attaches the finish handler before the command is sent, so a finish event that arrives
		/// before the request ID is known is kept and handled once it is.
		/// </summary>
		private int startTask(IndividualServerManager manager, Func<int> send)
		{
			manager.Client.WorkflowCommandFinished += Client_WorkflowCommandFinished;
			int requestId;
			try
			{
				requestId = send();
			}
			catch
			{
				// If sending throws, the handler is detached so it does not stay attached for a
				// request that never started.
				manager.Client.WorkflowCommandFinished -= Client_WorkflowCommandFinished;
				throw;
			}

			WorkflowCommandFinishedEventArgs early;
			// Registration and the lookup of buffered events share the lock with the handler's
			// check. An event is therefore either buffered before registration and found here, or
			// it sees the registration and is handled directly.
			lock (m_early)
			{
				m_tasks[requestId] = manager;
				early = m_early.Find(a => a.RequestId == requestId);
			}
			if (early != null)
				Client_WorkflowCommandFinished(manager.Client, early);
			return requestId;
		}

		void Client_WorkflowCommandFinished(object sender, WorkflowCommandFinishedEventArgs e)
		{
			lock (m_early)
			{
				// An unregistered request ID means the event came before startTask finished
				// registering, so it is kept for later.
				if (!m_tasks.ContainsKey(e.RequestId))
				{
					m_early.Add(e);
					return;
				}
			}

			if (m_tasks.ContainsKey(e.RequestId))
			{
				try
				{
					m_tasks[e.RequestId].Client.WorkflowCommandFinished -= Client_WorkflowCommandFinished;

					var deviceSrv = m_tasks[e.RequestId];
					m_tasks.Remove(e.RequestId);

					var device = deviceSrv.Devices.FindById(e.DeviceId);
					string name;
					string message;
					// When the device is not found, both the name and the message become "Radio
					// not found".
					if (device == null)
					{
						name = "Radio not found";
						message = name;
					}
					else
					{
						name = device.Name;
						message = DisplayHelper.GetWorkflowDataText(e.Result.Data);
					}

					// An empty formatted data text falls back to the result's own message.
					if (message == string.Empty)
						m_workflowResults[e.RequestId] = new Information(name, e.Result.Message, e.Result.Success, DateTimeEx.Now);
					else
						m_workflowResults[e.RequestId] = new Information(name, message, e.Result.Success, DateTimeEx.Now);
				}
				finally
				{
					// The event is signalled even if building the result throws. The waiter then
					// finds no entry and returns its timed-out Information.
					m_set.Set();
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// Pairs a caller-chosen ID with a value. GetNameByCoord returns it carrying the asyncId it was
	/// given.
	/// </summary>
	[Serializable]
	public class AsyncOperation<T>
	{
		public int ID;
		public T Value;
	}
}
