/*
 * Holds the route commands. There are requests that add or update, start, stop and delete a route,
 * set a route's state, and set a point's state or note. A filter request and a parameterless
 * request fetch routes, and GetRoutesResponse carries the list. Route objects write themselves and
 * are read back by creating an empty Route and calling its Deserialize. The id and state requests
 * write plain ints and single bytes in a fixed order.
 */
using BelneLin.Network;
using GALVETIX.Time;
using System.IO;
using System.Collections.Generic;

namespace CylaVan.Objects.Commands.Routes
{
    /// <summary>
    /// Добавление обновление маршрута
    /// </summary>
    public class AddUpdateRouteRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.AddUpdateRoute;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public AddUpdateRouteRequest()
        {
        }

        //-----------------------------------------------------------------------
        public AddUpdateRouteRequest(Objects.Routes.Route route)
        {
            Route = route;
        }

        public Objects.Routes.Route Route { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            // Route must be set before sending. The parameterless constructor leaves it null.
            Route.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            // A fresh Route is created first, because Deserialize fills an existing instance and
            // does not build one.
            Route = new Objects.Routes.Route();
            Route.Deserialize(reader);
        }
    }

    /// <summary>
    /// Запрос маршрутов по фильтру
    /// </summary>
    public class GetRoutesByFilterRequest : RequestBase
    {
        /// <summary>
        /// Each filter part is optional. Devices uses null for "not set", and both times use
        /// DateTimeEx.MinValue as their "not set" marker.
        /// </summary>
        public override CommandEnum Command => CommandEnum.GetRoutesByFilter;

        /// <summary> ИД или GlobalID устройств (алл локаций) (null - не задан) </summary>
        public List<int> Devices { get; set; }

        /// <summary> Минимальное время выполнения </summary>
        public GALVETIX.Time.DateTimeEx TimeMin { get; set; } = GALVETIX.Time.DateTimeEx.MinValue;

        /// <summary> Максимальное время выполнения </summary>
        public GALVETIX.Time.DateTimeEx TimeMax { get; set; } = GALVETIX.Time.DateTimeEx.MinValue;

        public override void Serialize(BinaryWriter writer)
        {
            // A presence byte comes first, so the receiver can tell a missing list (null) from an
            // empty one (count 0).
            writer.Write(Devices != null);
            if (Devices != null)
            {
                writer.Write(Devices.Count);
                foreach (var t in Devices)
                {
                    writer.Write(t);
                }
            }

            // A time equal to MinValue writes only a false flag. For example, Devices {5,7} with
            // only TimeMin set gives true, 2, 5, 7, true, TimeMin, false.
            writer.Write(TimeMin != GALVETIX.Time.DateTimeEx.MinValue);
            if (TimeMin != GALVETIX.Time.DateTimeEx.MinValue) DateTimeExExtensions.Write(writer, TimeMin);
            writer.Write(TimeMax != GALVETIX.Time.DateTimeEx.MinValue);
            if (TimeMax != GALVETIX.Time.DateTimeEx.MinValue) DateTimeExExtensions.Write(writer, TimeMax);
        }

        public override void Deserialize(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                var cnt = reader.ReadInt32();
                Devices = new List<int>();
                for (var i = 0; i < cnt; i++)
                {
                    Devices.Add(reader.ReadInt32());
                }
            }
            else Devices = null;

            if (reader.ReadBoolean())
                TimeMin = reader.ReadDateTimeEx();
            else TimeMin = GALVETIX.Time.DateTimeEx.MinValue;
            if (reader.ReadBoolean())
                TimeMax = reader.ReadDateTimeEx();
            else TimeMax = GALVETIX.Time.DateTimeEx.MinValue;
        }
    }

    /// <summary>
    /// Changes a route's state. The payload is a 4-byte route id followed by the state as one byte.
    /// </summary>
    public class SetRouteStateRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.SetRouteState;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public SetRouteStateRequest()
        {
        }

        //--------------------------------------------------------------------------
        public SetRouteStateRequest(int routeId, Objects.Routes.RouteStates state)
        {
            RouteID = routeId;
            State = state;
        }

        public int RouteID { get; set; }
        public Objects.Routes.RouteStates State { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(RouteID);
            // The state is narrowed to one byte, and Deserialize reads exactly one byte back at
            // the same position.
            writer.Write((byte) State);
        }

        public override void Deserialize(BinaryReader reader)
        {
            RouteID = reader.ReadInt32();
            State = (Objects.Routes.RouteStates) reader.ReadByte();
        }
    }

    /// <summary>
    /// Attaches a note to one point of a route. The payload is route id, point index, then the note
    /// as a length-prefixed string.
    /// </summary>
    public class SetRoutePointNoteRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.SetRoutePointNote;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public SetRoutePointNoteRequest()
        {
        }

        //------------------------------------------------------------------------------------
        public SetRoutePointNoteRequest(int routeId, int pointIndex, string note)
        {
            RouteID = routeId;
            PointIndex = pointIndex;
            Note = note;
        }

        public int RouteID { get; set; }
        public int PointIndex { get; set; }
        public string Note { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(RouteID);
            writer.Write(PointIndex);
            // BinaryWriter throws ArgumentNullException on a null string, so Note must be set,
            // though it may be empty.
            writer.Write(Note);
        }

        public override void Deserialize(BinaryReader reader)
        {
            RouteID = reader.ReadInt32();
            PointIndex = reader.ReadInt32();
            Note = reader.ReadString();
        }
    }

    /// <summary>
    /// Changes the state of one route point. The payload is route id, point index, and the state as
    /// a single byte.
    /// </summary>
    public class SetRoutePointStateRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.SetRoutePointState;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public SetRoutePointStateRequest()
        {
        }

        //--------------------------------------------------------------------------
        public SetRoutePointStateRequest(int routeId, int pointIndex, Objects.Routes.RoutePointStates state)
        {
            RouteID = routeId;
            PointIndex = pointIndex;
            State = state;
        }

        public int RouteID { get; set; }
        public int PointIndex { get; set; }
        public Objects.Routes.RoutePointStates State { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(RouteID);
            writer.Write(PointIndex);
            // As with the route state, the point state uses one byte, matching ReadByte in
            // Deserialize.
            writer.Write((byte) State);
        }

        public override void Deserialize(BinaryReader reader)
        {
            RouteID = reader.ReadInt32();
            PointIndex = reader.ReadInt32();
            State = (Objects.Routes.RoutePointStates) reader.ReadByte();
        }
    }

    /// <summary>
    /// Stops a route by id. The payload is one 4-byte int.
    /// </summary>
    public class StopRouteRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.StopRoute;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public StopRouteRequest()
        {
        }

        //---------------------------------------------------------------
        public StopRouteRequest(int id)
        {
            RouteID = id;
        }

        public int RouteID { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(RouteID);
        }

        public override void Deserialize(BinaryReader reader)
        {
            RouteID = reader.ReadInt32();
        }
    }

    /// <summary>
    /// Starts a route by sending the whole Route, rebuilt on the receiving side like
    /// AddUpdateRouteRequest.
    /// </summary>
    public class StartRouteRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.StartRoute;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public StartRouteRequest()
        {
        }

        //---------------------------------------------------------------
        public StartRouteRequest(Objects.Routes.Route route)
        {
            Route = route;
        }

        public Objects.Routes.Route Route { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            // Route must be set first. The parameterless constructor leaves it null.
            Route.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            Route = new Objects.Routes.Route();
            Route.Deserialize(reader);
        }
    }

    /// <summary>
    /// Deletes a route by id. The payload is one 4-byte int.
    /// </summary>
    public class DeleteRouteRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.DeleteRoute;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public DeleteRouteRequest() { }

        //---------------------------------------------------------------
        public DeleteRouteRequest(int id)
        {
            RouteID = id;
        }

        public int RouteID { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(RouteID);
        }

        public override void Deserialize(BinaryReader reader)
        {
            RouteID = reader.ReadInt32();
        }
    }

    /// <summary>
    /// Carries the route list as an int count followed by each route's own serialized bytes.
    /// </summary>
    public class GetRoutesResponse : ResponseBase
    {
        public List<Objects.Routes.Route> Routes { get; set; }

        protected override void OnSerialize(BinaryWriter writer)
        {
            // A null list is sent as count 0. The receiver then gets an empty list, not null.
            if (Routes == null)
            {
                writer.Write(0);
                return;
            }

            writer.Write(Routes.Count);
            foreach (var route in Routes)
            {
                route.Serialize(writer);
            }
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            var cnt = reader.ReadInt32();
            // A new list is created on every read, so the result does not depend on what the
            // property held before.
            Routes = new List<Objects.Routes.Route>();
            for (var i = 0; i < cnt; i++)
            {
                var route = new Objects.Routes.Route();
                route.Deserialize(reader);
                Routes.Add(route);
            }
        }
    }

    /// <summary>
    /// Asks for all routes with an empty payload, and GetRoutesResponse carries the answer.
    /// </summary>
    public class GetRoutesRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.GetRoutes;

        public override void Serialize(BinaryWriter writer)
        {
            //ничего не надо
        }

        public override void Deserialize(BinaryReader reader)
        {
            //ничего не надо
        }
    }
}
