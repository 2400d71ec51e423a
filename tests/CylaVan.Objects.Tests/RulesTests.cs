using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using BelneLin.Common;
using BelneLin.Network;
using BelneLin.TimeInterval;
using CylaVan.Objects.Beacons;
using CylaVan.Objects.Commands;
using CylaVan.Objects.Commands.Users;
using CylaVan.Objects.Devices;
using CylaVan.Objects.LogicalGroups;
using CylaVan.Objects.Map;
using CylaVan.Objects.Policies;
using CylaVan.Objects.Reports.Filters;
using CylaVan.Objects.SheduledTasks.Time;
using CylaVan.Objects.Triggers.Trigger;
using CylaVan.Objects.Users;
using GALVETIX.Map.Objects;
using GALVETIX.Time;
using Xunit;

namespace CylaVan.Objects.Tests
{
    public class RulesTests
    {
        private static byte[] bytes(Action<BinaryWriter> write)
        {
            var stream = new MemoryStream();
            write(new BinaryWriter(stream));
            return stream.ToArray();
        }

        [Fact]
        public void CommandParser_PairsTheReplyWithItsRequest()
        {
            var client = new IPEndPoint(IPAddress.Loopback, 5000);
            var server = new IPEndPoint(IPAddress.Loopback, 6000);
            var request = new LogonTestRequest(new Version(1, 2, 3, 4), default(AuthMethods), "operator", "secret", "host", "Operator", ClientConnectionType.WebConsole, LogonTestRequest.TestOptions.None);
            var requestText = CommandParser.Dump(true, DateTimeEx.Now, client, server,
                new NetworkCommand(CommandEnum.TestLogonRequest, 1, 7, bytes(request.Serialize)));
            Assert.Contains("operator", requestText);

            var response = new LogonTestResponse { Result = ServerResultCodes.SuccessCode };
            var replyText = CommandParser.Dump(true, DateTimeEx.Now, server, client,
                new NetworkCommand(CommandEnum.SystemCommand, 1, 7, bytes(response.Serialize)));
            Assert.Contains("Request: " + CommandEnum.TestLogonRequest, replyText);
            // The pair is used up: the same reply again has no request to answer.
            Assert.DoesNotContain("Request:", CommandParser.Dump(true, DateTimeEx.Now, server, client,
                new NetworkCommand(CommandEnum.SystemCommand, 1, 7, bytes(response.Serialize))));
        }

        [Fact]
        public void Permissions_FollowTheRoleOfTheUser()
        {
            var user = new UserInfo(5);
            user.Permissions.SetPermission(Permission.AllowRemoteMonitor, true);
            user.RoleDispatchId = 2;
            Assert.True(user.TestPermission(Permission.AllowRemoteMonitor));
            user.Permissions.SetPermission(Permission.AllowRemoteMonitor, false);
            Assert.False(user.TestPermission(Permission.AllowRemoteMonitor));
            user.RoleDispatchId = -3; // no dispatch access at all
            user.Permissions.SetPermission(Permission.AllowRemoteMonitor, true);
            Assert.False(user.TestPermission(Permission.AllowRemoteMonitor));
        }

        [Fact]
        public void LogicalGroup_HoldsItsObjectsAndTheRoleOfItsUsers()
        {
            var group = new LogicalGroup(1);
            group.GroupObjects.Add(new GroupObject(10, ObjectType.Device));
            group.GroupObjects.Add(new GroupObject(3, ObjectType.UserInfo));
            Assert.True(group.Contains(new Device { ID = 10 }));
            Assert.False(group.Contains(new Device { ID = 11 }));
            // A dispatcher is in the group when its access role is.
            Assert.True(group.Contains(new UserInfo(8) { RoleAccessId = 3 }));
            Assert.False(group.Contains(new UserInfo(8) { RoleAccessId = -1 }));
        }

