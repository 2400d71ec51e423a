namespace GALVETIX.Network
{
    /// <summary>
    /// Raised when the server's state changes.
    /// </summary>
    public delegate void ServerEventHandler(object sender, ServerEventArgs args); // события при изменении состояния сервера
}
