using System;

namespace BelneLin.Monitoring
{
    /// <summary>
    /// Базовые аргументы для события на буксировку репитерского трафика
    /// </summary>
    public class RepeaterAudioEventArgs : EventArgs
    {
        /// <summary>
        /// Инициализация
        /// </summary>
        public RepeaterAudioEventArgs()
        {

        }

        /// <summary>
        /// Данные
        /// </summary>
        public BelneLin.Network.Audio.IAudioPacket Data
        {
            // Audio packet carried from a repeater. SlotID, RepeaterID and PeerID below identify
            // where it came from.
            get;
            set;
        }

        /// <summary>
        /// Идентификатор слота, с которого пришли данные
        /// </summary>
        public byte SlotID
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор репитера, с которого пришли данные
        /// </summary>
        public Guid RepeaterID
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор для линка, с которого данные поступили
        /// </summary>
        public uint PeerID
        {
            // Link identifier, unsigned 32-bit as received.
            get;
            set;
        }
    }
}
