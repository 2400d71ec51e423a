/*
 * Holds the SIP routing settings: user and default input handling, number entry, radio call and
 * init modes, DTMF start and stop codes, menu items, conference and audio message options. The
 * settings are kept as one XML fragment rooted at a SIPRouting element; Save writes it and Load
 * reads it back. Every read in Load passes the current value as its fallback, so values missing
 * from the XML keep what the instance already holds. Those starting values come from the field
 * initializers and the two constructor menu items. Update copies another instance by saving it to
 * XML and loading that, so copies pass through the same parsing and checks as loaded data.
 */
using BelneLin.Common;
using BelneLin.Status;
using SystemTypes = BelneLin.Status.InitTransmitInfo.Systems.SystemTypes;
using BelneLin.Objects;
using System.Collections.Generic;
using System.Xml;
using System;

namespace CylaVan.Objects.Sip;

/// <summary>
/// SIP-сервер.
/// Параметры SIP-маршрутизации.
/// </summary>
public class SipRouting
{
    public const string DB_PARAM_NAME = "SIP_ROUTING";

    #region Private Member
    /// <summary>
    /// Fields without an initializer start at their type default (false, 0 or the enum's zero
    /// value) until Load sets them.
    /// </summary>
    private bool m_declineOtherDtmfStart;
    private SipRadioCallMode m_radioCallMode;
    private SipRadioInitMode m_radioInitMode;
    private bool m_checkRadioBeforeCall;
    private SipInitMode m_initCallMode;
    private short m_toneOnPttVolume;
    private SipInputMode m_defaultInputMode;
    private int m_numberMaxLen;
    private bool m_conferenceUseVoiceDetection;
    private short m_conferenceGainControl;
    private short m_conferenceNoiceReduction;
    /// <summary>
    /// Defaults used until Load overwrites them; each one also serves as the fallback handed to the
    /// XmlHelper readers.
    /// </summary>
    private bool m_userCallAllow = true;
    private string m_userCallTmsPrefix = "sip:";
    private bool m_userCallDTMF = true;
    /// <summary>
    /// DTMF start and stop codes, stored in XML as the AccessCode and DeaccessCode elements.
    /// </summary>
    private string m_dtmfStart = "0";
    private string m_dtmfStop = "#";
    /// <summary>
    /// Zero by default; Load and Save keep it as whole seconds.
    /// </summary>
    private TimeSpan m_initCallTimeout = TimeSpan.Zero;
    private bool m_notifyOnError = true;
    private bool m_toneOnPttChange = true;
    private SipInputMode m_userInputMode = SipInputMode.CallDispatchers;
    private bool m_numberAutoComplete = true;
    private string m_numberEndCode = "#";
    /// <summary>
    /// This list is only cleared and refilled, never replaced, so the list MenuItems returns stays
    /// the same instance.
    /// </summary>
    private List<SipMenuItem> m_menuItems = new();
    /// <summary>
    /// One hour, saved as 3600 in the Conference MaxTime attribute.
    /// </summary>
    private TimeSpan m_conferenceMaxTime = TimeSpan.FromHours(1);
    #endregion

    public bool AddAnnouncement { get; set; } = true;

    public byte RepeatAudioMessageCount { get; set; } = 1;

    #region .ctor

    /// <summary>
    /// Seeds two default menu items: key "0" with a User target and empty id, and key "N" with a
    /// ChannelRr target built from an empty Guid string and channel -1. Load replaces them only
    /// when the XML has a MenuItems element.
    /// </summary>
    public SipRouting()
    {
        m_menuItems.Clear();
        m_menuItems.Add(new SipMenuItem(
            "0",
            new InitTransmitInfo(
                SystemTypes.User, string.Empty)));
        m_menuItems.Add(new SipMenuItem(
            "N",
            new InitTransmitInfo(
                SystemTypes.ChannelRr, Guid.Empty.ToString(), channelId: -1)));
    }

    #endregion

    #region Public Properties

