/*
 * Describes a voice-message policy: which transmissions to make, the audio file and optional
 * inline audio data, the start delay, repeat interval and count, priority, activation radios,
 * resend-on-interrupt settings, the wait-for-channel timeout and optional telemetry sent at start
 * and stop to radio and group recipients. Serialize writes the version 13 layout under the object
 * lock. Deserialize accepts any earlier version and uses version checks for fields added later, so
 * fields absent from older streams keep their defaults. Some sections, such as the audio data and
 * the telemetry blocks, are present only when the flag written just before them is true. Update
 * copies audio data from another descriptor only when that descriptor has some.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GALVETIX.Audio;
using BelneLin.Helpers;
using CylaVan.Objects.Properties;
using CylaVan.Objects.Telemetry;
using CylaVan.Objects.Voice;
using BelneLin.Status;

namespace CylaVan.Objects.Policy
{
    public class PolicyDescriptorVoiceMessage : PolicyDescriptorBase
    {
        /// <summary>
        /// Version gates used in Deserialize: 2 repeat, 3 activation radios, 4 telemetry, 5 a
        /// high-priority flag, 6 the current transmit format, 7 recipient lists, 8 start delay and
        /// the every-message flag, 9 telemetry delays, 10 priority byte, 11 and 12 resend settings,
        /// 13 wait timeout.
        /// </summary>
        private const byte C_VERSION = 13;

        public List<InitTransmitInfo> TransmitInfos { get; } = new List<InitTransmitInfo>();
        public string AudioFileName { get; set; } = string.Empty;
        private TimeSpan m_repeatInterval = TimeSpan.Zero;
        private TimeSpan m_startDelay = TimeSpan.Zero;
        /// <summary>
        /// Defaults to 1, which IsRepeatable treats as a single play.
        /// </summary>
        public int RepeatCount { get; set; } = 1;
        public CallPriority Priority { get; set; } = CallPriority.Normal;
        public List<int> ActivationRadios { get; } = new List<int>(0);
        public byte ResendOnInterruptRepeatCount { get; set; } = 3;
        /// <summary>
        /// Stored as full ticks, unlike the other delays, which are stored as whole seconds.
        /// </summary>
        public TimeSpan WaitForChannelTimeout { get; set; } = TimeSpan.FromMinutes(10);

        //Telemetry
        public byte SendTelemetryStartKey { get; set; } = 1;
        public TLMActions SendTelemetryStartAction { get; set; } = TLMActions.Set;
        private TimeSpan m_telemetryAfterStartDelay = TimeSpan.Zero;
        public byte SendTelemetryStopKey { get; set; } = 1;
        public TLMActions SendTelemetryStopAction { get; set; } = TLMActions.Clear;
        private TimeSpan m_telemetryBeforeStopDelay = TimeSpan.Zero;
        public List<int> SendTelemetryRadioRecipients { get; set; } = new List<int>(0);
        public List<int> SendTelemetryRadioGroupsRecipients { get; set; } = new List<int>(0);

        public PolicyDescriptorVoiceMessage()
        {
            Name = Resources.PolicyName_VoiceMessage;
        }
        
        public PolicyDescriptorVoiceMessage(BinaryReader reader) : base(reader)
        {
        }

        public override PolicyInfoBase CreatePolicyInfo()
        {
            return new Policy.VoiceMessages.PolicyInfoVoiceMessage(ID);
        }

        /// <summary>
        /// Audio data is copied only when the source has some, so an update that carries no audio
        /// keeps the existing data. The cast throws if the source is a different descriptor type.
        /// </summary>
        public override void Update(IObjectBase<int> source)
        {
            base.Update(source);

            var message = (PolicyDescriptorVoiceMessage)source;
            if (message.AudioData != null)
            {
                AudioData = message.AudioData;
            }
        }
        
        public override PolicyTypes PolicyType
        {
            get { return PolicyTypes.VoiceMessage; }
        }

        public override bool IsSystem
        {
            get { return false; }
        }

        public override bool IsStatic
        {
            get { return false; }
        }

        public override bool AlwaysStarted
        {
            get { return false; }
        }
    
        public string AudioFileUrl
        {
            // Example: ID 42 gives "policy:42". The result is empty until an ID other than 0 is
            // assigned.
            get { return ID != 0 ? "policy:" + ID : string.Empty; }
        }

        public AudioDataInfo AudioData { get; set; }

        public TimeSpan RepeatInterval
        {
            get { return m_repeatInterval; }
            set { m_repeatInterval = value; }
        }

        public TimeSpan StartDelay
        {
            get { return m_startDelay; }
            set { m_startDelay = value; }
        }

        public bool IsRepeatable
        {
            // Both conditions must hold: a 30 s interval with RepeatCount 3 is repeatable, but the
            // same interval with RepeatCount 1 is not.
            get { return m_repeatInterval > TimeSpan.Zero && RepeatCount > 1; }
        }

        public bool AudioFileChanged { get; set; }

        public bool ResendOnInterrupt { get; set; }

        public bool SendTelemetryStart { get; set; }

        public TimeSpan TelemetryAfterStartDelay
        {
            get { return m_telemetryAfterStartDelay; }
            set { m_telemetryAfterStartDelay = value; }
        }

        public bool SendTelemetryStop { get; set; }

        public TimeSpan TelemetryBeforeStopDelay
        {
            get { return m_telemetryBeforeStopDelay; }
            set { m_telemetryBeforeStopDelay = value; }
        }

        public bool SendTelemetryOnEveryMessage { get; set; }
        
        public override void Serialize(BinaryWriter writer)
        {
            using (GALVETIX.Lock.LockManager.LockItem l = GALVETIX.Lock.LockManager.Lock(this))
            {
                base.Serialize(writer);

                writer.Write(C_VERSION);

                // The count is written as 16 bits and read back with ReadUInt16; ActivationRadios
                // below uses the same width.
                writer.Write((ushort)TransmitInfos.Count);
                foreach (var t in TransmitInfos)
                {
                    t.Serialize(writer);
                }

                writer.Write(AudioFileName);
                writer.Write(AudioFileChanged);
                // The audio bytes are written only when AudioFileChanged is set, so AudioData must
                // be assigned whenever that flag is true.
                if (AudioFileChanged)
                {
                    AudioData.Serialize(writer);
                }
                // The cast drops fractions of a second: a delay of 90.7 s is stored as 90.
                writer.Write((int)m_startDelay.TotalSeconds);
                
                writer.Write((int)m_repeatInterval.TotalSeconds);
                writer.Write(RepeatCount);

                writer.Write((ushort)ActivationRadios.Count);
                foreach (var a in ActivationRadios)
                {
                    writer.Write(a);
                }

                //Telemetry
                writer.Write(SendTelemetryStart);
                if (SendTelemetryStart)
                {
                    writer.Write(SendTelemetryStartKey);
                    writer.Write((byte)SendTelemetryStartAction);
                    // Stored as unsigned 16-bit seconds, so only delays from 0 to 65535 s
                    // round-trip.
                    writer.Write((ushort)m_telemetryAfterStartDelay.TotalSeconds);
                }

                writer.Write(SendTelemetryStop);
                if (SendTelemetryStop)
                {
                    writer.Write(SendTelemetryStopKey);
                    writer.Write((byte)SendTelemetryStopAction);
                    writer.Write((ushort)m_telemetryBeforeStopDelay.TotalSeconds);
                }

                // The shared telemetry section is written only when either flag is set;
                // Deserialize tests the same condition before reading it.
                if (SendTelemetryStart || SendTelemetryStop)
                {
                    writer.Write(SendTelemetryOnEveryMessage);
                    SendTelemetryRadioRecipients.Serialize(writer);
                    SendTelemetryRadioGroupsRecipients.Serialize(writer);
                }

                writer.Write((byte)Priority);
                
                writer.Write(ResendOnInterrupt);
                writer.Write(ResendOnInterruptRepeatCount);

                writer.Write(WaitForChannelTimeout.Ticks);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            using (GALVETIX.Lock.LockManager.LockItem l = GALVETIX.Lock.LockManager.Lock(this))
            {
                base.Deserialize(reader);                

                var version = reader.ReadByte();
                // The count is read before TransmitInfos is cleared. Each entry is then built from
                // the stream, in the older format for versions below 6.
                var count = reader.ReadUInt16();
                TransmitInfos.Clear();
                for (var i = 0; i < count; i++)
                {
                    if (version < 6)
                    {
                        TransmitInfos.Add(new InitTransmitInfo.InitTransmitInfoObsolete(reader));
                    }
                    else
                    {
                        TransmitInfos.Add(new InitTransmitInfo(reader));
                    }
                }

                AudioFileName = reader.ReadString();
                AudioFileChanged = reader.ReadBoolean();
                // When the flag is false, AudioData keeps whatever value it already had.
                if (AudioFileChanged)
                {
                    AudioData = new AudioDataInfo(reader);
                }

                // The start delay comes before the repeat fields in the layout, so the version 8
                // check must run before the version 2 check even though the repeat fields are
                // older.
                if (version >= 8)
                {
                    m_startDelay = TimeSpan.FromSeconds(reader.ReadInt32());
                }

                if (version >= 2)
                {
                    m_repeatInterval = TimeSpan.FromSeconds(reader.ReadInt32());
                    RepeatCount = reader.ReadInt32();
                }
                
                // Cleared for every version, so streams older than version 3 leave the list empty
                // instead of keeping old entries.
                ActivationRadios.Clear();
                if (version >= 3)
                {
                    var activationRadiosCount = reader.ReadUInt16();
                    for (var i = 0; i < activationRadiosCount; i++)
                    {
                        ActivationRadios.Add(reader.ReadInt32());
                    }
                }

                if (version >= 4)
                {
                    //Telemetry
                    SendTelemetryStart = reader.ReadBoolean();
                    if (SendTelemetryStart)
                    {
                        SendTelemetryStartKey = reader.ReadByte();
                        SendTelemetryStartAction = (TLMActions)reader.ReadByte();

                        if (version >= 9)
                        {
                            m_telemetryAfterStartDelay = TimeSpan.FromSeconds(reader.ReadUInt16());
                        }
                    }

                    SendTelemetryStop = reader.ReadBoolean();
                    if (SendTelemetryStop)
                    {
                        SendTelemetryStopKey = reader.ReadByte();
                        SendTelemetryStopAction = (TLMActions)reader.ReadByte();

                        if (version >= 9)
                        {
                            m_telemetryBeforeStopDelay = TimeSpan.FromSeconds(reader.ReadUInt16());
                        }
                    }

                    if (SendTelemetryStart || SendTelemetryStop)
                    {
                        if (version >= 8)
                        {
                            SendTelemetryOnEveryMessage = reader.ReadBoolean();
                        }

                        // Before version 7, a single Int32 recipient was stored. Group recipients
                        // are not touched in that case.
                        if (version < 7)
                        {
                            SendTelemetryRadioRecipients.Clear();
                            SendTelemetryRadioRecipients.Add(reader.ReadInt32());
                        }
                        else
                        {
                            SendTelemetryRadioRecipients.Deserialize(reader);
                            SendTelemetryRadioGroupsRecipients.Deserialize(reader);
                        }
                    }
                }

                if (version >= 10)
                {
                    Priority = (CallPriority) reader.ReadByte();
                }
                else if (version >= 5)
                {
                    Priority = reader.ReadBoolean() ? CallPriority.High : CallPriority.Normal;
                }

                if (version >= 11)
                {
                    ResendOnInterrupt = reader.ReadBoolean();
                }

                if (version >= 12)
                {
                    ResendOnInterruptRepeatCount = reader.ReadByte();
                }
                if (version >= 13)
                {
                    WaitForChannelTimeout = TimeSpan.FromTicks(reader.ReadInt64());
                }
            }
        }
    }
}
