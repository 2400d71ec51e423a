/*
 * Describes the sign-out policy: a sign-out timeout, auto sign-out, the radios and logical groups
 * to watch or all radios, and notification settings including timed radio notifications. Serialize
 * and Deserialize hold LockManager's lock. Newer fields sit at the end of the stream, and
 * Deserialize reads them only when the version byte allows. CreatePolicyInfo builds a
 * PolicyInfoSignOut that records the sign-in moment and a sorted copy of the radio notifications.
 * PopNextNotification then releases each notification once its lead time before the deadline has
 * been reached.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BelneLin.Helpers;
using GALVETIX.Lock;
using CylaVan.Objects.Notification;

namespace CylaVan.Objects.Policies.SignOut
{
    public class PolicyDescriptorSignOut : PolicyDescriptorBase
    {
        private const byte C_VERSION = 3;

        public static readonly TimeSpan C_MIN_TIMEOUT = TimeSpan.FromMinutes(5);
        public TimeSpan SignOutTimeout { get; set; } = TimeSpan.FromHours(9);
        public HashSet<int> SelectedRadios { get; set; } = [];
        public HashSet<int> SelectedLogicalGroups { get; set; } = [];
        public NotificationRecipients Notifications { get; set; } = new();
        public List<Policies.SignIn.BaseSignInNotification> RadioNotifications { get; set; } = [];

        
        public PolicyDescriptorSignOut() { Name = Properties.Resources.PolicyName_SignOutNotification; }
        public PolicyDescriptorSignOut(BinaryReader reader) : base(reader) { }

        /// <summary>
        /// Taken under the lock so the notification list and timeout are read together; the info
        /// copies the list, so later edits to the descriptor do not reach it.
        /// </summary>
        public override PolicyInfoBase CreatePolicyInfo() { using (LockManager.Lock(this)) { return new PolicyInfoSignOut(ID, RadioNotifications, SignOutTimeout); } }

        public override PolicyTypes PolicyType { get { return PolicyTypes.SignOut; } }
        public override bool IsSystem { get { return true; } }
        public override bool IsStatic { get { return false; } }

        public override bool AlwaysStarted { get { return false; } }

        public bool AutoSignOut { get; set; }

        public bool AllRadios { get; set; }

        public bool EnableNotifications { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                base.Serialize(writer);

                writer.Write(C_VERSION);
                writer.Write(SignOutTimeout.Ticks);
                writer.Write(AutoSignOut);
                SelectedRadios.Serialize(writer);
                writer.Write(EnableNotifications);
                RadioNotifications.Serialize(writer);
                Notifications.Serialize(writer);
                SelectedLogicalGroups.Serialize(writer);
                // Order matters: SelectedLogicalGroups and AllRadios come last so Deserialize can
                // stop before them for version 1 or 2 streams.
                writer.Write(AllRadios);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                base.Deserialize(reader);
                byte vers = reader.ReadByte();

                SignOutTimeout = new TimeSpan(reader.ReadInt64());
                AutoSignOut = reader.ReadBoolean();
                SelectedRadios.Deserialize(reader);
                EnableNotifications = reader.ReadBoolean();
                RadioNotifications.Deserialize(reader, Policies.SignIn.BaseSignInNotification.Create);
                Notifications.Deserialize(reader);
                // A version 1 stream ends after Notifications, version 2 adds logical groups and
                // version 3 adds AllRadios; fields that are absent keep their current values.
                if (vers > 1) { SelectedLogicalGroups.Deserialize(reader); }
                if (vers > 2) { AllRadios = reader.ReadBoolean(); }
            }
        }
    }

    public class PolicyInfoSignOut : PolicyInfoBase
    {
        /// <summary>
        /// Starts the clock at DateTimeEx.Now and keeps the maximum sign-in time as the offset to
        /// the deadline.
        /// </summary>
        public PolicyInfoSignOut(int policyId, List<Policies.SignIn.BaseSignInNotification> notifications, TimeSpan maxSignInTime) : base(policyId)
        {
            SignedInUtc = GALVETIX.Time.DateTimeEx.Now;
            MaxSignInTime = maxSignInTime;

            Notifications = new List<SignIn.BaseSignInNotification>(notifications);
            // Sorted by Timeout, largest first. A notification is due at the deadline minus its
            // Timeout, so the largest Timeout is due earliest and sits at index 0.
            Notifications.Sort((x, y) => y.Timeout.CompareTo(x.Timeout));
        }

        public GALVETIX.Time.DateTimeEx SignedInUtc { get; set; }
        public TimeSpan MaxSignInTime { get; set; }

        public List<Policies.SignIn.BaseSignInNotification> Notifications { get; private set; }

        public bool HasNotifications
        {
            get
            {
                // The Notifications list itself is the lock object; its setter is private, so the
                // reference stays the one created in the constructor.
                lock (Notifications)
                {
                    return Notifications.Count > 0;
                }
            }
        }

        /// <summary>
        /// Returns at most one notification per call, and null when the list is empty or the head
        /// is not yet due; since the head is due earliest, nothing behind it can be due either. For
        /// example, sign-in at 08:00 with a MaxSignInTime of 9 h gives a 17:00 deadline, so
        /// Timeouts of 30 and 10 minutes are popped from 16:30 and 16:50 on.
        /// </summary>
        public Policies.SignIn.BaseSignInNotification PopNextNotification(GALVETIX.Time.DateTimeEx now)
        {
            lock (Notifications)
            {
                if (Notifications.Count > 0)
                {
                    Policies.SignIn.BaseSignInNotification notification = Notifications[0];

                    if (SignedInUtc.Add(MaxSignInTime).Subtract(notification.Timeout) <= now)
                    {
                        Notifications.RemoveAt(0);
                        return notification;
                    }
                }
            }

            return null;
        }
    }
}
