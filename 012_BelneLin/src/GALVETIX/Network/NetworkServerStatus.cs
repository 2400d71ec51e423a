namespace GALVETIX.Network
{
    // cтатусы сервера
    public enum NetworkServerStatus
    {
        /// <summary>
        /// Values are powers of two, so states can be combined as bit masks.
        /// </summary>
        Stopped = 1, // сервер остановлен
        Stopping = 2, // останавливается...
        Starting = 4, // запускается...
        Started = 8 // работает
    }
}
