namespace GALVETIX.License.UsbKey.Client
{
    /// <summary>
    /// The Raiden block cipher (64-bit blocks, 128-bit key, 16 rounds) used by the key to encrypt its
    /// replies, chained block to block (CBC) from the nonce.
    /// </summary>
    public static class RaidenCipher
    {
        private const int c_rounds = 16;

        /// <summary>
        /// Deciphers <paramref name="length"/> bytes from <paramref name="offset"/>: each whole 8-byte
        /// block (two little-endian words) is deciphered and XORed with the previous cipher block, the
        /// first with (nonce, nonce). A tail shorter than a block is copied unchanged.
        /// </summary>
        public static byte[] RaidenDecipherB(byte[] data, int offset, int length, uint[] keys, uint nonce)
        {
            var result = new byte[length];
            var subkeys = subKeys(keys);
            uint prev0 = nonce, prev1 = nonce;
            int pos = 0;
            for (; pos + 8 <= length; pos += 8)
            {
                uint c0 = SwiftFormatter.ReadLeUInt32(data, offset + pos), c1 = SwiftFormatter.ReadLeUInt32(data, offset + pos + 4);
                uint b0 = c0, b1 = c1;
                for (int i = c_rounds - 1; i >= 0; i--)
                {
                    b1 -= ((subkeys[i] + b0) << 9) ^ ((subkeys[i] - b0) ^ ((subkeys[i] + b0) >> 14));
                    b0 -= ((subkeys[i] + b1) << 9) ^ ((subkeys[i] - b1) ^ ((subkeys[i] + b1) >> 14));
                }
                writeLe(result, pos, b0 ^ prev0);
                writeLe(result, pos + 4, b1 ^ prev1);
                prev0 = c0;
                prev1 = c1;
            }
            for (; pos < length; pos++)
                result[pos] = data[offset + pos];
            return result;
        }

        private static uint[] subKeys(uint[] keys)
        {
            uint[] k = { keys[0], keys[1], keys[2], keys[3] };
            var subkeys = new uint[c_rounds];
            for (int i = 0; i < c_rounds; i++)
                subkeys[i] = k[i % 4] = (k[0] + k[1]) + ((k[2] + k[3]) ^ (k[0] << (int)k[2]));
            return subkeys;
        }

        private static void writeLe(byte[] data, int offset, uint value)
        {
            for (int i = 0; i < 4; i++)
                data[offset + i] = (byte)(value >> (8 * i));
        }
    }
}
