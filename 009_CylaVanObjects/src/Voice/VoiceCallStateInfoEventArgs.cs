/*
 * Carries a batch of change notifications for call channels and calls, each object paired with its
 * action, and moves the batch through a binary stream. Serialize writes the channels and then the
 * calls, each list after a two-byte count, with every object written through SerializeLastState.
 * Deserialize reads the same layout back and builds each object through an IObjectFactory, by
 * default ObjectDeserializer.Instance. Dump renders the batch as text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BelneLin.Common;
using CylaVan.Objects.Serialization;
using System.IO;
using _ObjectType = BelneLin.Common.ObjectType;

namespace CylaVan.Objects.Voice
{
    public class VoiceCallStateInfoEventArgs : EventArgs, ISerializableObjectFactory, ISerializableObject
    {
        public List<CylaVan.Objects.Event_args.ObjectChangedActionEventArgs<CallChannelInfo>> Channels { get; } = new List<CylaVan.Objects.Event_args.ObjectChangedActionEventArgs<CallChannelInfo>>();
        public List<CylaVan.Objects.Event_args.ObjectChangedActionEventArgs<CallInfo>> Calls { get; } = new List<CylaVan.Objects.Event_args.ObjectChangedActionEventArgs<CallInfo>>();
        public void Serialize(BinaryWriter writer)
        {
            // The count is written as a ushort and read back with ReadUInt16.
            writer.Write((ushort)Channels.Count);
            foreach (var v in Channels)
            {
                // The callback makes each entry write its object's last state, not a full
                // serialization.
                v.Serialize(writer, (w, obj) => obj.SerializeLastState(w));
            }
            writer.Write((ushort)Calls.Count);
            foreach (var v in Calls)
            {
                v.Serialize(writer, (w, obj) => obj.SerializeLastState(w));
            }
        }
        public void Deserialize(BinaryReader reader)
        {
            Deserialize(reader, ObjectDeserializer.Instance);
        }
        /// <summary>
        /// Clearing both lists first means a reused instance holds only what this stream contains.
        /// Channels must be read before calls to match Serialize.
        /// </summary>
        public void Deserialize(BinaryReader reader, IObjectFactory factory)
        {
            Channels.Clear();
            Calls.Clear();
            int count = reader.ReadUInt16();
            for (int i = 0; i < count; i++)
            {
                Channels.Add(new CylaVan.Objects.Event_args.ObjectChangedActionEventArgs<CallChannelInfo>(reader, 
                    reader1 => (CallChannelInfo)factory.CreateObject(_ObjectType.CallChannel, reader1)));
            }
            count = reader.ReadUInt16();
            for (int i = 0; i < count; i++)
            {
                Calls.Add(new CylaVan.Objects.Event_args.ObjectChangedActionEventArgs<CallInfo>(reader, 
                    reader1 => (CallInfo)factory.CreateObject(_ObjectType.Call, reader1)));
            }
        }
        /// <summary>
        /// Lists calls before channels, the reverse of the serialized order, with each entry giving
        /// its action followed by the object's own Dump.
        /// </summary>
        public void Dump(StringBuilder sb)
        {
            sb.AppendLine("CALLS");
            sb.AppendLine();
            foreach (var v in Calls)
            {
                sb.AppendLine("Event: " + v.Action.ToString());
                sb.AppendLine(v.Object.Dump());
                sb.AppendLine();
            }
            sb.AppendLine("CHANNELS");
            sb.AppendLine();
            foreach (var v in Channels)
            {
                sb.AppendLine("Event: " + v.Action.ToString());
                sb.AppendLine(v.Object.Dump());
                sb.AppendLine();
            }
        }
    }
}
