using System;
using System.Collections.Generic;
using System.IO;
using BelneLin;
using BelneLin.Helpers;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
  /// <summary>
  /// This type of rule source is using for triggering event during particular SMS.
  /// </summary>
  public class EventSourceSms : EventSource
  {
    private const byte C_VERSION = 1;

    Guid m_id = Guid.NewGuid();
    string m_text = string.Empty;
    /// <summary>
    /// New sources accept SMS from any number until this flag is cleared.
    /// </summary>
    bool m_everyoneCanThrowEvent = true;
    List<string> m_whiteList = new List<string>();


    /// <summary>
    /// Initializes a new instance of the <see cref="EventSourceSms"/> class.
    /// </summary>
    public EventSourceSms()
    { }


    /// <summary>
    /// Initializes a new instance of the <see cref="EventSourceSms"/> class.
    /// </summary>
    public EventSourceSms(BinaryReader reader) : base(reader)
    { }


    public Guid Id { get => m_id; set => m_id = value; }
    public override EventSourceType SourceType => EventSourceType.Sms;


    /// <summary>
    /// Gets the description of the event source.
    /// </summary>
    public override string Description
    {
      get
      {
        string desc = "SMS event";
        // A failure while building the text is logged, and the plain "SMS event" fallback is
        // returned.
        try
        {
          var nums = string.Empty;
          if (EveryoneCanThrowEvent)
            nums = Properties.Resources.txtAnyNumber;
          else if (WhiteList.Count < 1)
            nums = Properties.Resources.txtEmptyList;
          else if (WhiteList.Count == 1)
            nums = WhiteList[0];
          else
          {
            nums = WhiteList[0];
            for (var i = 1; i < WhiteList.Count; i++)
            {
              nums += ", ";
              nums += WhiteList[i];
            }
          }
          desc = string.Format("{0}: {1}; {2} {3}; ", Properties.Resources.Text_Txt, Text, Properties.Resources.fromColon, nums);
        }
        catch (Exception ex)
        {
          GALVETIX.Logger.Settings.Logger.WriteLog(ex);
        }
        return desc;
      }
    }


    /// <summary>
    /// Gets the text of the event source.
    /// </summary>
    public string Text { get => m_text; set => m_text = value; }


    /// <summary>
    /// Gets the EveryoneCanThrowEvent flag of the event source.
    /// </summary>
    public bool EveryoneCanThrowEvent { get => m_everyoneCanThrowEvent; set => m_everyoneCanThrowEvent = value; }


    /// <summary>
    /// Gets the white list of phone numbers of the event source.
    /// If both EveryoneCanThrowEvent and WhiteList are empty - there won't be no possible any event.
    /// </summary>
    public List<string> WhiteList { get => m_whiteList; set => m_whiteList = value; }


    /// <summary>
    /// This method will test if rule needs to be triggered during this event.
    /// </summary>
    public bool TestSMS(string smsText)
    {
      return containsText(m_text, smsText);
    }


    /// <summary>
    /// The match works in both directions and ignores case. With pattern "ALARM", both "alarm now"
    /// and "ALA" match. An empty SMS text matches every pattern.
    /// </summary>
    private bool containsText(string strPattern, string strSms)
    {
      return strSms.ToUpper().Contains(strPattern.ToUpper()) ||
      strPattern.ToUpper().Contains(strSms.ToUpper());
    }


    /// <summary>
    /// This method will test if rule needs to be triggered during this event.
    /// </summary>
    public bool TestPhoneNumber(string phone)
    {
      if (EveryoneCanThrowEvent)
        return true;

      // Only digits are compared, so "+1 (234) 5" and "12345" are equal. With
      // EveryoneCanThrowEvent off and an empty WhiteList, nothing matches.
      var p = phone.FilterDigitSymbols();
      foreach (var item in WhiteList)
      {
        var itp = item.FilterDigitSymbols();
        if (string.Compare(p, itp) == 0)
          return true;
      }
      return false;
    }


    protected override void serialize(BinaryWriter writer)
    {
      writer.Write(C_VERSION);

      writer.Write(m_text);
      writer.Write(EveryoneCanThrowEvent);
      writer.Write(WhiteList.Count);
      foreach (var phone in WhiteList)
        writer.Write(phone);
    }


    protected override void deserialize(BinaryReader reader)
    {
      // Payloads written under base version 1 have no version byte here. The byte read for newer
      // payloads is not used further.
      if (m_baseVersion > 1)
      {
        var version = reader.ReadByte();
      }

      m_text = reader.ReadString();
      EveryoneCanThrowEvent = reader.ReadBoolean();
      var n = reader.ReadInt32();
      // The list is cleared first so that numbers are not added twice to an already filled
      // instance.
      WhiteList.Clear();
      for (int i = 0; i < n; i++)
      {
        var phone = reader.ReadString();
        WhiteList.Add(phone);
      }
    }
  }
}
