/*
 * Gives 16-bit names to tone identifiers in three enums: TToneIdentifier holds momentary and
 * continuous tones together, while TMomentaryToneIdentifier and TContinuousToneIdentifier hold
 * subsets of them. A name shared between TToneIdentifier and a subset carries the same number in
 * both, so a cast between them keeps the name; for example, TalkPermit is 0x0003 in both. Each
 * enum is backed by ushort, so every value fits in two bytes, and AllTones takes the largest one,
 * 0xFFFF.
 */
namespace BelneLin.SwiftV2.Messages.GetSet
{
    /// <summary>
    /// Tonality / Status Tones, static Beep + Momentary + Continuous 
    /// </summary>
    public enum TToneIdentifier : ushort
    {
        /****CASE 1.1: Reserved *****/
        Reserved = 0x0000,

        /****CASE 1.2: MomentaryTones *****/
        TalkPermit = 0x0003,
        GoodKeyChirp = 0x0005,
        BadKeyChirp = 0x0006,
        PriorityBeep = 0x000C,
        PowerUpBeep = 0x000D,
        NoACKTone = 0x0012,
        ACKReceivedTone = 0x0014,
        DispatchBusy = 0x0023,
        TalkProhibit = 0x0024,
        AccessoryConnected = 0x0037,
        AccessoryDisconnected = 0x0038,
        NegativeIndicationTone = 0x0039,
        FirstMenuItemTone = 0x003A,
        TextMessageArrivedTone = 0x003B,
        PowerUpFailBeep = 0x003C,
        /// <summary>
        /// RingStyleTone1 to RingStyleTone10 run consecutively from 0x003D, so tone n is 0x003C +
        /// n; for example, RingStyleTone4 is 0x003C + 4 = 0x0040.
        /// </summary>
        RingStyleTone1 = 0x003D,
        RingStyleTone2 = 0x003E,
        RingStyleTone3 = 0x003F,
        RingStyleTone4 = 0x0040,
        RingStyleTone5 = 0x0041,
        RingStyleTone6 = 0x0042,
        RingStyleTone7 = 0x0043,
        RingStyleTone8 = 0x0044,
        RingStyleTone9 = 0x0045,
        RingStyleTone10 = 0x0046,
        VolumeFeedbackTone = 0x0047,
        TestTone1 = 0x0048,
        TestTone2 = 0x0049,
        TestTone3 = 0x004A,
        TestTone4 = 0x004B,
        /// <summary>
        /// The three low-battery tones are consecutive at 0x004D to 0x004F. The value 0x004C,
        /// between TestTone4 and these, is RingfeedbackTone, which is declared among the continuous
        /// tones.
        /// </summary>
        LowBattery1_low_high = 0x004D,
        LowBattery2_low_med = 0x004E,
        LowBattery3_low_low = 0x004F,
        EmergencyReceiveTone = 0x0050, /* Repeating Tone?? */
        /// <summary>
        /// Repeating ring tones 1 to 10 run from 0x0052 to 0x005B, so tone n is 0x0051 + n; for
        /// example, RepeatingRingStyleTone9 is 0x0051 + 9 = 0x005A.
        /// </summary>
        RepeatingRingStyleTone1 = 0x0052,
        RepeatingRingStyleTone2 = 0x0053,
        RepeatingRingStyleTone3 = 0x0054,
        RepeatingRingStyleTone4 = 0x0055,
        RepeatingRingStyleTone5 = 0x0056,
        RepeatingRingStyleTone6 = 0x0057,
        RepeatingRingStyleTone7 = 0x0058,
        RepeatingRingStyleTone8 = 0x0059,
        RepeatingRingStyleTone9 = 0x005a,
        RepeatingRingStyleTone10 = 0x005B,
        /// <summary>
        /// DTMF digits 0 to 9 are consecutive from 0x005D, so digit d maps to 0x005D + d; for
        /// example, 7 gives 0x0064. The asterisk and pound keys follow at 0x0067 and 0x0068.
        /// </summary>
        DTMFTone0 = 0x005d,
        DTMFTone1 = 0x005e,
        DTMFTone2 = 0x005f,
        DTMFTone3 = 0x0060,
        DTMFTone4 = 0x0061,
        DTMFTone5 = 0x0062,
        DTMFTone6 = 0x0063,
        DTMFTone7 = 0x0064,
        DTMFTone8 = 0x0065,
        DTMFTone9 = 0x0066,
        DTMFToneAsterisk = 0x0067,
        DTMFTonePound = 0x0068,
        PrivacyReceiveTalkPermitTone = 0x006A,
        GroupCallTalkPermitTone = 0x006B,
        PrivateCallReceiveTone = 0x006C,
        LoneWorkerReminderTone = 0x006D,
        RadioLockedTone = 0x006E,
        InputPasswordTone = 0x006F,
        PositiveIndicateTone = 0x0070,
        CallEndedAlertTone = 0x0071,
        TestModeTone = 0x0072,
        ChannelUninhibitedTone = 0x0076,//Secure established Tone?
        BTConnectionSuccessTone = 0x0077,
        BTDisconnectingSuccessTone = 0x0078,
        SpeakerToggleTone = 0x0079, /* Toggle Hands-Free State*/
        /// <summary>
        /// QCIITone is declared after 0x0079 although its value 0x0075 is smaller; declaration
        /// order has no effect on enum values, and this value matches
        /// TContinuousToneIdentifier.QCIITone.
        /// </summary>
        QCIITone = 0x0075,
        /****CASE 2: ContinuousTones *****/
        ToneSidetone = 0x001F,
        RingfeedbackTone = 0x004C,
        QCIIIndividualCallTone = 0x007F,
        QCIIGroupCallTone = 0x0080,
        SigSidetone = 49, //0x0031,
        /*Convention Tone Identifiers 0x0082 (130) - 0x009C (156)*/
        VibrateStyle1 = 0x0081,
        VibrateStyleRep1 = 0x008b,
        /// <summary>
        /// Ring-with-vibrate styles 1 to 10 run from 0x0095 to 0x009E, so style n is 0x0094 + n.
        /// Their repeating forms follow directly at 0x009F to 0x00A8, that is 0x009E + n, so style
        /// 10 repeating is 0x00A8.
        /// </summary>
        RingStylewithVibrate1 = 0x0095,
        RingStylewithVibrate2 = 0x0096,
        RingStylewithVibrate3 = 0x0097,
        RingStylewithVibrate4 = 0x0098,
        RingStylewithVibrate5 = 0x0099,
        RingStylewithVibrate6 = 0x009A,
        RingStylewithVibrate7 = 0x009B,
        RingStylewithVibrate8 = 0x009C,
        RingStylewithVibrate9 = 0x009D,
        RingStylewithVibrate10 = 0x009E,
        RepeatingRingStylewithVibrate1 = 0x009F,
        RepeatingRingStylewithVibrate2 = 0x00A0,
        RepeatingRingStylewithVibrate3 = 0x00A1,
        RepeatingRingStylewithVibrate4 = 0x00A2,
        RepeatingRingStylewithVibrate5 = 0x00A3,
        RepeatingRingStylewithVibrate6 = 0x00A4,
        RepeatingRingStylewithVibrate7 = 0x00A5,
        RepeatingRingStylewithVibrate8 = 0x00A6,
        RepeatingRingStylewithVibrate9 = 0x00A7,
        RepeatingRingStylewithVibrate10 = 0x00A8,
        /*IntelliTone Tone Identifiers 0x00A9 (169) - 0x00AC (172)*/
        JobTicketsRingStyle = 0x00a9,
        /// <summary>
        /// Each repeating job-ticket style sits one above its single form: 0x00A9 to 0x00AA for
        /// ring and 0x00AB to 0x00AC for vibrate.
        /// </summary>
        JobTicketsRingStyleRep = 0x00AA,
        JobTicketsVibrateStyle = 0x00AB,
        JobTicketsVibrateStyleRep = 0x00AC,
        /*Combined Volume Channel Knob Tone Identifier 0xAD (173)*/
        CombinedVolChannelKnob = 0x00AD,
        /****CASE 3: All_TONES *****/
        AllTones = 0xFFFF
    }
    /// <summary>
    /// Tonality / Status Tones, static Beep + Momentary
    /// </summary>
    public enum TMomentaryToneIdentifier : ushort
    {

