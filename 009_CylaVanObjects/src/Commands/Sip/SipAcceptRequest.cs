/*
 * Accepts a SIP call, identified by Guid. The payload is the 16-byte call id, the audio SSRC as
 * UInt32 and a video flag, followed by the video SSRC and media block only when the flag is true.
 * Deserialize mirrors this, so with no video VideoSSRC stays 0 and Media stays null.
 */
using System;
using System.IO;
using CylaVan.Objects.Voice;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Sip
{
    public class SipAcceptRequest : RequestBase
    {
        public SipAcceptRequest()
        {
        }

        public SipAcceptRequest(Guid callId, bool hasVideo, uint audioSsrc, uint videoSsrc, CallMediaInfo media)
        {
            CallID = callId;
            HasVideo = hasVideo;
            AudioSSRC = audioSsrc;
            VideoSSRC = videoSsrc;
            Media = media;
        }

        public override CommandEnum Command
        {
            get { return CommandEnum.SipAccept; }
        }

        public Guid CallID { get; private set; }

        public bool HasVideo { get; private set; }

        public uint AudioSSRC { get; private set; }

        public uint VideoSSRC { get; private set; }

        /// <summary>
        /// Only sent when HasVideo is true, so it is ignored for audio-only accepts.
        /// </summary>
        public CallMediaInfo Media { get; private set; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(CallID.ToByteArray());
            writer.Write(AudioSSRC);
            // The flag comes before the optional fields because the reader needs it to decide
            // whether they follow.
            writer.Write(HasVideo);
            if (HasVideo)
            {
                // A null Media is replaced by CallMediaInfo.Empty, so the reader still finds a
                // media block after the video SSRC.
                writer.Write(VideoSSRC);
                (Media ?? CallMediaInfo.Empty).Serialize(writer);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            CallID = new Guid(reader.ReadBytes(16));
            AudioSSRC = reader.ReadUInt32();
            HasVideo = reader.ReadBoolean();
            if (HasVideo)
            {
                VideoSSRC = reader.ReadUInt32();
                Media = new CallMediaInfo(reader);
            }
        }
    }
}
