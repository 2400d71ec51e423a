using System;
using System.Collections.Generic;

namespace BelneLin.Network.Audio
{
    public static class RTPHelper
    {
        /// <summary>
        /// Возвращает время поступления пакета с учётом warp-around сдвига.
        /// Если были потери подряд на стыке номеров, то считываем время в обратном порядке.
        /// </summary>
        public static TimeSpan CalcStreamTime(TimeSpan currTime, uint currTimestamp, uint nextTimestamp, Func<int, TimeSpan> calcTimespanTime, out bool isInSequence)
        {
            // Returns the time of the packet with nextTimestamp, relative to the packet at
            // currTime. Counting across the 32-bit wrap, a change of less than 0xFFFF is treated
            // as forward. For example, curr 0xFFFFFFF0 and next 0x10 gives a difference of 0x20,
            // moving forward.
            isInSequence = true;

            TimeSpan t;
            if (nextTimestamp >= currTimestamp)
            {
                // Next is just below the wrap and curr is just above it, so next is actually
                // earlier than curr. For example, curr 0x10 and next 0xFFFFFFF0 gives t = currTime
                // minus the span of 0x20.
                if ((nextTimestamp > 0xFFFF_0000L) && (currTimestamp < 0xFFFF))
                {
                    // The cast to int assumes the difference fits in an int. Larger differences
                    // become negative.
                    t = currTime - calcTimespanTime((int)(currTimestamp + 0x1_0000_0000L - nextTimestamp));
                    isInSequence = false;
                }
                else
                    t = currTime + calcTimespanTime((int)(nextTimestamp - currTimestamp));
            }
            else
            {
                if ((nextTimestamp < 0xFFFF) && (currTimestamp > 0xFFFF_0000L))
                    t = currTime + calcTimespanTime((int)(nextTimestamp + 0x1_0000_0000L - currTimestamp));
                else
                {
                    t = currTime - calcTimespanTime((int)(currTimestamp - nextTimestamp));
                    isInSequence = false;
                }
            }

            return t;
        }

        /// <summary>
        /// Сортировка пакетов с учётом warp-around сдвига.
        /// Если есть номера близкие к 0 или ushort.MaxValue, то нужно сдвинуть эти номер на диапазон номеров к границе.
        /// </summary>
        public static void SortBySeq(List<IRTPPacket> packets)
        {
            // Sequence numbers are wrapping only when values sit near both ends of the range at
            // once. Then the numbers below 255 are moved past 65535, so 65535, 0, 1 sorts as
            // 65535, 65536, 65537.
            bool hasSeqShift = packets.Exists(p => p.SequenceNumber < 255) && packets.Exists(p => p.SequenceNumber > 65280);

            packets.Sort((x, y) => seqNumberWithShift(x.SequenceNumber, hasSeqShift).CompareTo(seqNumberWithShift(y.SequenceNumber, hasSeqShift)));
        }

        /// <summary>
        /// Проверка наличия пробелов в последовательности номеров.
        /// Если есть номера близкие к 0 или ushort.MaxValue, то нужно сдвинуть эти номер на диапазон номеров к границе.
        /// </summary>
        public static bool HasGapsBySeq(List<IRTPPacket> packets)
        {
            bool hasSeqShift = packets.Exists(p => p.SequenceNumber < 255) && packets.Exists(p => p.SequenceNumber > 65280);

            // The caller's list is sorted in place as a side effect.
            packets.Sort((x, y) => seqNumberWithShift(x.SequenceNumber, hasSeqShift).CompareTo(seqNumberWithShift(y.SequenceNumber, hasSeqShift)));

            for (int i = 1; i < packets.Count; i++)
            {
                // Duplicate sequence numbers also count as a gap here, because n + 1 != n.
                if (seqNumberWithShift(packets[i - 1].SequenceNumber, hasSeqShift) + 1 != seqNumberWithShift(packets[i].SequenceNumber, hasSeqShift))
                    return true;
            }

            return false;
        }

        private static uint seqNumberWithShift(ushort sequenceNumber, bool hasShift)
        {
            if (hasShift && sequenceNumber < 255)
                return (uint)sequenceNumber + 65536;

            return sequenceNumber;
        }
    }
}