    public bool UserCallAllow
    {
        get => m_userCallAllow;
        set => m_userCallAllow = value;
    }

    public string UserCallTmsPrefix
    {
        get => m_userCallTmsPrefix;
        set => m_userCallTmsPrefix = value;
    }

    public bool UserCallDTMF
    {
        get => m_userCallDTMF;
        set => m_userCallDTMF = value;
    }

    public string DtmfStart
    {
        get => m_dtmfStart;
        set => m_dtmfStart = value;
    }

    public string DtmfStop
    {
        get => m_dtmfStop;
        set => m_dtmfStop = value;
    }

    public bool DeclineOtherDtmfStart
    {
        get => m_declineOtherDtmfStart;
        set => m_declineOtherDtmfStart = value;
    }

    public SipRadioCallMode RadioCallMode
    {
        get => m_radioCallMode;
        set => m_radioCallMode = value;
    }

    public SipRadioInitMode RadioInitMode
    {
        get => m_radioInitMode;
        set => m_radioInitMode = value;
    }

    public bool CheckRadioBeforeCall
    {
        get => m_checkRadioBeforeCall;
        set => m_checkRadioBeforeCall = value;
    }

    public TimeSpan InitCallTimeout
    {
        get => m_initCallTimeout;
        set => m_initCallTimeout = value;
    }

    public SipInitMode InitCallMode
    {
        get => m_initCallMode;
        set => m_initCallMode = value;
    }

    public bool NotifyOnError
    {
        get => m_notifyOnError;
        set => m_notifyOnError = value;
    }

    public bool ToneOnPttChange
    {
        get => m_toneOnPttChange;
        set => m_toneOnPttChange = value;
    }

    public short ToneOnPttVolume
    {
        get => m_toneOnPttVolume;
        set => m_toneOnPttVolume = value;
    }

    public SipInputMode UserInputMode
    {
        get => m_userInputMode;
        set => m_userInputMode = value;
    }

    public SipInputMode DefaultInputMode
    {
        get => m_defaultInputMode;
        set => m_defaultInputMode = value;
    }

    public bool NumberAutoComplete
    {
        get => m_numberAutoComplete;
        set => m_numberAutoComplete = value;
    }

    public int NumberMaxLen
    {
        get => m_numberMaxLen;
        set => m_numberMaxLen = value;
    }

    public string NumberEndCode
    {
        get => m_numberEndCode;
        set => m_numberEndCode = value;
    }

    /// <summary>
    /// Returns the live list, not a copy, so changes made by callers go straight into what Save
    /// writes.
    /// </summary>
    public List<SipMenuItem> MenuItems => m_menuItems;

    public TimeSpan ConferenceMaxTime
    {
        get => m_conferenceMaxTime;
        set => m_conferenceMaxTime = value;
    }

    public bool ConferenceUseVoiceDetection
    {
        get => m_conferenceUseVoiceDetection;
        set => m_conferenceUseVoiceDetection = value;
    }

    public short ConferenceGainControl
    {
        get => m_conferenceGainControl;
        set => m_conferenceGainControl = value;
    }

    public short ConferenceNoiceReduction
    {
        get => m_conferenceNoiceReduction;
        set => m_conferenceNoiceReduction = value;
    }

    public bool AddAudioMessagePause { get; set; }
    #endregion

    #region Public Methods

    /// <summary>
    /// Load information from string.
    /// </summary>
    /// <param name="rootNode">String of xml data.</param>
    public void Load(string rootNode)
    {
        // Null or empty text leaves every setting unchanged instead of failing in LoadXml.
        if (string.IsNullOrEmpty(rootNode))
        {
            return;
        }

        var document = new XmlDocument();
        document.LoadXml(rootNode);
        // The document element is taken as the SIPRouting root, matching the text that Save()
        // produces.
        Load(document.DocumentElement);
    }

