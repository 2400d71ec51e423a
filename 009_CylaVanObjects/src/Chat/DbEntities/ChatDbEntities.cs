using System;
using CylaVan.Objects.Chat.Enums;

namespace CylaVan.Objects.Chat.DbEntities
{
  // Rows of the chat tables as the server stores them; the DTOs are mapped from these.

  public class ChatDbEntity
  {
    public int ID { get; set; }
    public string Name { get; set; }
  }

  /// <summary>A chat member: InitType is the ContactTypes code, InitID the contact's full id.</summary>
  public class ChatUserDbEntity
  {
    public int ID { get; set; }
    public int InitType { get; set; }
    public string InitID { get; set; }
  }

  /// <summary>Membership of a user in a chat; a group membership names the group by GroupInitType/ID.</summary>
  public class ChatUserLinkDbEntity
  {
    public int ID { get; set; }
    public int ID_Chat { get; set; }
    public int ID_ChatUser { get; set; }
    public int? GroupInitType { get; set; }
    public string GroupInitID { get; set; }
    public bool IsArchive { get; set; }
    public int Pin { get; set; }
    public bool IsMute { get; set; }
    public long? ID_AfterMessage { get; set; }
    public long? ID_EndMessage { get; set; }
  }

  public class ChatMessageDbEntity
  {
    public long ID { get; set; }
    public int ID_Chat { get; set; }
    public int ID_ChatUser { get; set; }
    public long? ID_ChatMessage_Replay { get; set; }
    public DateTime DateTime { get; set; }
    public string Subject { get; set; }
    public string Message { get; set; }
  }

  public class ChatMessageStatusDbEntity
  {
    public long ID { get; set; }
    public long ID_ChatMessage { get; set; }
    public int ID_ChatUser { get; set; }
    public DateTime DateTime { get; set; }
    public ChatMessageStatusType Status { get; set; }
    public string Reason { get; set; }
  }

  public class ChatMessageAttachmentDbEntity
  {
    public long ID { get; set; }
    public long ID_ChatMessage { get; set; }
    public string Name { get; set; }
    public long Length { get; set; }
    public string Hash { get; set; }
    public ChatMessageAttachmentState State { get; set; }
    public string DownloadManager_UID { get; set; }
  }

  public class ChatMessage2NotifyMessageDbEntity
  {
    public long ID { get; set; }
    public long ID_ChatMessage { get; set; }
    public long ID_NotifyMessage { get; set; }
  }
}
