/*
 * Voice-message command that carries a list of transmit settings, an audio file name, optional
 * audio data and a call priority. Serialize writes version 4 and a ushort count of transmit infos,
 * then each one. It follows them with the file name and a changed flag, then the audio data only
 * when that flag is set, then a priority byte. Deserialize uses an obsolete transmit format below
 * version 3, a boolean priority in versions 2 and 3, and no priority below 2. AudioFileUrl derives
 * a scheduler address from the owner task's ID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALVETIX.Audio;
using BelneLin.Status;

namespace CylaVan.Objects.SheduledTasks
{
    /// <summary>
    /// Команда запуска ГО
    /// </summary>
    public class CommandSendVoiceMessage : CommandInfo
    {
        /// <summary>
        /// Версия данных
        /// </summary>
        const short C_VERSION = 4;

        // ---------------------------------------------------------------------

        /// <summary>
        /// Аудио-файл
        /// </summary>
        private AudioDataInfo m_audioData;
        /// <summary>
        /// Флаг изменения аудио-файла
        /// </summary>
        private bool m_audioFileChanged = false;
        /// <summary>
        /// Информация о передаваемых данных
        /// </summary>
        private List<InitTransmitInfo> m_transmitInfos = new List<InitTransmitInfo>();
        /// <summary>
        /// Имя аудио-файла
        /// </summary>
        private string m_audioFileName = string.Empty;
        /// <summary>
        /// Приоритет
        /// </summary>
        private Voice.CallPriority m_priority = Voice.CallPriority.Normal;

        // -------------------------------------------------------------------------------      
        /// <summary>
        /// Создает объект
        /// </summary>
        /// <param name="owner">Владелец</param>
        public CommandSendVoiceMessage(TaskInfo owner)
            : base(owner, CommandType.SendVoiceMessage)
        {
        }
        /// <summary>
        /// Сериализация
        /// </summary>
        /// <param name="writer">Бинарный писатель</param>
        public override void Serialize(BinaryWriter writer) 
        {
            writer.Write(C_VERSION);

            // This count is a ushort, unlike the short used by the recipient lists, and it is read
            // back with ReadUInt16.
            writer.Write((ushort)m_transmitInfos.Count);

            foreach (var transmit in m_transmitInfos)
            {
                transmit.Serialize(writer);
            }

            writer.Write(m_audioFileName);
            // The flag controls whether audio bytes follow, so audio is written only when marked
            // as changed, and when the flag is true m_audioData must be set.
            writer.Write(m_audioFileChanged);

            if (m_audioFileChanged)
            {
                m_audioData.Serialize(writer);
            }

            // Priority is written last, after the optional audio block.
            writer.Write((byte)m_priority);
        }
        /// <summary>
        /// Десериализация
        /// </summary>
        /// <param name="reader">Бинарный ридер</param>
        public override void Deserialize(BinaryReader reader)
        {
            var version = reader.ReadInt16();

            var transmitInfosCount = reader.ReadUInt16();

            // Clearing after the count is read but before the loop leaves the list holding exactly
            // the entries in the stream.
            m_transmitInfos.Clear();

            for (var i = 0; i < transmitInfosCount; i++)
            {
                // Below version 3 each entry is parsed by InitTransmitInfoObsolete and kept in the
                // list as an InitTransmitInfo.
                if (version < 3)
                {
                    m_transmitInfos.Add(new InitTransmitInfo.InitTransmitInfoObsolete(reader));
                }
                else
                {
                    m_transmitInfos.Add(new InitTransmitInfo(reader));
                }
            }

            m_audioFileName = reader.ReadString();
            m_audioFileChanged = reader.ReadBoolean();
            
            // When the flag is false, m_audioData keeps whatever it held before, so a reused
            // instance is not reset here.
            if (m_audioFileChanged)
            {
                m_audioData = new AudioDataInfo(reader);
            }

            // Version 4 stores the priority enum as a byte. Versions 2 and 3 store a boolean,
            // where true means High and false means Normal. Version 1 has no priority, so the
            // current value is kept, which is Normal on a fresh object.
            if (version >= 4)
            {
                m_priority = (Voice.CallPriority)reader.ReadByte();
            }
            else if (version >= 2)
            {
                m_priority = reader.ReadBoolean() ? Voice.CallPriority.High : Voice.CallPriority.Normal;
            }
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// Информация о передаваемых данных
        /// </summary>
        public List<InitTransmitInfo> TransmitInfos
        {
            get { return m_transmitInfos; }
        }
        /// <summary>
        /// URL AudioData
        /// </summary>
        public string AudioFileUrl
        {
            get
            {
                // With no owner, or an owner whose ID is 0, the result is an empty string; an
                // owner ID of 42 gives scheduler:42.
                if ((Owner == null) || (Owner.ID == 0))
                {
                    return string.Empty;
                }

                return "scheduler:" + Owner.ID;
            }
        }
        /// <summary>
        /// Имя аудио-файла
        /// </summary>
        public string AudioFileName
        {
            get { return m_audioFileName; }
            set { m_audioFileName = value; }
        }
        /// <summary>
        /// Аудио-файл
        /// </summary>
        public AudioDataInfo AudioData
        {
            get { return m_audioData; }
            set { m_audioData = value; }
        }
        /// <summary>
        /// Приоритет
        /// </summary>
        public Voice.CallPriority Priority
        {
            get { return m_priority; }
            set { m_priority = value; }
        }
        /// <summary>
        /// Флаг изменения аудио-файла
        /// </summary>
        public bool AudioFileChanged
        {
            get { return m_audioFileChanged; }
            set { m_audioFileChanged = value; }
        }
    }
}
