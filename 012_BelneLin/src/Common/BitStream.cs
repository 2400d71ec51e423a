/*
 * Reads values of any bit width, most significant bit first, from a byte array that starts at a
 * byte offset and is bounded by a bit length. The cursor is a byte index into the array plus a bit
 * offset inside that byte. Every read goes through readByteLeftShift, which takes up to 8 bits and
 * advances the cursor. ReadByte and the wider integer readers right-align the bits they read,
 * while ReadBytes keeps each chunk left-aligned.
 */
using System;
using System.IO;
using System.Linq;

namespace BelneLin.Common {
    public class BitStream
    {
        // 内部缓冲区
        private readonly byte[] m_innerBuffer;

        // 起始偏移
        private int m_startOffset;

        // 总长度 以bit为单位
        private int m_bitLength;

        // 当前流相对于原始流的字节偏移
        private int m_byteOffset;

        // 当前流字节内的bit偏移,从左开始
        private int m_bitOffset;
        public int Position
        {
            get
            {
                // Bits consumed since the start offset, e.g. start 2, byte 5, bit 3 gives
                // (5-2)*8+3 = 27.
                return (m_byteOffset - m_startOffset) * 8 + m_bitOffset;
            }

            set
            {
                if (value < 0 || value > Length)
                {
                    throw new ArgumentOutOfRangeException();
                }

                // Setting 27 moves to byte start+3, bit 3; a value equal to Length is allowed and
                // marks the end of the stream.
                m_byteOffset = m_startOffset + value / 8;
                m_bitOffset = value % 8;
            }
        }

        public int Length
        {
            get
            {
                return m_bitLength;
            }

            set
            {
                // The limit is the number of bits between the start offset and the end of the
                // buffer.
                if (value < 0 || value > (m_innerBuffer.Length - m_startOffset) * 8)
                {
                    throw new ArgumentOutOfRangeException();
                }

                m_bitLength = value;
                // If Length shrinks below the cursor, the cursor is pulled back to the new end.
                if (Position > Length)
                {
                    Position = Length;      // avoid byte aligning.
                }
            }
        }

        // 构造器一 传入字节数组
        public BitStream(byte[] buffer)
            : this(buffer, 0, buffer.Length * 8)
        {
        }

        // 构造器二 传入字节数组及偏移量
        public BitStream(byte[] buffer, int offset, int bitLength)
        {
            m_innerBuffer = buffer;
            m_bitLength = bitLength;

            m_startOffset = offset;
            m_byteOffset = offset;
            m_bitOffset = 0;
            // The check runs after the fields are assigned, so an offset past the buffer end gives
            // a negative limit and throws.
            if (m_bitLength < 0 || m_bitLength > (m_innerBuffer.Length - m_startOffset) * 8)
            {
                throw new ArgumentOutOfRangeException();
            }
        }

        // 返回8bit左移后的值
        private byte readByteLeftShift(int bitCount)
        {
            if (Position + bitCount > Length)
            {
                throw new EndOfStreamException();
            }

            // 从左开始读取的值,例如m_bitOffset=2 bitCount=3
            byte rt = (byte)(m_innerBuffer[m_byteOffset] << m_bitOffset);
            // 已经读取位数大于8
            if (m_bitOffset + bitCount > 8)
            {
                // 读取下一个字节的左侧数据
                rt |= (byte)(m_innerBuffer[m_byteOffset + 1] >> (8 - m_bitOffset));
            }

            m_bitOffset += bitCount;
            // Crossing a byte boundary moves to the next byte and keeps only the leftover bit
            // offset.
            if (m_bitOffset >= 8)
            {
                m_byteOffset++;
                m_bitOffset %= 8;
            }
            return rt;
        }

        // 传入读取位数bitCount 返回8bit的数据
        public byte ReadByte(int bitCount)
        {
            if (bitCount < 0 || bitCount > 8)
            {
                throw new ArgumentOutOfRangeException();
            }

            // The shift moves the requested top bits to the bottom, e.g. 3 bits end up in
            // positions 2..0; a count of 0 gives 0.
            return (byte)(readByteLeftShift(bitCount) >> (8 - bitCount));
        }

        // 传入读取位数bitCount 返回16bit的数据
        public ushort ReadUInt16(int bitCount)
        {
            if (bitCount < 0 || bitCount > 16)
            {
                throw new ArgumentOutOfRangeException();
            }
        
            ushort rt = 0;
            while (bitCount > 0)
            {
                // Chunks of at most 8 bits are joined big-endian, e.g. 12 bits read as 8 then 4,
                // giving first<<4 | second.
                int read = Math.Min(8, bitCount);
                rt <<= read;
                rt |= this.ReadByte(read);
                bitCount -= read;
            }
        
            return rt;
        }

        // 传入读取位数bitCount 返回32bit的数据
        public uint ReadUInt32(int bitCount)
        {
            if (bitCount < 0 || bitCount > 32)
            {
                throw new ArgumentOutOfRangeException();
            }

            uint rt = 0;
            while (bitCount > 0)
            {
                int read = Math.Min(8, bitCount);
                rt <<= read;
                rt |= this.ReadByte(read);
                bitCount -= read;
            }

            return rt;
        }

        // 传入读取位数bitCount 返回64bit的数据
        public ulong ReadUInt64(int bitCount)
        {
            if (bitCount < 0 || bitCount > 64)
            {
                throw new ArgumentOutOfRangeException();
            }

            ulong rt = 0;
            while (bitCount > 0)
            {
                int read = Math.Min(8, bitCount);
                rt <<= read;
                rt |= this.ReadByte(read);
                bitCount -= read;
            }

            return rt;
        }

        // 传入读取位数bitCount 返回byte数组
        public byte[] ReadBytes(int bitCount)
        {
            // 计算出返回的字节数组大小
            byte[] rt = new byte[(bitCount + 7) / 8];

            // 从第一个字节开始
            int index = 0;
            while (bitCount > 0)
            {
                // 本次读取的位数,最多8位
                int read = Math.Min(8, bitCount);
                // Each chunk stays left-aligned, so a partial last byte holds its bits at the top.
                byte b = this.readByteLeftShift(read);
                // For a partial chunk, bits read past the requested count are cleared, e.g. 3 bits
                // keep the top 3 and zero the low 5.
                if (read < 8)
                {
                    // 清除低位中不属于本次读取的数据
                    b = (byte)((b >> (8 - read)) << (8 - read));
                }
                rt[index] = b;
                index++;
                bitCount -= read;
            }

            return rt;
        }
    }
}
