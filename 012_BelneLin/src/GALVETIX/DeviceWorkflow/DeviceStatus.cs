/*
 * Describes one device status: a name, a severity, caption and description texts for its active
 * and inactive states, image flags and a reset command id, all exposed as read-write properties.
 * Identity is the integer id alone: CompareTo and Equals look at nothing else, so two statuses
 * with different texts but the same id count as equal. Serialize and Deserialize write and read
 * every field in one fixed order, and the BinaryReader constructor builds an instance straight
 * from such a stream.
 */
using System;
using System.IO;

using BelneLin;
using BelneLin.Common;
using BelneLin.Images;
using BelneLin.Network;
using BelneLin.Exceptions;

namespace GALVETIX.DeviceWorkflow;
public class DeviceStatus : IComparable<DeviceStatus>, IEquatable<DeviceStatus>, ISerializableObject {
  private int m_statusId;
  /// <summary>
  /// Shared by every instance; only the four- and five-argument constructors advance it.
  /// </summary>
  private static byte s_nextStatusId = 0;
  private bool m_allowSet = true;
  private SeverityLevel m_severity = SeverityLevel.Info;
  private string m_name = string.Empty;
  private bool m_showActive;
  private string m_captionActive = string.Empty;
  private string m_descriptionActive = string.Empty;
  private bool m_showInactive;
  private string m_captionInactive = string.Empty;
  private string m_descriptionInactive = string.Empty;
  private DeviceImageInfo m_statusImage;
  private bool m_system;
  private int m_resetCommandId;
  public DeviceStatus(string name, string captionActive, string captionInactive, SeverityLevel severity) {
    m_name = name;
    m_captionActive = captionActive;
    m_captionInactive = captionInactive;
    m_severity = severity;
    // Pre-increments the shared counter and stores the new value, so the first status built this
    // way gets 1 and the second gets 2. Because the counter is a byte, the 256th gets 0 and
    // numbering then restarts at 1.
    m_statusId = s_nextStatusId = (byte)(s_nextStatusId + 1);
  }
  public DeviceStatus(string name, string captionActive, string captionInactive, SeverityLevel severity, DeviceImageInfo statusImage)
    : this(name, captionActive, captionInactive, severity) {
    m_statusImage = statusImage;
  }
  /// <summary>
  /// Statuses from this constructor and the next one all share id 0, so they compare and test equal
  /// to one another.
  /// </summary>
  public DeviceStatus() {
    m_statusId = 0;
  }
  public DeviceStatus(string name, string captionActive, SeverityLevel severity) {
    m_statusId = 0;
    m_severity = severity;
    m_name = name;
    m_captionActive = captionActive;
  }
  public bool AllowSet { get => m_allowSet; set => m_allowSet = value; }
  public SeverityLevel Severity { get => m_severity; set => m_severity = value; }
  public string Name { get => m_name; set => m_name = value; }
  public bool ShowActive { get => m_showActive; set => m_showActive = value; }
  public string CaptionActive { get => m_captionActive; set => m_captionActive = value; }
  public string DescriptionActive { get => m_descriptionActive; set => m_descriptionActive = value; }
  public bool ShowInactive { get => m_showInactive; set => m_showInactive = value; }
  public string CaptionInactive { get => m_captionInactive; set => m_captionInactive = value; }
  public string DescriptionInactive { get => m_descriptionInactive; set => m_descriptionInactive = value; }
  public bool IsSystem { get => m_system; set => m_system = value; }
  public int ID => m_statusId;
  public override string ToString() {
    return CaptionActive;
  }
  public DeviceImageInfo StatusImage => m_statusImage;
  /// <summary>
  /// True when the image value has any bit of MaskReplaceMainIcon set.
  /// </summary>
  public bool ReplaceMainIcon => (m_statusImage & DeviceImageInfo.MaskReplaceMainIcon) != 0;
  public int ResetCommandId { get => m_resetCommandId; set => m_resetCommandId = value; }
  /// <summary>
  /// Descriptions, show flags and the image are left as they are.
  /// </summary>
  public void Update(SeverityLevel severity, string? caption, string? captionEmpty) {
    m_severity = severity;
    m_captionActive = caption!;
    m_captionInactive = captionEmpty!;
  }
  /// <summary>
  /// Copies settings from another status but keeps this instance's id; the show flags and the image
  /// are not copied either.
  /// </summary>
  public virtual void Update(DeviceStatus status) {
    m_allowSet = status.m_allowSet;
    m_name = status.m_name;
    m_severity = status.m_severity;
    m_captionActive = status.m_captionActive;
    m_descriptionActive = status.m_descriptionActive;
    m_captionInactive = status.m_captionInactive;
    m_descriptionInactive = status.m_descriptionInactive;
    m_system = status.m_system;
    m_resetCommandId = status.m_resetCommandId;
  }
  /// <summary>
  /// Orders by id only; other must not be null, since its field is read directly.
  /// </summary>
  public int CompareTo(DeviceStatus other) {
    return m_statusId.CompareTo(other.m_statusId);
  }
  public bool Equals(DeviceStatus other) {
    return m_statusId.Equals(other.m_statusId);
  }
  /// <summary>
  /// Takes every field, id included, from the stream and leaves the shared id counter untouched.
  /// </summary>
  public DeviceStatus(BinaryReader reader) {
    Deserialize(reader);
  }
  /// <summary>
  /// The order here must match Deserialize exactly; severity goes out as one byte and the image as
  /// a 64-bit value. BinaryWriter.Write(string) rejects null, so every name, caption and
  /// description must be non-null before this is called.
  /// </summary>
  public virtual void Serialize(BinaryWriter writer) {
    writer.Write(m_statusId);
    writer.Write(m_allowSet);
    writer.Write((byte)m_severity);
    writer.Write(m_name);
    writer.Write(m_showActive);
    writer.Write(m_captionActive);
    writer.Write(m_descriptionActive);
    writer.Write(m_showInactive);
    writer.Write(m_captionInactive);
    writer.Write(m_descriptionInactive);
    writer.Write((long)m_statusImage);
    writer.Write(m_system);
    writer.Write(m_resetCommandId);
  }
  public virtual void Deserialize(BinaryReader reader) {
    m_statusId = reader.ReadInt32();
    m_allowSet = reader.ReadBoolean();
    m_severity = (SeverityLevel)reader.ReadByte();
    m_name = reader.ReadString();
    m_showActive = reader.ReadBoolean();
    m_captionActive = reader.ReadString();
    m_descriptionActive = reader.ReadString();
    m_showInactive = reader.ReadBoolean();
    m_captionInactive = reader.ReadString();
    m_descriptionInactive = reader.ReadString();
    m_statusImage = (DeviceImageInfo)reader.ReadInt64();
    m_system = reader.ReadBoolean();
    m_resetCommandId = reader.ReadInt32();
  }
}
