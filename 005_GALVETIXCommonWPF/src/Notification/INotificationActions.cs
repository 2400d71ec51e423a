using System;

namespace GALVETIX.Common.WPF.Notification
{
    /// <summary>
    /// Интерфейс набора комманд управления уведомлениями.
    /// </summary>
    public interface INotificationActions
    {
        /// <summary>
        /// Делегат для скрытия уведомления
        /// </summary>
        Action DoHide { get; set; }

        /// <summary>
        /// Делегат для скрытия всех уведомлений.
        /// </summary>
        Action DoHideAll { get; set; }
    }
}
