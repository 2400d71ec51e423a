namespace BelneLin.Policies
{
    public enum PolicyTypes
    {
        /// <summary>
        /// Одиночка (LoneWorker)
        /// </summary>
        LoneWorker = 0,

        /// <summary>
        /// Контроль посещения регионов (Geofencing)
        /// </summary>
        Geofencing = 1,

        /// <summary>
        /// Уведомления (Notification)
        /// </summary>
        Notification = 2,

        /// <summary>
        /// Действия объектов (UserActivity)
        /// </summary>
        UserActivity = 3,

        /// <summary>
        /// Интеграции с СинТРА (Sintra)
        /// </summary>
        Sintra = 5,

        /// <summary>
        /// Экспорт данных (ExportData)
        /// </summary>
        ExportData = 6,

        /// <summary>
        /// Контроль отстоя (IdleTime)
        /// </summary>
        IdleTime = 7,

        /// <summary>
        /// Голосовые сообщения (VoiceMessage)
        /// </summary>
        VoiceMessage = 8,

        /// <summary>
        /// Контроль сотворупника NetCRR (NetCRR)
        /// </summary>
        NetCRR = 9,

        /// <summary>
        /// Повестка (Agenda)
        /// </summary>
        Agenda = 10,

        /// <summary>
        /// Numbers are explicit with gaps (4 is unused), so values must not be renumbered.
        /// </summary>
        ShiftRadioName = 11,

        /// <summary>
        /// Интеграции с беконами - Firebird (Beacons)
        /// </summary>
        BeaconFirebird = 12,

        EventManager = 13,

        SchedulerReport = 14,

        /// <summary>
        /// SWD (Scheduled Work Divider)
        /// </summary>
        Swd = 15,

        /// <summary>
        /// Одиночка диспетчера (LoneWorkerDispatcher)
        /// </summary>
        LoneWorkerDispatcher = 16,

        HotSos = 17,

        /// <summary>
        /// Сработавший таймер
        /// </summary>
        Timer = 18,

        /// <summary>
        /// Политика потерянных данных GPS
        /// </summary>
        MissingGpsData = 19,

        /// <summary>
        /// Keep new values after the highest existing number so stored values still map to the same
        /// member.
        /// </summary>
        SignIn = 20,

        /// <summary>
        /// Политика импорта маршрутов
        /// </summary>
        ImportRoutes = 21,
    }
}
