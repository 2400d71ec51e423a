/*
 * Runs a Secure Remote Password handshake over a stream, with one side acting as client and the
 * other as server. The client sends A, the server answers with salt and B, the client sends proof
 * M, and the server checks it and replies with HAMK, which the client checks in turn. Every
 * message is a sequence of fragments, each with a 16-bit big-endian length prefix
 * (writeBytes/readBytes). Numbers cross the wire and enter hashes as unsigned big-endian bytes
 * (IB/BI), and most hash inputs are left-padded to NL/8 bytes by IBP so both sides hash identical
 * bytes. CreateVerifier produces the salt and verifier the server method expects.
 */
using System;
using System.IO;
using System.Numerics;
using System.Text;
using System.Threading.Tasks;
using System.Security.Cryptography;
using BelneLin.Exceptions;
using BelneLin.Properties;
using BelneLin.Common;

namespace BelneLin.Security
{
    /// <summary>
    /// Secure Remote Password (SRP) authentication implementation for stream.
    /// </summary>
    public class SrpAuthStream : IDisposable
    {
        private Stream m_stream;
        /// <summary>
        /// Always overwritten by the constructor; it only decides whether Dispose also disposes
        /// m_stream.
        /// </summary>
        private bool m_leaveInnerStreamOpen = true;
        private BinaryReader m_br;
        private BinaryWriter m_bw;
        private bool m_authenticated;

        /// <summary>
        /// Modulus for all ModPow calls; its byte length must not exceed NL/8 or IBP stops padding
        /// it.
        /// </summary>
        private static readonly BigInteger N = BI(ConverterString.HexToArray("EEAF0AB9 ADB38DD6 9C33F80A FA8FC5E8 60726187 75FF3C0B 9EA2314C 9C256576 D674DF74 96EA81D3 383B4813 D692C6E0 E0D5D8E2 50B98BE4 8E495C1D 6089DAD1 5DC7D7B4 6154D6B6 CE8EF4AD 69B15D49 82559B297BCF1885 C529F566 660E57EC 68EDBC3C 05726CC0 2FD4CBF4 976EAA9AFD5138FE 8376435B 9FC61D2F C0EB06E3".Replace(" ", "")));
        private static readonly BigInteger g = new BigInteger(2);
        /// <summary>
        /// IBP pads to NL / 8 = 128 bytes.
        /// </summary>
        private const int NL = 1024; // bits length

        public SrpAuthStream(Stream stream, bool leaveInnerStreamOpen = true)
        {
            m_stream = stream;
            m_leaveInnerStreamOpen = leaveInnerStreamOpen;
            // Reader and writer are opened with leaveOpen true, so disposing them never closes the
            // stream; Dispose handles that separately.
            m_br = new BinaryReader(stream, Encoding.UTF8, true);
            m_bw = new BinaryWriter(stream, Encoding.UTF8, true);
        }

        public void Dispose()
        {
            m_br?.Dispose();
            m_bw?.Dispose();

            if (!m_leaveInnerStreamOpen)
            {
                try
                {
                    m_stream?.Dispose();
                }
                catch
                {
                    // ignored
                }
                m_stream = null;
            }
        }

        public bool IsAuthenticated { get => m_authenticated; }

        public void AuthenticateAsClient(string username, string password)
        {
            // Lowercased here and in CreateVerifier, so both hash the same "username:password"
            // bytes.
            username = username.ToLowerInvariant();

            // k = H(pad(N), pad(g)), recomputed identically on the server side.
            BigInteger k = H(IBP(N), IBP(g));
            BigInteger a = randomBigInt();
            BigInteger A = BigInteger.ModPow(g, a, N);

            // First message of the handshake; the server's readBytes at the start of
            // AuthenticateAsServer consumes it.
            writeBytes(IB(A));

            // The server sends salt and B in one writeBytes call as two fragments, so two reads
            // are needed in this order.
            byte[] salt = readBytes();
            BigInteger B = BI(readBytes());

            // x = H(salt, H1(user:pass)) must match the derivation in CreateVerifier, or the
            // server's verifier g^x will not agree.
            BigInteger x = H(salt, H1(Encoding.UTF8.GetBytes(username + ":" + password)));
            BigInteger u = H(IBP(A), IBP(B));
            BigInteger gx = BigInteger.ModPow(g, x, N);

            BigInteger S_first;
            BigInteger t1 = k * gx % N;
            // C# % keeps the sign of the dividend, so B - k*g^x can give a negative remainder;
            // adding N moves it into 0..N-1 before ModPow.
            BigInteger t2 = (B - t1) % N; // SRP operate in GF(p) -- keep it positive
            if (t2.Sign < 0)
            {
                t2 += N;
            }
            // Exponent a + u*x is left unreduced; ModPow accepts any non-negative exponent.
            BigInteger t3 = a + u * x;
            S_first = BigInteger.ModPow(t2, t3, N);

            // The session key is hashed from the padded shared secret, then padded again via
            // IBP(K) inside M and HAMK.
            BigInteger K = H(IBP(S_first));
            byte[] M = H1(IBP(A), IBP(B), IBP(K));

            writeBytes(M);

            byte[] HAMK = readBytes();

            byte[] hamk1 = H1(IBP(A), M, IBP(K));

            // HAMK proves the server derived the same K; on mismatch m_authenticated stays false.
            if (!compare(HAMK, hamk1))
            {
                throw new NSException(ExceptionCodes.InvalidAuthorization, Resources.Error_AuthorizationError);
            }

            m_authenticated = true;
        }

