using System;

namespace BelneLin.Network.Audio.RtpHeader
{
    /// <summary>
    /// Базовый класс для всех RTP Header Extensions
    /// </summary>
    public abstract class RtpHeader
    {
        /// <summary>
        /// Уникальный идентификатор профиля RTP-Extention (0x0B)
        /// </summary>
        public const UInt16 C_HEADER_EXTENSION_PROFILE = 0x0B;

        /// <summary>
        /// Требуемый размер для размещения данного RTP Header
        /// </summary>
        public abstract int Length { get; }
        /// <summary>
        /// Заполняет массив данными байтами из данного заголовка
        /// </summary>
        public abstract void Serialize(byte[] data, int offset, int length);
        /// <summary>
        /// Заполняет заголоков из данных массива
        /// </summary>
        public abstract void Deserialize(byte[] data, int offset, int length);

        /// <summary>
        /// Конструктор заголовка
        /// </summary>
        /// <param name="type">Тип заголовка</param>
        /// <param name="data">Исходные байты заголовка</param>
        /// <param name="offset">Смещение заголовка в массив</param>
        private RtpHeader(RtpHeaderTypes type, byte[] data, int offset)
            : this(type)
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        protected RtpHeader(RtpHeaderTypes type)
        {
            Type = type;
        }

        /// <summary>
        /// Тип заголовка
        /// </summary>
        public RtpHeaderTypes Type { get; }

        /// <summary>
        /// Возвращает строковое представление данного заголовка
        /// </summary>
        public override string ToString()
        {
            return Type.ToString();
        }

        /// <summary>
        /// Создает массив байтов из данного заголовка
        /// </summary>
        public byte[] ToArray()
        {
            // The buffer is sized from Length, and Serialize gets the whole array as the body.
            byte[] data = new byte[Length];
            Serialize(data, 0, data.Length);
            return data;
        }

        /// <summary>
        /// Создает пустой заголовок (подходящего типа) согласно указанному значению
        /// </summary>
        /// <param name="type">Тип заголовка</param>
        /// <returns>(null, если заголовок не поддерживается или не является корректным)</returns>
        public static RtpHeader Create(RtpHeaderTypes type)
        {
            // None maps to null. Any value without a class here becomes RtpHeaderUnknown, so its
            // type survives.
            switch (type)
            {
                case RtpHeaderTypes.None:
                    return null;

                case RtpHeaderTypes.Playback:
                    return new RtpHeaderPlayback();

                case RtpHeaderTypes.VoiceActivity:
                    return new RtpHeaderVoiceActivity();

                case RtpHeaderTypes.CallId:
                    return new RtpHeaderCallId();

                case RtpHeaderTypes.AudioType:
                    return new RtpHeaderAudioType();

                case RtpHeaderTypes.Caller:
                    return new RtpHeaderCaller();

                case RtpHeaderTypes.Options:
                    return new RtpHeaderOptions();

                case RtpHeaderTypes.Rssi:
                    return new RtpHeaderRssi();

                case RtpHeaderTypes.R2S:
                    return new RtpHeaderR2S();

                default:
                    return new RtpHeaderUnknown(type);
            }
        }

        /// <summary>
        /// Проверяет наличие указанного заголовка в RTP-пакете
        /// </summary>
        /// <param name="packet">Пакет</param>
        /// <param name="type">Тип заголовка для поиска</param>
        /// <returns>
        /// true, если заголовок найден
        /// </returns>
        public static bool HasHeader(IRTPPacket packet, RtpHeaderTypes type)
        {
            // Each entry is one type byte, a 24-bit length read through ConverterBinaryBE, then
            // that many body bytes. Every step advances at least 4 bytes, so the loop ends.
            if (!packet.HasHeaderExtention ||
                (packet.HeaderExtentionProfile != C_HEADER_EXTENSION_PROFILE) ||
                (packet.HeaderExtentionPayload == null))
                return false;

            var payload = packet.HeaderExtentionPayload;

            int offset = 0;

            while (offset + 4 <= payload.Length)
            {
                if (payload[offset] == (byte)type)
                {
                    return true;
                }

                uint length = Common.ConverterBinaryBE.ReadUInt24(payload, offset + 1);
                offset += 4 + (int)length;
            }

            return false;
        }