    /// <summary>
    /// Load information from "SIPRouting" xml element.
    /// </summary>
    /// <param name="rootNode">"SIPRouting" xml element.</param>
    public void Load(XmlElement rootNode)
    {
        m_userInputMode = (SipInputMode)XmlHelper.TryGetInt(rootNode, "UserInputMode", (int)m_userInputMode);
        // Only three user input modes are accepted; anything else, such as ShowMenu or an unknown
        // number, is replaced by NoAction.
        switch (m_userInputMode)
        {
            case SipInputMode.NoAction:
            case SipInputMode.CallDispatchers:
            case SipInputMode.SendTextSms:
                break;
            default:
                m_userInputMode = SipInputMode.NoAction;
                break;
        }

        m_defaultInputMode = (SipInputMode)XmlHelper.TryGetInt(rootNode, "DefaultInputMode", (int)m_defaultInputMode);
        // The default input mode has its own allowed set; for example, a stored CallDispatchers,
        // which is valid for UserInputMode, becomes NoAction here.
        switch (m_defaultInputMode)
        {
            case SipInputMode.NoAction:
            case SipInputMode.ShowMenu:
            case SipInputMode.PushToTalk:
            case SipInputMode.TelephoneModem:
                break;
            default:
                m_defaultInputMode = SipInputMode.NoAction;
                break;
        }

        m_numberAutoComplete = XmlHelper.TryGetBoolean(rootNode, "NumberAutoComplete", m_numberAutoComplete);
        m_numberMaxLen = XmlHelper.TryGetInt(rootNode, "NumberMaxLen", m_numberMaxLen);
        m_numberEndCode = XmlHelper.TryGetString(rootNode, "NumberEndCode", m_numberEndCode);

        // Radio and init modes are cast straight from the stored integer, with no allowed-set
        // check like the input modes above.
        m_radioCallMode = (SipRadioCallMode)XmlHelper.TryGetInt(rootNode, "RadioCallMode", (int)m_radioCallMode);
        m_radioInitMode = (SipRadioInitMode)XmlHelper.TryGetInt(rootNode, "RadioInitMode", (int)m_radioInitMode);
        m_checkRadioBeforeCall = XmlHelper.TryGetBoolean(rootNode, "CheckRadioBeforeCall", m_checkRadioBeforeCall);
        m_notifyOnError = XmlHelper.TryGetBoolean(rootNode, "NotifyOnError", m_notifyOnError);
        // Stored in whole seconds; an element value of 15 gives a 15-second timeout.
        m_initCallTimeout = TimeSpan.FromSeconds(XmlHelper.TryGetInt(rootNode, "InitCallTimeout", (int)m_initCallTimeout.TotalSeconds));
        m_initCallMode = (SipInitMode)XmlHelper.TryGetInt(rootNode, "InitCallMode", (int)m_initCallMode);
        m_toneOnPttChange = XmlHelper.TryGetBoolean(rootNode, "ToneOnPttChange", m_toneOnPttChange);
        m_toneOnPttVolume = XmlHelper.TryGetShort(rootNode, "ToneOnPttVolume", m_toneOnPttVolume);

        // These overloads write through out parameters straight into the fields, again with the
        // current value as the fallback.
        XmlHelper.TryGetBoolean(rootNode, "UserCallAllow", out m_userCallAllow, m_userCallAllow);
        XmlHelper.TryGetString(rootNode, "UserCallTmsPrefix", out m_userCallTmsPrefix, m_userCallTmsPrefix);
        XmlHelper.TryGetBoolean(rootNode, "UserCallDTMF", out m_userCallDTMF, m_userCallDTMF);

        // The XML names AccessCode and DeaccessCode map to DtmfStart and DtmfStop.
        XmlHelper.TryGetString(rootNode, "AccessCode", out m_dtmfStart, m_dtmfStart);
        XmlHelper.TryGetString(rootNode, "DeaccessCode", out m_dtmfStop, m_dtmfStop);

        // DeclineOther is an attribute on the AccessCode element, so it is read only when that
        // element exists.
        if (rootNode.SelectSingleNode("AccessCode") is XmlElement accessCode)
        {
            m_declineOtherDtmfStart = XmlHelper.TryGetAttributeBoolean(accessCode, "DeclineOther", m_declineOtherDtmfStart);
        }
        // A MenuItems element replaces the whole list, even when it has no items; without the
        // element the current items, such as the constructor defaults, stay.
        if (rootNode.SelectSingleNode("MenuItems") is XmlElement menuItems)
        {
            m_menuItems.Clear();
            var nodeList = menuItems.SelectNodes("Item");
            foreach (var node in nodeList)
            {
                // Non-element nodes and items whose deserialization throws are skipped, so one bad
                // item stops neither the other items nor the rest of Load.
                try
                {
                    if (node is not XmlElement child) continue;
                    var menuItem = new SipMenuItem();
                    menuItem.Deserialize(child);
                    m_menuItems.Add(menuItem);
                }
                catch
                {
                    // ignored
                }
            }
        }

        // Conference and AudioMessage settings are attributes on their own elements and keep their
        // current values when the element is absent.
        if (rootNode.SelectSingleNode("Conference") is XmlElement conference)
        {
            m_conferenceMaxTime = TimeSpan.FromSeconds(XmlHelper.TryGetAttributeInt(conference, "MaxTime", (int)m_conferenceMaxTime.TotalSeconds));
            m_conferenceUseVoiceDetection = XmlHelper.TryGetAttributeBoolean(conference, "UseVoiceDetection", m_conferenceUseVoiceDetection);
            // The integer attributes are narrowed to short for the gain and noise settings.
            m_conferenceGainControl = (short)XmlHelper.TryGetAttributeInt(conference, "GainControl", m_conferenceGainControl);
            m_conferenceNoiceReduction = (short)XmlHelper.TryGetAttributeInt(conference, "NoiceReduction", m_conferenceNoiceReduction);
        }

        if (rootNode.SelectSingleNode("AudioMessage") is XmlElement audioMessage)
        {
            AddAnnouncement = XmlHelper.TryGetAttributeBoolean(audioMessage, "AddAnnouncement", AddAnnouncement);
            AddAudioMessagePause = XmlHelper.TryGetAttributeBoolean(audioMessage, "AddAudioMessagePause", AddAudioMessagePause);
            // Read as unsigned and narrowed to byte for the repeat count.
            RepeatAudioMessageCount = (byte)XmlHelper.TryGetAttributeUInt(audioMessage, "RepeatAudioMessageCount", RepeatAudioMessageCount);
        }
    }

