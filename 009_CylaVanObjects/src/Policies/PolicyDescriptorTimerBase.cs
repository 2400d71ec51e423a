/*
 * Holds the shared settings of timer-style policies, which are not system, static or
 * always-started policies. These settings are a timeout, an earlier notification timeout with its
 * notification, an optional delay after the device turns off, a region flag and a distance
 * setting. It also holds three ways to reset the timer: by text message, by telemetry event or by
 * distance travelled. The two Test methods decide whether an incoming text message or telemetry
 * event matches the configured reset.
 */
using System;
using System.IO;
using CylaVan.Objects.Telemetry;

namespace CylaVan.Objects.Policies
{
    public abstract class PolicyDescriptorTimerBase : PolicyDescriptorBase
    {
        protected bool p_isInRegion = false;
        protected bool p_resetByTextMessage = false;
        protected bool p_resetByTelemetry = false;
        protected TLMEvents p_resetTelemetryEvent = TLMEvents.None;
        protected int p_resetTelemetryVK = 0;
        /// <summary>
        /// The defaults are a 10-minute policy timeout, a 1-minute notification timeout and a
        /// 3-minute delay after turning off.
        /// </summary>
        protected TimeSpan p_policyTimeout = new TimeSpan(0, 10, 0);
        protected TimeSpan p_noteTimeout = new TimeSpan(0, 1, 0);
        /// <summary>
        /// The notification object is created once per descriptor, and NoteNotification hands out
        /// that same instance with no setter.
        /// </summary>
        protected PolicyNotification p_noteNotification = new PolicyNotification();
        protected TimeSpan p_delayAfterTurningOff = new TimeSpan(0, 3, 0);
        protected string p_resetTextMessage = string.Empty;
        /// <summary>
        /// The default is 5. The unit is set by the code that compares it with travelled distance.
        /// </summary>
        protected ushort p_passedWay = 5;


        public PolicyDescriptorTimerBase()
        {}

        public PolicyDescriptorTimerBase(BinaryReader reader) : base(reader)
        {
        }

        public override bool IsSystem
        {
            get { return false; }
        }

        public override bool IsStatic
        {
            get { return false; }
        }

        public override bool AlwaysStarted
        {
            get { return false; }
        }

        public TimeSpan PolicyTimeout
        {
            get { return p_policyTimeout; }
            set { p_policyTimeout = value; }
        }

        public TimeSpan NoteTimeout
        {
            get { return p_noteTimeout; }
            set { p_noteTimeout = value; }
        }

        public PolicyNotification NoteNotification
        {
            get { return p_noteNotification; }
        }

        public bool IsInRegion
        {
            get { return p_isInRegion; }
            set { p_isInRegion = value; }
        }

        /// <summary>
        /// Unlike the other settings, this flag and ResetByPassedWay are auto-properties with no
        /// protected field behind them.
        /// </summary>
        public bool EnableDelayAfterTurningOff { get; set; }

        public TimeSpan DelayAfterTurningOff
        {
            get { return p_delayAfterTurningOff; }
            set { p_delayAfterTurningOff = value; }
        }

        public bool ResetByTextMessage
        {
            get { return p_resetByTextMessage; }
            set { p_resetByTextMessage = value; }
        }

        public string ResetTextMessage
        {
            get { return p_resetTextMessage; }
            set { p_resetTextMessage = value; }
        }

        public bool TestResetByTextMessage(string message)
        {
            // Only the incoming message is trimmed. The stored text is compared as it stands,
            // ignoring case under the current culture. For example, a stored "Reset" matches "
            // reset " but not "Reset now". A null message throws only when text reset is enabled.
            return p_resetByTextMessage && string.Equals(p_resetTextMessage, message.Trim(), StringComparison.CurrentCultureIgnoreCase);
        }

        public bool ResetByTelemetry
        {
            get { return p_resetByTelemetry; }
            set { p_resetByTelemetry = value; }
        }

        public TLMEvents ResetTelemetryEvent
        {
            get { return p_resetTelemetryEvent; }
            set { p_resetTelemetryEvent = value; }
        }

        public int ResetTelemetryVK
        {
            get { return p_resetTelemetryVK; }
            set { p_resetTelemetryVK = value; }
        }

        public bool TestResetByTelemetry(int telemetryVK, TLMEvents telemetryEvent)
        {
            // A zero VK or an event of None acts as a wildcard. With VK 0 and None, any telemetry
            // resets the timer. With VK 7 and None, any event from VK 7 resets it. With VK 7 and
            // one given event, only that exact pair resets it.
            return p_resetByTelemetry &&             
                (p_resetTelemetryVK == 0 || p_resetTelemetryVK == telemetryVK) &&
                (p_resetTelemetryEvent == TLMEvents.None || p_resetTelemetryEvent == telemetryEvent);
        }

        public bool ResetByPassedWay { get; set; }

        public ushort PassedWay
        {
            get { return p_passedWay; }
            set { p_passedWay = value; }
        }
    }
}
