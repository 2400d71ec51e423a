namespace GALVETIX.Network
{
    /// <summary>
    /// Raised for each incoming message.
    /// </summary>
    public delegate void DataRecievedEventHandler(object sender, DataRecievedEventArgs args); // событие при приходе сообщения с сервера
}