        [Fact]
        public void UnregisteredBeacon_IsKnownByANegativeIdFromItsHardwareId()
        {
            Beacon heard(ushort major, ushort minor)
            {
                var beacon = new Beacon(Beacon.JoinMajorMinor(major, minor));
                // As the server sends a beacon heard on air but not in the database.
                typeof(Beacon).GetProperty(nameof(Beacon.IsRegistered)).SetValue(beacon, false);
                return beacon;
            }
            Assert.Equal(-0x30007, heard(3, 7).ID);
            Assert.Equal(int.MinValue, heard(0x8000, 0).ID);
        }

        [Fact]
        public void Schedule_NextRunIsTheNextWeekdayAndItsCronNamesTheDays()
        {
            var tomorrow = DateTime.Now.Date.AddDays(1);
            var next = TimeFinder.CalcNextTime(new List<BaseTime> { new WeekDay { Day = tomorrow.DayOfWeek, Time = new TimeSpan(8, 15, 0) } });
            Assert.Equal(tomorrow.AddHours(8).AddMinutes(15), next);

            var trigger = new TriggerWeekDay { Time = new TimeSpan(8, 15, 0) };
            trigger.Days.Add(new DayInterval(DayOfWeek.Monday));
            trigger.Days.Add(new DayInterval(DayOfWeek.Friday));
            Assert.Equal("0 15 8 ? * MON,FRI *", trigger.ToCronString());

            // A time-list task with no times yet has no next run.
            var task = new CylaVan.Objects.SheduledTasks.ScheduleInfo { Type = CylaVan.Objects.SheduledTasks.ScheduleInfo.SchedulerType.TimeList, TimeList = new List<DateTimeEx>() };
            Assert.Equal(DateTimeEx.MinValue, task.CalcNextTime());
        }

        [Fact]
        public void PolicyCondition_MatchesTheTextMessageItWaitsFor()
        {
            var condition = new PolicyCondition { AllowTextMessage = true, TextMessageValue = "help" };
            Assert.True(condition.TestTextMessage("  HELP "));
            Assert.False(condition.TestTextMessage("hello"));
            condition.AllowTextMessage = false;
            Assert.False(condition.TestTextMessage("help"));
        }

        [Fact]
        public void Geozone_TellsPointsInsideFromOutside()
        {
            var circle = new MapCircle { Center = new MapPoint(50.0, 10.0), Radius = 1000 };
            var zone = new PoligonWrapper(circle);
            Assert.True(zone.IsInPoligon(50.005, 10.0));
            Assert.False(zone.IsInPoligon(50.05, 10.0));

            var way = new MapWay { RangeLimit = 200, Points = new List<MapPoint> { new MapPoint(50.0, 10.0), new MapPoint(50.0, 10.1) } };
            way.RecalculateBounds();
            var road = new PoligonWrapper(way);
            Assert.True(road.IsInPoligon(50.0005, 10.05));   // 55 m beside the road
            Assert.False(road.IsInPoligon(50.003, 10.05));   // 330 m beside it
        }

        [Fact]
        public void GpsTrack_DropsAPositionJump()
        {
            var start = new DateTimeEx(2024, 5, 1, 12, 0, 0, DateTimeExKind.Utc);
            GPSInfo at(int minutes, double lat) => new GPSInfo(1, start.AddMinutes(minutes), lat, 10.0);
            var track = new List<GPSInfo> { at(0, 50.000), at(1, 50.010), at(2, 51.000), at(3, 50.020), at(4, 50.030) };
            GPSCorrector.FilterLocationRecords(new GPSCorrectParams(), track);
            Assert.Equal(new[] { 50.000, 50.010, 50.020, 50.030 }, track.Select(g => g.Latitude));
        }

