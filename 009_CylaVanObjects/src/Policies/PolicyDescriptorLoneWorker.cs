/*
 * Describes the lone worker timer policy. It holds a policy timeout, a note timeout, a note
 * notification, optional resets by text message, by telemetry event or by passed way, and an
 * optional delay after turning off. Serialize always writes the newest layout, where each optional
 * value follows its enable flag only when that flag is set. Deserialize reads the stored version
 * byte and takes each later block only if that version includes it, so older data loads with the
 * unread fields left at their current values. Both methods run under the LockManager lock on this
 * instance.
 */
using System;
using System.IO;
using CylaVan.Objects.Policies.LoneWorker;
using CylaVan.Objects.Properties;
using CylaVan.Objects.Telemetry;
using GALVETIX.Lock;

namespace CylaVan.Objects.Policies
{
    public class PolicyDescriptorLoneWorker : PolicyDescriptorTimerBase
    {
        #region Class Attributes

        private const byte C_VERSION = 7;

        #endregion

        #region Constructor

        public PolicyDescriptorLoneWorker()
        {
            Name = Resources.PolicyName_LoneWorker;
            // Defaults for a new policy: a 30-minute policy timeout, a 1-minute note timeout with
            // an alert, and a 3-minute delay after turning off.
            PolicyTimeout = new TimeSpan(0, 30, 0);
            NoteTimeout = new TimeSpan(0, 1, 0);
            NoteNotification.SendAlert = true;
            EnableDelayAfterTurningOff = true;
            DelayAfterTurningOff = TimeSpan.FromMinutes(3);
        }

        public PolicyDescriptorLoneWorker(BinaryReader reader)
            : base(reader)
        {
        }

        #endregion

        #region Serialization void

        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.LockItem lock2 = LockManager.Lock(this))
            {
                base.Serialize(writer);
                writer.Write(C_VERSION);
                // version 1
                writer.Write(p_policyTimeout.Ticks);
                writer.Write(p_noteTimeout.Ticks);
                p_noteNotification.Serialize(writer);
                // end version 1

                writer.Write(p_resetByTextMessage);
                if (p_resetByTextMessage)
                {
                    writer.Write(p_resetTextMessage);
                }
                // end version 2
                writer.Write(p_resetByTelemetry);
                if (p_resetByTelemetry)
                {
                    // Both values are stored as one byte each and cast back when read.
                    writer.Write((byte)p_resetTelemetryVK);
                    writer.Write((byte)p_resetTelemetryEvent);
                }
                // end version 3

                writer.Write(EnableDelayAfterTurningOff);
                if (EnableDelayAfterTurningOff)
                {
                    // Stored as whole seconds in an unsigned 16-bit value; a 3-minute delay is
                    // written as 180, and the cast drops any fraction of a second.
                    writer.Write((ushort) p_delayAfterTurningOff.TotalSeconds);
                }
                // end version 4

                writer.Write(ResetByPassedWay);
                // The passed way value is written whether or not ResetByPassedWay is set, and
                // Deserialize reads both together from version 5 on.
                writer.Write(p_passedWay);
                // end version 5
            
            }
        }
        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.LockItem lock2 = LockManager.Lock(this))
            {
                base.Deserialize(reader);

                // Drives every branch below; blocks newer than this version are absent from the
                // stream.
                byte version = reader.ReadByte();
                // version 1
                p_policyTimeout = new TimeSpan(reader.ReadInt64());
                p_noteTimeout = new TimeSpan(reader.ReadInt64());
                p_noteNotification = new PolicyNotification(reader);
                // end version 1
                if (version >= 2)
                {
                    p_resetByTextMessage = reader.ReadBoolean();
                    // Version 2 data always stores the reset text; from version 3 on it is present
                    // only when the reset flag is set.
                    if (p_resetByTextMessage || version == 2)
                    {
                        p_resetTextMessage = reader.ReadString();
                    }
                }
                // end version 2
                if (version >= 3)
                {
                    p_resetByTelemetry = reader.ReadBoolean();
                    // The VK and event bytes exist in the stream only when telemetry reset is on.
                    if (p_resetByTelemetry)
                    {
                        p_resetTelemetryVK = reader.ReadByte();
                        p_resetTelemetryEvent = (TLMEvents)reader.ReadByte();
                    }
                }
                if (version >= 4)
                {
                    EnableDelayAfterTurningOff = reader.ReadBoolean();
                    // From version 7 the delay is a ushort count of seconds, present only when it
                    // is enabled; versions 4 to 6 store it as Int64 ticks whether it is enabled or
                    // not.
                    if (version >= 7)
                    {
                        if (EnableDelayAfterTurningOff)
                        {
                            p_delayAfterTurningOff = TimeSpan.FromSeconds(reader.ReadUInt16());
                        }
                    }
                    else
                    {
                        p_delayAfterTurningOff = new TimeSpan(reader.ReadInt64());
                    }
                }
                // end version 4

                if (version >= 5)
                {
                    ResetByPassedWay = reader.ReadBoolean();
                    p_passedWay = reader.ReadUInt16();
                }
            }
        }
        #endregion

        #region New Methods

        public override PolicyInfoBase CreatePolicyInfo()
        {
            return new PolicyInfoLoneWorker(ID);
        }
        
        #endregion
        
        #region Properties

        public override PolicyTypes PolicyType
        {
            get { return PolicyTypes.LoneWorker; }
        }

        #endregion

        #region Overrides of PolicyDescriptorTimerBase

        public override bool AllowMultiple
        {
            get { return false; }
        }

        #endregion
    }
}
