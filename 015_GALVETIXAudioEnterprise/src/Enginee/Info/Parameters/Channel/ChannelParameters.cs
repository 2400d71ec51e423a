namespace GALVETIX.Audio.Enterprise.Enginee.Info.Parameters.Channel
{
  // Параметры для DataType = CHANNEL
  public enum ChannelParameters : byte
  {
    // Общие параметры
    None = 0,
    Description = 1,

    // Системные параметры
    SystemId = 2,
    SystemType = 3,
    SystemName = 4,
    /// <summary>
    /// Same codes as the session TransmitType: 1 voice, 2 ABV, 3 both.
    /// </summary>
    TransmitType = 5,         // 1-Voice, 2- ABV, 3-Voice+ABV

    // Список участников канала
    ChannelId = 6,
    ChannelName = 7,
    Member = 8,
    MemberId = 9,
    HasVideo = 10,

    // Приоритет канала
    PttPriority = 11,

    // Сорт канала
    R2S = 12
  }
}
