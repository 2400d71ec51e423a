using BelneLin;
using System;
using System.Net;

namespace GALVETIX.Network.Server
{
    /// <summary>
    /// Contract for the listening side; clients are addressed by integer id rather than by
    /// endpoint.
    /// </summary>
    public interface INetworkServer : IDisposable
    {
        // событие при подключении/отключении клиента
        event ConnectionEventHandler ClientConnected;

        // событие при чтении с клиента
        event DataRecievedEventHandler ServerDataRecieved;

        // событие об ошибках
        event System.EventHandler<CriticalErrorEventArgs> CriticalError;

        // статус
        NetworkServerStatus Status { get; }

        // кол-во подключенных клиентов
        int ConnectedClientsCount { get; }

        // адрес клиента по его номеру (конечной точки)
        IPEndPoint GetClientAddress(int clientId);

        // шифрование данных и ответов
        bool EncryptData { get; set; }

        // команды (работа)
        void Start(int port);

        /// <summary>
        /// Counterpart of Start(port).
        /// </summary>
        void Stop();

        /// <summary>
        /// The params array lets one call send the same payload to several clients; requestId goes
        /// with the cmd in the message.
        /// </summary>
        void SendMessage(byte[] data, ushort requestId, CommandEnum cmd, params int[] clients);

        // принудительная отправка, при отключенном шифровании (не рекомендуется)
        void SendMessageForce(byte[] data, ushort requestId, CommandEnum cmd, int client);

        /// <summary>
        /// The force flag selects between two ways of dropping a client; both are left to the
        /// implementation.
        /// </summary>
        void DisconnectClient(int clientId, bool force);
    }
}
