using GALVETIX.License.UsbKey.Other;
using System;
using System.Collections.Generic;
using System.Timers;

namespace GALVETIX.License.UsbKey
{
    /// <summary>
    /// USB key controller
    /// </summary>
    public class RalreNexStick : IDisposable
    {
        #region Static 
        /// <value>
        /// Default key session life time (sec.)
        /// </value>
        public const int DEFAULT_LIFETIME_SECONDS = 20;
        /// <summary>
        /// For RalreNexKeeper. It is *** DEPRECATED FUNCTION FOR BACKWARD COMPATIBILITY ***
        /// </summary>
        /// <returns></returns>
        public static System.Collections.Generic.IEnumerable<UsbHid.UsbHidDeviceInfo> GetAllSerialKeys()
        {
            return RalreNexKey.EnumerateDevices();
        }
        /// <summary>
        /// For RalreNexKeeper. It is *** DEPRECATED FUNCTION FOR BACKWARD COMPATIBILITY ***
        /// </summary>
        /// <returns></returns>
        public static List<string> GetAllStringSerialKeys()
        {
            var rslt = new List<string>();
            foreach (var usbDeviceInfo in GetAllSerialKeys())
            {
                var s1 = UsbKeyHelper.ByteArrayToHexStr(usbDeviceInfo.SerialNumber);
                if (!string.IsNullOrEmpty(s1))
                {
                    s1 = s1.Trim();
                    if (!string.IsNullOrEmpty(s1))
                        rslt.Add(s1.ToLower());
                }
            }
            return rslt;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Both defaults are always overwritten by the constructor.
        /// </summary>
        private int m_deadlineInvalidKeyMinutes = 10;
        private double m_sessionLifetimeSec = 20;
        private List<string> m_acceptableSerialsLst = new List<string>();
        private GALVETIX.Time.DateTimeEx m_lastSuccessDate = GALVETIX.Time.DateTimeEx.MinValue;
        private GALVETIX.Time.DateTimeEx m_lastCheckDate = GALVETIX.Time.DateTimeEx.MinValue;
        #endregion
        #region Properties
        /// <summary>
        /// Selecting time when key is lost to block work.
        /// </summary>
        /// <remarks>
        /// Selecting time when key is lost to block work.
        /// VERY IMPORTANT! The value cannot be changed after "Start()".
        /// OK! "DeadlineInvalidKeyMinutes:SessionLifetimeSeconds" should be at least 1:20 wright and wrong.
        /// </remarks>
        /// <param name="acceptableSerialsLst">The list of key's serial numbers.
        /// The list should has at least one string and has not null String null</param>
        /// <param name="deadlineInvalidKeyMinutes">Time in minutes. It should be at least 1 minute.Make your choice.</param>
        /// <param name="sessionLifetimeSec">Tne value cannot be changed after "Start()".
        /// It should be at least 10.
        /// Legth of key's session.
        /// It's smaller, the key consumes less battary.
        /// Default 20. </param>
        /// <exception cref="Exception">("Invalid value DeadlineInvalidKeyMinutes. The value must be at least 1 minute."
        ///        + "deadlineInvalidKeyMinutes"
        ///        + ")"
        ///        +
        ///        "Invalid value SessionLifetimeSec. The value must be at least 10 sec.")
        /// </exception>
        ///<exception cref="Exception"> Invalid time ratio. It should be at least 1:20</exception>
        public RalreNexStick(
            System.Collections.Generic.IEnumerable<string> acceptableSerialsLst,
            int deadlineInvalidKeyMinutes,
            int sessionLifetimeSec)
        {
            if (deadlineInvalidKeyMinutes < 1)
                throw new Exception("Invalid value DeadlineInvalidKeyMinutes. The value must be at least 1 minute.");
            if (sessionLifetimeSec < 10)
                throw new Exception("Invalid value SessionLifetimeSec. The value must be at least 10 sec.");
            // The deadline in seconds must be at least three session lifetimes. Example: 1 minute
            // allows at most a 20-second lifetime (60 >= 3 * 20), which is the "1:20" in the
            // message.
            if (deadlineInvalidKeyMinutes * 60 < 3 * sessionLifetimeSec)
                throw new Exception("Invalid time ratio: DeadlineInvalidKeyMinutes:SessionLifetimeSeconds. It should be at least 1:20");
            this.m_deadlineInvalidKeyMinutes = deadlineInvalidKeyMinutes;
            this.m_sessionLifetimeSec = sessionLifetimeSec;
            // The serials are copied, so later changes to the caller's sequence have no effect. A
            // null sequence throws here.
            this.m_acceptableSerialsLst.Clear();
            foreach (var it in acceptableSerialsLst)
                this.m_acceptableSerialsLst.Add(it);
        }
        public RalreNexStick(System.Collections.Generic.IEnumerable<string> acceptableSerialsLst, int deadlineInvalidKeyMinutes)
            : this(acceptableSerialsLst, deadlineInvalidKeyMinutes, DEFAULT_LIFETIME_SECONDS) { }
        /// <summary>
        /// Destructor
        /// </summary>
        public void Dispose()
        {
            try
            {
                // The timer is released before the key, so it schedules no further pings on the
                // key being disposed.
                stopTimer();
                if (this.m_currentKey != null)
                    this.m_currentKey.Dispose();
            }
            catch
            {

            }
        }
        #endregion
        #region Timer 
        private void startTimer(double intervalSeconds)
        {
            // Any earlier timer is released first, so this instance holds at most one timer.
            stopTimer();
            m_timer = new Timer();
            m_timer.Interval = intervalSeconds * 1000;
            m_timer.Elapsed += timer_Elapsed;
            m_timer.Start();
        }
        private void stopTimer()
        {
            if (this.m_timer != null)
            {
                this.m_timer.Stop();
                this.m_timer.Elapsed -= timer_Elapsed;
                try
                {
                    this.m_timer.Dispose();
                }
                catch
                {

                }
                this.m_timer = null;
            }
        }
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            bool currKeyIsOk = false;
            try
            {
                // The timer is stopped before the check and recreated in finally. Checks from this
                // timer never overlap, and the next one is scheduled even after an exception.
                stopTimer();
                currKeyIsOk = this.catchKeyAndCheck();
            }
            catch (Exception ex)
            {
                Logger.Settings.Logger.WriteLog(ex);
            }
            finally
            {
                // Example with a 20-second lifetime: 10 s after a good check, (20 - 10) / 3 ≈ 3.33
                // s after a failed one.
                double interval = currKeyIsOk ? this.normalPingIntervalSec : this.shortPingIntervalSec;
                startTimer(interval);
            }
        }
        private Timer m_timer;

