using System;

namespace BelneLin.Monitoring
{
	/// <summary>
	/// Тип радиостанции
	/// </summary>
	public enum RadioType
	{
		/// <summary>
		/// Не определять
		/// </summary>
		NotSelected = 0,
		/// <summary>
		/// Переносная
		/// </summary>
		Portable,
		/// <summary>
		/// Мобильная
		/// </summary>
		Mobile
	}

	/// <summary>
	/// Типы событий на репитере
	/// </summary>
	[Flags]
	public enum EventDetectionType
	{
		/// <summary>
		/// Мгновенное событие
		/// </summary>
		Instant = unchecked((int)0x00000100), // 100000000
		/// <summary>
		/// Непрерывающиеся события
		/// </summary>
		Continious = unchecked((int)0x00000200), //1000000000
		/// <summary>
		/// Импульсные события
		/// </summary>
		Pulse = unchecked((int)0x00000101), //100000001
		/// <summary>
		/// Нет события
		/// </summary>
		None = unchecked((int)0x00000102), //100000010
		/// <summary>
		/// Событие снято
		/// </summary>
		Released = unchecked((int)0x00000203), // 1000000011
		/// <summary>
		/// Событие установлено
		/// </summary>
		Raised = unchecked((int)0x00000204), // 1000000100
		/// <summary>
		/// Событие установлено или снято
		/// </summary>
		ReleasedOrRaised = unchecked((int)0x00000207), // 1000000111
	}

	/// <summary>
	/// Идентификаторы организаций заложенные в наборе сообщений
	/// </summary>
	public enum RepeaterEventType : byte
	{
		/// <summary>
		/// Системные сообщения
		/// </summary>
		System = 0,
		/// <summary>
		/// Сообщения RDAC
		/// </summary>
		RDAC
	}

	/// <summary>
	/// Состояния события
	/// </summary>
	[Flags]
	public enum RepeaterEventState : byte
	{
		/// <summary>
		/// Мгновенное событие
		/// </summary>
		Instant = 0,
		/// <summary>
		/// Событие снято
		/// </summary>
		Released = 1,
		/// <summary>
		/// Событие установлено
		/// </summary>
		Detected = 2,
		/// <summary>
		/// Событие установлено или снято
		/// </summary>
		DetectedOrReleased = 3,
		/// <summary>
		/// 7 sets all three low bits, so it includes Released and Detected when tested as flags.
		/// </summary>
		None = 7
	}

	/// <summary>
	/// Состояния события по времени
	/// </summary>
	public enum RepeaterEventTimeState : byte
	{
		/// <summary>
		/// Мгновенное событие
		/// </summary>
		Instant = 0,
		/// <summary>
		/// Непрерывающиеся события (завершены)
		/// </summary>
		ContiniousFinished,
		/// <summary>
		/// Непрерывающиеся события (не завершены)
		/// </summary>
		ContiniousNotFinished,
		/// <summary>
		/// Непрерывающиеся события (не активны)
		/// </summary>
		ContiniousNotStarted
	}

	/// <summary>
	/// Типы получателя входящих данных
	/// </summary>
	public enum AliasUnitIDTypes
	{
		/// <summary>
		/// Персональный вызов
		/// </summary>
		Radio = 0,
		/// <summary>
		/// Групповой вызов
		/// </summary>
		Radiogroup,
		/// <summary>
		/// Голосовая передача в эфир
		/// </summary>
		Peer
	}

    /// <summary>
    /// Уведомления по умолчанию
    /// </summary>
    public enum RepeaterDefaultNotificationNames : byte
    {
        /// <summary>
        /// Состояние работы изменилось
        /// </summary>
        OperationStateChanged = 1,
        /// <summary>
        /// Изменен номер Rx/Tx пары
        /// </summary>
        ChannelNoChanged,
        /// <summary>
        /// Изменен уровень передачи
        /// </summary>
        TransmitPwrLvlChanged,
        /// <summary>
        /// Ошибка мониторинга IP Site
        /// </summary>
        IPSiteMonitorFailed,
        /// <summary>
        /// Превышен лимит трафика
        /// </summary>
        TrafficOverflow,
        /// <summary>
        /// Системное уведомление блекаута
        /// </summary>
        SystemBlackout = 11,
        /// <summary>
        /// Peer Connected (какой-то связок установлен)
        /// </summary>
        PeerConnected = 6,
        /// <summary>
        /// Peer Disconnected (какой-то линк отвалился)
        /// </summary>
        PeerDisconnected,
        /// <summary>
        /// IP Site Активен (если хосты перезаписаны)
        /// </summary>
        IPSiteActive,
		/// <summary>
		/// IP Sight мониторинг стартовал (если хосты перезаписаны)
		/// </summary>
		IPSiteMonitorStarted,
		/// <summary>
		/// Сервер IP Site недоступен
		/// </summary>
		IPSiteDown,
    }
}