        /****CASE 1.1: Reserved *****/
        Reserved = 0x0000,

        /****CASE 1.2: MomentaryTones *****/
        TalkPermit = 0x0003,
        GoodKeyChirp = 0x0005,
        BadKeyChirp = 0x0006,
        PriorityBeep = 0x000C,
        PowerUpBeep = 0x000D,
        NoACKTone = 0x0012,
        ACKReceivedTone = 0x0014,
        AccessoryConnected = 0x0037,
        AccessoryDisconnected = 0x0038,
        NegativeIndicationTone = 0x0039,
        FirstMenuItemTone = 0x003A,
        TextMessageArrivedTone = 0x003B,
        PowerUpFailBeep = 0x003C,
        RingStyleTone1 = 0x003D,
        RingStyleTone2 = 0x003E,
        RingStyleTone3 = 0x003F,
        RingStyleTone4 = 0x0040,
        RingStyleTone5 = 0x0041,
        RingStyleTone6 = 0x0042,
        RingStyleTone7 = 0x0043,
        RingStyleTone8 = 0x0044,
        RingStyleTone9 = 0x0045,
        RingStyleTone10 = 0x0046,
        VolumeFeedbackTone = 0x0047,
        TestTone1 = 0x0048,
        TestTone2 = 0x0049,
        TestTone3 = 0x004A,
        TestTone4 = 0x004B,
        LowBattery1_low_high = 0x004D,
        LowBattery2_low_med = 0x004E,
        LowBattery3_low_low = 0x004F,
        PrivacyReceiveTalkPermitTone = 0x006A,
        GroupCallTalkPermitTone = 0x006B,
        PrivateCallReceiveTone = 0x006C,
        RadioLockedTone = 0x006E,
        PositiveIndicateTone = 0x0070,
        CallEndedAlertTone = 0x0071,
        ChannelUninhibitedTone = 0x0076,//Secure established Tone?
        BTConnectionSuccessTone = 0x0077,
        BTDisconnectingSuccessTone = 0x0078,
        SpeakerToggleTone = 0x0079, /* Toggle Hands-Free State*/
        /// <summary>
        /// Both call tones with these names are in this momentary set, and
        /// TContinuousToneIdentifier has no value 0x007F or 0x0080.
        /// </summary>
        QCIIIndividualCallTone = 0x007F,
        QCIIGroupCallTone = 0x0080,


