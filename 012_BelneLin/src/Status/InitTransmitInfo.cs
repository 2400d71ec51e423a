/*
 * Describes the target of a call or transmission and moves it between three forms. A target is a
 * system, given by type and name, plus a site, group, private, custom or list ids, or a SIP target
 * name. The nested Systems class maps system types to the prefixes of system id strings such as
 * "master:name". The constructors and ToString use it to read and write a text address of the form
 * systemId?target. Serialize and Deserialize carry the same data in a binary layout led by a
 * version byte so older records still read, and InitTransmitInfoObsolete reads a layout with no
 * version byte. The static Create methods build the usual call targets, and CreateForContact picks
 * one of them from a contact's type.
 */
using System;
using System.Collections.Generic;
using BelneLin.Common;
using BelneLin.Objects;

namespace BelneLin.Status
{
    public class InitTransmitInfo : ISerializableObjectExt, IEquatable<InitTransmitInfo>
    {
        /// <summary>
        /// Converts between the nested SystemTypes and system id strings, whose text before the
        /// first ':' is a prefix naming the type and whose rest is the system name.
        /// </summary>
        public static class Systems
        {
            /// <summary>
            /// Only MasterRadio, Intercom, Sip and Active have prefixes; every other value, User,
            /// ChannelRr, Radio and VoIP included, is written as "unknown" and so reads back from a
            /// text id as Unknown. Serialize writes these values as a byte, so their order is part
            /// of the binary layout.
            /// </summary>
            public enum SystemTypes { Unknown = 0, MasterRadio, Intercom, Sip, Active, User, ChannelRr, Radio, VoIP }

            public static string PrefixMasterRadio { get { return "master"; } }
            public static string PrefixIntercom { get { return "intercom"; } }
            public static string PrefixSip { get { return "sip"; } }
            public static string PrefixUnknown { get { return "unknown"; } }
            public static string PrefixActive { get { return "active"; } }

            public static string GetSystemPrefix(SystemTypes systemType)
            {
                switch (systemType)
                {
                    case SystemTypes.MasterRadio: return PrefixMasterRadio;
                    case SystemTypes.Intercom: return PrefixIntercom;
                    case SystemTypes.Sip: return PrefixSip;
                    case SystemTypes.Active: return PrefixActive;
                    default: return PrefixUnknown;
                }
            }

            public static SystemTypes GetSystemType(string systemId)
            {
                // Takes the text before the first ':', or the whole id when there is none:
                // "master:abc" gives "master" and "sip" gives "sip". The comparisons below are
                // exact and case-sensitive, so "Master" is Unknown.
                var prefix = systemId.IndexOf(':') < 0 ? systemId : systemId.Substring(0, systemId.IndexOf(':'));

                if (prefix == PrefixMasterRadio) return SystemTypes.MasterRadio;
                else if (prefix == PrefixIntercom) return SystemTypes.Intercom;
                else if (prefix == PrefixSip) return SystemTypes.Sip;
                else if (prefix == PrefixActive) return SystemTypes.Active;
                else return SystemTypes.Unknown;
            }

            public static string GetSystemName(string systemId)
            {
                // Returns everything after the first ':', so "master:a:b" gives "a:b"; an id with
                // no ':', such as "intercom", has an empty name.
                return systemId.IndexOf(':') < 0 ? string.Empty : systemId.Substring(systemId.IndexOf(':') + 1);
            }

            /// <summary>
            /// Intercom and Sip ids are the bare prefix, so any systemName passed for them is
            /// dropped and reads back as empty; every other type gives "prefix:name", e.g.
            /// MasterRadio with "42" gives "master:42".
            /// </summary>
            public static string GetSystemId(SystemTypes systemType, string systemName)
            {
                switch (systemType)
                {
                    case SystemTypes.Intercom:
                    case SystemTypes.Sip:
                        return GetSystemPrefix(systemType);
                    default:
                        return GetSystemPrefix(systemType) + ":" + systemName;
                }
            }

            public static string GetSystemId(SystemInfo system)
            {
                // Switches on the system's own type from BelneLin.Status.SystemTypes, not the
                // nested enum: Phone becomes "sip", Intercom becomes "intercom", and any other
                // type is treated as a master radio named by the system's Id.
                switch (system.SystemType)
                {
                    case BelneLin.Status.SystemTypes.Phone: return GetSystemPrefix(Systems.SystemTypes.Sip);
                    case BelneLin.Status.SystemTypes.Intercom: return GetSystemPrefix(Systems.SystemTypes.Intercom);
                    default: return GetSystemPrefix(Systems.SystemTypes.MasterRadio) + ":" + system.Id.ToString();
                }
            }

