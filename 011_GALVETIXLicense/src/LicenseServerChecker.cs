/*
 * Loads a license through LicenseService at startup and, if it is valid, installs it as the
 * current license and polls the service every hour on a threading Timer. Each tick compares the
 * service's license bytes with the bytes kept from startup. A difference sends LicenseChanged and
 * calls the quit callback. A failed load counts down from STOP_APP_COUNTER, sending
 * LicenseServerUnavailable at multiples of SEND_MESSAGE_COUNTER, and calls the stop callback at
 * zero. All state is static and shared between StartChecking and the timer callback.
 */
using GALVETIX.License.LicenseService;
using static GALVETIX.Logger.Settings;
using System;
using System.Linq;
using System.Threading;

namespace GALVETIX.License
{
    public static class LicenseServerChecker
    {
        #region Cosnatnt

            const int CHECK_INTERVAL = 1000 * 60 * 60; // 1 hour
            /// <summary>
            /// Tracing CheckLicenseService from 25, consecutive failures send messages at counter
            /// values 24, 18, 12 and 6. The stop callback runs on the 26th failure, about 26 hours
            /// after the last success.
            /// </summary>
            const int SEND_MESSAGE_COUNTER = 6;
            const int STOP_APP_COUNTER = 25;

        #endregion

        #region Members

            private static Timer s_timer;
            private static int s_stopAppCounter;
            private static Action s_stopApp;
            private static Action s_quitApp;
            private static Action<LicenseState, object> s_sendMessage;
            private static byte[] s_license;

        #endregion

        #region Public
        
            public static void StartChecking(Action stopApp, Action quitApp, Action<LicenseState, object> sendMessage)
            {
                ResetCounters();
                s_license = null;
                s_stopApp = stopApp;
                s_quitApp = quitApp;
                s_sendMessage = sendMessage;
                byte[] license;
                // If no license loads or it is invalid, no timer is created and no polling takes
                // place.
                if (LicenseService.LicenseService.TryLoadLicense(LicenseInfo.CurrentInstanceName, out license))
                {
                    s_license = license;
                    var info = LicenseService.LicenseService.BytesToLicense(s_license);
                    if (info.IsLicenseValid)
                    {
                        LicenseInfo.Load(info);
                        LicenseInfo.LoadedFromService = true;
                        s_timer = new Timer(CheckLicenseService, null, CHECK_INTERVAL, CHECK_INTERVAL);
                    }
                }
            }

        #endregion

        #region Private
        
            private static void CheckLicenseService(object state)
            {
                try
                {
                    byte[] license;
                    if (LicenseInfo.TryLoadLicenseFromService(out license))
                    {
                        // The timer is stopped before the message and quit callback, so no later
                        // tick fires. Without a quit callback, a changed license is ignored.
                        if (!LicenseEquals(license) && s_quitApp != null)
                        {
                            s_timer.Change(-1, -1);
                            s_sendMessage?.Invoke(LicenseState.LicenseChanged, null);
                            s_quitApp();
                        }
                       // Any successful load, changed or not, restarts the countdown at
                       // STOP_APP_COUNTER.
                       ResetCounters();
                    }
                    else
                    {
                        if (s_stopAppCounter == 0)
                        {
                            s_timer.Change(-1, -1);
                            // The tick returns before decrementing, so the counter stays at zero.
                            s_stopApp?.Invoke();
                            return;
                        }
                        else if (s_stopAppCounter % SEND_MESSAGE_COUNTER == 0)
                            s_sendMessage?.Invoke(LicenseState.LicenseServerUnavailable, s_stopAppCounter.ToString());
                        s_stopAppCounter--;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and swallowed, so one failed tick does not end the
                    // polling.
                    ex.WriteLog();
                }
            }

            private static bool LicenseEquals(byte[] license)
            {
                // A null on either side counts as different, which triggers the quit path on a
                // successful load.
                if (license == null || s_license == null)
                    return false;
                return s_license.SequenceEqual(license);
            }

            private static byte[] GetCurrentLicenseBytes()
            {
                return LicenseInfo.LicenseToBytes(LicenseInfo.Current);
            }

            private static void ResetCounters()
            {
                s_stopAppCounter = STOP_APP_COUNTER;
            }

        #endregion
    }
}
