/*
 * Holds one telemetry profile's identity, group flag, refresh interval, trace flags and list of
 * VIO entries, and moves it to and from both a compact binary form and XML attributes with child
 * elements. The binary Serialize and Deserialize write and read the fields in one fixed order, and
 * the copy constructor reuses that pair to clone a profile. XML loading reads the Type attribute
 * before the VIO children because each entry is built with the profile type. Static helpers give,
 * for each pair of profile type and VIO type, the maximum VIO count, the events offered and a
 * display name for a pin.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using BelneLin.Network;
using BelneLin.Common;
using BelneLin.Swift.Messages.Data;

namespace CylaVan.Objects.Telemetry
{
    /// <summary>
    /// Stored as a byte in binary and as its integer value in XML, so the implicit values 0 to 4
    /// are part of both formats; inserting or reordering a member changes how saved profiles load.
    /// </summary>
    public enum TelemetryProfileTypes
    {
        Mototrbo,
        Novox,
        Swift,
        Sprite,
        SwiftTr001
    }

    /// <summary>
    /// Id can only be set by a constructor or a Deserialize call, while Config is handed out by
    /// reference so callers edit the entry list in place.
    /// </summary>
    public class TelemetryProfile : ISerializableObject
    {
        private bool m_isGroup;
        private TelemetryProfileTypes m_profileType;
        private Guid m_id;
        private string m_name;
        /// <summary>
        /// Refresh interval in whole seconds, exposed as a TimeSpan by RefreshTimeout and written
        /// unchanged to both formats.
        /// </summary>
        private int m_refreshTimeout;
        private bool m_replaceStateToEvents;
        /// <summary>
        /// Both trace flags start true, so a profile built from XML without TraceDIn or TraceAIn
        /// attributes keeps tracing on.
        /// </summary>
        private bool m_traceDIn = true;
        private bool m_traceAIn = true;
        /// <summary>
        /// Created once and never replaced; both Deserialize methods clear and refill it, so a
        /// reference taken from Config stays the live list.
        /// </summary>
        private List<TelemetryVioInfo> m_config = new List<TelemetryVioInfo>();

        /// <summary>
        /// Leaves the refresh interval at 0, ReplaceStateToEvents and IsGroup false, and both trace
        /// flags true.
        /// </summary>
        public TelemetryProfile(Guid id, TelemetryProfileTypes type, string name)
        {
            m_id = id;
            m_profileType = type;
            m_name = name;
        }

        /// <summary>
        /// Reads the fields in the order Serialize writes them, so the reader must be positioned at
        /// the start of a profile.
        /// </summary>
        public TelemetryProfile(BinaryReader reader)
        {
            Deserialize(reader);
        }

        /// <summary>
        /// Starts from the field defaults (empty Guid, null name, trace flags true), and each
        /// attribute present on node overrides one of them.
        /// </summary>
        public TelemetryProfile(XmlElement node)
        {
            Deserialize(node);
        }

        /// <summary>
        /// Deep-copies by writing source to a memory stream and reading it back, so the copy gets
        /// its own Config list of freshly built entries instead of sharing source's.
        /// </summary>
        public TelemetryProfile(TelemetryProfile source)
        {
            using (var ms = new MemoryStream())
            {
                var writer = new BinaryWriter(ms);
                source.Serialize(writer);
                // Flushing pushes any buffered bytes into the stream, and the rewind lets the
                // reader start at the first byte written.
                writer.Flush();
                ms.Seek(0, SeekOrigin.Begin);
                var reader = new BinaryReader(ms);
                Deserialize(reader);
            }
        }

        public bool IsGroup
        {
            get { return m_isGroup; }
            set { m_isGroup = value; }
        }

        public TelemetryProfileTypes ProfileType
        {
            get { return m_profileType; }
            set { m_profileType = value; }
        }

        public Guid Id
        {
            get { return m_id; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// The getter builds a TimeSpan from the stored seconds, and the setter truncates, so 90.7
        /// seconds is stored and read back as 90 seconds.
        /// </summary>
        public TimeSpan RefreshTimeout
        {
            get { return new TimeSpan(0, 0, m_refreshTimeout); }
            set { m_refreshTimeout = (int)value.TotalSeconds; }
        }

        public bool ReplaceStateToEvents
        {
            get { return m_replaceStateToEvents; }
            set { m_replaceStateToEvents = value; }
        }

        public bool TraceDIn
        {
            get { return m_traceDIn; }
            set { m_traceDIn = value; }
        }

        public bool TraceAIn
        {
            get { return m_traceAIn; }
            set { m_traceAIn = value; }
        }

        /// <summary>
        /// Getter only: callers add and remove entries on this list, but it is never swapped for
        /// another one.
        /// </summary>
        public List<TelemetryVioInfo> Config
        {
            get { return m_config; }
        }

        /// <summary>
        /// This field order is the wire format and must match Deserialize exactly: 16-byte id, type
        /// byte, group flag, length-prefixed name, Int32 seconds, three flags, entry count byte,
        /// then each entry; a null name makes Write throw.
        /// </summary>
        public void Serialize(BinaryWriter writer)
        {
            writer.Write(m_id.ToByteArray());
            // The enum is narrowed to one byte, which holds all five member values.
            writer.Write((byte)m_profileType);
            writer.Write(m_isGroup);
            writer.Write(m_name);
            writer.Write(m_refreshTimeout);
            writer.Write(m_replaceStateToEvents);
            writer.Write(m_traceDIn);
            writer.Write(m_traceAIn);
            // The count takes one byte, matching the ReadByte in Deserialize, so this format holds
            // 0 to 255 entries.
            writer.Write((byte)m_config.Count);

            foreach (var item in m_config)
            {
                item.Serialize(writer);
            }
        }

        /// <summary>
        /// Overwrites every field in Serialize order; running out of input makes BinaryReader throw
        /// EndOfStreamException.
        /// </summary>
        public void Deserialize(BinaryReader reader)
        {
            m_id = new Guid(reader.ReadBytes(16));
            m_profileType = (TelemetryProfileTypes)reader.ReadByte();
            m_isGroup = reader.ReadBoolean();
            m_name = reader.ReadString();
            m_refreshTimeout = reader.ReadInt32();
            m_replaceStateToEvents = reader.ReadBoolean();
            m_traceDIn = reader.ReadBoolean();
            m_traceAIn = reader.ReadBoolean();
            int count = reader.ReadByte();
            // Clearing first keeps entries from an earlier load out of the new list when an
            // existing object is reused.
            m_config.Clear();
            for (int i = 0; i < count; i++)
            {
                m_config.Add(new TelemetryVioInfo(reader));
            }
        }

        /// <summary>
        /// Writes attributes on the given element and appends one VIO child per entry; node must
        /// belong to a document, since its OwnerDocument creates them.
        /// </summary>
        public void Serialize(XmlElement node)
        {
            // Identity attributes are skipped for an empty id, so a profile with Guid.Empty writes
            // no ID, Type, Name or IsGroup, and loading that XML keeps the target's current values
            // for them.
            if (!m_id.Equals(Guid.Empty))
            {
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "ID", m_id.ToString());
                // Type is written as the integer enum value, which Deserialize parses back with
                // int.Parse.
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "Type", ((int)m_profileType).ToString());
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "Name", m_name);
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "IsGroup", m_isGroup);
            }

            // Group profiles omit the refresh and trace settings, so on load those fields keep
            // their defaults or current values.
            if (!m_isGroup)
            {
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "RefreshInterval", m_refreshTimeout.ToString());
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "ReplaceStateToEvents", m_replaceStateToEvents.ToString());
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "TraceDIn", m_traceDIn.ToString());
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "TraceAIn", m_traceAIn.ToString());
            }

            foreach (var item in m_config)
            {
                var itemNode = XmlHelper.AppendElement(node.OwnerDocument, node, "VIO");
                item.Serialize(itemNode);
            }
        }

        /// <summary>
        /// Each scalar is read only when its attribute exists, so a missing attribute leaves the
        /// current value untouched; a present but malformed number or boolean makes int.Parse or
        /// bool.Parse throw FormatException.
        /// </summary>
        public void Deserialize(XmlElement node)
        {
            if (node.HasAttribute("ID"))
            {
                m_id = new Guid(XmlHelper.GetAttributeValue(node, "ID", m_id.ToString()));
            }

            // Must be read before the VIO loop below, since every entry is built with
            // m_profileType.
            if (node.HasAttribute("Type"))
            {
                m_profileType = (TelemetryProfileTypes)int.Parse(XmlHelper.GetAttributeValue(node, "Type"));
            }

            if (node.HasAttribute("Name"))
            {
                m_name = XmlHelper.GetAttributeValue(node, "Name", m_name);
            }

            if (node.HasAttribute("IsGroup"))
            {
                m_isGroup = bool.Parse(XmlHelper.GetAttributeValue(node, "IsGroup", m_isGroup.ToString()));
            }

            if (node.HasAttribute("RefreshInterval"))
            {
                m_refreshTimeout = int.Parse(XmlHelper.GetAttributeValue(node, "RefreshInterval"));
            }

            if (node.HasAttribute("ReplaceStateToEvents"))
            {
                m_replaceStateToEvents = bool.Parse(XmlHelper.GetAttributeValue(node, "ReplaceStateToEvents"));
            }

            if (node.HasAttribute("TraceDIn"))
            {
                m_traceDIn = bool.Parse(XmlHelper.GetAttributeValue(node, "TraceDIn"));
            }

            if (node.HasAttribute("TraceAIn"))
            {
                m_traceAIn = bool.Parse(XmlHelper.GetAttributeValue(node, "TraceAIn"));
            }

            // Unlike the scalars, the entry list is always rebuilt, so XML with no VIO children
            // yields an empty Config.
            m_config.Clear();

            foreach (XmlElement itemNode in node.SelectNodes("VIO"))
            {
                // Three layouts are accepted: a VIO element with a Version attribute is read as
                // one entry; one without Version and without Input or Output children is one
                // entry, kept only if its Severity is not Off; otherwise each Item under Input
                // becomes a DIn entry and each Item under Output a DOut entry.
                if (!itemNode.HasAttribute("Version"))
                {
                    if (itemNode.SelectSingleNode("Input") == null && itemNode.SelectSingleNode("Output") == null)
                    {
                        var info = new TelemetryVioInfo(m_profileType, itemNode);

                        if (info.Severity != SeverityLevel.Off)
                        {
                            m_config.Add(info);
                        }
                    }
                    else
                    {
                        var inputNode = itemNode.SelectSingleNode("Input") as XmlElement;
                        if (inputNode != null)
                        {
                            foreach (XmlElement ioNode in inputNode.SelectNodes("Item"))
                            {
                                var info = new TelemetryVioInfo(m_profileType, ioNode);
                                // VioType is set after construction, so every Input item ends up
                                // DIn, replacing whatever type the constructor gave it.
                                info.VioType = TelemetryVioTypes.DIn;
                                m_config.Add(info);
                            }
                        }

                        var outputNode = itemNode.SelectSingleNode("Output") as XmlElement;
                        if (outputNode != null)
                        {
                            foreach (XmlElement ioNode in outputNode.SelectNodes("Item"))
                            {
                                var info = new TelemetryVioInfo(m_profileType, ioNode);
                                info.VioType = TelemetryVioTypes.DOut;
                                m_config.Add(info);
                            }
                        }
                    }
                }
                else
                {
                    // Versioned entries are kept whatever their severity, unlike the unversioned
                    // single-entry layout above.
                    var info = new TelemetryVioInfo(m_profileType, itemNode);
                    m_config.Add(info);
                }
            }
        }

        /// <summary>
        /// Returns how many VIOs of vioType a profile type supports; for example Novox with AIn
        /// gives 8, while any pair not listed, such as Mototrbo with AIn, falls through to 0.
        /// </summary>
        public static int GetVioMaxCount(TelemetryProfileTypes profileType, TelemetryVioTypes vioType)
        {
            switch (profileType)
            {
                case TelemetryProfileTypes.Mototrbo:
                    switch (vioType)
                    {
                        case TelemetryVioTypes.DIn:
                        case TelemetryVioTypes.DOut:
                            return 5;
                    }
                    break;
                case TelemetryProfileTypes.Novox:
                    switch (vioType)
                    {
                        case TelemetryVioTypes.DIn:
                            return 20;
                        case TelemetryVioTypes.AIn:
                            return 8;
                        case TelemetryVioTypes.DOut:
                            return 4;
                    }
                    break;
                case TelemetryProfileTypes.Swift:
                    switch (vioType)
                    {
                        case TelemetryVioTypes.DIn:
                            return 5;
                        case TelemetryVioTypes.DOut:
                            return 7;
                    }
                    break;
                case TelemetryProfileTypes.SwiftTr001:
                    switch (vioType)
                    {
                        case TelemetryVioTypes.DIn:
                            return 14;
                        case TelemetryVioTypes.DOut:
                            return 7;
                    }
                    break;
                case TelemetryProfileTypes.Sprite:
                    switch (vioType)
                    {
                        case TelemetryVioTypes.DIn:
                        case TelemetryVioTypes.DOut:
                            return 16;
                    }
                    break;
            }

            return 0;
        }

        /// <summary>
        /// Lazily yields the events offered for a VIO, so nothing runs until enumeration, and a
        /// pair not listed, such as Swift with AIn, gives an empty sequence rather than null.
        /// </summary>
        public static IEnumerable<TelemetryEvent> EnumEvents(TelemetryProfileTypes profileType, TelemetryVioTypes vioType)
        {
            switch (profileType)
            {
                case TelemetryProfileTypes.Mototrbo:
                    switch (vioType)
                    {
                        case TelemetryVioTypes.DIn:
                            yield return TelemetryEvent.Any;
                            yield return TelemetryEvent.High;
                            yield return TelemetryEvent.Low;
                            yield return TelemetryEvent.Pulse;
                            break;
                        case TelemetryVioTypes.DOut:
                            yield return TelemetryEvent.High;
                            yield return TelemetryEvent.Low;
                            yield return TelemetryEvent.Toggle;
                            yield return TelemetryEvent.Pulse;
                            break;
                    }
                    break;
                case TelemetryProfileTypes.Novox:
                    switch (vioType)
                    {
                        case TelemetryVioTypes.DIn:
                            yield return TelemetryEvent.Any;
                            yield return TelemetryEvent.High;
                            yield return TelemetryEvent.Low;
                            break;
                        case TelemetryVioTypes.AIn:
                            yield return TelemetryEvent.Value;
                            break;
                        case TelemetryVioTypes.DOut:
                            yield return TelemetryEvent.High;
                            yield return TelemetryEvent.Low;
                            break;
                    }
                    break;
                // Swift and SwiftTr001 share one event list, though GetVioMaxCount gives them
                // different DIn counts.
                case TelemetryProfileTypes.Swift:
                case TelemetryProfileTypes.SwiftTr001:
                    switch (vioType)
                    {
                        case TelemetryVioTypes.DIn:
                            yield return TelemetryEvent.High;
                            yield return TelemetryEvent.Low;
                            break;
                        case TelemetryVioTypes.DOut:
                            yield return TelemetryEvent.High;
                            yield return TelemetryEvent.Low;
                            break;
                    }
                    break;
                case TelemetryProfileTypes.Sprite:
                    switch (vioType)
                    {
                        case TelemetryVioTypes.DIn:
                            yield return TelemetryEvent.High;
                            yield return TelemetryEvent.Low;
                            break;
                        case TelemetryVioTypes.DOut:
                            yield return TelemetryEvent.High;
                            yield return TelemetryEvent.Low;
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// vioId is 1-based; only Swift, SwiftTr001 and Novox get specific names, and every other
        /// case gets VIO followed by the id, e.g. VIO3.
        /// </summary>
        public static string GetVioName(TelemetryProfileTypes profileType, TelemetryVioTypes vioType, int vioId)
        {
            switch (profileType)
            {
                case TelemetryProfileTypes.Swift:
                case TelemetryProfileTypes.SwiftTr001:
                    switch (vioType)
                    {
                        case TelemetryVioTypes.DIn:
                            // The id becomes a single-bit mask, id 3 giving 1 << 2 = 4, which is
                            // compared with the named input pins; if it matches neither, the pin
                            // is labelled with the zero-based index, so id 3 becomes Pin2.
                            switch ((SwiftInputPins)(1 << (vioId - 1)))
                            {
                                case SwiftInputPins.PRI_CABLE:
                                    return "12V";
                                case SwiftInputPins.START_PIN:
                                    return "Ign";
                                default:
                                    return string.Format("Pin{0}", vioId - 1);
                            }
                        case TelemetryVioTypes.DOut:
                            // Outputs use the same bit-mask mapping; any pin other than the
                            // switchable one is numbered vioId + 9, so id 1 becomes Pout10.
                            var pin = (SwiftOutputPins)(1 << (vioId - 1));
                            if (pin == SwiftOutputPins.SWITCHABLE_VOLTAGE)
                            {
                                return "Swb";
                            }
                            else
                            {
                                return string.Format("Pout{0}", vioId + 9);
                            }
                    }
                    // Reached for Swift VIO types other than DIn and DOut, which then take the
                    // generic VIO name below.
                    break;
                case TelemetryProfileTypes.Novox:
                    switch (vioType)
                    {
                        case TelemetryVioTypes.DIn:
                            // Novox names keep the 1-based id unchanged, so id 1 becomes Pin1.
                            return string.Format("Pin{0}", vioId);
                        case TelemetryVioTypes.AIn:
                            return string.Format("Ain{0}", vioId);
                        case TelemetryVioTypes.DOut:
                            return string.Format("Pout{0}", vioId);
                    }
                    break;
            }

            return string.Format("VIO{0}", vioId);
        }

        /// <summary>
        /// Returns Name unchanged, which is null for a profile built from XML that has no Name
        /// attribute.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