        [Fact]
        public void TextMessage_EncodesInTheChosenEncodingAndTravelsWhole()
        {
            var data = TextEncodingConverter.GetBytes(TextEncoding.Unicode, "Привет");
            Assert.Equal(12, data.Length);
            Assert.Equal("Привет", TextEncodingConverter.GetEncodingString(TextEncoding.Unicode, data, 0, data.Length));

            var message = new ExtendedTextMessage { Sender = "101", Recepient = "202" };
            message.Values[1] = "text";
            var copy = ExtendedTextMessage.ConvertFromByteArray(ExtendedTextMessage.ConvertToByteArray(message));
            Assert.Equal("101", copy.Sender);
            Assert.Equal("text", copy.Values[1]);
        }

        [Fact]
        public void ObjectLocations_ListsOnlyTheMatchesOfTheObject()
        {
            var map = Guid.NewGuid();
            var locations = new ObjectLocationCollection();
            locations.Add(new ObjectLocation(7, ObjectType.Device, map, 1, 2, 0) { ID = 1 });
            locations.Add(new ObjectLocation(8, ObjectType.Device, map, 3, 4, 0) { ID = 2 });
            locations.Add(new ObjectLocation(7, ObjectType.Device, Guid.NewGuid(), 5, 6, 0) { ID = 3 });
            Assert.Equal(new[] { 3, 1 }, locations.ObjectLocationsById(7, ObjectType.Device).Select(l => l.ID));
        }

        [Fact]
        public void LimitedCollection_ReportsEachChangeAtTheIndexABoundListHasThen()
        {
            var map = Guid.NewGuid();
            ObjectLocation location(int id) => new ObjectLocation(id, ObjectType.Device, map, 0, 0, 0) { ID = id };
            var locations = new NotifyObjectCollectionBase<ObjectLocation> { LimitCount = 2 };
            locations.Add(location(1));
            locations.Add(location(2));
            // A list bound to the collection follows its events one by one.
            var bound = new List<ObjectLocation>(locations);
            ((System.Collections.Specialized.INotifyCollectionChanged)locations).CollectionChanged += (s, e) =>
            {
                if (e.OldItems != null)
                {
                    Assert.Same(e.OldItems[0], bound[e.OldStartingIndex]);
                    bound.RemoveAt(e.OldStartingIndex);
                }
                if (e.NewItems != null)
                    bound.Insert(e.NewStartingIndex, (ObjectLocation)e.NewItems[0]);
            };
            locations.Add(location(3));          // drops the head
            locations.Insert(0, location(4));    // drops the tail
            Assert.Equal(new[] { 4, 2 }, locations.Select(l => l.ID));
            Assert.Equal(new[] { 4, 2 }, bound.Select(l => l.ID));
        }

        [Fact]
        public void CollectionItemReplacedByIndex_IsReportedAndLinkedAsRemovedAndAdded()
        {
            var map = Guid.NewGuid();
            var locations = new ObjectCollectionBase<ObjectLocation>();
            var old = new ObjectLocation(7, ObjectType.Device, map, 0, 0, 0) { ID = 1 };
            var replacement = new ObjectLocation(8, ObjectType.Device, map, 0, 0, 0) { ID = 2 };
            locations.Add(old);
            var changes = new List<string>();
            locations.CollectionChanged += (s, e) => changes.Add(e.Action + " " + e.ChangedObject.ID);
            ((System.Collections.Generic.IList<ObjectLocation>)locations)[0] = replacement;
            Assert.Same(locations, replacement.Collection);
            Assert.Null(old.Collection);
            Assert.Equal(new[] { ChangeAction.Delete + " 1", ChangeAction.Insert + " 2" }, changes);
        }

        [Fact]
        public void Permissions_MigrateFromTheOldFlagMask()
        {
            var permissions = Permissions.Obsolete.DeserializeV0(0x001 | 0x004);
            Assert.Contains(Permission.AllowRemoteMonitor, permissions);
            Assert.Contains(Permission.AllowChangeChannel, permissions);
            Assert.DoesNotContain(Permission.AllowRemoteDisable, permissions);
        }
    }
}