        /// <summary>
        /// Runs the synchronous handshake on a thread-pool thread; exceptions surface through the
        /// returned Task.
        /// </summary>
        public Task AuthenticateAsClientAsync(string username, string password)
        {
            return Task.Run(() =>
            {
                AuthenticateAsClient(username, password);
            });
        }

        /// <summary>
        /// Authorizate as SRP server
        /// </summary>
        /// <param name="solt"></param>
        /// <param name="verifier"></param>
        public void AuthenticateAsServer(byte[] solt, byte[] verifier)
        {
            BigInteger v = BI(verifier);

            BigInteger k = H(IBP(N), IBP(g));

            // A is read as an unsigned big-endian number, so it is never negative.
            BigInteger A = BI(readBytes());

            // An A that is a multiple of N would make S zero whatever the password, so it is
            // rejected before any reply is sent.
            if ((A % N).IsZero)
            {
                throw new NSException(ExceptionCodes.InvalidAuthorization, Resources.Error_AuthorizationError);
            }

            BigInteger b = randomBigInt();
            BigInteger kv = k * v % N;

            BigInteger gb = BigInteger.ModPow(g, b, N);
            // B = (k*v + g^b) mod N; the client later subtracts k*g^x to recover g^b.
            BigInteger B = (kv + gb) % N;
            writeBytes(solt, IB(B));

            BigInteger u = H(IBP(A), IBP(B));

            BigInteger vu = BigInteger.ModPow(v, u, N);
            // S = (A * v^u)^b mod N equals the client's (B - k*g^x)^(a + u*x) when the passwords
            // match.
            BigInteger t4 = A * vu % N;
            if (t4.Sign < 0)
            {
                t4 += N;
            }
            BigInteger S_second = BigInteger.ModPow(t4, b, N);

            BigInteger K = H(IBP(S_second));

            // M must be read after B is sent, as the client computes it only after receiving salt
            // and B.
            byte[] M = readBytes();

            byte[] M1 = H1(IBP(A), IBP(B), IBP(K));
            // HAMK hashes the received M, so it is only sent after M matches M1.
            byte[] HAMK = H1(IBP(A), M, IBP(K));

            if (!compare(M, M1))
            {
                throw new NSException(ExceptionCodes.InvalidAuthorization, Resources.Error_AuthorizationError);
            }

            writeBytes(HAMK);

            m_authenticated = true;
        }

        /// <summary>
        /// Thread-pool wrapper like AuthenticateAsClientAsync.
        /// </summary>
        public Task AuthenticateAsServerAsync(byte[] solt, byte[] verifier)
        {
            return Task.Run(() =>
            {
                AuthenticateAsServer(solt, verifier);
            });
        }

        /// <summary>
        /// Create SRP verifier
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static (byte[] salt, byte[] verifier) CreateVerifier(string username, string password)
        {
            username = username.ToLowerInvariant();

            // A fresh 16-byte random salt per call, so two verifiers for the same credentials
            // differ.
            byte[] salt = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(salt);
            }

            byte[] up = Encoding.UTF8.GetBytes(username + ":" + password);
            BigInteger x = H(salt, H1(up));

            // v = g^x mod N is returned as unsigned big-endian bytes, the form BI reads back in
            // AuthenticateAsServer.
            BigInteger v = BigInteger.ModPow(g, x, N);

            return (salt, IB(v));
        }

