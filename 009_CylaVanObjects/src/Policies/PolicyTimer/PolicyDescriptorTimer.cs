/*
 * Defines the timer policy's settings descriptor and its running state. PolicyDescriptorTimer adds
 * a global flag, per-state texts and a dispatcher filter to the timeout, notification, reset and
 * distance settings it inherits. CreatePolicyInfo pairs it with a PolicyInfoTimer, which records
 * state, elapsed flag, state text and pause time. Both classes write the base data first and their
 * own fields after it. The descriptor also writes a version byte and reads the blocks added in
 * versions 2 and 3 only when the stored version includes them.
 */
namespace CylaVan.Objects.Policies.PolicyTimer
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using CylaVan.Objects.Telemetry;
    using GALVETIX.Lock;
    using BelneLin.Helpers;
    using GALVETIX.Time;

    /// <summary>
    /// Информационный класс текущей политики
    /// </summary>
    public class PolicyInfoTimer : PolicyInfoTimerBase
    {
        public bool IsElapsed { get; set; }
        public PolicyTimerState State { get; set; }

        public string StateText { get; set; } = string.Empty;
        public DateTimeEx Paused { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        public PolicyInfoTimer(int policyId) : base(policyId)
        {
        }

        /// <summary>
        /// The order State, IsElapsed, StateText, Paused must match Deserialize. State is written
        /// as an Int32 and cast back to the enum on read.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            writer.Write((Int32) this.State);
            writer.Write(this.IsElapsed);
            writer.Write(this.StateText);
            writer.Write(this.Paused);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            this.State = (PolicyTimerState) reader.ReadInt32();
            this.IsElapsed = reader.ReadBoolean();
            this.StateText = reader.ReadString();
            Paused = reader.ReadDateTimeEx();
        }
    }



    public class PolicyDescriptorTimer : PolicyDescriptorTimerBase
    {
        /// <summary>
        /// Версия объекта для сериализации
        /// </summary>
        private const byte C_VERSION = 3;

        public bool IsGlobal { get; set; }

        public Dictionary<PolicyTimerState, String> StateTexts { get; set; } = new Dictionary<PolicyTimerState, string>();

        public bool AllDispatchers { get; set; } = true;
        public List<Int32> Dispatchers { get; set; } = new List<int>();

        public PolicyDescriptorTimer()
        {
            this.Name = Properties.Resources.PolicyName_Timer;
            // A new timer starts with a 30-minute policy timeout, a 1-minute note timeout and note
            // notifications without an alert.
            this.PolicyTimeout = new TimeSpan(0, 30, 0);
            this.NoteTimeout = new TimeSpan(0, 1, 0);
            this.NoteNotification.SendAlert = false;
        }

        /// <summary>
        /// Конструктор для десериализации
        /// </summary>
        /// <param name="reader">
        /// Объект класса <see cref="BinaryReader"/>
        /// </param>
        public PolicyDescriptorTimer(BinaryReader reader) : base(reader)
        {
        }

        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                // Сериализуем базовый класс
                base.Serialize(writer);

                // Записываем версию объекта
                writer.Write(C_VERSION);
                // These fields belong to the base class but are written here, right after the
                // version byte, in the same order Deserialize reads them.
                writer.Write(this.p_policyTimeout.Ticks);
                writer.Write(this.p_noteTimeout.Ticks);
                this.p_noteNotification.Serialize(writer);
                writer.Write(this.p_resetByTextMessage);

                // The reset text is written only when text reset is on, and Deserialize tests the
                // same flag. If the two drift apart, every later field is read from the wrong
                // offset.
                if (this.p_resetByTextMessage)
                {
                    writer.Write(this.p_resetTextMessage);
                }

                writer.Write(this.p_resetByTelemetry);

                if (this.p_resetByTelemetry)
                {
                    // Both values are narrowed to one byte each and read back as single bytes.
                    writer.Write((Byte) this.p_resetTelemetryVK);
                    writer.Write((Byte) this.p_resetTelemetryEvent);
                }

                writer.Write(this.EnableDelayAfterTurningOff);
                writer.Write(this.p_delayAfterTurningOff.Ticks);
                writer.Write(this.ResetByPassedWay);
                writer.Write(this.p_passedWay);

                // A count-prefixed list of state/text pairs, with each state as an Int32.
                // Deserialize reads this block only for version 2 and up.
                writer.Write(StateTexts.Count);
                foreach (var kvp in StateTexts)
                {
                    writer.Write((Int32)kvp.Key);
                    writer.Write(kvp.Value);
                }

                writer.Write(IsGlobal);

                writer.Write(AllDispatchers);
                // When AllDispatchers is true the list is not written, and on read Dispatchers
                // keeps whatever it already held.
                if (!AllDispatchers)
                {
                    writer.Write(Dispatchers);
                }
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                // Десериализуем родительский класс
                base.Deserialize(reader);

                // Читаем версию
                var version = reader.ReadByte();

                this.p_policyTimeout = new TimeSpan(reader.ReadInt64());
                this.p_noteTimeout = new TimeSpan(reader.ReadInt64());
                // A new PolicyNotification is built from the stream, so its constructor must
                // consume exactly what PolicyNotification.Serialize wrote.
                this.p_noteNotification = new PolicyNotification(reader);
                this.p_resetByTextMessage = reader.ReadBoolean();

                if (this.p_resetByTextMessage)
                {
                    this.p_resetTextMessage = reader.ReadString();
                }

                this.p_resetByTelemetry = reader.ReadBoolean();

                if (this.p_resetByTelemetry)
                {
                    this.p_resetTelemetryVK = reader.ReadByte();
                    this.p_resetTelemetryEvent = (TLMEvents) reader.ReadByte();
                }

                this.EnableDelayAfterTurningOff = reader.ReadBoolean();
                this.p_delayAfterTurningOff = new TimeSpan(reader.ReadInt64());
                this.ResetByPassedWay = reader.ReadBoolean();
                // Read back as an unsigned 16-bit value, so the written field must take exactly
                // two bytes.
                this.p_passedWay = reader.ReadUInt16();

                if (version >= 2)
                {
                    StateTexts.Clear();
                    Int32 nt = reader.ReadInt32();
                    for (var i = 0; i < nt; i++)
                    {
                        var state = (PolicyTimerState)reader.ReadInt32();
                        var text = reader.ReadString();
                        // Dictionary.Add throws ArgumentException if a state appears twice in the
                        // stream, which aborts the load.
                        StateTexts.Add(state, text);
                    }
                }

                if (version >= 3)
                {
                    IsGlobal = reader.ReadBoolean();
                    AllDispatchers = reader.ReadBoolean();
                    if (!AllDispatchers)
                    {
                        Dispatchers = reader.ReadListOfInt32();
                    }
                }
            }
        }

        public override PolicyInfoBase CreatePolicyInfo() => new PolicyInfoTimer(this.ID);

        public override PolicyTypes PolicyType => PolicyTypes.Timer;

        /// <summary>
        /// Returns true for any client when AllDispatchers is set, otherwise only for listed ids.
        /// For example, with Dispatchers {5, 7}, client 7 gets true and client 6 gets false.
        /// </summary>
        public Boolean AvailableForUser(Int32 clientId)
        {
            return AllDispatchers || Dispatchers.Contains(clientId);
        }
    }
}