            public static String GetSystemId(ServiceInfo service)
            {
                // A SIP station gets the bare "sip" id; any other station type gets "master:" plus
                // the service Id.
                if (service.StationType == StationTypes.Sip)
                {
                    return GetSystemId(Systems.SystemTypes.Sip, string.Empty);
                }
                else
                {
                    return GetSystemId(Systems.SystemTypes.MasterRadio, service.Id.ToString());
                }
            }
        }

        /// <summary>
        /// Reads a layout with no version byte, no site and no request id: type byte, name, group
        /// id and private id in that order; every other field keeps its initializer value.
        /// </summary>
        public class InitTransmitInfoObsolete : InitTransmitInfo
        {
            public InitTransmitInfoObsolete(System.IO.BinaryReader reader)
            {
                m_systemType = (Systems.SystemTypes)reader.ReadByte();
                m_systemName = reader.ReadString();
                m_groupId = reader.ReadInt32();
                m_privateId = reader.ReadInt32();
            }
        }

        /// <summary>
        /// Radio targets are named by the master's Guid in its string form, which MasterId parses
        /// back.
        /// </summary>
        public InitTransmitInfo(Guid masterId, int siteId, int groupId, int privateId) : this(Systems.SystemTypes.MasterRadio, masterId.ToString(), siteId, groupId, privateId) { }
        /// <summary>
        /// Active targets carry only the session Guid as their name; site, group and private stay
        /// 0.
        /// </summary>
        public InitTransmitInfo(Guid activeId) : this(Systems.SystemTypes.Active, activeId.ToString(), 0, 0, 0) { }
        /// <summary>
        /// Splits a system id such as "master:name" into type and name; an unrecognised prefix
        /// gives Unknown.
        /// </summary>
        public InitTransmitInfo(string systemId, int siteId, int groupId, int privateId)
            : this(Systems.GetSystemType(systemId), Systems.GetSystemName(systemId), siteId, groupId, privateId)
        { }

        /// <summary>
        /// The lists are stored by reference and take precedence in ToString and Serialize over the
        /// scalar group and private ids, which stay 0.
        /// </summary>
        public InitTransmitInfo(string systemId, int siteId, List<int> groups, List<int> privates)
            : this(Systems.GetSystemType(systemId), Systems.GetSystemName(systemId), siteId, 0, 0)
        {
            m_groups = groups;
            m_privates = privates;
        }

        /// <summary>
        /// Custom ids take precedence over site, groups and privates in ToString and Serialize,
        /// which then write only the name and the custom list.
        /// </summary>
        public InitTransmitInfo(Guid masterId, List<int> customs) : this(Systems.SystemTypes.MasterRadio, masterId.ToString(), 0, 0, 0)
        {
            m_customs = customs;
        }

        /// <summary>
        /// Written as the first byte of every record; Deserialize gates each later-added field on
        /// it, and version 6 is the first to carry PhoneContactsProfileId.
        /// </summary>
        private byte C_VERSION = 6;

        private Systems.SystemTypes m_systemType = Systems.SystemTypes.Unknown;
        private string m_systemName = string.Empty;
        private int m_siteId = 0;
        private int m_groupId = 0;
        /// <summary>
        /// When non-null, m_groups replaces m_groupId in the text and binary forms; m_privates
        /// replaces m_privateId in the same way.
        /// </summary>
        private List<int> m_groups;
        private int m_privateId = 0;
        private List<int> m_privates;

        private List<int> m_customs;

        /// <summary>
        /// Used only for Sip targets, where it is the whole target text after the '?'.
        /// </summary>
        private string m_targetName = string.Empty;
        /// <summary>
        /// Written after every other field for every type, Unknown included, but not compared by
        /// Equals.
        /// </summary>
        private int m_requestId;

        public InitTransmitInfo(Systems.SystemTypes systemType, string systemName, int siteId, int groupId, int privateId)
        {
            m_systemType = systemType;
            m_systemName = systemName;
            m_siteId = siteId;
            m_groupId = groupId;
            m_privateId = privateId;
        }