        /// <summary>
        /// Извлекает указанный заголовок из RTP-пакета
        /// </summary>
        /// <param name="packet">Пакет</param>
        /// <param name="type">Тип заголовка для поиска</param>
        /// <returns>
        /// Данные заголовка, или null, если заголовок не найден
        /// </returns>
        public static RtpHeader GetHeader(IRTPPacket packet, RtpHeaderTypes type)
        {
            if (!packet.HasHeaderExtention ||
                (packet.HeaderExtentionProfile != C_HEADER_EXTENSION_PROFILE) ||
                (packet.HeaderExtentionPayload == null))
                return null;

            var payload = packet.HeaderExtentionPayload;

            int offset = 0;

            while (offset + 4 <= payload.Length)
            {
                if (payload[offset] == (byte)type)
                {
                    int length = (int)Common.ConverterBinaryBE.ReadUInt24(payload, offset + 1);
                    // A length running past the payload ends the search with null, both for the
                    // matching entry and for skipped ones.
                    if (length > payload.Length - offset - 4)
                        return null;

                    // Create returns null for None, so a None entry gives null here.
                    RtpHeader header = Create(type);
                    if (header != null)
                        header.Deserialize(payload, offset + 4, length);

                    return header;
                }

                int length2 = (int)Common.ConverterBinaryBE.ReadUInt24(payload, offset + 1);
                if (length2 > payload.Length - offset - 4)
                    return null;
                offset += 4 + length2;
            }

            return null;
        }

        /// <summary>
        /// Возвращает все заголовки, размещенные в RTP-пакете
        /// </summary>
        public static System.Collections.Generic.List<RtpHeader> GetHeaders(IRTPPacket packet)
        {
            // Returns null when the packet has no extension with this profile, and an empty list
            // when it has one with no entries.
            if (!packet.HasHeaderExtention ||
                (packet.HeaderExtentionProfile != C_HEADER_EXTENSION_PROFILE) ||
                (packet.HeaderExtentionPayload == null))
                return null;

            var payload = packet.HeaderExtentionPayload;

            var result = new System.Collections.Generic.List<RtpHeader>();

            int offset = 0;

            while (offset + 4 <= payload.Length)
            {
                byte type = payload[offset];
                int length = (int)Common.ConverterBinaryBE.ReadUInt24(payload, offset + 1);
                // A truncated entry stops parsing, and the headers read before it are kept.
                if (length > payload.Length - offset - 4)
                    break;

                RtpHeader header = Create((RtpHeaderTypes)type);
                // None entries are skipped but still advance the offset. Unknown types come back
                // as RtpHeaderUnknown.
                if (header != null)
                {
                    header.Deserialize(payload, offset + 4, length);
                    result.Add(header);
                }

                offset += 4 + length;
            }

            return result;
        }

        /// <summary>
        /// Упаковывает указанные заголовки в RTP-пакет
        /// </summary>
        /// <param name="packet">Исходящий пакет</param>
        /// <param name="headers">Упаковываемые заголовки</param>
        public static void SetHeaders(RTPPacketOut packet, params RtpHeader[] headers)
        {
            // Null or empty headers clear the whole extension from the packet.
            if (headers == null || headers.Length == 0)
            {
                packet.HeaderExtentionProfile = 0;
                packet.HeaderExtentionPayload = null;
                packet.HasHeaderExtention = false;
                return;
            }

            // Each header takes 4 prefix bytes plus its Length. An Rssi (2) and an AudioType (1)
            // give (4+2)+(4+1) = 11 bytes.
            int total = 0;
            foreach (var header in headers)
            {
                total += 4 + header.Length;
            }

            byte[] data = new byte[total];
            int offset = 0;

            foreach (var header in headers)
            {
                data[offset] = (byte)header.Type;
                // Length is read once and used for the prefix, the body slice and the advance, so
                // Serialize must write exactly that many bytes.
                int length = header.Length;

                Common.ConverterBinaryBE.WriteUInt24(data, offset + 1, (UInt32)length);
                header.Serialize(data, offset + 4, length);

                offset += 4 + length;
            }

            packet.HeaderExtentionProfile = C_HEADER_EXTENSION_PROFILE;
            packet.HeaderExtentionPayload = data;
            packet.HasHeaderExtention = true;
        }
    }
}
