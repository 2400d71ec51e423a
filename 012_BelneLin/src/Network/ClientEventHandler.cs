using BelneLin.Common;

namespace BelneLin.Network
{
    /// <summary>Обработчик произошедших изменений состояния клиента шлюза</summary>
    public delegate void ClientEventHandler(object sender, ClientEventArgs args);
}
