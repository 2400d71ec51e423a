using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BelneLin.Common;
using BelneLin.Network;
using BelneLin.Network.Client;
using BelneLin.Network.Server;
using BelneLin.Security;
using Xunit;

namespace BelneLin.Tests
{
    public class NetworkTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        internal static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static byte[] Pattern(int length) => Enumerable.Range(0, length).Select(i => (byte)(i * 7 % 251 + 1)).ToArray();

        private static byte[] ErrorPayload(ushort code, string message)
        {
            var memory = new MemoryStream();
            var writer = new BinaryWriter(memory);
            writer.Write(code);
            writer.Write(message);
            return memory.ToArray();
        }

        /// <summary>
        /// The server answers a request by echoing it reversed under the same request id; a
        /// request starting with 0 gets a ServerError reply instead. Handlers run off the receive
        /// thread, as the server's users must for AuthenticateClient.
        /// </summary>
        private static void Serve(INetworkServer server, Func<NetworkCommand, byte[]> extra = null)
        {
            server.ServerDataRecieved += (s, e) =>
            {
                var cmd = e.Command;
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    byte[] reply = extra?.Invoke(cmd);
                    if (reply != null)
                        server.SendMessage(reply, cmd.RequestID, CommandEnum.Answer, cmd.ClientID);
                    else if (cmd.Data.Length > 0 && cmd.Data[0] == 0)
                        server.SendMessage(ErrorPayload((ushort)Exceptions.ExceptionCodes.ServiceNotFound, "no service"), cmd.RequestID, CommandEnum.ServerError, cmd.ClientID);
                    else
                        server.SendMessage(Enumerable.Reverse(cmd.Data).ToArray(), cmd.RequestID, CommandEnum.Answer, cmd.ClientID);
                });
            };
        }

        [Fact]
        public void TcpRequestReply_BigPayloadsEncryptedAndCompressed_ServerErrorReachesCaller()
        {
            int port = FreePort();
            using (var server = new TcpNetworkServer(10, new NetworkCrypter()) { EncryptData = true })
            using (var client = new TcpNetworkClient(new NetworkCrypter()))
            {
                Serve(server);
                server.Start(port);
                client.Connect(new NetworkConnectionParam("127.0.0.1", port));
                Assert.Equal(ClientStatus.Connected, client.Status);

                foreach (int length in new[] { 10, 5000 })
                {
                    byte[] payload = Pattern(length);
                    NetworkCommand reply = client.SendMessageWithSyncAnswer(payload, CommandEnum.ServerConfig, Wait);
                    Assert.Equal(CommandEnum.Answer, reply.Command);
                    Assert.NotEqual(0, reply.RequestID);
                    Assert.Equal(Enumerable.Reverse(payload), reply.Data);
                }

                NetworkCommand error = client.SendMessageWithSyncAnswer(new byte[] { 0 }, CommandEnum.ServerConfig, Wait);
                Assert.Equal(CommandEnum.ServerError, error.Command);
                var reader = new BinaryReader(new MemoryStream(error.Data));
                Assert.Equal((ushort)Exceptions.ExceptionCodes.ServiceNotFound, reader.ReadUInt16());
                Assert.Equal("no service", reader.ReadString());
            }

            // A message the server sends while the client is still connecting does not stop the
            // client from reading the replies that follow.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var done = new ManualResetEventSlim();
            ThreadPool.QueueUserWorkItem(_ =>
            {
                using (var peer = listener.AcceptTcpClient())
                {
                    var stream = peer.GetStream();
                    byte[] frame = new byte[11];
                    ConverterBinaryLE.WriteUInt32(frame, 0, 1);
                    ConverterBinaryLE.WriteUInt32(frame, 6, (uint)CommandEnum.ServerState);
                    stream.Write(frame, 0, frame.Length);
                    byte[] header = ReadExactly(stream, 10);
                    byte[] body = ReadExactly(stream, (int)ConverterBinaryLE.ReadUInt32(header, 0));
                    ConverterBinaryLE.WriteUInt32(header, 6, (uint)CommandEnum.Answer);
                    stream.Write(header, 0, header.Length);
                    stream.Write(body, 0, body.Length);
                    done.Wait(Wait);
                }
            });
            try
            {
                using (var client = new TcpNetworkClient(new NetworkCrypter()))
                {
                    client.Connect(new NetworkConnectionParam("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
                    Assert.Equal(CommandEnum.Answer, client.SendMessageWithSyncAnswer(new byte[] { 5 }, CommandEnum.ServerConfig, Wait)?.Command);
                }
            }
            finally
            {
                done.Set();
                listener.Stop();
            }
        }

        [Fact]
        public void TcpWireFrame_EchoesRequestId_SetsEncryptAndCompressFlagsFrom1024Bytes()
        {
            int port = FreePort();
            using (var server = new TcpNetworkServer(10, new NetworkCrypter()) { EncryptData = true })
            using (var socket = new TcpClient())
            {
                Serve(server);
                server.Start(port);
                socket.Connect(IPAddress.Loopback, port);
                var stream = socket.GetStream();
                foreach (int length in new[] { 1000, 1100 })
                {
                    byte[] payload = Pattern(length);
                    byte[] frame = new byte[10 + length];
                    ConverterBinaryLE.WriteUInt32(frame, 0, (uint)length);
                    ConverterBinaryLE.WriteUInt16(frame, 4, 0x1234);
                    ConverterBinaryLE.WriteUInt32(frame, 6, (uint)CommandEnum.ServerState);
                    Buffer.BlockCopy(payload, 0, frame, 10, length);
                    stream.Write(frame, 0, frame.Length);

                    byte[] header = ReadExactly(stream, 10);
                    uint command = ConverterBinaryLE.ReadUInt32(header, 6);
                    Assert.Equal((ushort)0x1234, ConverterBinaryLE.ReadUInt16(header, 4));
                    Assert.Equal((uint)CommandEnum.Answer, command & 0x0FFFFFFF);
                    Assert.True((command & 0x80000000) != 0);
                    Assert.Equal(length >= 1024, (command & 0x40000000) != 0);
                    byte[] body = ReadExactly(stream, (int)ConverterBinaryLE.ReadUInt32(header, 0));
                    if (length >= 1024)
                        body = new DeflateStream(new MemoryStream(body), CompressionMode.Decompress).ReadAllBytes();
                    Assert.Equal(Enumerable.Reverse(payload), new NetworkCrypter().Decrypt(body));
                }
            }
        }

        [Fact]
        public void UdpRequestReply_LongMessagesTravelInParts()
        {
            int port = FreePort();
            using (var server = new UdpNetworkServer(10, new NetworkCrypter(), true) { EncryptData = true })
            using (var client = new UdpNetworkClient(new NetworkCrypter()))
            {
                Serve(server);
                server.Start(new IPEndPoint(IPAddress.Loopback, port));
                client.Connect(new NetworkConnectionParam("127.0.0.1", port));
                foreach (int length in new[] { 100, 40000 })
                {
                    byte[] payload = Enumerable.Range(0, length).Select(i => (byte)(new Random(i).Next(255) + 1)).ToArray();
                    NetworkCommand reply = client.SendMessageWithSyncAnswer(payload, CommandEnum.ServerConfig, Wait);
                    Assert.Equal(Enumerable.Reverse(payload), reply.Data);
                }
                Assert.Equal(1, server.ConnectedClientsCount);
            }
        }

        [Fact]
        public void IPNetServer_EncryptsOverTcp_AndFindsItsUdpClients()
        {
            int port = FreePort();
            using (var server = new IPNetNetworkServer(10, new NetworkCrypter()) { EncryptData = true })
            using (var udp = new UdpNetworkClient(new NetworkCrypter()))
            using (var tcp = new TcpClient())
            {
                Serve(server, cmd => cmd.Command == CommandEnum.ServerConfig ? new[] { (byte)(server.PingClient(cmd.ClientID) ? 1 : 0) } : null);
                int statusChanges = 0;
                server.StatusChanged += (s, e) => Interlocked.Increment(ref statusChanges);
                server.Start(new IPEndPoint(IPAddress.Loopback, port));
                Assert.True(statusChanges > 0);
                udp.Connect(new NetworkConnectionParam("127.0.0.1", port));
                Assert.Equal(1, udp.SendMessageWithSyncAnswer(new byte[] { 1 }, CommandEnum.ServerConfig, Wait).Data[0]);

                tcp.Connect(IPAddress.Loopback, port);
                byte[] frame = new byte[11];
                ConverterBinaryLE.WriteUInt32(frame, 0, 1);
                ConverterBinaryLE.WriteUInt32(frame, 6, (uint)CommandEnum.ServerState);
                frame[10] = 1;
                tcp.GetStream().Write(frame, 0, frame.Length);
                Assert.True((ConverterBinaryLE.ReadUInt32(ReadExactly(tcp.GetStream(), 10), 6) & 0x80000000) != 0);   // encrypted
            }
        }

        [Fact]
        public void TcpDisconnect_FailsTheWaitingCaller_AndUnansweredRequestTimesOut()
        {
            int port = FreePort();
            var server = new TcpNetworkServer(10, new NetworkCrypter());
            using (var client = new TcpNetworkClient(new NetworkCrypter()))
            {
                server.Start(port);
                client.Connect(new NetworkConnectionParam("127.0.0.1", port));
                Assert.Null(client.SendMessageWithSyncAnswer(new byte[] { 1 }, CommandEnum.ServerState, TimeSpan.FromMilliseconds(300)));
                ThreadPool.QueueUserWorkItem(_ => { Thread.Sleep(300); server.Dispose(); });
                Assert.ThrowsAny<Exception>(() => client.SendMessageWithSyncAnswer(new byte[] { 1 }, CommandEnum.ServerState, Wait));
                Assert.Throws<Exceptions.NetworkException>(() => client.SendMessage(new byte[] { 1 }, CommandEnum.ServerState));
            }
        }

        [Fact]
        public void Authentication_SrpProvesThePassword_WrongPasswordFails()
        {
            int port = FreePort();
            string stored = new AuthCredentialsSrp("Operator", "secret").ToString();
            using (var server = new TcpNetworkServer(10, new NetworkCrypter()))
            using (var client = new TcpNetworkClient(new NetworkCrypter()))
            {
                Serve(server, cmd =>
                {
                    bool ok = server.AuthenticateClient(cmd.ClientID, "operator", stored, AuthMethods.RalreNex, out SystemPrincipalInfo user, out string error);
                    return new[] { (byte)(ok ? 1 : 0) };
                });
                server.Start(port);
                client.Connect(new NetworkConnectionParam("127.0.0.1", port));
                client.SetCredentials("operator", "secret");
                Assert.Equal(1, client.SendMessageWithSyncAnswer(new byte[0], CommandEnum.cmdLogonClient, Wait).Data[0]);
                client.SetCredentials("operator", "wrong");
                Assert.Equal(0, client.SendMessageWithSyncAnswer(new byte[0], CommandEnum.cmdLogonClient, Wait).Data[0]);
            }
        }

        [Fact]
        public void Authentication_MfaAsksTheApplicationForTheCode()
        {
            int port = FreePort();
            string stored = new AuthCredentialsMfa("482913", string.Empty, TimeSpan.FromSeconds(10)).ToString();
            using (var server = new TcpNetworkServer(10, new NetworkCrypter()))
            using (var client = new TcpNetworkClient(new NetworkCrypter()))
            {
                Serve(server, cmd =>
                {
                    bool ok = server.AuthenticateClient(cmd.ClientID, "operator", stored, AuthMethods.Mfa, out SystemPrincipalInfo user, out string error);
                    return new[] { (byte)(ok ? 1 : 0) };
                });
                string[] codes = { "111111", "482913" };
                int asked = 0;
                client.ClientAuthRequest += (s, e) =>
                {
                    Assert.Equal(AuthMethods.OneTimeCode, e.AuthMethod);
                    e.Accepted = true;
                    string code = codes[asked++];
                    ThreadPool.QueueUserWorkItem(_ => client.SetCredentials(AuthMethods.Mfa, code));
                };
                server.Start(port);
                client.Connect(new NetworkConnectionParam("127.0.0.1", port));
                Assert.Equal(1, client.SendMessageWithSyncAnswer(new byte[0], CommandEnum.cmdLogonClient, Wait).Data[0]);
                Assert.Equal(2, asked);
            }
        }

        [Fact]
        public void Emulator_LoopsRequestsToTheServerSide()
        {
            var emulator = new NetworkEmulator();
            INetworkServer server = emulator;
            INetworkClient client = emulator;
            Serve(server);
            server.Start(0);
            client.Connect(new NetworkConnectionParam("127.0.0.1", 0));
            NetworkCommand reply = client.SendMessageWithSyncAnswer(new byte[] { 1, 2, 3 }, CommandEnum.ServerConfig, Wait);
            Assert.Equal(new byte[] { 3, 2, 1 }, reply.Data);
            emulator.Dispose();
        }

        [Fact]
        public void Emulator_RequestAfterTheIdsWrapStillGetsItsReply()
        {
            var emulator = new NetworkEmulator();
            INetworkServer server = emulator;
            INetworkClient client = emulator;
            server.ServerDataRecieved += (s, e) => server.SendMessage(e.Command.Data, e.Command.RequestID, CommandEnum.Answer, e.Command.ClientID);
            server.Start(0);
            client.Connect(new NetworkConnectionParam("127.0.0.1", 0));
            for (int i = 1; i < ushort.MaxValue; i++)
                Assert.NotNull(client.SendMessageWithSyncAnswer(new byte[] { 1 }, CommandEnum.ServerConfig, Wait));
            NetworkCommand reply = client.SendMessageWithSyncAnswer(new byte[] { 2 }, CommandEnum.ServerConfig, TimeSpan.FromSeconds(1));
            Assert.Equal(new byte[] { 2 }, reply?.Data);
            emulator.Dispose();
        }

        [Fact]
        public void Srp_WrongPassword_ServerSendsNoProofOfItsOwn()
        {
            var (salt, verifier) = SrpAuthStream.CreateVerifier("operator", "secret");
            foreach (string password in new[] { "secret", "wrong" })
            {
                int serverBlocks = 0;
                StreamLink clientLink = null, serverLink = null;
                clientLink = new StreamLink(d => serverLink.Receive(d)) { ReadTimeout = 10000 };
                serverLink = new StreamLink(d => { serverBlocks++; clientLink.Receive(d); }) { ReadTimeout = 10000 };
                var serverSide = new SrpAuthStream(serverLink);
                var server = System.Threading.Tasks.Task.Run(() => serverSide.AuthenticateAsServer(salt, verifier));
                var clientSide = new SrpAuthStream(clientLink);
                var client = System.Threading.Tasks.Task.Run(() => clientSide.AuthenticateAsClient("Operator", password));
                Assert.Equal(password == "secret", ((IAsyncResult)server).AsyncWaitHandle.WaitOne(Wait) && server.Status == System.Threading.Tasks.TaskStatus.RanToCompletion);
                clientLink.Dispose();   // a client still waiting for the server's proof stops here
                ((IAsyncResult)client).AsyncWaitHandle.WaitOne(Wait);
                Assert.Equal(password == "secret", clientSide.IsAuthenticated);
                Assert.Equal(password == "secret" ? 2 : 1, serverBlocks);   // salt and B; the proof only for the right password
            }
        }

        [Fact]
        public void PasswordSerializer_AndCredentialText_RoundTrip()
        {
            var memory = new MemoryStream();
            PasswordSerializer.Instance.Serialize(new BinaryWriter(memory), "pässword");
            PasswordSerializer.Instance.Serialize(new BinaryWriter(memory), "pässword");
            byte[] bytes = memory.ToArray();
            Assert.NotEqual(bytes.Take(bytes.Length / 2), bytes.Skip(bytes.Length / 2));   // random padding
            memory.Position = 0;
            var reader = new BinaryReader(memory);
            Assert.Equal("pässword", PasswordSerializer.Instance.Deserialize(reader));
            Assert.Equal("pässword", PasswordSerializer.Instance.Deserialize(reader));
            Assert.Equal("x", PasswordSerializer.Instance.Decrypt(PasswordSerializer.Instance.Encrypt("x")));

            var srp = new AuthCredentialsSrp("u", "p");
            var parsed = AuthCredentialsSrp.Parse(srp.ToString());
            Assert.True(parsed.IsValid);
            Assert.Equal(srp.Verifier, parsed.Verifier);
            var mfa = AuthCredentialsMfa.Parse("fixed=1;secret=ABC;timeout=30");
            Assert.Equal(TimeSpan.FromSeconds(30), mfa.Timeout);
            Assert.False(AuthCredentialsWindows.Parse("sid=").IsValid);
        }

        internal static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) throw new EndOfStreamException();
                read += n;
            }
            return buffer;
        }
    }

    internal static class StreamTestExtensions
    {
        public static byte[] ReadAllBytes(this Stream stream)
        {
            var memory = new MemoryStream();
            stream.CopyTo(memory);
            return memory.ToArray();
        }
    }
}
