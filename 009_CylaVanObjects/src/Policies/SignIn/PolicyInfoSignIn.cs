/*
 * Runtime state of a sign-in policy: a queue copied from the descriptor's notifications and the
 * time the last one was released. PopNextNotification hands out the head only once that
 * notification's own Timeout has passed since the previous release, or since creation for the
 * first one. Notifications are therefore spaced by each one's timeout. Both members lock on the
 * list.
 */
using System.Collections.Generic;
using GALVETIX.Time;

namespace CylaVan.Objects.Policies.SignIn
{
    public class PolicyInfoSignIn : PolicyInfoBase
    {
        public DateTimeEx PrevNotification { get; private set; }
        public List<BaseSignInNotification> Notifications { get; } 

        public PolicyInfoSignIn(int policyId, List<BaseSignInNotification> notifications)
            : base(policyId)
        {
            // Starts the clock at creation, so the first notification waits its full timeout.
            PrevNotification = DateTimeEx.Now;
            // A copy, so RemoveAt below leaves the descriptor's list untouched.
            Notifications = new List<BaseSignInNotification>(notifications);
        }

        public bool HasNotifications
        {
            get
            {
                lock (Notifications)
                {
                    return Notifications.Count > 0;
                }
            }
        }

        public BaseSignInNotification PopNextNotification()
        {
            lock (Notifications)
            {
                if (Notifications.Count <= 0)
                {
                    return null;
                }

                var retVal = Notifications[0];
                var timeout = retVal.Timeout;
                // For example, for a one-minute notification followed by a five-minute one, the
                // first is released one minute after creation and the second five minutes after
                // that.
                if (DateTimeEx.Now - PrevNotification >= timeout)
                {
                    Notifications.RemoveAt(0);
                    PrevNotification = DateTimeEx.Now;
                    return retVal;
                }

                // Null means either that the queue is empty or that the head is not yet due;
                // HasNotifications tells the two apart.
                return null;
            }
        }
    }
}
