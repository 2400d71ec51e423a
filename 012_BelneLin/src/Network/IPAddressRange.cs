namespace BelneLin.Network {
    public sealed class IPAddressRange {
        readonly byte[] m_network;
        readonly int m_prefixLength;
        /// <summary>
        /// The trimmed input text, which ToString returns unchanged.
        /// </summary>
        readonly string m_text;

        IPAddressRange(byte[] network, int prefixLength, string text) {
            this.m_network = network;
            this.m_prefixLength = prefixLength;
            this.m_text = text;
        }
        public static IPAddressRange Parse(string text) {
            IPAddressRange range;
            string error;
            if (TryParse(text, out range, out error)) { return range; }
            throw new System.FormatException(error);
        }
        public static bool TryParse(string text, out IPAddressRange range, out string error) {
            range = null;
            error = null;
            // Null and whitespace-only input both lead to the empty-address error.
            string value = (text ?? string.Empty).Trim();
            if (value.Length == 0) {
                error = "An empty address.";
                return false;
            }
            int slash = value.IndexOf('/');
            System.Net.IPAddress addr;
            if (!System.Net.IPAddress.TryParse(slash < 0 ? value : value.Substring(0, slash), out addr)) {
                error = "Not an IP address: '" + value + "'.";
                return false;
            }
            addr = Normalize(addr);
            byte[] bytes = addr.GetAddressBytes();
            // Without a slash the prefix is the full length (32 or 128 bits), so the range covers
            // a single address.
            int maxPrefix = bytes.Length * 8, prefix = maxPrefix;
            if (slash >= 0) {
                // NumberStyles.None rejects signs and spaces, so "/-1" and "/ 8" fail; anything
                // above the full length fails too.
                if (!int.TryParse(value.Substring(slash + 1), System.Globalization.NumberStyles.None,
                        System.Globalization.CultureInfo.InvariantCulture, out prefix) || prefix > maxPrefix) {
                    error = "Not a prefix length from 0 to " + maxPrefix + ": '" + value + "'.";
                    return false;
                }
            }
            range = new IPAddressRange(Mask(bytes, prefix), prefix, value);
            return true;
        }
        public bool Contains(System.Net.IPAddress address) {
            if (address == null) { return false; }
            byte[] bytes = Normalize(address).GetAddressBytes();
            // An IPv4 address never matches an IPv6 range, or the reverse, because the byte
            // lengths differ.
            if (bytes.Length != m_network.Length) { return false; }
            byte[] masked = Mask(bytes, m_prefixLength);
            for (int i = 0; i < masked.Length; i++) {
                if (masked[i] != m_network[i]) { return false; }
            }
            return true;
        }
        public override string ToString() {
            return m_text;
        }
        /// <summary>
        /// Maps ::ffff:a.b.c.d to a.b.c.d so that such addresses match IPv4 ranges.
        /// </summary>
        static System.Net.IPAddress Normalize(System.Net.IPAddress address) {
            return address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6
                && address.IsIPv4MappedToIPv6 ? address.MapToIPv4() : address;
        }
        /// <summary>
        /// Keeps the top prefixLength bits and clears the rest. For /20 on IPv4, bytes 0 and 1 keep
        /// all 8 bits. Byte 2 keeps 4 bits: 255 &lt;&lt; 4 leaves 0xF0 in the low byte used by the
        /// AND. Byte 3 keeps none.
        /// </summary>
        static byte[] Mask(byte[] bytes, int prefixLength) {
            byte[] result = new byte[bytes.Length];
            for (int i = 0; i < bytes.Length; i++) {
                int bits = System.Math.Max(0, System.Math.Min(8, prefixLength - i * 8));
                int mask = bits == 0 ? 0 : 255 << (8 - bits);
                result[i] = (byte)(bytes[i] & mask);
            }
            return result;
        }
    }
}