        /// <summary>
        /// A target by system alone; a channel target (ChannelRr) carries its channel, -1 for any,
        /// in the group id.
        /// </summary>
        public InitTransmitInfo(Systems.SystemTypes systemType, string systemName, int channelId = 0)
            : this(systemType, systemName, 0, channelId, 0)
        {
        }

        /// <summary>
        /// Site, group and private keep their initializer value 0; ToString and Serialize use the
        /// target name only when systemType is Sip.
        /// </summary>
        public InitTransmitInfo(Systems.SystemTypes systemType, string systemName, string targetName)
        {
            m_systemType = systemType;
            m_systemName = systemName;
            m_targetName = targetName;
        }

        public InitTransmitInfo(string uri)
        {
            // Expects exactly one '?', e.g. "master:NAME?2.5-7"; none or more than one throws
            // FormatException.
            string[] addrParts = uri.Split(new char[] { '?' });
            if (addrParts.Length != 2) { throw new FormatException(); }

            m_systemType = Systems.GetSystemType(addrParts[0]);
            m_systemName = Systems.GetSystemName(addrParts[0]);

            // Sip keeps the whole target text, so "sip?1001" gives target name "1001". An Unknown
            // type parses nothing after the '?' and leaves every target field at its default.
            if (m_systemType == Systems.SystemTypes.Sip)
            {
                m_targetName = addrParts[1];
            }
            else if (m_systemType != Systems.SystemTypes.Unknown)
            {
                // Splitting on '-' gives one part for a single private id, "*" or a custom list,
                // or two parts for group and private; three or more parts throw FormatException.
                string[] contactparts = addrParts[1].Split(new char[] { '-' });

                if (contactparts.Length == 1)
                {
                    // A lone "*" means every private id and is stored as -1.
                    if (addrParts[1] == "*") m_privateId = -1;
                    else if (addrParts[1].StartsWith("#{") && addrParts[1].EndsWith("}"))
                    {
                        // Substring(2, Length - 3) drops the leading "#{" and the trailing "}", so
                        // "#{7}" leaves "7", before ConverterString.StringToList parses each item
                        // with int.Parse.
                        m_customs = ConverterString.StringToList<int>(addrParts[1].Substring(2, addrParts[1].Length - 3), (v) => int.Parse(v));
                    }
                    else m_privateId = int.Parse(addrParts[1]);
                }
                else if (contactparts.Length == 2)
                {//X-Y
                    // For "2.5-7" the group part "2.5" gives site 2 and group 5, and the private
                    // part gives 7.
                    string groupStr = contactparts[0];
                    // IndexOf('.') > 0 needs at least one character before the dot; without a dot
                    // the site is 0.
                    if (groupStr.IndexOf('.') > 0)
                    {
                        m_siteId = int.Parse(groupStr.Substring(0, groupStr.IndexOf('.')));
                        groupStr = groupStr.Substring(groupStr.IndexOf('.') + 1);
                    }
                    else { m_siteId = 0; }

                    // The group and private parts each take "*" for -1, a braced list, or a single
                    // number; int.Parse throws on anything else.
                    if (groupStr == "*") m_groupId = -1;
                    else if (groupStr.StartsWith("{") && groupStr.EndsWith("}"))
                    {
                        m_groups = ConverterString.StringToList<int>(groupStr.Trim('{', '}'), (v) => int.Parse(v));
                    }
                    else { m_groupId = int.Parse(groupStr); }


                    if (contactparts[1] == "*") m_privateId = -1;
                    else if (contactparts[1].StartsWith("{") && contactparts[1].EndsWith("}"))
                    {
                        m_privates = ConverterString.StringToList<int>(contactparts[1].Trim('{', '}'), (v) => int.Parse(v));
                    }
                    else { m_privateId = int.Parse(contactparts[1]); }

                }
                else { throw new FormatException(); }
            }
        }
        /// <summary>
        /// Rebuilds the text the uri constructor reads. Sip gives "sip?target". Otherwise customs
        /// win; failing that come an optional "site." prefix, written only for a nonzero site, the
        /// group list, "*" for -1 or the group id, a '-', and the private part built the same way.
        /// Site 2, group -1 and private 7 on a master radio named G give "master:G?2.*-7". A uri
        /// with only a private part comes back as "0-" plus that part, which parses to the same
        /// values.
        /// </summary>
        public override string ToString()
        {
            return m_systemType == Systems.SystemTypes.Sip
                 ? SystemId + "?" + m_targetName
                 : SystemId + "?" + (m_customs != null ? ("#{" + ConverterString.ListToString(m_customs) + "}")
                                   : ((m_siteId != 0 ? (m_siteId + ".") : "")
                                         + (m_groups != null
                                               ? "{" + ConverterString.ListToString(m_groups) + "}"
                                               : m_groupId == -1 ? "*" : m_groupId.ToString())
                                         + "-"
                                         + (m_privates != null
                                               ? "{" + ConverterString.ListToString(m_privates) + "}"
                                               : m_privateId == -1 ? "*" : m_privateId.ToString())));
        }

