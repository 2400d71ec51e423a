using BelneLin;
using System.Net;

namespace GALVETIX.Network.Client
{
    /// <summary>
    /// Contract for the client side of a connection to the server; events report incoming data,
    /// connection changes, status changes and critical errors.
    /// </summary>
    public interface INetworkClient
    {
        // события
        event DataRecievedEventHandler ClientDataRecieved;
        event ConnectionEventHandler ClientConnectionChanged;
        event System.EventHandler<CriticalErrorEventArgs> ClientCriticalError;
        event INetworkClientEventHandler ClientStatusChanged;

        // статус
        ClientStatus Status { get; }

        // параметры соединения
        NetworkConnectionParam ConnectionParams { get; }

        // шифрование данных и ответов
        bool EncryptData { get; set; }

        // адрес сервера
        IPEndPoint GetServerAddress();

        // адрес локальный (если подключен) или по которому пойдет подключение (если не подключен)
        IPEndPoint GetLocalAddress();

        // таймаут соединения с сервером
        System.TimeSpan CheckTimeout { get; set; }

        // команды
        void Connect(NetworkConnectionParam connectionParams);

        /// <summary>
        /// Counterpart of Connect; reconnecting goes through Connect with new parameters.
        /// </summary>
        void Disconnect();

        void SendMessage(byte[] data, CommandEnum cmd);

        /// <summary>
        /// Blocks up to waitTime for one reply and returns it as a NetworkCommand; the optional
        /// callback is a bool check that can end the wait early.
        /// </summary>
        NetworkCommand SendMessageWithSyncAnswer(byte[] data, CommandEnum cmd, System.TimeSpan waitTime, System.Func<bool> waitCallback = null);

        /// <summary>
        /// Replies arrive as a stream and each is passed to process; the bool it returns decides
        /// whether to keep reading.
        /// </summary>
        void SendMessageWithStreamAnswer(byte[] data, CommandEnum cmd, System.TimeSpan waitTime, System.Func<NetworkCommand, bool> process);

        // обслуживание
        void Dispose();
        /// <summary>
        /// Lets callers check the client before use, since Dispose is part of the contract.
        /// </summary>
        bool IsDisposed { get; }
    }
}