        SigSidetone = 49,//0x0031, // Using SIG_SidetoneStart

        /*Convention Tone Identifiers 0x0082 (130) - 0x008A (139)*/
        VibrateStyle1 = 0x0081,
        /*Convention Tone Identifiers 0x0096 (149) - 0x009E (158)*/
        RingStylewithVibrate1 = 0x0095,
        /// <summary>
        /// Only the single ring-with-vibrate styles appear here; their repeating forms, 0x009F to
        /// 0x00A8, are in TContinuousToneIdentifier.
        /// </summary>
        RingStylewithVibrate2 = 0x0096,
        RingStylewithVibrate3 = 0x0097,
        RingStylewithVibrate4 = 0x0098,
        RingStylewithVibrate5 = 0x0099,
        RingStylewithVibrate6 = 0x009A,
        RingStylewithVibrate7 = 0x009B,
        RingStylewithVibrate8 = 0x009C,
        RingStylewithVibrate9 = 0x009D,
        RingStylewithVibrate10 = 0x009E,
        /*IntelliTone Tone Identifiers 0x00A9 (169) - 0x00AB (171)*/
        JobTicketsRingStyle = 0x00a9,
        /// <summary>
        /// The values 0x00AA and 0x00AC are skipped here because those repeating job-ticket forms
        /// are in TContinuousToneIdentifier.
        /// </summary>
        JobTicketsVibrateStyle = 0x00AB,
        /*Combined Volume Channel Knob Tone Identifier 0xAD (173)*/
        CombinedVolChannelKnob = 0x00AD,
        /// <summary>
        /// Tones of the accelerometer defaults: the talk-permit tone at push-to-talk, and the
        /// emergency start and alarm tones.
        /// </summary>
        PushToTalk_Start = TalkPermit,
        /// <summary>
        /// PushToTalk_Start shares the value 3 with TalkPermit, so ToString on that value may
        /// return either name. Emergency_Start and Emergency_Alarm, at 0x00B0 and 0x00B1, have no
        /// name in TToneIdentifier, so casting them to it gives an unnamed value whose ToString is
        /// just the number.
        /// </summary>
        Emergency_Start = 0x00B0,
        Emergency_Alarm = 0x00B1,
    }

