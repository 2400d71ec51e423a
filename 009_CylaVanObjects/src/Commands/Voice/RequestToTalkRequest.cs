/*
 * Carries a request-to-talk action. The payload is an id, an action byte, a reason string, an
 * optional info record behind a presence flag, and a timeout in whole seconds. The values are
 * fixed at construction and exposed read-only, and Deserialize fills the same fields in the same
 * order.
 */
namespace CylaVan.Objects.Commands.Voice
{
    using System;
    using System.IO;
    using CylaVan.Objects.RequestToTalk;
    using BelneLin.Common;
    using BelneLin.Network;
    
    public class RequestToTalkRequest : RequestBase
    {
        private int m_rttId;
        private RequestToTalkCommands m_action;
        private RequestToTalkInfo m_rtt;
        private string m_reason = String.Empty;
        private TimeSpan m_timeout = TimeSpan.Zero;

        public RequestToTalkRequest()
        {
        }

        public RequestToTalkRequest(int rttId, RequestToTalkCommands action, string reason, RequestToTalkInfo rtt = null, TimeSpan? timeout = null)
        {
            this.m_rttId = rttId;
            this.m_action = action;
            this.m_reason = reason;
            this.m_rtt = rtt;
            // An omitted timeout becomes zero, and zero is what is sent.
            this.m_timeout = timeout ?? TimeSpan.Zero;
        }

        public override CommandEnum Command
        {
            get { return CommandEnum.RequestToTalkRequest; }
        }

        public int RttId
        {
            get { return this.m_rttId; }
        }

        public RequestToTalkCommands Action
        {
            get { return this.m_action; }
        }

        public string Reason
        {
            get { return this.m_reason; }
        }

        public RequestToTalkInfo Rtt
        {
            get { return this.m_rtt; }
        }

        public TimeSpan Timeout { get { return m_timeout; } }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(this.m_rttId);
            writer.Write((byte)this.m_action);
            writer.Write(this.m_reason);
            writer.Write(this.m_rtt != null);
            if (this.m_rtt != null)
            {
                this.m_rtt.Serialize(writer);
            }
            // Only whole seconds survive the round trip: 2.7 seconds is written as 2 and reads
            // back as 2 seconds.
            writer.Write((int)m_timeout.TotalSeconds);
        }

        public override void Deserialize(BinaryReader reader)
        {
            this.m_rttId = reader.ReadInt32();
            this.m_action = (RequestToTalkCommands)reader.ReadByte();
            this.m_reason = reader.ReadString();
            // When the flag is false, m_rtt keeps whatever value the instance already held, which
            // is null on a newly constructed instance.
            if (reader.ReadBoolean())
            {
                this.m_rtt = new RequestToTalkInfo(reader);
            }
            this.m_timeout = TimeSpan.FromSeconds(reader.ReadInt32());
        }

        
    }
}
