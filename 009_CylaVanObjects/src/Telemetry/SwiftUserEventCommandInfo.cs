/*
 * Describes a radio event command: the RadioEvent kind, an optional name and two numeric
 * parameters. SwiftParamsCount says how many of those parameters matter for a given event. The
 * command can be stored in a fixed binary layout or as XML attributes, each done inside a
 * LockManager.Lock scope on the instance. Update copies another instance by running it through the
 * binary pair. ToString builds the display text from the localized event, the name and only the
 * relevant parameters.
 */
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.ServerEvents;
using System;
using System.IO;
using System.Xml;

namespace CylaVan.Objects.Telemetry
{
    public class SwiftUserEventCommandInfo : ISerializableObject
    {
        public const RadioEvents C_DEFAULT_EVENT = RadioEvents.DriverReason;
        
        public RadioEvents RadioEvent { get; set; } = C_DEFAULT_EVENT;

        string m_name = string.Empty;
        /// <summary>
        /// When no name is stored, returns the localized RadioEvent text instead. That fallback is
        /// never written back to the field, so serialization still stores the empty name.
        /// </summary>
        public string Name
        {
            get
            {
                if (string.IsNullOrEmpty(m_name))
                    return EnumLocalizer2.Localize(RadioEvent);
                return m_name;
            }
            set => m_name = value;
        }

        /// <summary>
        /// Exposes the raw stored name without the localized fallback that Name applies.
        /// </summary>
        public string NameInternal
        {
            get => m_name;
            set => m_name = value;
        }

        public uint Param1 { get; set; }
        public uint Param2 { get; set; }

        /// <summary>
        /// Copies by writing source into a memory stream and reading it back into this instance.
        /// This relies on Serialize and Deserialize handling the same fields in the same order.
        /// </summary>
        public void Update(SwiftUserEventCommandInfo source)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(ms);
            source.Serialize(writer);
            ms.Seek(0, SeekOrigin.Begin);
            BinaryReader reader = new BinaryReader(ms);
            Deserialize(reader);
        }

        public void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                writer.Write(m_name);
                // The event is stored as a single byte, which Deserialize reads back with
                // ReadByte.
                writer.Write((byte)RadioEvent);
                writer.Write(Param1);
                writer.Write(Param2);
            }
        }

        public void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                m_name = reader.ReadString();
                RadioEvent = (RadioEvents)reader.ReadByte();
                Param1 = reader.ReadUInt32();
                Param2 = reader.ReadUInt32();
            }
        }

        public void Serialize(XmlElement node)
        {
            using (LockManager.Lock(this))
            {
                node.SetAttribute("name", m_name);
                node.SetAttribute("radioEvent", (byte)RadioEvent + "");
                node.SetAttribute("param1", Param1 + "");
                node.SetAttribute("param2", Param2 + "");
            }
        }

        public void Deserialize(XmlElement node)
        {
            using (LockManager.Lock(this))
            {
                m_name = node.GetAttribute("name");
                // A missing or unparsable param attribute leaves the current value unchanged
                // rather than setting it to zero.
                uint value;
                if (uint.TryParse(node.GetAttribute("param1"), out value))
                    Param1 = value;
                if (uint.TryParse(node.GetAttribute("param2"), out value))
                    Param2 = value;
                // Serialize writes the event as its numeric byte value, which Enum.TryParse
                // accepts. A missing or unparsable attribute keeps the current event.
                if (!string.IsNullOrEmpty(node.GetAttribute("radioEvent")) && Enum.TryParse<RadioEvents>(node.GetAttribute("radioEvent"), out var radioEvent))
                    RadioEvent = radioEvent;
            }
        }

        public int SwiftParamsCount()
        {
            return SwiftParamsCount(RadioEvent);
        }

        /// <summary>
        /// Example: Connected gives 1, CallRequestQueued gives 2, and any event not listed gives 0.
        /// </summary>
        public static int SwiftParamsCount(RadioEvents radioEvent)
        {
            return radioEvent switch
            {
                RadioEvents.UserOnLine or
                RadioEvents.UserOffLine or
                RadioEvents.Connected or
                RadioEvents.Disconnected => 1,
                RadioEvents.RequestAnswered or
                RadioEvents.CallRequestQueued or
                RadioEvents.PTTSoundLocked or
                RadioEvents.CallRequestIgnored => 2,
                _ => 0,
            };
        }

        /// <summary>
        /// Example: for a two-parameter event with Param1 5 and Param2 7, the result is
        /// "&lt;event&gt;: &lt;Name&gt; (&lt;Parameter1&gt;: 5, &lt;Parameter2&gt;: 7)". With zero
        /// parameters the bracketed part is left out. Name can itself fall back to the localized
        /// event, so that text may appear twice.
        /// </summary>
        public override string ToString()
        {
            string param = string.Empty;
            int cnt = SwiftParamsCount();
            if (cnt > 0)
            {
                param += $"{CylaVan.Objects.Properties.Resources.Text_Parameter1}: {Param1}";
            }
            if (cnt > 1)
            {
                param += $", {CylaVan.Objects.Properties.Resources.Text_Parameter2}: {Param2}";
            }
            if (param.Length > 0)
            {
                param = " (" + param + ")";
            }
            return EnumLocalizer2.Localize(RadioEvent) + ": " + Name + param;
        }
    }
}