    /// <summary>
    /// Save information to string
    /// </summary>
    /// <returns>String of xml data.</returns>
    public string Save()
    {
        // Builds a standalone SIPRouting element in a new document without attaching it; its
        // OuterXml is the text that Load(string) accepts.
        var rootDocument = new XmlDocument();
        var rootNode = rootDocument.CreateElement("SIPRouting");
        Save(rootNode);
        return rootNode.OuterXml;
    }

    /// <summary>
    /// Save information to "SIPRouting" xml element.
    /// </summary>
    /// <param name="rootNode">"SIPRouting" xml element.</param>
    public void Save(XmlElement rootNode)
    {
        // Writes simple settings as child elements and grouped ones as attributes on AccessCode,
        // Conference and AudioMessage, the layout Load(XmlElement) reads.
        var rootDocument = rootNode.OwnerDocument;
        XmlHelper.AppendElement(rootDocument, rootNode, "UserInputMode", (int)m_userInputMode);
        XmlHelper.AppendElement(rootDocument, rootNode, "DefaultInputMode", (int)m_defaultInputMode);
        XmlHelper.AppendElement(rootDocument, rootNode, "NumberAutoComplete", m_numberAutoComplete);
        XmlHelper.AppendElement(rootDocument, rootNode, "NumberMaxLen", m_numberMaxLen);
        XmlHelper.AppendElement(rootDocument, rootNode, "NumberEndCode", m_numberEndCode);

        XmlHelper.AppendElement(rootDocument, rootNode, "RadioCallMode", (int)m_radioCallMode);
        XmlHelper.AppendElement(rootDocument, rootNode, "RadioInitMode", (int)m_radioInitMode);
        XmlHelper.AppendElement(rootDocument, rootNode, "CheckRadioBeforeCall", m_checkRadioBeforeCall);
        XmlHelper.AppendElement(rootDocument, rootNode, "NotifyOnError", m_notifyOnError);
        // Saved in whole seconds; a 2.5-second timeout is written as 2.
        XmlHelper.AppendElement(rootDocument, rootNode, "InitCallTimeout", (int)m_initCallTimeout.TotalSeconds);
        XmlHelper.AppendElement(rootDocument, rootNode, "InitCallMode", (int)m_initCallMode);
        XmlHelper.AppendElement(rootDocument, rootNode, "ToneOnPttChange", m_toneOnPttChange);
        XmlHelper.AppendElement(rootDocument, rootNode, "ToneOnPttVolume", m_toneOnPttVolume);

        XmlHelper.AppendElement(rootDocument, rootNode, "UserCallAllow", m_userCallAllow);
        XmlHelper.AppendElement(rootDocument, rootNode, "UserCallTmsPrefix", m_userCallTmsPrefix);
        XmlHelper.AppendElement(rootDocument, rootNode, "UserCallDTMF", m_userCallDTMF);

        // AccessCode holds the start code as its text and the DeclineOther flag as an attribute.
        var accessCode = XmlHelper.AppendElement(rootDocument, rootNode, "AccessCode", m_dtmfStart);
        XmlHelper.AppendAttribute(rootDocument, accessCode, "DeclineOther", m_declineOtherDtmfStart);

        XmlHelper.AppendElement(rootDocument, rootNode, "DeaccessCode", m_dtmfStop);

        // Each menu item is written as an Item child through its own Serialize, the counterpart of
        // SipMenuItem.Deserialize in Load.
        var menuItems = XmlHelper.AppendElement(rootDocument, rootNode, "MenuItems");
        foreach (var item in m_menuItems)
        {
            var node = XmlHelper.AppendElement(rootDocument, menuItems, "Item");
            item.Serialize(node);
        }

        var conference = XmlHelper.AppendElement(rootDocument, rootNode, "Conference");
        if (conference != null)
        {
            XmlHelper.AppendAttribute(rootDocument, conference, "MaxTime", (int)m_conferenceMaxTime.TotalSeconds);
            XmlHelper.AppendAttribute(rootDocument, conference, "UseVoiceDetection", m_conferenceUseVoiceDetection);
            XmlHelper.AppendAttribute(rootDocument, conference, "GainControl", m_conferenceGainControl);
            XmlHelper.AppendAttribute(rootDocument, conference, "NoiceReduction", m_conferenceNoiceReduction);
        }

        var audioMessage = XmlHelper.AppendElement(rootDocument, rootNode, "AudioMessage");
        if (audioMessage != null)
        {
            XmlHelper.AppendAttribute(rootDocument, audioMessage, "AddAnnouncement", AddAnnouncement);
            XmlHelper.AppendAttribute(rootDocument, audioMessage, "AddAudioMessagePause", AddAudioMessagePause);
            XmlHelper.AppendAttribute(rootDocument, audioMessage, "RepeatAudioMessageCount", RepeatAudioMessageCount);
        }
    }

    /// <summary>
    /// Update information.
    /// </summary>
    /// <param name="source">Instance of <see cref="SipRouting"/>.</param>
    public void Update(SipRouting source)
    {
        // Copies by an XML round trip: source is saved into a fresh element and loaded here. As a
        // result this instance gets newly built menu items, input modes outside the allowed sets
        // become NoAction, and timeouts are cut to whole seconds.
        var element = XmlHelper.MarkingXmlDocument(new XmlDocument());
        source.Save(element);
        Load(element);
    }

    #endregion
}