    /// <summary>
    /// Apart from Reserved, no value here is shared with TMomentaryToneIdentifier. Harptone, at
    /// 0x00B2, is the only member that has no name in TToneIdentifier.
    /// </summary>
    public enum TContinuousToneIdentifier : ushort
    {
        Reserved = 0x0000,
        /*Launched by event - dispatcher busy tone*/
        DispatchBusy = 0x0023,
        /*Launched by event - Talk Prohibit Tone*/
        TalkProhibit = 0x0024,
        /*Launched by event - Receive tone for emergency */
        EmergencyReceiveTone = 0x0050,

        /*Test Tone: 1KHz tone on Hands-Free speaker*/
        ToneSidetone = 0x001F,
        /*Launched by event - Ringing Tone*/
        RingfeedbackTone = 0x004C,
        /*Repeating Ring Tone */
        RepeatingRingStyleTone1 = 0x0052,
        RepeatingRingStyleTone2 = 0x0053,
        RepeatingRingStyleTone3 = 0x0054,
        RepeatingRingStyleTone4 = 0x0055,
        RepeatingRingStyleTone5 = 0x0056,
        RepeatingRingStyleTone6 = 0x0057,
        RepeatingRingStyleTone7 = 0x0058,
        RepeatingRingStyleTone8 = 0x0059,
        RepeatingRingStyleTone9 = 0x005a,
        RepeatingRingStyleTone10 = 0x005B,
        LoneWorkerReminderTone = 0x006D,
        InputPasswordTone = 0x006F,
        /*Testmode or BIST mode mismatch MDP and RadioWorks, or started BIST in MDP*/
        TestModeTone = 0x0072,
        QCIITone = 0x0075,
        VibrateStyleRep1 = 0x008b,
        RepeatingRingStylewithVibrate1 = 0x009F,
        RepeatingRingStylewithVibrate2 = 0x00A0,
        RepeatingRingStylewithVibrate3 = 0x00A1,
        RepeatingRingStylewithVibrate4 = 0x00A2,
        RepeatingRingStylewithVibrate5 = 0x00A3,
        RepeatingRingStylewithVibrate6 = 0x00A4,
        RepeatingRingStylewithVibrate7 = 0x00A5,
        RepeatingRingStylewithVibrate8 = 0x00A6,
        RepeatingRingStylewithVibrate9 = 0x00A7,
        RepeatingRingStylewithVibrate10 = 0x00A8,
        JobTicketsRingStyleRep = 0x00AA,
        JobTicketsVibrateStyleRep = 0x00AC,
        Harptone = 0x00B2,
    }
}