        /// <summary>
        /// Reads the layout written by Serialize, starting at its version byte.
        /// </summary>
        public InitTransmitInfo(System.IO.BinaryReader reader)
        {
            Deserialize(reader);
        }

        /// <summary>
        /// Reached only from InitTransmitInfoObsolete, which fills the fields itself.
        /// </summary>
        private InitTransmitInfo() { }

        public ObjectType ObjectType { get { return ObjectType.InitTransmit; } }

        public Systems.SystemTypes SystemType { get { return m_systemType; } }

        public string SystemName { get { return m_systemName; } }

        public string SystemId { get { return Systems.GetSystemId(m_systemType, m_systemName); } }

        /// <summary>
        /// Guid.Parse throws FormatException when a MasterRadio or Active name is not a Guid
        /// string; other types return Guid.Empty.
        /// </summary>
        public Guid MasterId { get { return (m_systemType == Systems.SystemTypes.MasterRadio || m_systemType == Systems.SystemTypes.Active) ? Guid.Parse(m_systemName) : Guid.Empty; } }

        public int SiteId { get { return m_siteId; } set { m_siteId = value; } }

        public int GroupId { get { return m_groupId; } set { m_groupId = value; } }

        public List<int> Groups { get { return m_groups; } set { m_groups = value; } }

        public int PrivateId { get { return m_privateId; } set { m_privateId = value; } }

        public List<int> Privates { get { return m_privates; } set { m_privates = value; } }

        public List<int> Customs { get { return m_customs; } set { m_customs = value; } }

        public string TargetName { get { return m_targetName; } set { m_targetName = value; } }

        public int PhoneContactsProfileId { get; set; }

        public int RequestId { get { return m_requestId; } set { m_requestId = value; } }

        /// <summary>
        /// Compares type, name, site, scalar group and private ids and target name only. The group,
        /// private and custom lists, RequestId and PhoneContactsProfileId take no part, so targets
        /// that differ only in their lists count as equal.
        /// </summary>
        public bool Equals(InitTransmitInfo other) { return m_systemType == other.m_systemType && m_systemName == other.m_systemName && m_siteId == other.m_siteId && m_groupId == other.m_groupId && m_privateId == other.m_privateId && m_targetName == other.m_targetName; }

        /// <summary>
        /// After the version and type bytes, Sip writes the target name and profile id and Unknown
        /// writes nothing more. Other types write a customs flag, then either the name, a UInt16
        /// count and the custom ids, or the remaining fields below. RequestId always closes the
        /// record.
        /// </summary>
        public void Serialize(System.IO.BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write((byte)m_systemType);

            if (m_systemType == Systems.SystemTypes.Sip)
            {
                writer.Write(m_targetName);
                writer.Write(PhoneContactsProfileId);
            }
            else if (m_systemType != Systems.SystemTypes.Unknown)
            {
                writer.Write(m_customs != null);
                if (m_customs != null)
                {
                    writer.Write(m_systemName);
                    writer.Write((UInt16)m_customs.Count);
                    foreach (var i in m_customs) { writer.Write(i); }
                }
                else
                {
                    // Intercom records carry no name and no site, and Deserialize reads none for
                    // them, so an Intercom name survives this form only when customs are set.
                    if (m_systemType != Systems.SystemTypes.Intercom)
                    {
                        writer.Write(m_systemName);
                        writer.Write(m_siteId);
                    }

                    // The group part and the private part are each a flag, then either a UInt16
                    // count with that many ids or one Int32 id.
                    writer.Write(m_groups != null);
                    if (m_groups != null)
                    {
                        writer.Write((UInt16)m_groups.Count);
                        foreach (var i in m_groups) { writer.Write(i); }
                    }
                    else
                    {
                        writer.Write(m_groupId);
                    }

                    writer.Write(m_privates != null);
                    if (m_privates != null)
                    {
                        writer.Write((UInt16)m_privates.Count);
                        foreach (var i in m_privates) { writer.Write(i); }
                    }
                    else
                    {
                        writer.Write(m_privateId);
                    }
                }
            }

            writer.Write(m_requestId);
        }

