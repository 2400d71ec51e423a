/*
 * Describes a sign-in notification policy: the radios it covers, an ordered list of notifications,
 * radio-lock settings and a start-on-sign-out flag. Reads and writes of the state take a
 * LockManager lock on the descriptor. CreatePolicyInfo passes the notification list to
 * PolicyInfoSignIn, which copies it, so consuming notifications at runtime does not shrink the
 * descriptor. Deserialize mirrors Serialize and rebuilds each notification through
 * BaseSignInNotification.Create.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CylaVan.Objects.Properties;
using GALVETIX.Lock;
using BelneLin.Helpers;

namespace CylaVan.Objects.Policies.SignIn
{
    public class PolicyDescriptorSignIn : PolicyDescriptorBase
    {
        /// <summary>
        /// Version 1 data ends before the StartOnSignOut flag.
        /// </summary>
        private const byte C_VERSION = 2;

        #region Constructor
        public PolicyDescriptorSignIn()
        {
            Name = Resources.PolicyName_SignInNotification;
        }

        public PolicyDescriptorSignIn(BinaryReader reader) : base(reader)
        {
        }
        #endregion

        #region Override methods

        public override PolicyInfoBase CreatePolicyInfo()
        {
            using (LockManager.Lock(this))
            {
                // The lock is held while the info object copies the list, so the copy sees one
                // consistent state of Notifications.
                return new PolicyInfoSignIn(ID, Notifications);
            }
        }
        #endregion

        #region Public properties

        public HashSet<int> Radios { get; } = new HashSet<int>();
        public List<BaseSignInNotification> Notifications { get; set; } = new List<BaseSignInNotification>(); 
        public TimeSpan LockTimeout { get; set; } = TimeSpan.FromMinutes(3);
        public bool LockRadio { get; set; }
        public bool StartOnSignOut { get; set; } = true;

        public override PolicyTypes PolicyType => PolicyTypes.SignIn;
        public override bool IsSystem => true;
        public override bool IsStatic => false;
        public override bool AlwaysStarted => false;

        public bool RadioAllowed(int id)
        {
            using (LockManager.Lock(this))
            {
                // An empty set allows every radio. For example, with {3, 7}, radio 3 is allowed
                // and radio 5 is not.
                return !Radios.Any() || Radios.Contains(id);
            }
        }
        #endregion

        #region Serialization
        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                base.Serialize(writer);
                writer.Write(C_VERSION);
                writer.Write(LockRadio);
                writer.Write(LockTimeout.Ticks);
                Radios.Serialize(writer);
                // Each notification writes its own type byte first, which lets Create choose the
                // right subclass on read.
                Notifications.Serialize(writer);
                writer.Write(StartOnSignOut);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                base.Deserialize(reader);
                var version = reader.ReadByte();
                LockRadio = reader.ReadBoolean();
                LockTimeout = new TimeSpan(reader.ReadInt64());
                Radios.Deserialize(reader);
                Notifications.Deserialize(reader, BaseSignInNotification.Create);
                // Version 1 data has no flag and sets false rather than the property's default of
                // true.
                if (version <= 1)
                {
                    StartOnSignOut = false;
                }
                else
                {
                    StartOnSignOut = reader.ReadBoolean();
                }
            }
        }
        #endregion
    }
}
