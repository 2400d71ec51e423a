/*
 * Command that sends a tone signal described by ToneInfo together with the transmit settings in
 * Init. Serialize writes version 2, then Init as a string, then lets ToneInfo write itself.
 * Deserialize rebuilds Init from that string. For a version below 2 it reads the tone fields one
 * by one instead of calling ToneInfo.Deserialize.
 */
using System;
using System.IO;
using GALVETIX.Audio;
using BelneLin.Status;

namespace CylaVan.Objects.SheduledTasks
{
    /// <summary>
    /// Команда вызова кодограммой
    /// </summary>
    public class CommandSendTone : CommandInfo
    {
        /// <summary>
        /// Версия данных
        /// </summary>
        const short C_VERSION = 2;

        // -------------------------------------------------------------------------------
        /// <summary>
        /// Информация о передаваемых данных
        /// </summary>
        public InitTransmitInfo Init { get; set; } = new InitTransmitInfo(Guid.Empty);
        /// <summary>
        /// Информация о кодограмме
        /// </summary>
        public ToneInfo Tone { get; } = new ToneInfo();

        // -------------------------------------------------------------------------------
        /// <summary>
        /// Создает объект
        /// </summary>
        /// <param name="owner">Владелец</param>
        public CommandSendTone(TaskInfo owner)
            : base(owner, CommandType.SendTone) 
        { 
        }
        /// <summary>
        /// Сериализация
        /// </summary>
        /// <param name="writer">Бинарный писатель</param>
        public override void Serialize(BinaryWriter writer) 
        {
            writer.Write(C_VERSION);

            // Init is stored as its ToString text and rebuilt on read by passing that text to the
            // InitTransmitInfo string constructor, so the two forms must stay compatible.
            writer.Write(Init.ToString());
            Tone.Serialize(writer);
        }
        /// <summary>
        /// Десериализация
        /// </summary>
        /// <param name="reader">Бинарный ридер</param>
        public override void Deserialize(BinaryReader reader)
        {
            var version = reader.ReadInt16();

            Init = new InitTransmitInfo(reader.ReadString());

            // The older layout is a signal-type byte, a code string, duration and pause ushorts,
            // and then a ushort count of signals. Each SignalInfo receives the version together
            // with the reader.
            if (version < 2)
            {
                Tone.SignalType = (ToneInfo.SignalTypes)reader.ReadByte();
                Tone.Code = reader.ReadString();
                Tone.Duration = reader.ReadUInt16();
                Tone.Pause = reader.ReadUInt16();

                // Tone has only a getter, so the existing Signals list is cleared and refilled
                // rather than replaced.
                Tone.Signals.Clear();

                var signalsCount = reader.ReadUInt16();
                for (var i = 0; i < signalsCount; i++)
                {
                    Tone.Signals.Add(new ToneInfo.SignalInfo(version, reader));
                }
            }
            else
            {
                // For version 2 and above, parsing is left entirely to ToneInfo, matching what
                // Tone.Serialize wrote.
                Tone.Deserialize(reader);
            }
        }
    }
}