        /// <summary>
        /// Fields the record does not carry keep whatever values the object already holds. Each
        /// branch must read exactly what Serialize wrote for that version, in the same order, or
        /// every later read, RequestId included, is shifted.
        /// </summary>
        public void Deserialize(System.IO.BinaryReader reader)
        {
            var version = reader.ReadByte();
            m_systemType = (Systems.SystemTypes)reader.ReadByte();
            if (m_systemType == Systems.SystemTypes.Sip)
            {
                m_targetName = reader.ReadString();
                // Version 6 added the profile id; older Sip records go straight from the target
                // name to the request id.
                if (version >= 6)
                {
                    PhoneContactsProfileId = reader.ReadInt32();
                }
            }
            else if (m_systemType != Systems.SystemTypes.Unknown)
            {
                // The customs flag exists only from version 5, and the && skips reading it for
                // older versions. When the flag is false its byte is still consumed, and the group
                // flag follows.
                if (version >= 5 && reader.ReadBoolean())
                {
                    m_systemName = reader.ReadString();
                    var count = reader.ReadUInt16();
                    m_customs = new List<int>(count);
                    for (var i = 0; i < count; i++) m_customs.Add(reader.ReadInt32());
                }
                else if (m_systemType == Systems.SystemTypes.Intercom)
                {
                    // Intercom records before version 3 hold only a private id; group ids start at
                    // version 3 and the group flag at version 5.
                    if (version >= 3)
                    {
                        if (version >= 5)
                        {
                            if (reader.ReadBoolean())
                            {
                                // The scalar id is reset to 0 when a list is read, since the list
                                // takes precedence over it elsewhere.
                                m_groupId = 0;
                                var count = reader.ReadUInt16();
                                m_groups = new List<int>(count);
                                for (var i = 0; i < count; i++) m_groups.Add(reader.ReadInt32());
                            }
                            else
                            {
                                m_groupId = reader.ReadInt32();
                            }
                        }
                        else
                        {
                            m_groupId = reader.ReadInt32();
                        }
                    }

                    if (version >= 5)
                    {
                        if (reader.ReadBoolean())
                        {
                            m_privateId = 0;
                            var count = reader.ReadUInt16();
                            m_privates = new List<int>(count);
                            for (var i = 0; i < count; i++) m_privates.Add(reader.ReadInt32());
                        }
                        else
                        {
                            m_privateId = reader.ReadInt32();
                        }
                    }
                    else
                    {
                        m_privateId = reader.ReadInt32();
                    }
                }
                else
                {
                    m_systemName = reader.ReadString();
                    // Site layout by version: Int32 from 4, one byte in 2 and 3, and absent in 1,
                    // where the site keeps its current value.
                    if (version >= 4)
                    {
                        m_siteId = reader.ReadInt32();
                    }
                    else if (version >= 2)
                    {
                        m_siteId = reader.ReadByte();
                    }

                    if (version >= 5)
                    {
                        if (reader.ReadBoolean())
                        {
                            m_groupId = 0;
                            var count = reader.ReadUInt16();
                            m_groups = new List<int>(count);
                            for (var i = 0; i < count; i++) m_groups.Add(reader.ReadInt32());
                        }
                        else
                        {
                            m_groupId = reader.ReadInt32();
                        }
                    }
                    else
                    {
                        m_groupId = reader.ReadInt32();
                    }

                    if (version >= 5)
                    {
                        if (reader.ReadBoolean())
                        {
                            m_privateId = 0;
                            var count = reader.ReadUInt16();
                            m_privates = new List<int>(count);
                            for (var i = 0; i < count; i++) m_privates.Add(reader.ReadInt32());
                        }
                        else
                        {
                            m_privateId = reader.ReadInt32();
                        }
                    }
                    else
                    {
                        m_privateId = reader.ReadInt32();
                    }
                }

            }

            // The request id ends every record, whatever its type and version.
            m_requestId = reader.ReadInt32();
        }

