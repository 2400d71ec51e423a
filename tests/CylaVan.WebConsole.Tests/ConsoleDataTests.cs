using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Web;
using System.Web.Script.Serialization;
using BelneLin.Common;
using BelneLin.Logic.Utils;
using BelneLin.Network;
using CylaVan.ClientAPI;
using CylaVan.Objects;
using CylaVan.Objects.Devices;
using CylaVan.Objects.Map;
using CylaVan.Objects.Users;
using CylaVan.WebConsole;
using CylaVan.WebConsole.CustomData.MultiSpeak4;
using CylaVan.WebConsole.Helpers;
using CylaVan.WebConsole.Processors;
using CylaVan.WebConsole.WebObjects;
using GALVETIX.Time;
using Xunit;

namespace CylaVan.WebConsole.Tests
{
    /// <summary>The JSON the browser pulls (jobs 4, 5), the route points' units (job 19) and the AVL service's sign-in.</summary>
    public class ConsoleDataTests
    {
        private static Dictionary<string, object> parse(string json) => (Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(json);

        [Fact]
        public void Live_updates_queue_one_change_per_object_and_are_taken_once()
        {
            var updates = new UpdateManager();
            var group = new DeviceGroup(5) { Name = "North" };
            updates.ValueChanged(ChangeAction.Created, UpdateObjectType.DeviceGroup, group, null);
            group.Name = "North 2";
            updates.ValueChanged(ChangeAction.Modified, UpdateObjectType.DeviceGroup, group, null);

            var json = parse(new JavaScriptSerializerMax().Serialize(updates.GetAllAndClear()));
            var change = (Dictionary<string, object>)Assert.Single((object[])json["RadioGroups"]);
            Assert.Equal((int)ChangeAction.Created, change["action"]);
            var obj = (Dictionary<string, object>)change["changedObject"];
            Assert.Equal(5, obj["id"]);
            Assert.Equal("North 2", obj["name"]);
            Assert.Equal((int)ObjectType.DeviceGroup, obj["type"]);
            Assert.Empty(updates.GetAllAndClear());

            // The server went away: the notice is taken once, like any change.
            updates.DisconnectCommand();
            var disconnected = parse(new JavaScriptSerializerMax().Serialize(updates.GetAllAndClear()));
            Assert.Single((object[])disconnected["Disconnected"]);
            Assert.Empty(updates.GetAllAndClear());
        }

        [Fact]
        public void A_reset_replaces_the_queued_changes_of_its_list_until_taken()
        {
            var updates = new UpdateManager();
            updates.ValueChanged(ChangeAction.Created, UpdateObjectType.PolicyTimer, new DeviceGroup(1), null);
            updates.ValueChanged<int>(ChangeAction.Refresh, UpdateObjectType.PolicyTimer, null, null);
            updates.ValueChanged(ChangeAction.Created, UpdateObjectType.PolicyTimer, new DeviceGroup(2), null);

            var list = (IEnumerable<IUpdateObject>)updates.GetAllAndClear()["ActivePolicyTimers"];
            var reset = (UpdateObject<int>)Assert.Single(list);
            Assert.Equal(ChangeAction.Reset, reset.action);
            Assert.Null(reset.changedObject);
            updates.ValueChanged(ChangeAction.Created, UpdateObjectType.PolicyTimer, new DeviceGroup(3), null);
            Assert.Equal(ChangeAction.Created, ((UpdateObject<int>)Assert.Single(updates.GetAll()["ActivePolicyTimers"])).action);
        }

        [Fact]
        public void Processors_answer_the_lists_of_the_sessions_state_as_json()
        {
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null));
            var client = new Client(new ClientManager());
            client.ClientManager.CollectionProvider = new WebCollectionProvider();
            var manager = new IndividualServerManager(client, new UserInfo(AuthMethods.PasswordSimple, "user", "pwd"), false);
            HttpContext.Current = null; // outside a host, Mono's configuration reads fail while a request is current
            try
            {
                manager.Groups.Add(new DeviceGroup(7) { Name = "Fleet" });
                var zone = new MapPolygon(3) { Name = "Depot", Color = Color.Red, FillTransparency = 40 };
                zone.Points.Add(new GALVETIX.Map.Objects.MapPoint(52.5, 13.25));
                manager.MapObjects.Add(zone);

                var group = (Dictionary<string, object>)Assert.Single((object[])new JavaScriptSerializer().DeserializeObject(new GetRadioGroupsProcessor().Process(manager, null, null)));
                Assert.Equal(7, group["id"]);
                Assert.Equal("Fleet", group["name"]);

                var polygon = (Dictionary<string, object>)Assert.Single((object[])new JavaScriptSerializer().DeserializeObject(new GetPolygonsProcessor().Process(manager, null, null)));
                Assert.Equal("Depot", polygon["name"]);
                Assert.Equal("Red", polygon["Color"]);
                Assert.Equal(40, polygon["Transparency"]);
                var point = (Dictionary<string, object>)Assert.Single((object[])polygon["Points"]);
                Assert.Equal(52.5m, Convert.ToDecimal(point["Latitude"]));
                Assert.Equal(13.25m, Convert.ToDecimal(point["Longitude"]));
            }
            finally
            {
                manager.Dispose();
            }
        }

