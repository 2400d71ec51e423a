/*
 * Lists the NotifySubClass values that belong to the group of failed call statuses, so callers can
 * test membership or enumerate the group without keeping their own list.
 */
using System.Collections.Generic;

namespace BelneLin.NotifyMessages
{
    public static class RcmFailedCallStatuses
    {
        /// <summary>
        /// An iterator that lazily yields seventeen values in a fixed order; each new enumeration
        /// starts again from the first value. Contains on the result scans the sequence rather than
        /// looking up a set.
        /// </summary>
        public static IEnumerable<NotifySubClass> GetItems()
        {
            yield return NotifySubClass.RCM_AllChannelsBusy;
            yield return NotifySubClass.RCM_CWIDInProgress;
            yield return NotifySubClass.RCM_HigherPriorityCallTakeover;
            yield return NotifySubClass.RCM_OTARepeatDisabled;
            yield return NotifySubClass.RCM_OtherUnknownCallFailure;
            yield return NotifySubClass.RCM_ProhibitedCall;
            yield return NotifySubClass.RCM_RaceConditionFailure;
            yield return NotifySubClass.RCM_DestinationSlotBusy;
            yield return NotifySubClass.RCM_DestinationGroupBusyFailure;
            yield return NotifySubClass.RCM_DestinationSiteBusy;
            yield return NotifySubClass.RCM_TOTExpiryPrematureCallEnd;
            yield return NotifySubClass.RCM_TransmitInterruptedCallFailure;
            yield return NotifySubClass.RCM_LocalGroupCallNotAllowed;
            yield return NotifySubClass.RCM_NonRestChannelRepeater;

            yield return NotifySubClass.RCM_LongUnderRunCondition;
            yield return NotifySubClass.RCM_UndefinedCallFailure;
            yield return NotifySubClass.RCM_AllCallOnGoing;
        }
    }
}