        /// <summary>
        /// Takes its type and name from the system id string in Constants.C_INTERCOM_SYSTEM_ID and
        /// puts the client id in the private id.
        /// </summary>
        public static InitTransmitInfo CreateForIntercomClientCall(Int32 clientId) { return new InitTransmitInfo(Constants.C_INTERCOM_SYSTEM_ID, 0, 0, clientId); }
        /// <summary>
        /// Intercom targets put a user in the private id, a group in the group id, and use all
        /// zeros for everyone.
        /// </summary>
        public static InitTransmitInfo CreateForIntercomUserCall(Int32 userId) { return new InitTransmitInfo(Systems.SystemTypes.Intercom, string.Empty, 0, 0, userId); }

        public static InitTransmitInfo CreateForIntercomGroupCall(Int32 groupId) { return new InitTransmitInfo(Systems.SystemTypes.Intercom, string.Empty, 0, groupId, 0); }

        public static InitTransmitInfo CreateForIntercomAllCall() { return new InitTransmitInfo(Systems.SystemTypes.Intercom, string.Empty, 0, 0, 0); }

        /// <summary>
        /// A radio private call has an empty master Guid, site 0 and group 0, with the device in
        /// the private id.
        /// </summary>
        public static InitTransmitInfo CreateForRadioPrivateCall(Int32 deviceId) { return new InitTransmitInfo(Guid.Empty, 0, 0, deviceId); }

        public static InitTransmitInfo CreateForRadioGroupCall(Guid systemId, Int32 siteId, Int32 groupId) { return new InitTransmitInfo(systemId, siteId, groupId, 0); }

        /// <summary>
        /// An all-call is a group call with group 0 and private 0.
        /// </summary>
        public static InitTransmitInfo CreateForRadioAllCall(Guid systemId, Int32 siteId) { return new InitTransmitInfo(systemId, siteId, 0, 0); }

        public static InitTransmitInfo CreateForPhoneCall(string sipId) { return new InitTransmitInfo(InitTransmitInfo.Systems.SystemTypes.Sip, string.Empty, sipId); }

        /// <summary>
        /// Picks the target by contact type. A zero ContactId on a radio group or user group means
        /// the all-call, and a nonzero ClientId on a user selects the client call over the user
        /// call. Any contact type not listed returns null, so callers must check.
        /// </summary>
        public static InitTransmitInfo CreateForContact(BelneLin.Objects.ContactInfo contact)
        {
            switch (contact.ContactType)
            {
                case Objects.ContactTypes.Radio:
                    return InitTransmitInfo.CreateForRadioPrivateCall(contact.ContactId);
                case Objects.ContactTypes.RadioGroup:
                    if (contact.ContactId == 0)
                    {
                        return InitTransmitInfo.CreateForRadioAllCall(contact.SystemId, contact.SiteId);
                    }
                    else
                    {
                        return InitTransmitInfo.CreateForRadioGroupCall(contact.SystemId, contact.SiteId, contact.ContactId);
                    }
                case Objects.ContactTypes.System:
                case Objects.ContactTypes.All:
                    return InitTransmitInfo.CreateForRadioAllCall(contact.SystemId, contact.SiteId);
                case Objects.ContactTypes.User:
                    if (contact.ClientId == 0)
                    {
                        return InitTransmitInfo.CreateForIntercomUserCall(contact.ContactId);
                    }
                    else
                    {
                        return InitTransmitInfo.CreateForIntercomClientCall(contact.ClientId);
                    }
                case Objects.ContactTypes.UserGroup:
                    if (contact.ContactId == 0)
                    {
                        return InitTransmitInfo.CreateForIntercomAllCall();
                    }
                    else
                    {
                        return InitTransmitInfo.CreateForIntercomGroupCall(contact.ContactId);
                    }
                case ContactTypes.Phone:
                    return InitTransmitInfo.CreateForPhoneCall(contact.ContactIdStr);
                default: return null;
            }
        }

        /// <summary>
        /// The session Guid becomes the name of an Active target.
        /// </summary>
        public static InitTransmitInfo CreateForActiveCallPtt(Guid sessionId) { return new InitTransmitInfo(sessionId); }
    }
}
