/*
 * Holds the tracker settings for location reporting: GPS and indoor intervals with on/off flags,
 * GPS priority, the events to report, a save-to-database flag and GPS correction parameters.
 * Binary form runs through serializeParameters and deserializeParameters in a fixed field order.
 * XML form uses attributes plus child elements that are written only when their feature is on. The
 * database path puts that XML in the @data command parameter and parses it back from the data
 * column. The collection returns the profile flagged as default, or a new default profile when
 * none is flagged.
 */
using CylaVan.Objects.Location;
using BelneLin.Common;
using BelneLin.Teltonika;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace CylaVan.Objects.Profiles.TeltonikaProfiles
{
    /// <summary>
    /// НаСтройки для трекера
    /// </summary>
    public class TeltonikaProfile : BaseDefaultProfile, ISaveableToDatabase
    {
        #region Public properties

        public override ObjectType ObjectType => ObjectType.TeltonikaProfile;

        public TimeSpan LocationGpsInterval
        {
            get
            {
                // The getter clamps the stored value by whole seconds: 0 stays off as
                // TimeSpan.Zero, 5 s becomes 10 s, 100000 s becomes 86400 s, and a fraction under
                // one second truncates to 0 and so reads as Zero.
                if (0 == (int)m_locationGpsInterval.TotalSeconds) return TimeSpan.Zero;
                if (10 > (int)m_locationGpsInterval.TotalSeconds) return TimeSpan.FromSeconds(10);
                if (86400 < (int)m_locationGpsInterval.TotalSeconds) return TimeSpan.FromSeconds(86400);
                return m_locationGpsInterval;
            }
            // Stores the raw value; clamping happens only when the value is read.
            set { m_locationGpsInterval = value; }
        }
        private TimeSpan m_locationGpsInterval = TimeSpan.FromSeconds(60);

        public bool LocationGpsUsed { get; set; } = true;

        public TimeSpan LocationIndoorInterval
        {
            get
            {
                if (0 == (int)m_locationIndoorInterval.TotalSeconds) return TimeSpan.Zero;
                // Because fractions under one second truncate to 0 and hit the check above, this
                // branch only turns negative values into 1 s.
                if (1 > (int)m_locationIndoorInterval.TotalSeconds) return TimeSpan.FromSeconds(1);
                if (86400 < (int)m_locationIndoorInterval.TotalSeconds) return TimeSpan.FromSeconds(86400);
                return m_locationIndoorInterval;
            }
            set { m_locationIndoorInterval = value; }
        }
        private TimeSpan m_locationIndoorInterval = TimeSpan.FromSeconds(30);
        public bool LocationIndoorUsed { get; set; }

        public GpsPriority GpsPriority { get; set; }

        public List<MobileClientProfiles.MobileClientProfile.BeaconFilterInfo> BeaconFilter { get; } = new List<MobileClientProfiles.MobileClientProfile.BeaconFilterInfo>();
        public bool SaveToDatabase { get; set; } = true;
        public bool UseGpsAutoCorrect { get; set; } = true;
        public Objects.Reports.Filters.GPSCorrectParams GpsCorrectParams { get; } = new Objects.Reports.Filters.GPSCorrectParams();
        /// <summary>
        /// Starts with two events, but both Deserialize methods clear the list, so these defaults
        /// remain only on a profile that is never loaded.
        /// </summary>
        public SyncList<TeltonikaEvents> Events { get; } = new SyncList<TeltonikaEvents>() { TeltonikaEvents.Alarm, TeltonikaEvents.BatteryLevel };

        #endregion

        public TeltonikaProfile()
        { }

        public TeltonikaProfile(BinaryReader reader)
        {
            Deserialize(reader);
        }

        /// <summary>
        /// The field order here must match deserializeParameters exactly; events are written as a
        /// count and then one ushort each.
        /// </summary>
        protected override void serializeParameters(BinaryWriter writer)
        {
            writer.Write(LocationGpsUsed);
            // Writes the ticks of the clamped value from the getter, so an out-of-range interval
            // is stored already corrected.
            writer.Write(LocationGpsInterval.Ticks);
            writer.Write(LocationIndoorUsed);
            writer.Write(LocationIndoorInterval.Ticks);
            writer.Write((byte)GpsPriority);
            writer.Write(IsDefault);
            writer.Write(Events.Count);
            foreach (TeltonikaEvents v in Events) { writer.Write((ushort)v); }
            writer.Write(SaveToDatabase);
            writer.Write(UseGpsAutoCorrect);
            GpsCorrectParams.SerializeFull(writer);
        }
        protected override void deserializeParameters(BinaryReader reader)
        {
            LocationGpsUsed = reader.ReadBoolean();
            LocationGpsInterval = TimeSpan.FromTicks(reader.ReadInt64());
            LocationIndoorUsed = reader.ReadBoolean();
            LocationIndoorInterval = TimeSpan.FromTicks(reader.ReadInt64());
            GpsPriority = (GpsPriority)reader.ReadByte();
            IsDefault = reader.ReadBoolean();
            Events.Clear();
            int eventsCount = reader.ReadInt32();
            for (int i = 0; i < eventsCount; i++) { Events.Add((TeltonikaEvents)reader.ReadUInt16()); }
            SaveToDatabase = reader.ReadBoolean();
            UseGpsAutoCorrect = reader.ReadBoolean();
            GpsCorrectParams.DeserializeFull(reader);
        }

        public override void Serialize(XmlElement node)
        {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocationGpsUsed", LocationGpsUsed);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocationIndoorUsed", LocationIndoorUsed);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "GpsPriority", (int)GpsPriority);
            // Interval elements are written only for enabled modes, as whole seconds of the raw
            // field, so a fraction such as 30.7 s is saved as 30.
            if (LocationGpsUsed || LocationIndoorUsed)
            {
                if (LocationGpsUsed)
                {
                    XmlElement gps = XmlHelper.AppendElement(node.OwnerDocument, node, "LocationGps");
                    XmlHelper.AppendAttribute(node.OwnerDocument, gps, "TriggerInterval", (int)m_locationGpsInterval.TotalSeconds);
                }
                if (LocationIndoorUsed)
                {
                    XmlElement indoor = XmlHelper.AppendElement(node.OwnerDocument, node, "LocationIndoor");
                    XmlHelper.AppendAttribute(node.OwnerDocument, indoor, "TriggerInterval", (int)m_locationIndoorInterval.TotalSeconds);
                }
            }
            // Events are written as a list of their numeric values made by
            // ConverterString.ListToString.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Events", ConverterString.ListToString(Events, v => ((int)v).ToString()));
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "SaveToDatabase", SaveToDatabase);
            // The Correction element is always written with its Used flag, but the parameters are
            // added only when correction is on.
            XmlElement correction = XmlHelper.AppendElement(node.OwnerDocument, node, "Correction");
            XmlHelper.AppendAttribute(correction.OwnerDocument, correction, "Used", UseGpsAutoCorrect);
            if (UseGpsAutoCorrect)
            {
                GpsCorrectParams.Serialize(correction);
            }
        }

        public override void Deserialize(XmlElement node)
        {
            // Missing attributes keep the values the object already has.
            LocationGpsUsed = XmlHelper.TryGetAttributeBoolean(node, "LocationGpsUsed", LocationGpsUsed);
            LocationIndoorUsed = XmlHelper.TryGetAttributeBoolean(node, "LocationIndoorUsed", LocationIndoorUsed);
            GpsPriority = (GpsPriority)XmlHelper.TryGetAttributeInt(node, "GpsPriority", (int)GpsPriority);
            // An interval is read only when its mode is enabled and its element exists; otherwise
            // the stored interval is left unchanged.
            if (LocationGpsUsed)
            {
                if (node.SelectSingleNode("LocationGps") is XmlElement locationGps)
                {
                    m_locationGpsInterval = TimeSpan.FromSeconds(XmlHelper.TryGetAttributeInt(locationGps, "TriggerInterval", (int)m_locationGpsInterval.TotalSeconds));
                }
            }
            if (LocationIndoorUsed)
            {
                if (node.SelectSingleNode("LocationIndoor") is XmlElement indoor)
                {
                    m_locationIndoorInterval = TimeSpan.FromSeconds(XmlHelper.TryGetAttributeInt(indoor, "TriggerInterval", (int)m_locationIndoorInterval.TotalSeconds));
                }
            }
            Events.Clear();
            // With no Events attribute the list stays empty after the clear, not reset to its
            // constructor defaults.
            if (XmlHelper.AttributeExists(node, "Events")) Events.AddRange(ConverterString.StringToList(XmlHelper.GetAttributeValue(node, "Events", string.Empty), v => (TeltonikaEvents)ushort.Parse(v)));
            // bool.Parse needs "True" or "False" text, case-insensitive; when the attribute is
            // missing, the current value's string is parsed back.
            SaveToDatabase = bool.Parse(XmlHelper.GetAttributeValue(node, "SaveToDatabase", SaveToDatabase.ToString(CultureInfo.InvariantCulture)));
            // With no Correction element, both the flag and the parameters are left as they were;
            // a Correction element without Used turns correction off and disables the parameters.
            if (node.SelectSingleNode("Correction") is XmlElement correction)
            {
                UseGpsAutoCorrect = XmlHelper.TryGetAttributeBoolean(correction, "Used", false);
                if (UseGpsAutoCorrect)
                {
                    GpsCorrectParams.Deserialize(correction);
                }
                else
                {
                    GpsCorrectParams.SetDisabled();
                }
            }
        }

        /// <summary>
        /// Fills the parameters of an insert or update call; the caller sets the command text.
        /// </summary>
        public void Serialize(BelneLin.Database.TrboCommand cmd)
        {
            XmlDocument xDoc = new XmlDocument();
            XmlElement element = XmlHelper.MarkingXmlDocument(xDoc);
            Serialize(element);

            // Clears earlier parameters so that reusing the command does not add them twice.
            cmd.RemoveParameters();
            cmd.AddParameter("@id", ID);
            cmd.AddParameter("@name", Name);
            cmd.AddParameter("@description", Description);
            cmd.AddParameter("@is_default", IsDefault);
            cmd.AddParameter("@profileType", (byte)ProfileType.Teltonika);
            // The whole XML settings block travels as one string, which Deserialize(DbDataReader)
            // parses from the data column.
            cmd.AddParameter("@data", xDoc.OuterXml);
        }

        public void Deserialize(System.Data.Common.DbDataReader reader)
        {
            Name = Convert.ToString(reader["name"]);
            Description = Convert.ToString(reader["description"]);
            IsDefault = Convert.ToBoolean(reader["is_default"]);
            ID = Convert.ToInt32(reader["id"]);
            XmlDocument xDoc = new XmlDocument();
            // The data column must hold well-formed XML, or LoadXml throws before any setting is
            // applied.
            xDoc.LoadXml(Convert.ToString(reader["data"]));
            Deserialize(xDoc.DocumentElement);
        }
    }

    /// <summary>
    /// Коллекция профилей для трекеров TELTONIKA
    /// </summary>
    public class TeltonikaProfileCollection : ObjectCollectionBase<TeltonikaProfile>
    {
        public virtual TeltonikaProfile CreateDefaultProfile()
        {
            // Returns the first profile flagged as default; otherwise it creates a new profile
            // with IsDefault set, which is not added to the collection.
            TeltonikaProfile profile = Find(item => item.IsDefault);
            if (null == profile)
            {
                profile = new TeltonikaProfile()
                {
                    IsDefault = true
                };
            }
            return profile;
        }
    }
}
