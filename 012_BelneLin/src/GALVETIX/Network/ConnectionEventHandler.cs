namespace GALVETIX.Network
{
    // делегаты
    public delegate void ConnectionEventHandler(object sender, ConnectionEventArgs args); // событие при подключении/отключении
}
