/*
 * Models a route (an ordered set of points plus options) that is either a template or a live
 * instance tied to a radio, radio user and dispatcher, and a collection that loads, filters and
 * reports on such routes. Route moves the same data through three forms: a binary stream under its
 * lock, database rows via stored procedures, and XML, where logical groups use their own methods.
 * Run time accumulates across changes of RouteState. RouteCollection reads route rows first, then
 * fills points and point tags in batches of up to 100 route IDs, and filters by device and
 * dispatcher with zero IDs as wildcards.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Common.Delegates;
using BelneLin.Reporting;
using BelneLin.Database;
using GALVETIX.Time;
using CylaVan.Objects.LogicalGroups;
using CylaVan.Objects.Devices;
using CylaVan.Objects.Users;

namespace CylaVan.Objects.Routes
{
    /// <summary>
    /// A route whose runtime fields (state, template, radio, radio user, dispatcher, times) only
    /// matter when it is not a template; serialization writes and reads them only in that case.
    /// </summary>
    public class Route : ObjectBase
    {
        private int m_templateId;
        private int m_radioId;
        private int m_radioUserId;
        private int m_dispatcherId;
        private RouteStates m_routeState;
        /// <summary>
        /// Starts as true, so a route built with the parameterless constructor is a template until
        /// IsTemplate is set to false or a deserializer reads the flag.
        /// </summary>
        private bool m_isTemplate = true;
        private RoutePointCollection m_points = new RoutePointCollection();
        private DateTimeEx m_startTime = DateTimeEx.MinValue;
        private DateTimeEx m_stopTime = DateTimeEx.MinValue;
        private RouteOptions m_options = new RouteOptions();
        /// <summary>
        /// Run time accumulated up to the last state change; RouteRunTime adds the live part while
        /// Running.
        /// </summary>
        private TimeSpan m_lastRunTime = TimeSpan.Zero;
        /// <summary>
        /// Moment of the last RouteState change, used as the start of the live interval while
        /// Running.
        /// </summary>
        private DateTimeEx m_stateTime = DateTimeEx.MinValue;
        /// <summary>
        /// Null means no group list is held; the binary form writes a presence flag so null and an
        /// empty list both survive a round trip.
        /// </summary>
        private List<int> m_logicalGroups;
        private bool m_logicalGroupsToRadio;

        public Route()
        {
        }

        public Route(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public Route(ReportDataRecord record)
        {
            Deserialize((IDataRecord)record);
        }

        public override ObjectType ObjectType
        {
            get
            {
                return ObjectType.Route;
            }
        }

        public int TemplateId
        {
            get
            {
                return m_templateId;
            }
            set
            {
                m_templateId = value;
            }
        }

        public bool IsTemplate
        {
            get
            {
                return m_isTemplate;
            }
            set
            {
                m_isTemplate = value;
            }
        }

        public RoutePointCollection Points
        {
            get
            {
                return m_points;
            }
        }

        public int RadioId
        {
            get
            {
                return m_radioId;
            }
            set
            {
                m_radioId = value;
            }
        }

        public int RadioUserId
        {
            get
            {
                return m_radioUserId;
            }
            set
            {
                m_radioUserId = value;
            }
        }

        public int DispatcherId
        {
            get
            {
                return m_dispatcherId;
            }
            set
            {
                m_dispatcherId = value;
            }
        }

        public DateTimeEx StartTime
        {
            get
            {
                return m_startTime;
            }
            set
            {
                m_startTime = value;
            }
        }

        public DateTimeEx StopTime
        {
            get
            {
                return m_stopTime;
            }
            set
            {
                m_stopTime = value;
            }
        }

        /// <summary>
        /// Changing the state first freezes the current RouteRunTime into m_lastRunTime and
        /// restarts the state clock; setting the same value changes nothing. Example: Running for
        /// 10 minutes on top of 5 stored minutes, then set to another state, stores 15 minutes.
        /// Leaving Assigned stores zero, because RouteRunTime is zero there.
        /// </summary>
        public RouteStates RouteState
        {
            get
            {
                return m_routeState;
            }
            set
            {
                if (m_routeState != value)
                {
                    // Must be read before m_routeState is replaced, because RouteRunTime depends
                    // on the old state.
                    m_lastRunTime = RouteRunTime;
                    m_stateTime = DateTimeEx.Now;
                    m_routeState = value;
                }
            }
        }

        public RouteOptions Options
        {
            get
            {
                return m_options;
            }
        }

        public List<int> LogicalGroups
        {
            get
            {
                return m_logicalGroups;
            }
            set
            {
                m_logicalGroups = value;
            }
        }

        public bool LogicalGroupsToRadio
        {
            get
            {
                return m_logicalGroupsToRadio;
            }
            set
            {
                m_logicalGroupsToRadio = value;
            }
        }

        /// <summary>
        /// Returns the first point in list order that is not a waypoint and still has ServeState
        /// None, or null when every such point is served, when there are none, or when the route is
        /// a template.
        /// </summary>
        public RoutePoint FindNextPoint()
        {
            if (IsTemplate)
            {
                return null;
            }

            // The point list is scanned under the route's lock, the same lock Serialize and
            // Deserialize take.
            using (LockManager.LockItem item = LockManager.Lock(this))
            {
                for (int i = 0; i < Points.Count; i++)
                {
                    if (!Points[i].IsWayPoint && Points[i].ServeState == RoutePointStates.None)
                    {
                        return Points[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// None, Scheduled and Assigned report zero; Running reports stored time plus time since
        /// the last state change; every other state reports the stored time unchanged.
        /// </summary>
        public TimeSpan RouteRunTime
        {
            get
            {
                if (m_routeState == RouteStates.None || m_routeState == RouteStates.Scheduled)
                {
                    return TimeSpan.Zero;
                }

                if (m_routeState == RouteStates.Assigned)
                {
                    return TimeSpan.Zero;
                }

                if (m_routeState == RouteStates.Running)
                {
                    // Example: stored 5 minutes, entered Running 3 minutes ago, so the result is 8
                    // minutes and grows until the state changes.
                    return DateTimeEx.Now - m_stateTime + m_lastRunTime;
                }

                return m_lastRunTime;
            }
        }

        /// <summary>
        /// Binary layout: base data, template flag, options, points, runtime fields for
        /// non-templates only, group presence flag with count and IDs, then the radio flag.
        /// Deserialize reads the same order, so any change here must be matched there.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.LockItem item = LockManager.Lock(this))
            {
                base.Serialize(writer);

                writer.Write(m_isTemplate);

                m_options.Serialize(writer, this);
                // Points are told whether the route is a template, since their layout depends on
                // it.
                m_points.Serialize(writer, m_isTemplate);

                if (!m_isTemplate)
                {
                    writer.Write((byte)m_routeState);
                    writer.Write(m_templateId);
                    writer.Write(m_radioId);
                    writer.Write(m_radioUserId);
                    writer.Write(m_dispatcherId);
                    writer.Write(m_startTime);
                    writer.Write(m_stopTime);
                    writer.Write(m_stateTime);
                    // Stored as raw ticks so no precision is lost, unlike the database form, which
                    // keeps whole seconds.
                    writer.Write(m_lastRunTime.Ticks);
                }

                if (m_logicalGroups != null)
                {
                    writer.Write(true);
                    writer.Write(m_logicalGroups.Count);
                    foreach (Int32 val in m_logicalGroups)
                        writer.Write(val);
                }
                else
                    writer.Write(false);

                writer.Write(m_logicalGroupsToRadio);
            }
        }

        /// <summary>
        /// Reads fields in exactly the order Serialize writes them, under the route's lock.
        /// </summary>
        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.LockItem item = LockManager.Lock(this))
            {
                base.Deserialize(reader);

                // The template flag is read before options and points, so they can inspect this
                // route while deserializing and so the runtime block below is read only when it
                // was written.
                m_isTemplate = reader.ReadBoolean();

                m_options.Deserialize(reader, this);
                m_points.Deserialize(reader, this);

                if (!m_isTemplate)
                {
                    m_routeState = (RouteStates)reader.ReadByte();
                    m_templateId = reader.ReadInt32();
                    m_radioId = reader.ReadInt32();
                    m_radioUserId = reader.ReadInt32();
                    m_dispatcherId = reader.ReadInt32();
                    m_startTime = reader.ReadDateTimeEx(false);
                    m_stopTime = reader.ReadDateTimeEx(false);
                    m_stateTime = reader.ReadDateTimeEx(false);
                    m_lastRunTime = new TimeSpan(reader.ReadInt64());
                }

                if (reader.ReadBoolean())
                {
                    int len = reader.ReadInt32();
                    // The list is sized from the stored count; a false flag restores null rather
                    // than an empty list.
                    m_logicalGroups = new List<int>(len);
                    for (int i = 0; i < len; i++)
                        m_logicalGroups.Add(reader.ReadInt32());
                }
                else m_logicalGroups = null;

                m_logicalGroupsToRadio = reader.ReadBoolean();
            }
        }

        /// <summary>
        /// Fills the route from one row of a route query without taking the lock and without
        /// points, which the collection loads separately. The options column holds the same binary
        /// block that SaveToDatabase writes.
        /// </summary>
        public void Deserialize(IDataRecord record)
        {
            ID = Convert.ToInt32(record["id"]);
            Name = record["name"].ToString();
            Description = record["description"].ToString();
            m_isTemplate = Convert.ToBoolean(record["is_template"]);
            // The group columns are read only when GetOrdinal locates them; group IDs come from a
            // text list parsed into integers.
            if (record.GetOrdinal("logic_groups") >= 0)
                m_logicalGroups = ConverterString.StringToList<int>(record["logic_groups"].ToString(), null);
            if (record.GetOrdinal("logic_groups_to_radio") >= 0)
                m_logicalGroupsToRadio = Convert.ToBoolean(record["logic_groups_to_radio"]);

            using (MemoryStream stream = new MemoryStream((byte[])record["options"]))
            {
                BinaryReader reader = new BinaryReader(stream);
                m_options.Deserialize(reader, this);
            }

            // For templates every runtime field is reset to its default, so a reused Route object
            // carries no state over from a previous row.
            if (!m_isTemplate)
            {
                m_routeState = (RouteStates)(byte)Convert.ToInt32(record["state"]);
                m_templateId = Convert.ToInt32(record["template_id"]);
                m_radioId = Convert.ToInt32(record["radio_id"]);
                m_radioUserId = Convert.ToInt32(record["radiouser_id"]);
                m_dispatcherId = Convert.ToInt32(record["dispatcher_id"]);
                // NULL time columns map to DateTimeEx.MinValue, which SaveToDatabase turns back
                // into NULL.
                if (record.IsDBNull(record.GetOrdinal("start_time")))
                {
                    m_startTime = DateTimeEx.MinValue;
                }
                else
                {
                    m_startTime = new DateTimeEx(record["start_time"]);
                }

                if (record.IsDBNull(record.GetOrdinal("stop_time")))
                {
                    m_stopTime = DateTimeEx.MinValue;
                }
                else
                {
                    m_stopTime = new DateTimeEx(record["stop_time"]);
                }

                if (record.IsDBNull(record.GetOrdinal("state_time")))
                {
                    m_stateTime = DateTimeEx.MinValue;
                }
                else
                {
                    m_stateTime = new DateTimeEx(record["state_time"]);
                }

                // The database keeps run time in whole seconds.
                m_lastRunTime = TimeSpan.FromSeconds(Convert.ToInt32(record["run_time"]));
            }
            else
            {
                m_routeState = RouteStates.None;
                m_templateId = 0;
                m_radioId = 0;
                m_radioUserId = 0;
                m_dispatcherId = 0;
                m_startTime = DateTimeEx.MinValue;
                m_stopTime = DateTimeEx.MinValue;
                m_stateTime = DateTimeEx.MinValue;
                m_lastRunTime = TimeSpan.Zero;
            }
        }

        /// <summary>
        /// Saves the route and its points. For an existing route, point tags and removed points are
        /// deleted before the route row is written; then every point and its tags are inserted
        /// again and the new IDs are written back to the objects.
        /// </summary>
        public void SaveToDatabase(DbManager manager)
        {
            TrboCommand command = manager.CreateCommand();

            if (ID > 0)
            {
                // Tags of each stored point are deleted here because every tag is added again
                // after the point is saved.
                foreach (RoutePoint point in Points)
                {
                    if (point.ID > 0)
                    {
                        command.CommandText = "sp_DeleteRoutePointTags";
                        command.RemoveParameters();
                        command.AddParameter("pointId", point.ID);
                        command.ExecuteNonQuery();
                    }
                }
                command.CommandText = "sp_DeleteRoutePoints";
                command.RemoveParameters();
                command.AddParameter("routeId", ID);
                // Current point IDs are sent as a comma-separated list, e.g. "12,15,0", so only
                // points no longer in the list are deleted; unsaved points contribute 0.
                command.AddParameter("excludeId", ConverterString.ListToString<RoutePoint>(Points, new Function<string, RoutePoint>(delegate(RoutePoint item) { return item.ID.ToString(); }), ","));
                command.ExecuteNonQuery();
            }
            else
            {
                // A route with no ID yet cannot own stored points, so point IDs are cleared to
                // have every point saved as new.
                foreach (RoutePoint point in Points)
                {
                    point.ID = 0;
                }
            }

            command.CommandText = "sp_AddUpdateRoute";
            command.RemoveParameters();
            command.AddParameter("@id", ID);
            command.AddParameter("@name", Name);
            command.AddParameter("@description", Description);
            command.AddParameter("@is_template", m_isTemplate);
            // Options go into the same binary form Deserialize(IDataRecord) reads back from the
            // options column.
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryWriter writer = new BinaryWriter(stream);
                m_options.Serialize(writer, this);
                command.AddParameter("@options", stream.ToArray());
            }
            command.AddParameter("@state", (int)m_routeState);
            command.AddParameter("@template_id", m_templateId);
            command.AddParameter("@radio_id", m_radioId);
            command.AddParameter("@radiouser_id", m_radioUserId);
            command.AddParameter("@dispatcher_id", m_dispatcherId);
            command.AddParameter("@logic_groups", ConverterString.ListToString<Int32>(m_logicalGroups));
            command.AddParameter("@logic_groups_to_radio", m_logicalGroupsToRadio);
            // DateTimeEx.MinValue is the "not set" marker and is saved as NULL; the other times
            // convert with ServerDateTime.
            if (m_startTime == DateTimeEx.MinValue)
            {
                command.AddParameter("@start_time", DBNull.Value);
            }
            else
            {
                command.AddParameter("@start_time", m_startTime.ServerDateTime);
            }
            if (m_stopTime == DateTimeEx.MinValue)
            {
                command.AddParameter("@stop_time", DBNull.Value);
            }
            else
            {
                command.AddParameter("@stop_time", m_stopTime.ServerDateTime);
            }
            if (m_stateTime == DateTimeEx.MinValue)
            {
                command.AddParameter("@state_time", DBNull.Value);
            }
            else
            {
                command.AddParameter("@state_time", m_stateTime.ServerDateTime);
            }
            // Fractional seconds are dropped by the int cast, e.g. 90.7 seconds is saved as 90.
            command.AddParameter("@run_time", (int)m_lastRunTime.TotalSeconds);
            // The procedure returns the route ID, which new routes need before their points can be
            // saved.
            ID = Convert.ToInt32(command.ExecuteScalar());

            foreach (RoutePoint point in Points)
            {
                command.CommandText = "sp_AddRoutePoint";
                command.RemoveParameters();
                point.Serialize(command, this);
                // Each point takes the ID returned for its row, and that ID links its tags in the
                // loop below.
                point.ID = Convert.ToInt32(command.ExecuteScalar());
                foreach (Int32 tagId in point.TagIds)
                {
                    command.CommandText = "sp_AddRoutePointTag";
                    command.RemoveParameters();
                    command.AddParameter("pointId", point.ID);
                    command.AddParameter("tagId", tagId);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Start information read from XML: time, radio ID, radio name and radio user.
        /// </summary>
        public class RouteStart
        {
            private DateTimeEx m_startTime = DateTimeEx.MinValue;
            private int m_radioId;
            private string m_radioName = String.Empty;
            private string m_radioUser = String.Empty;

            public DateTimeEx StartTime
            {
                get
                {
                    return m_startTime;
                }
                set
                {
                    m_startTime = value;
                }
            }

            public int RadioId
            {
                get
                {
                    return m_radioId;
                }
                set
                {
                    m_radioId = value;
                }
            }

            public String RadioName
            {
                get
                {
                    return m_radioName;
                }
                set
                {
                    m_radioName = value;
                }
            }

            public String RadioUser
            {
                get
                {
                    return m_radioUser;
                }
                set
                {
                    m_radioUser = value;
                }
            }

            /// <summary>
            /// Reads the Start child of the given node; when it is absent all fields keep their
            /// current values. Missing attributes fall back to MinValue, 0 and empty strings; the
            /// time is parsed with the invariant culture and RadioId with int.Parse, so a
            /// non-numeric value throws.
            /// </summary>
            public void Deserialize(XmlElement node)
            {
                XmlElement routeEl = node.SelectSingleNode("Start") as XmlElement;
                if (routeEl != null)
                {
                    m_startTime = DateTimeEx.Parse(XmlHelper.GetAttributeValue(routeEl, "Time", DateTimeEx.MinValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
                    m_radioId = int.Parse(XmlHelper.GetAttributeValue(routeEl, "RadioId", 0.ToString()));
                    m_radioName = XmlHelper.GetAttributeValue(routeEl, "RadioName", String.Empty);
                    m_radioUser = XmlHelper.GetAttributeValue(routeEl, "RadioUser", String.Empty);
                }
            }
        }
        /// <summary>
        /// Writes the name as an attribute, the description as a child element, and Options and
        /// Points as child elements; runtime fields and logical groups are not part of this form.
        /// </summary>
        public void Serialize(XmlElement node)
        {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Name", Name);
            XmlHelper.AppendElement(node.OwnerDocument, node, "Description", Description);

            XmlElement optionsEl = XmlHelper.AppendElement(node.OwnerDocument, node, "Options");
            m_options.Serialize(optionsEl, this);

            XmlElement pointsEl = XmlHelper.AppendElement(node.OwnerDocument, node, "Points");
            m_points.Serialize(pointsEl, this);
        }
        /// <summary>
        /// Writes a LogicGroups element with an AssignToRadio flag and one LogicGroup per given
        /// group; the Id attribute carries ExternId and is left out when it is blank, so the name
        /// becomes the only key.
        /// </summary>
        public void SerializeLogicGroups(XmlElement node, List<LogicalGroup> groups)
        {
            XmlElement groupEl = XmlHelper.AppendElement(node.OwnerDocument, node, "LogicGroups");
            XmlHelper.AppendAttribute(node.OwnerDocument, groupEl, "AssignToRadio", LogicalGroupsToRadio);
            foreach (LogicalGroup group in groups)
            {
                XmlElement el = XmlHelper.AppendElement(node.OwnerDocument, groupEl, "LogicGroup");
                if (!String.IsNullOrWhiteSpace(group.ExternId))
                    XmlHelper.AppendAttribute(node.OwnerDocument, el, "Id", group.ExternId);
                XmlHelper.AppendAttribute(node.OwnerDocument, el, "Name", group.Name);
            }
        }
        /// <summary>
        /// Reverse of Serialize(XmlElement); each missing attribute or element keeps the route's
        /// current value instead of clearing it.
        /// </summary>
        public void Deserialize(XmlElement node)
        {
            Name = XmlHelper.GetAttributeValue(node, "Name", Name);
            Description = XmlHelper.TryGetString(node, "Description", Description);

            XmlElement optionsEl = node.SelectSingleNode("Options") as XmlElement;
            if (optionsEl != null)
            {
                m_options.Deserialize(optionsEl, this);
            }

            XmlElement pointsEl = node.SelectSingleNode("Points") as XmlElement;

            if (pointsEl != null)
            {
                m_points.Deserialize(pointsEl, this);
            }
        }
        /// <summary>
        /// Rebuilds LogicalGroups from XML by matching against allGroups, appending each unmatched
        /// key once to notFoundGroups. A LogicGroups element takes priority over the
        /// LogicalGroupNumber attribute; with neither present, the current groups and flag stay
        /// untouched.
        /// </summary>
        public void DeserializeGroups(XmlElement node, LogicalGroupCollection allGroups, List<string> notFoundGroups)
        {
            XmlElement groupsEl = node.SelectSingleNode("LogicGroups") as XmlElement;
            if (groupsEl != null)
            {
                // A missing AssignToRadio attribute keeps the current flag value.
                m_logicalGroupsToRadio = XmlHelper.TryGetAttributeBoolean(groupsEl, "AssignToRadio", m_logicalGroupsToRadio);
                // The list is replaced, not merged, so groups from an earlier import are dropped.
                this.LogicalGroups = new List<int>();
                foreach (XmlNode node2 in groupsEl.SelectNodes("LogicGroup"))
                {
                    if (node2 is XmlElement)
                    {
                        string externId = XmlHelper.GetAttributeValue(node2, "Id", String.Empty).Trim();
                        string name = XmlHelper.GetAttributeValue(node2, "Name", String.Empty).Trim();
                        LogicalGroup group = null;
                        // A non-blank Id is matched only against ExternId, without case; Name is
                        // tried only when Id is blank, so an unknown Id is reported even if the
                        // name would match.
                        if (!String.IsNullOrWhiteSpace(externId))
                        {
                            group = allGroups.Find(item => externId.Equals(item.ExternId, StringComparison.CurrentCultureIgnoreCase));
                            if (group == null && !notFoundGroups.Contains(externId))
                                notFoundGroups.Add(externId);
                        }
                        else if (!String.IsNullOrWhiteSpace(name))
                        {
                            group = allGroups.Find(item => name.Equals(item.Name, StringComparison.CurrentCultureIgnoreCase));
                            if (group == null && !notFoundGroups.Contains(name))
                                notFoundGroups.Add(name);
                        }

                        // Duplicates are skipped, so two entries that resolve to the same group
                        // add its ID once.
                        if (group != null && !this.LogicalGroups.Contains(group.ID))
                            this.LogicalGroups.Add(group.ID);
                    }
                }
            }   // если не нашли теги, то можно попытаться использовать старый метод (таг в списке RouteTask)
            else if (XmlHelper.AttributeExists(node, "LogicalGroupNumber"))
            {
                this.LogicalGroups = new List<int>();
                // The attribute is split on commas and semicolons; each trimmed entry is matched
                // first against ExternId and then against Name, both without case.
                foreach (string externId in ConverterString.StringToList<string>(XmlHelper.GetAttributeValue(node, "LogicalGroupNumber", String.Empty), new char[] { ',', ';' }))
                {
                    if (!String.IsNullOrWhiteSpace(externId))
                    {
                        LogicalGroup group = null;
                        group = allGroups.Find(item => externId.Trim().Equals(item.ExternId, StringComparison.CurrentCultureIgnoreCase));
                        if (group == null)
                            group = allGroups.Find(item => externId.Trim().Equals(item.Name, StringComparison.CurrentCultureIgnoreCase));
                        if (group == null && !notFoundGroups.Contains(externId))
                            notFoundGroups.Add(externId);

                        if (group != null && !this.LogicalGroups.Contains(group.ID))
                            this.LogicalGroups.Add(group.ID);

                        // In this form the group list is always sent to the radio as soon as one
                        // non-blank entry is present.
                        this.LogicalGroupsToRadio = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Route collection with a state-change event and database loading that fills points and tags
    /// in batches.
    /// </summary>
    public class RouteCollection : ObjectCollectionBase<Route>
    {
        public event EventHandler<BindableCollectionEventArgs2<Route>> RouteStateChanged;

        /// <summary>
        /// Subscribers receive the route wrapped with an Update action; the collection itself is
        /// not modified here.
        /// </summary>
        public void RaiseRouteStateChanged(Route route)
        {
            if (RouteStateChanged != null)
                RouteStateChanged(this, new BindableCollectionEventArgs2<Route>(route, BelneLin.Common.ChangeAction.Update));
        }

        /// <summary>
        /// Replaces the whole collection with all routes from the database inside a
        /// BeginMuchChanges/EndMuchChanges bracket, which is closed even when loading throws.
        /// Points and tags are loaded after the route reader is closed.
        /// </summary>
        public void LoadRoutes(DbManager manager)
        {
            BeginMuchChanges();
            try
            {
                Clear();

                TrboCommand command = manager.CreateCommand();
                command.CommandText = "sp_GetRoutes";
                DbDataReader reader = command.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        Route route = new Route();
                        route.Deserialize(reader);
                        route.LogicalGroups = null;     // не показываем. просто указываем что задание с тегами, если нужна детализация, то по кнопке
                        this.Add(route);
                    }
                }
                finally
                {
                    command.CloseReader();
                }
                loadRoutesPoints(manager, this);
            }
            finally
            {
                EndMuchChanges();
            }
        }
        /// <summary>
        /// Loads routes matching the filter into a new list without touching this collection. Each
        /// filter is sent only when set: MinValue times are left out, admins and a null dispatcher
        /// are not limited by dispatcher, and a null device list is left out.
        /// </summary>
        public List<Route> LoadRoutesByFilter(DbManager manager, List<Device> devices, UserInfo dispatcher, DateTimeEx startTime, DateTimeEx endTime)
        {
            List<Route> routes = new List<Route>();
            TrboCommand command = manager.CreateCommand();
            command.CommandText = "sp_GetRoutesByFilter";
            if (startTime != DateTimeEx.MinValue)
            {
                command.AddParameter("startTime", startTime.ServerDateTime);
            }

            if (endTime != DateTimeEx.MinValue)
            {
                command.AddParameter("endTime", endTime.ServerDateTime);
            }

            if (dispatcher != null && !dispatcher.Admin)
            {
                command.AddParameter("dispatcher_id", dispatcher.ID);
            }

            if (devices != null)
            {
                // Device IDs are joined with spaces, e.g. "3 8 11"; an empty list sends an empty
                // string.
                command.AddParameter("radio_id", ConverterString.ListToString<Device>(devices, new Function<string, Device>(item => item.ID.ToString()), " "));
            }

            DbDataReader reader = command.ExecuteReader();
            try
            {
                while (reader.Read())
                {
                    Route route = new Route();
                    route.Deserialize(reader);
                    routes.Add(route);
                }
            }
            finally
            {
                command.CloseReader();
            }

            // Unlike LoadRoutes, LogicalGroups is kept as read from the row.
            loadRoutesPoints(manager, routes);

            return routes;
        }
        /// <summary>
        /// Collects route IDs into space-separated batches of up to 100 and loads points, then
        /// tags, for each batch. Example: 250 routes give batches of 100, 100 and 50. Tags need the
        /// point IDs, so points must load first.
        /// </summary>
        private void loadRoutesPoints(DbManager manager, IEnumerable<Route> routes)
        {
            List<Route> tempRoutes = new List<Route>(100);
            StringBuilder builder = new StringBuilder();
            foreach (Route route in routes)
            {
                if (builder.Length > 0)
                {
                    builder.Append(' ');
                }
                builder.Append(route.ID.ToString());
                tempRoutes.Add(route);

                if (tempRoutes.Count >= 100)
                {
                    loadRoutesPointsEx(manager, tempRoutes, builder.ToString());
                    loadRoutesTagsEx(manager, tempRoutes, builder.ToString());
                    builder.Clear();
                    tempRoutes.Clear();
                }
            }

            if (tempRoutes.Count > 0)
            {
                loadRoutesPointsEx(manager, tempRoutes, builder.ToString());
                loadRoutesTagsEx(manager, tempRoutes, builder.ToString());
            }
        }
        /// <summary>
        /// Each point row is given to the first route in the batch with a matching routeId; rows
        /// for routes outside the batch are ignored.
        /// </summary>
        private void loadRoutesPointsEx(DbManager manager, IEnumerable<Route> routes, string idList)
        {
            TrboCommand command = manager.CreateCommand();
            command.CommandText = "sp_GetRoutePoints";
            command.AddParameter("id", idList);
            DbDataReader reader = command.ExecuteReader();
            try
            {
                while (reader.Read())
                {
                    int routeId = Convert.ToInt32(reader["routeId"]);
                    foreach (Route route in routes)
                    {
                        if (route.ID == routeId)
                        {
                            RoutePoint point = new RoutePoint();
                            point.Deserialize(reader);
                            // Template points get a fixed expected time only when they are not
                            // waypoints and the route serves points by order in time; every other
                            // template point has its expected time cleared.
                            if (route.IsTemplate)
                            {
                                if (!point.IsWayPoint && route.Options.ServeMode == RouteServeModes.PointByOrderInTime)
                                {
                                    point.FixTime(route.Options.PointTimeMode);
                                }
                                else
                                {
                                    point.ExpectTime = DateTimeEx.MinValue;
                                }
                            }
                            route.Points.Add(point);
                            break;
                        }
                    }
                }
            }
            finally
            {
                command.CloseReader();
            }
        }
        /// <summary>
        /// Each tag row is attached to the first point with a matching pointId across the batch's
        /// routes; rows matching no loaded point are skipped.
        /// </summary>
        private void loadRoutesTagsEx(DbManager manager, IEnumerable<Route> routes, string idList)
        {
            TrboCommand command = manager.CreateCommand();
            command.CommandText = "sp_GetRoutePointTags";
            command.AddParameter("id", idList);
            DbDataReader reader = command.ExecuteReader();
            try
            {
                while (reader.Read())
                {
                    int pointId = Convert.ToInt32(reader["pointId"]);

                    foreach (Route route in routes)
                    {
                        bool found = false;
                        foreach (RoutePoint point in route.Points)
                        {
                            if (point.ID == pointId)
                            {
                                int tagId = Convert.ToInt32(reader["tagId"]);
                                point.TagIds.Add(tagId);
                                found = true;
                                break;
                            }
                        }
                        if (found) break;
                    }
                }
            }
            finally
            {
                command.CloseReader();
            }
        }

        /// <summary>
        /// Returns non-template routes that FilterDevice accepts for the device, collected into a
        /// new list under the collection's lock.
        /// </summary>
        public List<Route> GetDeviceRoutes(Device device)
        {
            using (LockManager.LockItem item = LockManager.Lock(this))
            {
                List<Route> routes = new List<Route>();
                foreach (Route route in this)
                {
                    if (!route.IsTemplate && FilterDevice(route, device))
                    {
                        routes.Add(route);
                    }
                }
                return routes;
            }
        }

        /// <summary>
        /// Applies the dispatcher filter to the device result after the lock is released, working
        /// on that copied list.
        /// </summary>
        public List<Route> GetDeviceRoutes(Device device, UserInfo dispatcher)
        {
            List<Route> routes = new List<Route>();
            foreach (Route route in GetDeviceRoutes(device))
            {
                if (FilterDispatcher(route, dispatcher))
                {
                    routes.Add(route);
                }
            }
            return routes;
        }

        /// <summary>
        /// Returns non-template routes visible to the dispatcher, collected under the collection's
        /// lock.
        /// </summary>
        public List<Route> GetDispatcherRoutes(UserInfo dispatcher)
        {
            using (LockManager.LockItem item = LockManager.Lock(this))
            {
                List<Route> routes = new List<Route>();
                foreach (Route route in this)
                {
                    if (!route.IsTemplate && FilterDispatcher(route, dispatcher))
                    {
                        routes.Add(route);
                    }
                }
                return routes;
            }
        }

        /// <summary>
        /// A zero RadioId or RadioUserId means no restriction. Example: RadioId 0 and RadioUserId 7
        /// accepts any device whose RadioUserId is 7.
        /// </summary>
        public static bool FilterDevice(Route route, Device device)
        {
            if (route.RadioId != 0 && route.RadioId != device.ID)
            {
                return false;
            }

            if (route.RadioUserId != 0 && route.RadioUserId != device.RadioUserId)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A route with DispatcherId 0 is visible to everyone, and an admin sees all routes;
        /// otherwise the IDs must match.
        /// </summary>
        public static bool FilterDispatcher(Route route, UserInfo dispatcher)
        {
            if (route.DispatcherId != 0 && !dispatcher.Admin && route.DispatcherId != dispatcher.ID)
            {
                return false;
            }
            return true;
        }
    }
}
