namespace GALVETIX.Audio.Enterprise.Enginee.Info.Parameters.Session
{
  // Параметры для DataType = SESSION
  public enum SessionParameters : byte
  {
    // Общие параметры
    None = 0,
    Description = 1,

    // Системные параметры
    SystemId = 2,
    SystemType = 3,
    SystemName = 4,
    TransmitType = 5,         // 1-Voice, 2- ABV, 3-Voice+ABV

    // Список участников сессии - имя записи и целевая сесия ([0] - источник, [1] - цель)
    Source = 6,               // Источник
    Target = 7,               // Цель
    Caption = 8,              // Подпись
    /// <summary>
    /// Stored in seconds, so a zone three hours ahead of UTC is 10800.
    /// </summary>
    UtcOffset = 9,            // Смещение в секундах к UTC

    SourceId = 10,            // Id источника
    TargetId = 11,            // Id цели
    HasVideo = 12             // Сессия содержит видеоданные
  }
}
