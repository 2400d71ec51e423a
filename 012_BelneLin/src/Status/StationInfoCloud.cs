/*
 * Holds the settings of one cloud server station (host, local endpoint, login, radio id, timing
 * and a list of audio paths) and round-trips them through attributes on a single XML element.
 * Serialize and Deserialize each call the base class first, then write or read this class's
 * attributes and an AudioPaths child with one AudioPath element per entry. On load, a missing
 * attribute leaves the current field value in place. The password is stored encrypted, keyed by
 * the station's Guid string. GetUsedPorts reports the local UDP port the station occupies, and
 * MergeRuntime carries runtime audio path state over from another instance of the same type.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Timers;
using System.Xml;

using BelneLin.Common;
using BelneLin.Properties;
using BelneLin.Status.AudioPath;

namespace BelneLin.Status
{
  /// <summary>
  /// ralrenex Cloud 연결 정보
  /// </summary>
  public class StationInfoCloud : StationInfoCommon
  {
    public StationInfoCloud()
    {

    }

    /// <summary>
    /// Written as the ConfigVersion attribute on every save.
    /// </summary>
    private static int C_VERSION = 1;

    private string m_hostName = String.Empty;
    private int m_hostPort = 5030;
    private string m_localInterface = String.Empty;
    private int m_localPort = 5030;
    private string m_userName = String.Empty;
    private string m_password = String.Empty;
    private int m_radioId = 64250;

    /// <summary>
    /// The getter hands out this same list, and Deserialize clears and refills it in place, so a
    /// reference taken earlier still sees loaded paths.
    /// </summary>
    private List<AudioPathInfo> m_audioPaths = new List<AudioPathInfo>();
    private TimeSpan m_txTimeout = new TimeSpan(0, 0, 60);
    private TimeSpan m_keepAliveInterval = new TimeSpan(0, 0, 10);

    /// <summary>
    /// 서버 호스트
    /// </summary>
    public string HostName { get { return m_hostName; } set { m_hostName = value; } }

    /// <summary>
    /// 서버 포트
    /// </summary>
    public int HostPort { get { return m_hostPort; } set { m_hostPort = value; } }

    /// <summary>
    /// 로컬 인터페이스 IP
    /// </summary>
    public string LocalInterface { get { return m_localInterface; } set { m_localInterface = value; } }

    /// <summary>
    /// 로컬 포트
    /// </summary>
    public int LocalPort { get { return m_localPort; } set { m_localPort = value; } }

    /// <summary>
    /// 로그인 ID
    /// </summary>
    public string UserName { get { return m_userName; } set { m_userName = value; } }

    /// <summary>
    /// 로그인 패스워드
    /// </summary>
    public string Password { get { return m_password; } set { m_password = value; } }

    /// <summary>
    /// 라디오 ID
    /// </summary>
    public int RadioID { get { return m_radioId; } set { m_radioId = value; } }

    /// <summary>
    /// 연결된 AudioPath Collection
    /// </summary>
    public List<AudioPathInfo> AudioPaths { get { return m_audioPaths; } }

    /// <summary>
    /// RX 시 TX 타임아웃 지정 (0: 무한대기, 그 외 15초 이상 지정)
    /// </summary>
    public TimeSpan TxTimeout
    {
      get { return m_txTimeout; }
      set
      {
        // Zero is kept as is, and any other value under 15 seconds is raised to 15. For example, 5
        // s becomes 15 s, while 0 s and 20 s are stored unchanged.
        if (value.Equals(TimeSpan.Zero) || value.TotalSeconds >= 15)
          m_txTimeout = value;
        else
          m_txTimeout = new TimeSpan(0, 0, 15);
      }
    }

    /// <summary>
    /// 서버로 Keep-Alive 메세지를 보내는 주기
    /// </summary>
    public TimeSpan KeepAliveInterval { get { return m_keepAliveInterval; } set { m_keepAliveInterval = value; } }

    /// <summary>
    /// Serialization
    /// </summary>
    /// <param name="node"></param>
    public override void Serialize(XmlElement node)
    {
      base.Serialize(node);
      XmlHelper.AppendAttribute(node.OwnerDocument, node, "ConfigVersion", C_VERSION);
      XmlHelper.AppendAttribute(node.OwnerDocument, node, "RadioID", m_radioId);
      XmlHelper.AppendAttribute(node.OwnerDocument, node, "HostName", m_hostName);
      XmlHelper.AppendAttribute(node.OwnerDocument, node, "HostPort", m_hostPort);
      XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocalInterface", m_localInterface);
      XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocalPort", m_localPort);
      XmlHelper.AppendAttribute(node.OwnerDocument, node, "UserName", m_userName);
      // The station's Guid string is the key, so Deserialize can only restore the password on a
      // station with the same Guid.
      XmlHelper.AppendAttribute(node.OwnerDocument, node, "Password", DefaultCrypter.Encrypt(Guid.ToString(), m_password));
      // Both timings are written as whole seconds, and casting the double truncates, so 10.9 s is
      // saved as 10.
      XmlHelper.AppendAttribute(node.OwnerDocument, node, "KeepAliveInterval", (int)m_keepAliveInterval.TotalSeconds);
      XmlHelper.AppendAttribute(node.OwnerDocument, node, "TXTimeout", (int)m_txTimeout.TotalSeconds);

      // The AudioPaths element is appended even when the list is empty, giving an empty container.
      XmlElement nodeAudioPaths = XmlHelper.AppendElement(node.OwnerDocument, node, "AudioPaths");
      foreach (AudioPathInfo audioPathInfo in m_audioPaths)
      {
        XmlElement nodeAudioPath = XmlHelper.AppendElement(nodeAudioPaths.OwnerDocument, nodeAudioPaths, "AudioPath");
        XmlHelper.AppendAttribute(nodeAudioPath.OwnerDocument, nodeAudioPath, "PathId", audioPathInfo.Id);
        XmlHelper.AppendAttribute(nodeAudioPath.OwnerDocument, nodeAudioPath, "Used", audioPathInfo.Used);
        XmlHelper.AppendAttribute(nodeAudioPath.OwnerDocument, nodeAudioPath, "AudioPathType", (int)audioPathInfo.PathType);
        XmlHelper.AppendAttribute(nodeAudioPath.OwnerDocument, nodeAudioPath, "AudioPathTarget", (int)audioPathInfo.TargetId);
      }
    }
    
    /// <summary>
    /// Yields at most one entry: a single UDP port on LocalInterface with no port sharing, and only
    /// while the station is used and LocalPort is not zero. The label joins the service-type
    /// resource text with the station name in quotes.
    /// </summary>
    public IEnumerable<UsedPortInfo> GetUsedPorts()
    {
      if (Used && LocalPort != 0)
        yield return new UsedPortInfo(LocalPort, 1, ProtocolType.Udp, LocalInterface,
                                      Resources.ServiceType_RalrenexCloud + " '" + Name + "'", UsedPortInfo.PortShareModes.None);
    }


    /// <summary>
    /// Deserialization
    /// </summary>
    /// <param name="node"></param>
    public override void Deserialize(XmlElement node)
    {
      base.Deserialize(node);
      // Each default is the field's current value turned into a string, so a missing attribute
      // keeps that value. An attribute that is present but not numeric makes int.Parse throw.
      int configVersion = int.Parse(XmlHelper.GetAttributeValue(node, "ConfigVersion", "0"));
      m_radioId = int.Parse(XmlHelper.GetAttributeValue(node, "RadioID", m_radioId.ToString()));
      m_hostName = XmlHelper.GetAttributeValue(node, "HostName", m_hostName);
      m_hostPort = int.Parse(XmlHelper.GetAttributeValue(node, "HostPort", m_hostPort.ToString()));
      m_localInterface = XmlHelper.GetAttributeValue(node, "LocalInterface", m_localInterface);
      m_localPort = int.Parse(XmlHelper.GetAttributeValue(node, "LocalPort", m_localPort.ToString()));
      m_userName = XmlHelper.GetAttributeValue(node, "UserName", m_userName);
      m_password = DefaultCrypter.Decrypt(Guid.ToString(), XmlHelper.GetAttributeValue(node, "Password", String.Empty));
      m_keepAliveInterval = TimeSpan.FromSeconds(int.Parse(XmlHelper.GetAttributeValue(node, "KeepAliveInterval", ((int)m_keepAliveInterval.TotalSeconds).ToString())));
      // This writes the field directly, so the setter's 15-second floor does not apply to a loaded
      // value. A stored 5 stays 5 seconds.
      m_txTimeout = new TimeSpan(0, 0, int.Parse(XmlHelper.GetAttributeValue(node, "TXTimeout", ((int)m_txTimeout.TotalSeconds).ToString())));

      // Cleared before parsing, so with no AudioPaths element the station ends up with no paths at
      // all.
      m_audioPaths.Clear();
      XmlElement nodeAudioPaths = (XmlElement)node.SelectSingleNode("AudioPaths");
      if (nodeAudioPaths != null)
      {
        foreach (XmlElement nodeAudioPath in nodeAudioPaths.SelectNodes("AudioPath"))
        {
          // A fresh AudioPathInfo supplies the default for each attribute that is missing on the
          // element.
          AudioPathInfo audioPathInfo = new AudioPathInfo();
          audioPathInfo.Id = Guid.Parse(XmlHelper.GetAttributeValue(nodeAudioPath, "PathId", audioPathInfo.Id.ToString()));
          audioPathInfo.Used = bool.Parse(XmlHelper.GetAttributeValue(nodeAudioPath, "Used", audioPathInfo.Used.ToString()));
          audioPathInfo.PathType = (AudioPathType)int.Parse(XmlHelper.GetAttributeValue(nodeAudioPath, "AudioPathType", ((int)audioPathInfo.PathType).ToString()));
          // Targets are written as int but read back as uint, so a target above int.MaxValue is saved
          // as a negative number and is restored to its unsigned value when loaded again.
          audioPathInfo.TargetId = unchecked((uint)long.Parse(XmlHelper.GetAttributeValue(nodeAudioPath, "AudioPathTarget", ((int)audioPathInfo.TargetId).ToString())));
          m_audioPaths.Add(audioPathInfo);
        }
      }
    }

    /// <summary>
    /// 현재 연결상태를 병합
    /// </summary>
    /// <param name="source"></param>
    protected internal override void MergeRuntime(StationInfoCommon source)
    {
      base.MergeRuntime(source);

      // Audio path state is merged only when the source is also a cloud station. For any other
      // source, only the base merge runs.
      StationInfoCloud srcStation = source as StationInfoCloud;
      if (srcStation == null)
        return;

      MergeAudioPathRuntime(m_audioPaths, srcStation.m_audioPaths);
    }
  }
}
