/*
 * Describes one device list of the user activity policy: caption, default flag, display conditions
 * and an icon, with new lists numbered from a static counter. Serialize writes version 3, and
 * Deserialize also reads versions 1 and 2, raises the counter to any higher loaded ID and remaps
 * one icon value to Sea. Static helpers build a text ID from a policy ID and a list ID and parse
 * the trailing number back out.
 */
using System.IO;
using CylaVan.Objects.Images;
using BelneLin;
using BelneLin.Common;
using GALVETIX.Logger;


namespace CylaVan.Objects.Policies.UserActivity
{
  public sealed class PolicyDevicesListUserActivity : ObjectBase
  {
    #region Constants

    private const byte C_VERSION = 3;

    #endregion

    #region Static Fields

    /// <summary>
    /// Следующий идентификатор для списка устройств
    /// </summary>
    private static int s_nextListId = 0;

    #endregion

    #region Fields

    /// <summary>
    /// Заголовок списка
    /// </summary>
    private string m_caption = string.Empty;

    /// <summary>
    /// Признак отображения по умолчанию
    /// </summary>
    private bool m_default = false;

    /// <summary>
    /// Условия отображения списка
    /// </summary>
    private PolicyCondition m_conditions = new PolicyCondition();

    /// <summary>
    /// Иконка
    /// </summary>
    private DeviceImageInfo m_listImage;

    #endregion

    #region Constructors

    public PolicyDevicesListUserActivity()
    {
      // IDs come from a process-wide counter, so they are unique only within this process. The
      // counter is advanced past loaded IDs by Deserialize.
      ID = ++s_nextListId;
      // New lists allow only operator commands; the reader constructor skips these settings
      // because Deserialize replaces the whole condition object.
      m_conditions.AllowRegistration = false;
      m_conditions.AllowOperatorCommand = true;
      m_conditions.AllowTextMessage = false;
      m_conditions.AllowTelemetry = false;
    }

    public PolicyDevicesListUserActivity(BinaryReader reader)
    {
      Deserialize(reader);
    }

    #endregion

    #region Properties

    public bool Default
    {
      get { return m_default; }
      set { m_default = value; }
    }

    public string Caption
    {
      get { return m_caption; }
      set { m_caption = value; }
    }

    public PolicyCondition Conditions
    {
      get { return m_conditions; }
    }

    public DeviceImageInfo ListImage
    {
      get { return m_listImage; }
      set { m_listImage = value; }
    }

    #endregion

    #region ObjectBase Members

    public override ObjectType ObjectType
    {
      get { return ObjectType.UserActivity; }
    }

    public override void Serialize(BinaryWriter writer)
    {
      writer.Write(C_VERSION);

      writer.Write(ID);
      writer.Write(m_default);
      writer.Write(m_caption);
      writer.Write(Description);
      m_conditions.Serialize(writer);
      // Written as 64 bits, matching the version 3 branch of Deserialize.
      writer.Write((long)m_listImage);
    }

    public override void Deserialize(BinaryReader reader)
    {
      byte version = reader.ReadByte();

      ID = reader.ReadInt32();
      // E.g. loading ID 7 while the counter is 3 sets it to 7, so the next new list gets 8.
      if (ID > s_nextListId)
        s_nextListId = ID;
      m_default = reader.ReadBoolean();
      m_caption = reader.ReadString();
      Description = reader.ReadString();
      m_conditions = new PolicyCondition(reader);

      // Version 1 has no icon and leaves the current value; version 2 stored it as Int32, widened
      // here to long.
      if (version > 1)
      {
        if (version > 2)
          m_listImage = (DeviceImageInfo)reader.ReadInt64();
        else
          m_listImage = (DeviceImageInfo)(long)reader.ReadInt32();

        // A stored value equal to exactly these four flags combined is replaced with Sea.
        if(m_listImage == (DeviceImageInfo.PaleBlue | DeviceImageInfo.Orange | DeviceImageInfo.TaxiOcupped | DeviceImageInfo.Purple))
          m_listImage = DeviceImageInfo.Sea;
      }
    }

    #endregion

    #region Object identification

    public string GetFullId(int policyId)
    {
      return GetFullId(policyId, this.ID);
    }

    /// <summary>
    /// E.g. policy 5 and list 3 give "UserActivity5_Active_3".
    /// </summary>
    public static string GetFullId(int policyId, int userActivityId)
    {
      return string.Format("UserActivity{0}_Active_{1}", policyId, userActivityId);
    }

    public static bool ExtractId(string fullId, out int id)
    {
      id = 0;

      if (string.IsNullOrEmpty(fullId))
        return false;

      // Scans back to the last non-digit and parses what follows, so "UserActivity5_Active_3"
      // yields 3; an all-digit string never meets a non-digit and returns false, and a string
      // ending in a non-digit leaves an empty tail that fails to parse.
      for (int i = fullId.Length - 1; i >= 0; i--)
      {
        if (!char.IsDigit(fullId[i]))
        {
          ++i;
          return int.TryParse(fullId.Substring(i), out id);
        }
      }

      return false;
    }

    /// <summary>
    /// Returns 0 when parsing fails, which cannot be told apart from a real ID of 0.
    /// </summary>
    public static int ExtractId(string fullId)
    {
      int id;
      ExtractId(fullId, out id);
      return id;
    }

    #endregion
  }
}
