/*
 * Describes a non-system voice message policy: transmit info entries, an audio file name with
 * optional audio data, a start delay, repeat settings, activation radio IDs, optional telemetry at
 * start and stop, priority, resend-on-interrupt and a channel wait timeout. Serialize writes a
 * version 13 layout while holding a lock on the instance. Deserialize reads older layouts by
 * gating each section on the version byte, so fields missing from an older stream keep their
 * current values. Update merges another descriptor but keeps the current audio data unless the
 * source carries some.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALVETIX.Lock;
using BelneLin.Helpers;
using Status = BelneLin.Status;



namespace CylaVan.Objects.Policies
{
  public class PolicyDescriptorVoiceMessage : PolicyDescriptorBase
  {
    #region Fields

    /// <summary>
    /// Version written by Serialize; Deserialize branches on lower values to read older layouts.
    /// </summary>
    private const byte C_VERSION = 13;

    private TimeSpan m_repeatInterval = TimeSpan.Zero;
    private TimeSpan m_startDelay = TimeSpan.Zero;
    private TimeSpan m_telemetryAfterStartDelay = TimeSpan.Zero;
    private TimeSpan m_telemetryBeforeStopDelay = TimeSpan.Zero;

    #endregion

    #region "Constructors & Destructor"

    public PolicyDescriptorVoiceMessage()
    {
      this.Name = Properties.Resources.PolicyName_VoiceMessage;
    }

    public PolicyDescriptorVoiceMessage(BinaryReader reader)
      : base(reader)
    {
    }
    #endregion

    #region Properties

    /// <summary>
    /// Get-only, so Deserialize clears and refills this same list instance.
    /// </summary>
    public List<Status::InitTransmitInfo> TransmitInfos { get; } = new List<Status::InitTransmitInfo>();

    public String AudioFileName { get; set; } = string.Empty;

    public override PolicyTypes PolicyType { get { return PolicyTypes.VoiceMessage; } }

    public override bool IsSystem { get { return false; } }

    public override bool IsStatic { get { return false; } }

    public override bool AlwaysStarted { get { return false; } }

    /// <summary>
    /// Yields "policy:" plus the ID, e.g. ID 42 gives "policy:42"; a descriptor whose ID is still 0
    /// gets an empty string.
    /// </summary>
    public String AudioFileUrl
    {
      get
      {
        if (ID != 0)
          return "policy:" + ID.ToString();
        else
          return string.Empty;
      }
    }

    public GALVETIX.Audio.AudioDataInfo AudioData { get; set; }


    public int RepeatCount { get; set; } = 1;

    public TimeSpan RepeatInterval
    {
      get { return m_repeatInterval; }
      set { m_repeatInterval = value; }
    }

    public TimeSpan StartDelay
    {
      get { return m_startDelay; }
      set { m_startDelay = value; }
    }

    public List<int> ActivationRadios { get; } = new List<int>(0);

    /// <summary>
    /// True only when the interval is above zero and more than one play is set; e.g. a 30 s
    /// interval with RepeatCount 1 is not repeatable.
    /// </summary>
    public Boolean IsRepeatable
    {
      get { return m_repeatInterval > TimeSpan.Zero && RepeatCount > 1; }
    }

    public Boolean AudioFileChanged { get; set; }

    public Boolean ResendOnInterrupt { get; set; }

    public byte ResendOnInterruptRepeatCount { get; set; } = 3;

    public TimeSpan WaitForChannelTimeout { get; set; } = TimeSpan.FromMinutes(10);

    public Boolean SendTelemetryStart { get; set; }

    public byte SendTelemetryStartKey { get; set; } = 1;

    public CylaVan.Objects.Telemetry.TLMActions SendTelemetryStartAction { get; set; } = CylaVan.Objects.Telemetry.TLMActions.Set;

    public TimeSpan TelemetryAfterStartDelay
    {
      get { return m_telemetryAfterStartDelay; }
      set { m_telemetryAfterStartDelay = value; }
    }

    public Boolean SendTelemetryStop { get; set; }

    public byte SendTelemetryStopKey { get; set; } = 1;

    public CylaVan.Objects.Telemetry.TLMActions SendTelemetryStopAction { get; set; } = CylaVan.Objects.Telemetry.TLMActions.Clear;

    public TimeSpan TelemetryBeforeStopDelay
    {
      get { return m_telemetryBeforeStopDelay; }
      set { m_telemetryBeforeStopDelay = value; }
    }

    public List<int> SendTelemetryRadioRecipients { get; set; } = new List<int>(0);

    public List<int> SendTelemetryRadioGroupsRecipients { get; set; } = new List<int>(0);

    public Boolean SendTelemetryOnEveryMessage { get; set; }

    public CylaVan.Objects.Voice.CallPriority Priority { get; set; } = CylaVan.Objects.Voice.CallPriority.Normal;

    #endregion

    #region Method_INS.IO.ISerializable

    public override void Serialize(BinaryWriter writer)
    {
      using (LockManager.Lock((object)this))
      {
        base.Serialize(writer);

        //Версия
        writer.Write(C_VERSION);

        //TransmitInfos
        writer.Write((UInt16)TransmitInfos.Count);
        foreach (Status::InitTransmitInfo t in TransmitInfos)
          t.Serialize(writer);

        //Аудиофайл
        writer.Write(AudioFileName);

        writer.Write(AudioFileChanged);

        // AudioData is written only when the flag is set, so it must be non-null whenever
        // AudioFileChanged is true; otherwise the stream carries just the file name.
        if (AudioFileChanged)
          AudioData.Serialize(writer);

        //Задержка перед началом
        writer.Write((Int32)m_startDelay.TotalSeconds);

        //Повторять
        writer.Write((Int32)m_repeatInterval.TotalSeconds);
        writer.Write(RepeatCount);

        //Радиостанции активации
        writer.Write((UInt16)ActivationRadios.Count);
        foreach (var rID in ActivationRadios)
          writer.Write(rID);

        // Key, action and delay follow only when the flag is set; Deserialize reads them under the
        // same flag, so when it is false they keep their current values.
        writer.Write(SendTelemetryStart);
        if (SendTelemetryStart)
        {
          writer.Write(SendTelemetryStartKey);
          writer.Write((byte)SendTelemetryStartAction);
          // Like the start delay and repeat interval, this delay is stored as whole seconds and
          // the fraction is dropped, e.g. 2.9 s is read back as 2 s.
          writer.Write((ushort)m_telemetryAfterStartDelay.TotalSeconds);
        }

        writer.Write(SendTelemetryStop);
        if (SendTelemetryStop)
        {
          writer.Write(SendTelemetryStopKey);
          writer.Write((byte)SendTelemetryStopAction);
          writer.Write((ushort)m_telemetryBeforeStopDelay.TotalSeconds);
        }

        
        // The every-message flag and both recipient lists are written only if either telemetry
        // direction is on; with both off the stream goes straight to the priority byte.
        if (SendTelemetryStart || SendTelemetryStop)
        {
          writer.Write(SendTelemetryOnEveryMessage);
          SendTelemetryRadioRecipients.Serialize(writer);
          SendTelemetryRadioGroupsRecipients.Serialize(writer);
        }

        writer.Write((byte)Priority);
        writer.Write(ResendOnInterrupt);
        writer.Write(ResendOnInterruptRepeatCount);

        // Stored as raw ticks, so unlike the second-based delays this timeout keeps full
        // precision.
        writer.Write(WaitForChannelTimeout.Ticks);
      }
    }

    public override void Deserialize(BinaryReader reader)
    {
      using (LockManager.Lock((object)this))
      {
        base.Deserialize(reader);

        //Версия
        byte version = reader.ReadByte();

        //TransmitInfos
        UInt16 cnt = reader.ReadUInt16();
        // Cleared first so a repeated read does not append to old entries; layouts before version
        // 6 use the obsolete entry reader for each item.
        TransmitInfos.Clear();
        for (int i = 0; i < cnt; i++)
        {
          if (version < 6)
            TransmitInfos.Add(new Status::InitTransmitInfo.InitTransmitInfoObsolete(reader));
          else
            TransmitInfos.Add(new Status::InitTransmitInfo(reader));
        }

        AudioFileName = reader.ReadString();
        
        AudioFileChanged = reader.ReadBoolean();

        if (AudioFileChanged)
          this.AudioData = new GALVETIX.Audio.AudioDataInfo(reader);

        // Start delay exists from version 8 and the repeat settings from version 2; on older
        // streams these keep their current values.
        if (version >= 8)
          m_startDelay = TimeSpan.FromSeconds(reader.ReadInt32());

        if (version >= 2)
        {
          m_repeatInterval = TimeSpan.FromSeconds(reader.ReadInt32());
          RepeatCount = reader.ReadInt32();
        }

        // Cleared whatever the version, so streams older than version 3 leave the list empty
        // instead of keeping earlier radio IDs.
        ActivationRadios.Clear();
        if (version >= 3)
        {
          cnt = reader.ReadUInt16();
          for (int i = 0; i < cnt; i++)
            ActivationRadios.Add(reader.ReadInt32());
        }

        // The whole telemetry block appears from version 4; the per-direction delays came with
        // version 9 and the every-message flag with version 8.
        if (version >= 4)
        {
          SendTelemetryStart = reader.ReadBoolean();
          if (SendTelemetryStart)
          {
            SendTelemetryStartKey = reader.ReadByte();
            SendTelemetryStartAction = (CylaVan.Objects.Telemetry.TLMActions)reader.ReadByte();
            if (version >= 9)
              m_telemetryAfterStartDelay = TimeSpan.FromSeconds(reader.ReadUInt16());
          }
          SendTelemetryStop = reader.ReadBoolean();
          if (SendTelemetryStop)
          {
            SendTelemetryStopKey = reader.ReadByte();
            SendTelemetryStopAction = (CylaVan.Objects.Telemetry.TLMActions)reader.ReadByte();
            if (version >= 9)
              m_telemetryBeforeStopDelay = TimeSpan.FromSeconds(reader.ReadUInt16());
          }

          if (SendTelemetryStart || SendTelemetryStop)
          {            
            if (version >= 8)
              SendTelemetryOnEveryMessage = reader.ReadBoolean();

            // Before version 7 a single radio ID was stored and becomes the only recipient; the
            // group list is not touched for those versions.
            if (version < 7)
            {
              SendTelemetryRadioRecipients.Clear();
              SendTelemetryRadioRecipients.Add(reader.ReadInt32());
            }
            else
            {
              SendTelemetryRadioRecipients.Deserialize(reader);
              SendTelemetryRadioGroupsRecipients.Deserialize(reader);
            }
          }
        }
        // From version 10 the priority enum is stored as a byte; versions 5 to 9 stored a bool
        // mapped here to High or Normal; below 5 the priority keeps its current value.
        if (version >= 10)
        {
          Priority = (CylaVan.Objects.Voice.CallPriority)reader.ReadByte();
        }
        else if (version >= 5)
          Priority = reader.ReadBoolean() ? CylaVan.Objects.Voice.CallPriority.High : CylaVan.Objects.Voice.CallPriority.Normal;

        // The resend flag arrives with version 11, its repeat count with 12 and the channel wait
        // timeout with 13; each keeps its current value on older streams.
        if (version >= 11)
          ResendOnInterrupt = reader.ReadBoolean();

        if (version >= 12)
          ResendOnInterruptRepeatCount = reader.ReadByte();

        if (version >= 13)
          this.WaitForChannelTimeout = TimeSpan.FromTicks(reader.ReadInt64());
      }
    }

    #endregion

    #region ObjectBase implementation

    public override PolicyInfoBase CreatePolicyInfo()
    {
      return new CylaVan.Objects.Policies.VoiceMessages.PolicyInfoVoiceMessage(ID);
    }

    public override void Update(IObjectBase<int> source)
    {
      base.Update(source);

      // Only a non-null source AudioData replaces the current one, so an update without audio
      // keeps the loaded data; a source of another type makes the cast throw InvalidCastException.
      if(((PolicyDescriptorVoiceMessage)source).AudioData != null)
        this.AudioData = ((PolicyDescriptorVoiceMessage)source).AudioData;
    }

    #endregion
  }



}
