/*
 * Defines two voice option requests. MuteVoiceRequest carries one mute flag.
 * SetVoiceOptionsRequest carries three optional settings, each preceded by a boolean that says
 * whether it is present, so a sender can change only the mute options or only the channel list.
 */
namespace CylaVan.Objects.Commands.Voice
{
    using CylaVan.Objects.RequestToTalk;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using BelneLin.Network;

    public class MuteVoiceRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.MuteVoiceRequest; }
        }

        public bool Mute { get; set; }

        public MuteVoiceRequest() { }

        public MuteVoiceRequest(bool mute)
        {
            this.Mute = mute;
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(this.Mute);
        }

        public override void Deserialize(BinaryReader reader)
        {
            this.Mute = reader.ReadBoolean();
        }
    }

    public class SetVoiceOptionsRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.SetVoiceOptionsRequest; }
        }
        /// <summary>
        /// Null means the option is not part of the request. The two-flag constructor sets both
        /// mutes and leaves the channel list null.
        /// </summary>
        public bool? MuteDispatchers { get; private set; }
        public bool? MutePrivateCalls { get; private set; }


        public List<Guid> SrtChannels { get; private set; }

        public SetVoiceOptionsRequest() { }

        public SetVoiceOptionsRequest(bool muteDispatchers, bool mutePrivateCalls)
        {
            MuteDispatchers = muteDispatchers;
            MutePrivateCalls = mutePrivateCalls;
        }

        public SetVoiceOptionsRequest(List<Guid> srtChannels)
        {
            // Copies the caller's list, so later changes to it do not alter the request. A null
            // argument throws here, because the List constructor rejects null.
            SrtChannels = new List<Guid>(srtChannels);
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(this.MuteDispatchers.HasValue);
            if (MuteDispatchers.HasValue)
            {
                writer.Write(MuteDispatchers.Value);
            }
            writer.Write(this.MutePrivateCalls.HasValue);
            if (MutePrivateCalls.HasValue)
            {
                writer.Write(MutePrivateCalls.Value);
            }
            writer.Write(SrtChannels != null);
            if (SrtChannels != null)
            {
                // The count is 16-bit, so at most 65535 channel ids can be carried.
                writer.Write((UInt16)SrtChannels.Count);
                foreach (var gd in SrtChannels)
                {
                    writer.Write(gd.ToByteArray());
                }
            }
        }
        public override void Deserialize(BinaryReader reader)
        {
            // The presence flag is read first, and the value byte is read only when that flag is
            // true. For example, the bytes 1, 0 give false and consume two bytes, while a single
            // byte 0 gives null and consumes one.
            MuteDispatchers = reader.ReadBoolean() ? reader.ReadBoolean() : (bool?)null;
            MutePrivateCalls = reader.ReadBoolean() ? reader.ReadBoolean() : (bool?)null;
            if (reader.ReadBoolean())
            {
                var count = reader.ReadUInt16();
                SrtChannels = new List<Guid>(count);
                for (int i = 0; i < count; i++)
                {
                    SrtChannels.Add(new Guid(reader.ReadBytes(16)));
                }
            }
            else
            {
                SrtChannels = null;
            }
        }
    }
}
