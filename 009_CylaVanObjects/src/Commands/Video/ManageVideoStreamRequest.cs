/*
 * Starts, stops or adjusts a video stream for a session. The payload begins with the 16-byte
 * session id and a one-byte action. Start adds the resolution, the SDP text and the empty flag;
 * Quality adds one quality byte; Camera adds the camera record; Stop adds nothing. Deserialize and
 * Dump branch on the same action to read and print the matching fields.
 */
namespace CylaVan.Objects.Commands.Video
{
    using CylaVan.Objects.Voice;
    using BelneLin.Common;
    using BelneLin.Network;
    using System;
    using System.Drawing;
    using System.IO;
    using System.Text;

    public class ManageVideoStreamRequest : RequestBase
    {
        /// <summary>
        /// StartStream and StopStream are aliases with the same values as Start and Stop, so they
        /// serialize identically and take the same branches.
        /// </summary>
        public enum Actions : byte
        {
            Stop = 0,
            Start = 1,
            Quality = 2,
            Camera = 3,
            StartStream = Start,
            StopStream = Stop,
        }

        #region Properties
        public override CommandEnum Command
        {
            get { return CommandEnum.ManageVideoStreamRequest; }
        }

        public Guid SessionId { get; private set; }

        public Actions Action { get; private set; }

        public VideoQualities VideoQuality { get; set; }

        public CameraInfo Camera { get; set; }

        public bool IsEmpty { get; set; } = true;

        public Size Resolution { get; set; } = Size.Empty;

        public string Sdp { get; set; } = string.Empty;
        #endregion

        public ManageVideoStreamRequest()
        {
        }

        public ManageVideoStreamRequest(Guid sessionId, Actions action)
        {
            this.SessionId = sessionId;
            this.Action = action;
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(this.SessionId.ToByteArray());
            writer.Write((byte)this.Action);
            if (this.Action == Actions.Start)
            {
                // Width and height are cast to 16 bits each, so values above 65535 wrap: a width
                // of 70000 is written as 4464.
                writer.Write((UInt16)Resolution.Width);
                writer.Write((UInt16)Resolution.Height);
                writer.Write(Sdp);
                writer.Write(IsEmpty);
            }
            else if (this.Action == Actions.Quality)
            {
                writer.Write((byte)VideoQuality);
            }
            else if(this.Action == Actions.Camera)
            {
                Camera.Serialize(writer);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            // Reads exactly the 16 bytes that ToByteArray wrote, which keeps the action byte
            // aligned.
            this.SessionId = new Guid(reader.ReadBytes(16));
            this.Action = (Actions)reader.ReadByte();
            if (this.Action == Actions.Start)
            {
                this.Resolution = new Size(reader.ReadUInt16(), reader.ReadUInt16());
                this.Sdp = reader.ReadString();
                this.IsEmpty = reader.ReadBoolean();
            }
            else if (this.Action == Actions.Quality)
            {
                VideoQuality = (VideoQualities)reader.ReadByte();
            }
            else if(Action == Actions.Camera)
            {
                // The camera record is built straight from the reader, so its own layout decides
                // how many bytes this branch consumes.
                Camera = new CameraInfo(reader);
            }
        }

        public override void Dump(StringBuilder sb)
        {
            base.Dump(sb);

            sb.AppendLine("SessionId: " + this.SessionId);
            sb.AppendLine("Action: " + this.Action);
            if (this.Action == Actions.Start)
            {
                sb.AppendLine("IsEmpty: " + this.IsEmpty);
                sb.AppendLine("Resolution: " + this.Resolution);
                sb.AppendLine("Sdp:");
                // Splits the SDP on CR and LF, drops blank entries, and formats each remaining
                // line with a leading tab and a trailing newline.
                sb.Append(this.Sdp.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).ListToString(s => "\t" + s + Environment.NewLine));
            }
            else if (Action == Actions.Quality)
            {
                sb.AppendLine("VideoQuality: " + VideoQuality);
            }
            else if(Action == Actions.Camera)
            {
                sb.AppendLine("Camera: " + Camera.Name);
            }
        }
    }
}
