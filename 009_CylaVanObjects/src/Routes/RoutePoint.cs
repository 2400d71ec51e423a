/*
 * Describes one route point. Its location is given by coordinates with a radius, a beacon id, or a
 * map object id with a radius; it also has a way-point flag, an expected time with a tolerance,
 * tags and serving results. The point converts to and from a binary stream, a database command or
 * record, and an XML element, each writing only the location fields of its point type and skipping
 * timing and serving data for way points. Expected times are stored either as real dates or as a
 * time of day anchored to one of two marker dates in 2000. The ExpectTime getter moves anchored
 * values onto today, and FixTime produces the anchored form.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using System.IO;
using System.Globalization;
using BelneLin.Database;
using BelneLin.Common;
using GALVETIX.Time;

namespace CylaVan.Objects.Routes
{
	//	Класс описывает инофрмацию о точке маршрута
	public class RoutePoint: ObjectBase
	{
		/// <summary>
		/// Marker date: an expected time stored on this date is a time of day, which the getter
		/// adds to DateTimeEx.UtcToday.
		/// </summary>
		private static readonly DateTimeEx c_time_base = new DateTimeEx(2000, 1, 1, DateTimeExKind.Unspecified);
		/// <summary>
		/// Marker date: an expected time stored on this date is a time of day, which the getter
		/// adds to DateTimeEx.Today.
		/// </summary>
		private static readonly DateTimeEx c_time_fixed = new DateTimeEx(2000, 1, 2, DateTimeExKind.Unspecified);

		private RoutePointTypes m_pointType;
		private double m_latitude;
		private double m_longitude;
		private float m_radius;
		private int m_beaconId;
		private int m_mapObjectId;
		private bool m_isWayPoint;
		private DateTimeEx m_expectTime = c_time_base;
		/// <summary>
		/// The default tolerance is 5 minutes; the binary form stores it as whole minutes in a
		/// ushort.
		/// </summary>
		private TimeSpan m_expectDelta = TimeSpan.FromMinutes(5.0);
		private IList<int> m_tagIds = new List<int>();
		private DateTimeEx m_serveTime = DateTimeEx.MinValue;
		private string m_serveNote = String.Empty;
		private RoutePointStates m_serveState;
		private bool m_notificationBeforeSent;

		public RoutePointTypes PointType
		{
			get { return m_pointType; }
			set { m_pointType = value; }
		}
		public double Latitude
		{
			get { return m_latitude; }
			set { m_latitude = value; }
		}
		public double Longitude
		{
			get { return m_longitude; }
			set { m_longitude = value; }
		}
		public float Radius
		{
			get { return m_radius; }
			set { m_radius = value; }
		}
		public int BeaconId
		{
			get { return m_beaconId; }
			set { m_beaconId = value; }
		}
		public int MapObjectId
		{
			get { return m_mapObjectId; }
			set { m_mapObjectId = value; }
		}
		/// <summary>
		/// Way points report MinValue. Dates are compared through UtcDateTime.Date, so a value
		/// stored as 2000-01-02 08:30 returns DateTimeEx.Today plus 08:30. Any date other than the
		/// two markers is returned as stored.
		/// </summary>
		public DateTimeEx ExpectTime
		{
			get
			{
				if (IsWayPoint)	{ return DateTimeEx.MinValue; }
				if (m_expectTime.UtcDateTime.Date == c_time_fixed.UtcDateTime.Date) { return DateTimeEx.Today.Add(m_expectTime.UtcTime); }
				if (m_expectTime.UtcDateTime.Date == c_time_base.UtcDateTime.Date)	{ return DateTimeEx.UtcToday.Add(m_expectTime.UtcTime);	}
				return m_expectTime;
			}
			set
			{
				// A value before the base marker keeps only its UtcTime, added to the base marker
				// date; for example, 08:30 on any earlier day becomes 2000-01-01 08:30.
				if (value < c_time_base)
				{
					m_expectTime = (c_time_base + value.UtcTime);
					return;
				}
				m_expectTime = value;
			}
		}
		public TimeSpan ExpectDelta
		{
			get { return m_expectDelta; }
			set { m_expectDelta = value; }
		}
		public bool IsWayPoint
		{
			get { return m_isWayPoint; }
			set { m_isWayPoint = value; }
		}
		public IList<int> TagIds
		{
			get { return m_tagIds; }
			set { m_tagIds = value; }
		}
		public DateTimeEx ServeTime
		{
			get { return m_serveTime; }
			set { m_serveTime = value; }
		}
		public string ServeNote
		{
			get { return m_serveNote; }
			set { m_serveNote = value; }
		}
		public RoutePointStates ServeState
		{
			get { return m_serveState; }
			set { m_serveState = value; }
		}
		
		public bool NotificationBeforeSent
		{
			get { return m_notificationBeforeSent; }
			set { m_notificationBeforeSent = value; }
		}

		/// <summary>
		/// Re-anchors the current expected time. Absolute puts its UTC time of day on the base
		/// marker date, and FromRouteStart puts its local time of day on the fixed marker date. Any
		/// other mode leaves the time unchanged.
		/// </summary>
		public void FixTime(RoutePointTimeModes mode)
		{
			switch (mode)
			{
				case RoutePointTimeModes.Absolute:
					m_expectTime = c_time_base + ExpectTime.UtcTime;
					break;
				
				case RoutePointTimeModes.FromRouteStart:
					m_expectTime = c_time_fixed + ExpectTime.LocalTime;
					break;
			}
		}

		/// <summary>
		/// The layout is: id, type byte, name, type-specific location fields, way-point flag.
		/// Ordinary points then add the raw expected time, delta minutes, serving data (left out
		/// for template routes) and tags. Deserialize reads in the same order and checks
		/// route.IsTemplate to decide whether serving data is present, so isTemplateRoute must
		/// match that route.
		/// </summary>
		public void Serialize(BinaryWriter writer, bool isTemplateRoute)
		{
			writer.Write(base.ID);
			writer.Write((byte)m_pointType);
			writer.Write(Name);

			// Any other point type writes no location fields, and Deserialize reads none.
			switch (m_pointType)
			{
				case RoutePointTypes.Location:
					writer.Write(m_latitude);
					writer.Write(m_longitude);
					writer.Write(m_radius);
					break;
				
				case RoutePointTypes.Beacon:
					writer.Write(m_beaconId);
					break;
				
				case RoutePointTypes.MapObject:
					writer.Write(m_mapObjectId);
					writer.Write(m_radius);
					break;
			}

			writer.Write(m_isWayPoint);

			if (m_isWayPoint == false)
			{
				writer.Write(m_expectTime);
				// The delta is truncated to whole minutes and then to 16 bits, so 90.5 minutes is
				// written as 90.
				writer.Write((ushort)m_expectDelta.TotalMinutes);

				if (isTemplateRoute == false)
				{
					writer.Write(m_serveTime);
					writer.Write(m_serveNote);
					writer.Write((byte)m_serveState);
					writer.Write(m_notificationBeforeSent);
				}

				// The tag count is written as a ushort, followed by each tag id as a 32-bit int.
				writer.Write((ushort)(m_tagIds.Count));
				foreach (int t in m_tagIds)
				{
					writer.Write(t);
				}
			}
		}
		public void Deserialize(BinaryReader reader, Route route, byte version)
		{
			base.ID = reader.ReadInt32();
			m_pointType = (RoutePointTypes)(reader.ReadByte());
			base.Name = reader.ReadString();

			switch (m_pointType)
			{
				case RoutePointTypes.Location:
					m_latitude = reader.ReadDouble();
					m_longitude = reader.ReadDouble();
					m_radius = reader.ReadSingle();
					break;

				case RoutePointTypes.Beacon:
					m_beaconId = reader.ReadInt32();
					break;

				case RoutePointTypes.MapObject:
					m_mapObjectId = reader.ReadInt32();
					m_radius = reader.ReadSingle();
					break;
			}

			m_isWayPoint = reader.ReadBoolean();

			if (m_isWayPoint == false)
			{
				m_expectTime = reader.ReadDateTimeEx(false);
				m_expectDelta = TimeSpan.FromMinutes(reader.ReadUInt16());

				if (route.IsTemplate == false)
				{
					m_serveTime = reader.ReadDateTimeEx(false);
					m_serveNote = reader.ReadString();
					m_serveState = (RoutePointStates)(reader.ReadByte());
					m_notificationBeforeSent = reader.ReadBoolean();
				}

				// Clearing first keeps a repeated load of the same instance from adding to the old
				// ids.
				m_tagIds.Clear();

				ushort tc = reader.ReadUInt16();
				for (int i = 0; i < tc; i++) 
				{
					m_tagIds.Add(reader.ReadInt32());
				}
			}
			else
			{
				// Way points carry no timing data in the stream, so all timing, serving and tag
				// fields are reset instead of being left from an earlier load.
				m_expectTime = DateTimeEx.MinValue;
				m_expectDelta = TimeSpan.Zero;
				m_serveTime = DateTimeEx.MinValue;
				m_serveNote = String.Empty;
				m_serveState = RoutePointStates.None;
				m_notificationBeforeSent = false;

				m_tagIds.Clear();
			}
		}
		/// <summary>
		/// Binds every field whatever the point type. expectTime is NULL for way points and for
		/// routes not served interactively. Otherwise the getter's rebased value is bound, so an
		/// anchored time is stored as today's date plus that time of day.
		/// </summary>
		public void Serialize(TrboCommand cmd, Route route)
		{
			cmd.AddParameter("id", ID);
			cmd.AddParameter("routeId", route.ID);
			cmd.AddParameter("name", Name);
			cmd.AddParameter("latitude", Latitude);
			cmd.AddParameter("longitude", Longitude);
			cmd.AddParameter("radius", Radius);
			cmd.AddParameter("beaconId", BeaconId);
			cmd.AddParameter("mapObjectId", MapObjectId);
			cmd.AddParameter("pointType", (int)PointType);
			cmd.AddParameter("wayPoint", IsWayPoint);

			if (IsWayPoint || route.Options.ServeMode != RouteServeModes.Interactive)
			{
				cmd.AddParameter("expectTime", DBNull.Value);
			}
			else
			{
				cmd.AddParameter("expectTime", ExpectTime.ServerDateTime);
			}

			cmd.AddParameter("expectDelta", (int)ExpectDelta.TotalMinutes);

			// MinValue marks a point as not served and maps to NULL; Deserialize(IDataRecord) maps
			// NULL back to MinValue.
			if (ServeTime == DateTimeEx.MinValue)
			{
				cmd.AddParameter("serveTime", DBNull.Value);
			}
			else
			{
				cmd.AddParameter("serveTime", ServeTime.ServerDateTime);
			}

			cmd.AddParameter("serveNote", ServeNote);
			cmd.AddParameter("serveState", (int)ServeState);
			cmd.AddParameter("notificationBeforeSend", NotificationBeforeSent);
		}
		public void Deserialize(IDataRecord record)
		{
			ID = Convert.ToInt32(record["id"]);
			Name = record["name"].ToString();
			Latitude = Convert.ToDouble(record["latitude"]);
			Longitude = Convert.ToDouble(record["longitude"]);
			Radius = Convert.ToSingle(record["radius"]);
			BeaconId = Convert.ToInt32(record["beaconId"]);
			MapObjectId = Convert.ToInt32(record["mapObjectId"]);
			PointType = (RoutePointTypes)Convert.ToInt32(record["pointType"]);
			IsWayPoint = Convert.ToBoolean(record["wayPoint"]);

			if (record.IsDBNull(record.GetOrdinal("expectTime")))
			{
				ExpectTime = DateTimeEx.MinValue;
			}
			else
			{
				// This assignment goes through the ExpectTime setter, so a value earlier than the
				// base marker is re-anchored to it.
				ExpectTime = new DateTimeEx(record["expectTime"]);
			}

			ExpectDelta = TimeSpan.FromMinutes(Convert.ToInt32(record["expectDelta"]));

			if (record.IsDBNull(record.GetOrdinal("serveTime")))
			{
				ServeTime = DateTimeEx.MinValue;
			}
			else
			{
				ServeTime = new DateTimeEx(record["serveTime"]);
			}

			// These three columns are cast directly, not converted, so the record must return them
			// as string, int and bool.
			ServeNote = (string)record["serveNote"];
			ServeState = (RoutePointStates)(int)record["serveState"];
			NotificationBeforeSent = (bool)record["notificationBeforeSend"];
		}

		/// <summary>
		/// Writes type, name and the type-specific attributes in invariant culture, with six
		/// decimals for coordinates and one for radius. It then writes either WayPoint alone or a
		/// Time in hh:mm plus a TimeDelta in minutes.
		/// </summary>
		public void Serialize(XmlElement node, Route route)
		{
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "Type", (int)m_pointType);
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "Name", Name);

			switch (m_pointType)
			{
				case RoutePointTypes.Location:
					XmlHelper.AppendAttribute(node.OwnerDocument, node, "Lat", m_latitude.ToString("0.000000", CultureInfo.InvariantCulture));
					XmlHelper.AppendAttribute(node.OwnerDocument, node, "Lon", m_longitude.ToString("0.000000", CultureInfo.InvariantCulture));
					XmlHelper.AppendAttribute(node.OwnerDocument, node, "Radius", m_radius.ToString("0.0", CultureInfo.InvariantCulture));
					break;

				case RoutePointTypes.Beacon:
					XmlHelper.AppendAttribute(node.OwnerDocument, node, "BeaconId", m_beaconId);
					break;

				case RoutePointTypes.MapObject:
					XmlHelper.AppendAttribute(node.OwnerDocument, node, "ObjectId", m_mapObjectId);
					XmlHelper.AppendAttribute(node.OwnerDocument, node, "Radius", m_radius.ToString("0.0", CultureInfo.InvariantCulture));
					break;
			}

			if (m_isWayPoint)
			{
				XmlHelper.AppendAttribute(node.OwnerDocument, node, "WayPoint", m_isWayPoint);
				return;
			}

			if (route.Options.ServeMode != RouteServeModes.Interactive)
			{
				// В автомтаическом режиме не сохраняем в файл время следования

				XmlHelper.AppendAttribute(node.OwnerDocument, node, "Time", TimeSpan.Zero.ToString("hh\\:mm", CultureInfo.InvariantCulture));
				XmlHelper.AppendAttribute(node.OwnerDocument, node, "TimeDelta", 0);
			}
			else
			{
				// Only the local hours and minutes of the rebased ExpectTime are written; the date
				// is dropped.
				XmlHelper.AppendAttribute(node.OwnerDocument, node, "Time", ExpectTime.LocalTime.ToString("hh\\:mm", CultureInfo.InvariantCulture));
				XmlHelper.AppendAttribute(node.OwnerDocument, node, "TimeDelta", (int)m_expectDelta.TotalMinutes);
			}
		}
		/// <summary>
		/// The WayPoint type is accepted as shorthand: it reads coordinates with a zero radius and
		/// then becomes a Location point with IsWayPoint set. A missing Lat or Lon defaults to 0,
		/// and a missing Radius to 100.
		/// </summary>
		public void Deserialize(XmlElement node, Route route)
		{
			m_pointType = (RoutePointTypes)(int.Parse(XmlHelper.GetAttributeValue(node, "Type", ((int)m_pointType).ToString(CultureInfo.InvariantCulture))));
			Name = XmlHelper.GetAttributeValue(node, "Name", Name);

			switch (m_pointType)
			{
				case RoutePointTypes.Location:					
					m_latitude = double.Parse(XmlHelper.GetAttributeValue(node, "Lat", "0"), CultureInfo.InvariantCulture);
					m_longitude = double.Parse(XmlHelper.GetAttributeValue(node, "Lon", "0"), CultureInfo.InvariantCulture);
					m_radius = float.Parse(XmlHelper.GetAttributeValue(node, "Radius", "100"), CultureInfo.InvariantCulture);
					break;

				case RoutePointTypes.Beacon:
					m_beaconId = int.Parse(XmlHelper.GetAttributeValue(node, "BeaconId", m_beaconId.ToString()));
					break;

				case RoutePointTypes.MapObject:
					m_mapObjectId = int.Parse(XmlHelper.GetAttributeValue(node, "ObjectId", m_mapObjectId.ToString()));
					m_radius = float.Parse(XmlHelper.GetAttributeValue(node, "Radius", "100"), CultureInfo.InvariantCulture);
					break;

				case RoutePointTypes.WayPoint:
					m_latitude = double.Parse(XmlHelper.GetAttributeValue(node, "Lat", "0"), CultureInfo.InvariantCulture);
					m_longitude = double.Parse(XmlHelper.GetAttributeValue(node, "Lon", "0"), CultureInfo.InvariantCulture);
					m_radius = 0.0f;
					break;
			}

			if (m_pointType == RoutePointTypes.WayPoint)
			{
				m_pointType = RoutePointTypes.Location;
				m_isWayPoint = true;
			}
			else
			{
				// For other types, the WayPoint attribute decides the flag, which is false when
				// the attribute is absent.
				m_isWayPoint = bool.Parse(XmlHelper.GetAttributeValue(node, "WayPoint", bool.FalseString));
			}

			// Проставляем фиксированную дату и время точке
			if ((m_isWayPoint == false) && (route.Options.ServeMode == RouteServeModes.Interactive))
			{
				// Time is parsed with the format h:mm, so "8:30" becomes DateTimeEx.Today plus 8 h
				// 30 min. FixTime then re-anchors it to a marker date according to the route's
				// time mode.
				ExpectTime = DateTimeEx.Today + TimeSpan.ParseExact(XmlHelper.GetAttributeValue(node, "Time", TimeSpan.Zero.ToString("hh\\:mm", CultureInfo.InvariantCulture)), "h\\:mm", CultureInfo.InvariantCulture);
				ExpectDelta = TimeSpan.FromMinutes(int.Parse(XmlHelper.GetAttributeValue(node, "TimeDelta", ((int)m_expectDelta.TotalMinutes).ToString(CultureInfo.InvariantCulture))));
				FixTime(route.Options.PointTimeMode);
			}
			else
			{
				// Way points and routes not served interactively take no time from the XML.
				ExpectTime = DateTimeEx.MinValue;
			}
		}

		public override ObjectType ObjectType { get { return ObjectType.RoutePoint; } }
	}
}
