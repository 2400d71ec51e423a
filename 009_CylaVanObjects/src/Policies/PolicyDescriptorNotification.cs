/*
 * Describes the system notification policy: which events (alarms, incoming and outgoing text
 * messages, license expiration) are sent by e-mail or SMS/MMS, to which recipient user IDs, and
 * with which SMTP, incoming mail and SMS gateway settings. Serialize writes the current layout
 * after the base data. Deserialize reads the fields in the same order and uses the stored version
 * to skip or convert blocks from older formats and to fill in values they lack. The SMS password
 * goes through PasswordSerializer in the current format, while older data holds it as a single
 * string. Both methods hold the LockManager lock on this instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Policies.Notification;
using CylaVan.Objects.Properties;
using BelneLin.Helpers;
using BelneLin.Network;
using BelneLin.Notifications;
using BelneLin.Pop3;
using BelneLin.Smtp;
using BelneLin.SMS;

namespace CylaVan.Objects.Policies
{
    public class PolicyDescriptorNotification : PolicyDescriptorBase
    {
        #region Class Attributes

        /// <summary>
        /// Current format version; Deserialize branches on stored versions 2 through 6.
        /// </summary>
        private const byte C_VERSION = 6;

        #endregion

        #region Constructors

        public PolicyDescriptorNotification()
        {
        }

        public PolicyDescriptorNotification(BinaryReader reader)
            : base(reader)
        {
        }

        #endregion
        
        #region Class Subclasses

        /// <summary>
        /// User IDs to notify by e-mail about license expiration. The list is written by its own
        /// Serialize call and is read back only from version 6 on.
        /// </summary>
        public List<int> EmailLicenseExpirationRecipientsList { get; set; } = new List<int>();

        #endregion

        #region Properties

        public bool EmailInputTextMessages { get; set; }
        public bool EmailOutputTextMessages { get; set; }
        public bool EmailAlarm { get; set; }
        public bool EmailLicenseExpiration { get; set; }

        /// <summary>
        /// Set at construction so Serialize can call into them on a new policy; Deserialize
        /// replaces them with instances built from the reader.
        /// </summary>
        public SmtpProperties OutgoingMailProperties { get; set; } = new SmtpProperties();

        public List<int> EmailRecipientsList { get; set; } = new List<int>();

        public bool IncomingMailEnabled { get; set; }

        public IncomingEmailProperties IncomingEmailProperties { get; set; } = new IncomingEmailProperties();

        public bool SmsInputTextMessages { get; set; }

        public bool SmsOutputTextMessages { get; set; }

        public bool SmsAlarm { get; set; }

        public bool MmsAlarm { get; set; }

        public SmsParams SmsProperties { get; set; } = new SmsParams();

        public List<int> SmsRecipientsList { get; set; } = new List<int>();

        /// <summary>
        /// A new policy defaults to GSM, but data older than version 3 loads as SMTP instead.
        /// </summary>
        public GSMGatewayType GatewayType { get; set; } = GSMGatewayType.GSM;

        #endregion

        #region Serialization void

        public override void Serialize(BinaryWriter writer)
        {
            using (GALVETIX.Lock.LockManager.LockItem lock2 = GALVETIX.Lock.LockManager.Lock(this))
            {
                base.Serialize(writer);
                writer.Write(C_VERSION);
                //version 1
                writer.Write(EmailAlarm);
                writer.Write(EmailInputTextMessages);
                writer.Write(EmailOutputTextMessages);
                // Recipients are stored as a count followed by one Int32 user ID each.
                writer.Write(EmailRecipientsList.Count);
                foreach (int user in EmailRecipientsList)
                {
                    writer.Write(user);
                }

                OutgoingMailProperties.Serialize(writer);
                writer.Write(IncomingMailEnabled);
                IncomingEmailProperties.Serialize(writer);

                writer.Write(SmsAlarm);

                writer.Write(MmsAlarm);

                writer.Write(SmsInputTextMessages);
                writer.Write(SmsOutputTextMessages);
                // The sender sits between the text message flags and the SMS recipients, which is
                // where Deserialize expects it from version 2 on.
                writer.Write(SmsProperties.Sender);
                writer.Write(SmsRecipientsList.Count);
                foreach (int user in SmsRecipientsList)
                {
                    writer.Write(user);
                }

                writer.Write(SmsProperties.UserName);
                // The password goes through PasswordSerializer rather than being written as a raw
                // string; Deserialize expects this form only from version 5 on.
                PasswordSerializer.Instance.Serialize(writer, SmsProperties.Password);
                writer.Write((int)GatewayType);
                writer.Write(EmailLicenseExpiration);
                EmailLicenseExpirationRecipientsList.Serialize(writer);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            using (GALVETIX.Lock.LockManager.LockItem lock2 = GALVETIX.Lock.LockManager.Lock(this))
            {
                base.Deserialize(reader);
                Name = Resources.PolicyName_Notifications;
                byte version = reader.ReadByte();
                EmailAlarm = reader.ReadBoolean();
                EmailInputTextMessages = reader.ReadBoolean();
                EmailOutputTextMessages = reader.ReadBoolean();
                // Cleared first so that a policy converted from the old format ends up with no
                // e-mail recipients.
                EmailRecipientsList.Clear();
                // Before version 4, recipients were stored as strings, not user IDs; they are read
                // only to advance the stream and are not kept.
                if (version < 4)
                {
                    /// this code is required for conversion of version 3 & below to new version
                    int userCount = reader.ReadInt32();
                    for (int i = 0; i < userCount; i++)
                    {
                        // ReSharper disable once UnusedVariable
                        string email = reader.ReadString();
                    }
                }
                else
                {
                    int userCount = reader.ReadInt32();
                    for (int i = 0; i < userCount; i++)
                    {
                        EmailRecipientsList.Add(reader.ReadInt32());
                    }
                }
                // These constructors read their own part of the stream, so their place in this
                // sequence must match the order in Serialize.
                OutgoingMailProperties = new SmtpProperties(reader);
                IncomingMailEnabled = reader.ReadBoolean();
                IncomingEmailProperties = new IncomingEmailProperties(reader);
                SmsAlarm = reader.ReadBoolean();
                // The MMS flag and the SMS sender exist only from version 2; for older data they
                // keep their current values.
                if (version >= 2)
                {
                    MmsAlarm = reader.ReadBoolean();
                }
                SmsInputTextMessages = reader.ReadBoolean();
                SmsOutputTextMessages = reader.ReadBoolean();
                if (version >= 2)
                {
                    SmsProperties.Sender = reader.ReadString();
                }
                SmsRecipientsList.Clear();
                // Same conversion as for e-mail: old string entries are read past and dropped, so
                // the SMS recipient list stays empty.
                if (version < 4)
                {
                    /// this code is required for conversion of version 3 & below to new version
                    int userCount = reader.ReadInt32();
                    for (int i = 0; i < userCount; i++)
                    {
                        // ReSharper disable once UnusedVariable
                        string phoneNumber = reader.ReadString();
                    }
                }
                else
                {
                    int userCount = reader.ReadInt32();
                    for (int i = 0; i < userCount; i++)
                    {
                        SmsRecipientsList.Add(reader.ReadInt32());
                    }
                }
                SmsProperties.UserName = reader.ReadString();
                // Version 5 moved the password to PasswordSerializer; earlier data holds it as a
                // single string.
                if (version >= 5)
                {
                    SmsProperties.Password = PasswordSerializer.Instance.Deserialize(reader);
                }
                else
                {
                    SmsProperties.Password = reader.ReadString();
                }
                if (version >= 3)
                {
                    GatewayType = (GSMGatewayType)reader.ReadInt32();
                }
                else
                {
                    GatewayType = GSMGatewayType.SMTP;
                }
                // License expiration settings appear only from version 6; older data leaves them
                // at their current values.
                if (version >= 6)
                {
                    EmailLicenseExpiration = reader.ReadBoolean();
                    EmailLicenseExpirationRecipientsList.Deserialize(reader);
                }
            }
        }

        #endregion

        #region Overrides

        public override PolicyInfoBase CreatePolicyInfo()
        {
            return new PolicyInfoNotification(ID);
        }

        public override PolicyTypes PolicyType
        {
            get { return PolicyTypes.Notification; }
        }

        public override bool IsSystem
        {
            get { return true; }
        }

        public override bool IsStatic
        {
            get { return true; }
        }

        public override bool AlwaysStarted
        {
            get { return false; }
        }

        public override string Name
        {
            // The setter ignores values, so the name is always the resource string.
            get { return Resources.PolicyName_Notifications; }
            set { }
        }
        #endregion
    }
}