        #endregion
        #region Fast ping interface
        /// <summary>
        /// True while the last successful ping is not older than the deadline for an invalid key.
        /// </summary>
        public bool KeyIsOk
        {
            get
            {
                // LastSuccessDate stays MinValue until the first successful check.
                return !DateHelper.TimeExpired(this.m_lastSuccessDate, this.m_deadlineInvalidKeyMinutes,
                    DateInterval.Minute);
            }
        }
        /// <summary>
        /// Date of success ping. NS.Time.DateTimeEx.MinValue if no one ping was success.
        /// </summary>
        public GALVETIX.Time.DateTimeEx LastSuccessDate
        {
            get
            {
                return this.m_lastSuccessDate;
            }
        }
        /// <summary>
        /// Date of last ping.
        /// </summary>
        public GALVETIX.Time.DateTimeEx LastCheckDate
        {
            get
            {
                return this.m_lastCheckDate;
            }
        }
        /// <summary>
        /// "Normal" ping control time. It is a half of session lifetime.
        /// </summary>
        private double normalPingIntervalSec
        {
            get
            {
                return this.m_sessionLifetimeSec / 2.0;
            }
        }
        /// <summary>
        /// "Short" ping control time.
        /// </summary>
        private double shortPingIntervalSec
        {
            get
            {
                double halfIntervalSec = this.normalPingIntervalSec;
                return (this.m_sessionLifetimeSec - halfIntervalSec) / 3;
            }
        }
        private RalreNexKey m_currentKey;
        /// <value>
        /// May be null
        /// </value>
        public RalreNexKey CurrentKey
        {
            get
            {
                return this.m_currentKey;
            }
        }
        /// <summary>
        /// Trying catch key and contol it.
        /// Automatically calls catchKey() when m_currentKey is null.
        /// Make dispose to m_currentKey and call catchKey() when validation was not successful.
        /// </summary>
        private bool catchKeyAndCheck()
        {
            bool result = false;
            try
            {
                // A failed validation gets exactly one retry on a newly caught key before the key
                // is reported invalid.
                if (this.m_currentKey == null)
                    this.m_currentKey = this.catchKey();
                if (this.m_currentKey == null)
                    return false; // key has not found.
                result = this.fastValidateKey();
                if (!result) // operating error.
                {
                    try
                    {
                        this.m_currentKey.Dispose();
                    }
                    catch
                    {

                    }
                    this.m_currentKey = this.catchKey();
                    if (this.m_currentKey == null)
                        return false; // key has not found.
                    result = this.fastValidateKey();
                    if (!result)
                    {
                        // The exception is logged below and the method returns false.
                        throw new Exception("Invalid key " + UsbKeyHelper.ByteArrayToHexStr(this.m_currentKey.Info.SerialNumber));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Settings.Logger.WriteLog(ex);
            }
            return result;
        }
        private bool fastValidateKey()
        {
            // LastCheckDate is set before the call, so it moves even when validation throws.
            this.m_lastCheckDate = GALVETIX.Time.DateTimeEx.Now;
            bool bRslt = this.m_currentKey.ValidateKey();
            if (bRslt)
                this.m_lastSuccessDate = GALVETIX.Time.DateTimeEx.Now;
            return bRslt;
        }
        #endregion
        #region Key's operations
        private RalreNexKey catchKey()
        {
            if (this.m_acceptableSerialsLst == null || this.m_acceptableSerialsLst.Count < 1)
                throw new Exception("The list of usb key serial numbers is not specified.");
            Exception ex = null;
            RalreNexKey result = null;
            foreach (var hardwareID in this.m_acceptableSerialsLst)
            {
                try
                {
                    // Serials are hex strings decoded to bytes. The first device that starts
                    // cleanly wins.
                    result = RalreNexKey.GetDevice(UsbKeyHelper.HexStrToByteArray(hardwareID));
                    if (result == null)
                        continue;
                }
                catch (Exception e)
                {
                    ex = e;
                    result = null;
                }
                if (result != null)
                {
                    try
                    {
                        // The lifetime is rounded to the nearest whole second for the guard time.
                        // Example: 20 gives 20.
                        result.TimeGuard = (ushort)(this.m_sessionLifetimeSec + 0.4999);
                        int startRslt = result.Start();
                        // A negative result is an error and a positive one a busy key. Either is
                        // caught below, the key is disposed and the next serial is tried.
                        if (startRslt < 0)
                            throw new Exception("An error occured when Key.Start() operation. Key serial=" +
                                                hardwareID);
                        if (startRslt > 0)
                            throw new Exception("The key " + hardwareID + " is busy.");
                        // Errors from earlier serials are dropped once a key has started.
                        ex = null;
                        break;
                    }
                    catch (Exception e)
                    {
                        ex = e;
                        try
                        {
                            result.Dispose();
                        }
                        catch
                        {

                        }
                        result = null;
                    }
                }
            }
            // Returns the started key. Otherwise rethrows the last error, or returns null when no
            // serial matched a plugged device.
            if (result != null)
                return result;
            if (ex != null)
                throw ex;
            return null;
        }
        #endregion
        #region Start/stop
        /// <summary>
        /// Catches key and starts timer
        /// </summary>
        /// <returns></returns>
        public bool Start()
        {
            bool rslt = this.catchKeyAndCheck();
            // The timer starts even when the first check fails, so the next attempt comes after
            // the normal interval.
            this.startTimer(normalPingIntervalSec);
            return rslt;
        }
        /// <summary>
        /// Makes dispose for this object.
        /// </summary>
        public void Stop()
        {
            // Stop only disposes. The timer and the current key are released.
            this.Dispose();
        }
        #endregion
    }
}
