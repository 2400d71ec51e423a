/*
 * Lists the three NotifySubClass values that make up the signal interference group.
 */
using System.Collections.Generic;

namespace BelneLin.NotifyMessages
{
    public static class RcmInterferenceMessages
    {
        public static IEnumerable<NotifySubClass> GetItems()
        {
            yield return NotifySubClass.RCM_EndOfSignalInterference;
            yield return NotifySubClass.RCM_SignalInterference;
            yield return NotifySubClass.RCM_StartOfSignalInterference;
        }
    }
}