        [Fact]
        public void Radios_in_alarm_rank_above_the_others_and_among_themselves_by_state()
        {
            var online = new Device { DeviceState = DeviceState.Active };
            online.Statuses.Add(new CylaVan.DeviceWorkflow.DeviceStatus("Alarm", "Emergency", SeverityLevel.Alarm));
            var offline = new Device();
            offline.Statuses.Add(new CylaVan.DeviceWorkflow.DeviceStatus("Alarm", "Emergency", SeverityLevel.Alarm));
            var quiet = new Device { DeviceState = DeviceState.Active };

            Assert.True(WebDevice.CompareDevicesByStatus(online, quiet) > 0);
            Assert.True(WebDevice.CompareDevicesByStatus(quiet, offline) < 0);
            Assert.Equal(0, WebDevice.CompareDevicesByStatus(online, online));
            Assert.Equal(-WebDevice.CompareDevicesByStatus(online, offline), WebDevice.CompareDevicesByStatus(offline, online));
            Assert.True(WebDevice.CompareDevicesByStatus(online, offline) > 0);
        }

        [Fact]
        public void Route_points_show_speed_in_the_chosen_unit_and_the_stop_time()
        {
            var gps = new GPSInfo(4, DateTimeEx.Now, 52.5, 13.4) { Speed = 100, StopTime = new TimeSpan(1, 5, 7) };
            try
            {
                UnitConverter.CurrentUnit = UnitTypes.Metric;
                Assert.Equal("100.0 " + UnitConverter.Speed_UnitName, new RoutePoint(gps).Speed);
                UnitConverter.CurrentUnit = UnitTypes.American;
                Assert.Equal("62.1 " + UnitConverter.Speed_UnitName, new RoutePoint(gps).Speed);
                UnitConverter.CurrentUnit = UnitTypes.Nautical;
                var point = new RoutePoint(gps);
                Assert.Equal("54.0 " + UnitConverter.Speed_UnitName, point.Speed);
                Assert.Equal("1:05:07", point.StopTime);
                gps.StopTime = new TimeSpan(1, 1, 5, 7);
                Assert.Equal("25:05:07", new RoutePoint(gps).StopTime);
                gps.StopTime = TimeSpan.Zero;
                Assert.Equal("None", new RoutePoint(gps).StopTime);
            }
            finally
            {
                UnitConverter.CurrentUnit = UnitTypes.Metric;
            }
        }

        [Fact]
        public void The_AVL_service_signs_in_with_the_callers_header_and_not_a_built_in_account()
        {
            var request = new GetLastAVLPositionByAVLIDRequest(new MultiSpeakMsgHeader { UserID = "dispatcher" }, "1001");
            Assert.Equal("Wrong value of UserID or Pwd", Assert.Throws<Exception>(() => new AVLService().GetLastAVLPositionByAVLID(request)).Message);
        }
    }
}