        /// <summary>
        /// Write data as stream fragments
        /// </summary>
        /// <param name="d"></param>
        private void writeBytes(params byte[][] d)
        {
            int length = 0;
            foreach (var arr in d)
            {
                // Each array costs its length plus a 2-byte prefix; the length is cast to ushort,
                // so each array must be at most 65535 bytes.
                length += arr.Length + 2; // 2 = fragment length
            }

            byte[] dn = new byte[length];
            int l = 0;
            foreach (var arr in d)
            {
                ConverterBinaryBE.WriteUInt16(dn, l, (ushort)arr.Length);
                Buffer.BlockCopy(arr, 0, dn, l + 2, arr.Length);
                l += arr.Length + 2;
            }

            // The whole message goes out in one write and is flushed so the peer's blocking read
            // can proceed.
            m_bw.Write(dn);
            m_bw.Flush();
        }

        /// <summary>
        /// Read data as stream fragment
        /// </summary>
        /// <returns></returns>
        private byte[] readBytes()
        {
            // Reads the 2-byte big-endian length written by writeBytes, then that many bytes as
            // one fragment.
            int blen = ConverterBinaryBE.ReadUInt16(m_br.ReadBytes(2), 0);
            return m_br.ReadBytes(blen);
        }

        /// <summary>
        /// Custom hash function implementation, construct a number from an array of bytes.
        /// </summary>
        /// <param name="arrays"></param>
        /// <returns></returns>
        private static BigInteger H(params byte[][] arrays)
        {
            return BI(H1(arrays));
        }

        /// <summary>
        /// SHA1 hash from byte array
        /// </summary>
        /// <param name="arrays"></param>
        /// <returns></returns>
        private static byte[] H1(params byte[][] arrays)
        {
            byte[] data;
            // A single array is hashed as is; several are concatenated in argument order, so H1(a,
            // b) hashes a followed by b.
            if (arrays.Length == 1)
            {
                data = arrays[0];
            }
            else
            {
                int length = 0;
                foreach (var bytes in arrays)
                {
                    length += bytes.Length;
                }

                data = new byte[length];
                int l = 0;
                foreach (var arr in arrays)
                {
                    Buffer.BlockCopy(arr, 0, data, l, arr.Length);
                    l += arr.Length;
                }
            }

            using (var sha = SHA1.Create())
            {
                // SHA-1 gives 20 bytes, so H yields values below 2^160.
                return sha.ComputeHash(data);
            }
        }

        private static byte[] IBP(BigInteger value)
        {
            // Left-pads with zeros to 128 bytes; for example a 1-byte g becomes 127 zeros followed
            // by 0x02, and longer values are returned unchanged.
            const int l = NL / 8;
            byte[] ibValue = IB(value);
            if (ibValue.Length < l)
            {
                byte[] a = new byte[l];
                Buffer.BlockCopy(ibValue, 0, a, l - ibValue.Length, ibValue.Length);
                return a;
            }
            return ibValue;
        }

        /// <summary>
        /// Correct represantation BigInteger to byte array
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static byte[] IB(BigInteger value)
        {
            // ToByteArray is little-endian two's complement and may add a trailing 0x00 sign byte;
            // one such byte is dropped before reversing. Example: 128 gives [0x80, 0x00], trimmed
            // to [0x80]; zero stays [0x00].
            byte[] r = value.ToByteArray();
            int l = r.Length;
            if (l > 1 && r[l - 1] == 0)
            {
                l--;
            }

            byte[] result = new byte[l];
            for (int i = 0; i < l; i++)
            {
                result[i] = r[l - 1 - i];
            }
            return result;
        }

        /// <summary>
        /// Correct represantation byte array to BigInteger
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static BigInteger BI(byte[] value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (value.Length == 0)
            {
                return BigInteger.Zero;
            }

            // An extra zero byte at the little-endian top keeps the result non-negative. Example:
            // [0x80] becomes [0x80, 0x00], read as 128 rather than -128.
            int l = value.Length;
            if (value[0] != 0)
            {
                l += 1;
            }

            byte[] arr = new byte[l];
            for (int i = 0; i < value.Length; i++)
            {
                arr[i] = value[value.Length - 1 - i];
            }
            return new BigInteger(arr);
        }

        /// <summary>
        /// Create random BigInteger
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private static BigInteger randomBigInt(int bytes = 32)
        {
            // The array has one byte more than is filled; BI still reads it as an unsigned
            // big-endian value.
            byte[] arr = new byte[bytes + 1];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(arr, 0, bytes);
            }
            return BI(arr);
        }

        /// <summary>
        /// Compare value of 2 byte arrays
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <returns></returns>
        private static bool compare(byte[] value1, byte[] value2)
        {
            // Arrays of different lengths are unequal, which covers a short fragment read at end
            // of stream.
            if (value1.Length != value2.Length)
            {
                return false;
            }

            for (int i = 0; i < value1.Length; i++)
            {
                if (value1[i] != value2[i])
                {
                    return false;
                }
            }

            return true;
        }
    }
}
