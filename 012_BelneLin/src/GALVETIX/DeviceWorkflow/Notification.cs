/*
 * Holds the settings of one notification: a name, whether to play a sound, and an optional special
 * box with a caption and text. Equality and ordering use the id only, and Serialize and
 * Deserialize move the fields through a binary stream in one matching order.
 */
using System;
using System.IO;

using BelneLin;
using BelneLin.Exceptions;
using BelneLin.Common;

namespace GALVETIX.DeviceWorkflow;
public class Notification : IComparable<Notification>, IEquatable<Notification>, ISerializableObject {
  private int m_id;
  private string m_name;
  private bool m_playSound;
  private bool m_showSpecialBox;
  private string m_specialBoxCaption;
  private string m_specialBoxText;
  /// <summary>
  /// Leaves the id at 0 until Deserialize fills it in.
  /// </summary>
  public Notification() {
  }
  public Notification(int id) {
    m_id = id;
  }
  public int ID => m_id;
  public string Name { get => m_name; set => m_name = value; }
  public bool PlaySound { get => m_playSound; set => m_playSound = value; }
  public bool ShowSpecialBox { get => m_showSpecialBox; set => m_showSpecialBox = value; }
  public string SpecialBoxCaption { get => m_specialBoxCaption; set => m_specialBoxCaption = value; }
  public string SpecialBoxText { get => m_specialBoxText; set => m_specialBoxText = value; }
  public void Serialize(BinaryWriter writer) {
    writer.Write(m_id);
    // Null strings are written as empty, so after a round trip they come back as empty strings
    // rather than null.
    writer.Write(m_name ?? string.Empty);
    writer.Write(m_playSound);
    writer.Write(m_showSpecialBox);
    writer.Write(m_specialBoxCaption ?? string.Empty);
    writer.Write(m_specialBoxText ?? string.Empty);
  }
  public void Deserialize(BinaryReader reader) {
    m_id = reader.ReadInt32();
    m_name = reader.ReadString();
    m_playSound = reader.ReadBoolean();
    m_showSpecialBox = reader.ReadBoolean();
    m_specialBoxCaption = reader.ReadString();
    m_specialBoxText = reader.ReadString();
  }
  /// <summary>
  /// Compares ids only; other must not be null, and Equals below follows the same rule.
  /// </summary>
  public int CompareTo(Notification other) {
    return m_id.CompareTo(other.m_id);
  }
  public bool Equals(Notification other) {
    return m_id.Equals(other.m_id);
  }
}
