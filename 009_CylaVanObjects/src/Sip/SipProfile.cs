/*
 * Keeps a SIP subscriber profile: three contact-lookup flags, a call priority, a list of dial
 * number patterns and a list of child profiles with optional per-child priorities. The binary
 * stream, an XML element and a database row each carry the profile. Binary Serialize and
 * Deserialize write and read the same fields in the same order after the base object's fields,
 * under a lock on the instance. The database form keeps id, name and description in their own
 * columns and packs everything else into one XML text built by Serialize(XmlElement) and read back
 * by Deserialize(XmlElement).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using CylaVan.Objects.Voice;
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;
using BelneLin.Helpers;

namespace CylaVan.Objects.Sip
{
    /// <summary>
    /// Sip-профиль абонента.
    /// </summary>
    public class SipProfile : ObjectBase
    {
        /// <summary>
        /// Просматривать контакты входящего вызова.
        /// </summary>
        private bool m_applyIncomingFrom = true;

        /// <summary>
        /// Просматривать контакты входящего вызова.
        ///</summary>
        private bool m_applyIncomingTo = true;

        /// <summary>
        /// Просматривать контакты исходящего вызова.
        /// </summary>
        private bool m_applyOutgoingTo = true;

        /// <summary>
        /// Приоритет пользователя.
        /// </summary>
        private CallPriority m_priority = CallPriority.Normal;

        /// <summary>
        /// Список номеров,которые может набирать пользователь.
        /// </summary>
        private List<SipNumberPattern> m_dialPatterns = new List<SipNumberPattern>();

        /// <summary>
        /// ID вложенных профилей
        /// </summary>
        private List<ChildProfileInfo> m_childProfiles = new List<ChildProfileInfo>();

        /// <summary>
        /// Creates an unsaved profile; the flags start true, the priority starts Normal and both
        /// lists start empty.
        /// </summary>
        public SipProfile()
        {
            // An ID of 0 marks a profile that has no database row yet.
            ID = 0;
        }

        /// <summary>
        /// Builds a profile from a stream written by Serialize(BinaryWriter), base fields first.
        /// </summary>
        public SipProfile(BinaryReader reader)
        {
            Deserialize(reader);
        }

        #region ChildProfileInfo Class

        /// <summary>
        /// Информация о вложенной группе
        /// </summary>
        public class ChildProfileInfo
        {
            /// <summary>
            /// ID группы
            /// </summary>
            private int m_profileId;

            /// <summary>
            /// Приоритет вызова в группе
            /// </summary>
            private CallPriority? m_priority;

            #region Public members

            /// <summary>
            /// ID группы
            /// </summary>
            public int ProfileId
            {
                get => m_profileId;
                set => m_profileId = value;
            }

            /// <summary>
            /// Приоритет вызова в группе
            /// </summary>
            public CallPriority? Priority
            {
                get => m_priority;
                set => m_priority = value;
            }

            #endregion
        }

        #endregion

        #region Public members

        /// <summary>
        /// Тип объекта профиля.
        /// </summary>
        public override ObjectType ObjectType => ObjectType.SipProfile;

        /// <summary>
        /// Просматривать контакты входящего вызова.
        /// </summary>
        public bool ApplyIncomingFrom
        {
            get => m_applyIncomingFrom;
            set => m_applyIncomingFrom = value;
        }

        /// <summary>
        /// Просматривать контакты входящего вызова.
        /// </summary>
        public bool ApplyIncomingTo
        {
            get => m_applyIncomingTo;
            set => m_applyIncomingTo = value;
        }

        /// <summary>
        /// Просматривать контакты исходящего вызова.
        /// </summary>
        public bool ApplyOutgoingTo
        {
            get => m_applyOutgoingTo;
            set => m_applyOutgoingTo = value;
        }

        /// <summary>
        /// Приоритет пользователя.
        /// </summary>
        public CallPriority Priority
        {
            get => m_priority;
            set => m_priority = value;
        }

        /// <summary>
        /// Список шаблонов номеров, которые может набирать пользователь.
        /// </summary>
        public List<SipNumberPattern> DialPatterns => m_dialPatterns;

        /// <summary>
        /// Список вложенных профилей.
        /// </summary>
        public List<ChildProfileInfo> ChildProfiles
        {
            get => m_childProfiles;
            set => m_childProfiles = value;
        }

        /// <summary>
        /// Обновить свойства объекта.
        /// </summary>
        /// <param name="source">Источник свойств.</param>
        public void UpdateProperties(SipProfile source)
        {
            BeginUpdate();
            try
            {
                // Only Name and Description come from the base object; ID is left as it is, so the
                // target keeps its own identity.
                Name = source.Name;
                Description = source.Description;
                m_applyIncomingFrom = source.m_applyIncomingFrom;
                m_applyIncomingTo = source.m_applyIncomingTo;
                m_applyOutgoingTo = source.m_applyOutgoingTo;
                m_priority = source.m_priority;

                // The target's own list instances are kept and refilled, so anyone holding
                // DialPatterns or ChildProfiles still sees the new contents; the ChildProfileInfo
                // objects themselves are shared with the source, not copied.
                m_dialPatterns.Clear();
                m_dialPatterns.AddRange(source.m_dialPatterns);
                m_childProfiles.Clear();
                m_childProfiles.AddRange(source.m_childProfiles);
            }
            finally
            {
                // Runs in finally so BeginUpdate is always paired with EndUpdate even if copying
                // throws.
                EndUpdate();
            }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Сериализация свойств объекта в бинарный порок.
        /// </summary>
        /// <param name="writer">Источник свойств.</param>
        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                // Base fields come first; Deserialize(BinaryReader) reads them back in the same
                // position, so any field added here must be added there in the same place.
                base.Serialize(writer);
                writer.Write(m_applyIncomingFrom);
                writer.Write(m_applyIncomingTo);
                writer.Write(m_applyOutgoingTo);
                writer.Write((byte) m_priority);

                // Each list is written as a 16-bit count followed by its entries, and the reader
                // expects exactly this width.
                writer.Write((ushort) DialPatterns.Count);
                foreach (var pattern in DialPatterns)
                    pattern.Serialize(writer);

                writer.Write((ushort) ChildProfiles.Count);
                foreach (var childProfile in ChildProfiles)
                {
                    // Each child entry is an Int32 id, a presence flag and, only when the flag is
                    // true, one priority byte: id 5 without a priority takes 5 bytes, with one it
                    // takes 6.
                    writer.Write(childProfile.ProfileId);
                    writer.Write(childProfile.Priority.HasValue);
                    if (childProfile.Priority.HasValue)
                        writer.Write((byte) childProfile.Priority.Value);
                }
            }
        }

        /// <summary>
        /// Десериализация свойств объекта из бинарного порока.
        /// </summary>
        /// <param name="reader">Источник свойств.</param>
        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                base.Deserialize(reader);

                m_applyIncomingFrom = reader.ReadBoolean();
                m_applyIncomingTo = reader.ReadBoolean();
                m_applyOutgoingTo = reader.ReadBoolean();
                // The priority is read as a raw byte and cast, so the stream must carry a byte
                // value that CallPriority defines.
                m_priority = (CallPriority) reader.ReadByte();
                var patternsCount = reader.ReadUInt16();
                m_dialPatterns.Clear();
                for (var i = 0; i < patternsCount; i++)
                    m_dialPatterns.Add(new SipNumberPattern(reader));

                // The count variable is reused here for the number of child profiles.
                patternsCount = reader.ReadUInt16();
                m_childProfiles.Clear();
                for (var i = 0; i < patternsCount; i++)
                {
                    ChildProfileInfo info = new ChildProfileInfo();
                    info.ProfileId = reader.ReadInt32();
                    // A false flag means no priority byte follows, and the entry gets null.
                    info.Priority = reader.ReadBoolean() ? (CallPriority) reader.ReadByte() : (CallPriority?) null;
                    m_childProfiles.Add(info);
                }
            }
        }

        /// <summary>
        /// Добавление свойств в XMLузел.
        /// </summary>
        /// <param name="node">XMlузел для добавления.</param>
        public void Serialize(XmlElement node)
        {
            // Flags go out as attributes under the current names; Deserialize(XmlElement) also
            // accepts older attribute names.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ApplyIncomingFrom", m_applyIncomingFrom);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ApplyIncomingTo", m_applyIncomingTo);

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ApplyOutgoingTo", m_applyOutgoingTo);
            // The priority is stored as its numeric byte value, not as the enum name.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Priority", (byte) m_priority);

            var elDialPatterns = XmlHelper.AppendElement(node.OwnerDocument, node, "DialPatterns");
            foreach (var pattern in DialPatterns)
            {
                var el = XmlHelper.AppendElement(node.OwnerDocument, elDialPatterns, "Pattern");
                pattern.Serialize(el);
            }

            // Both container elements are always written, even when empty, so a reader finds an
            // empty list rather than a missing element.
            var elProfiles = XmlHelper.AppendElement(node.OwnerDocument, node, "ChildProfiles");
            foreach (var profile in m_childProfiles)
            {
                var el = XmlHelper.AppendElement(node.OwnerDocument, elProfiles, "Profile");
                XmlHelper.AppendAttribute(node.OwnerDocument, el, "ProfileId", profile.ProfileId);
                // Priority is left off when null; on reading, a missing or blank attribute turns
                // back into null.
                if (profile.Priority.HasValue)
                    XmlHelper.AppendAttribute(node.OwnerDocument, el, "Priority", (byte) profile.Priority.Value);
            }
        }

        /// <summary>
        /// Инициализацмя свойств объекта из XML-узла.
        /// </summary>
        /// <param name="node">XMl-узел источник данных.</param>
        public void Deserialize(XmlElement node)
        {
            // A single ApplyIncoming attribute takes precedence and sets both incoming flags to
            // the same value; its fallback is true when either current flag is true.
            if (XmlHelper.AttributeExists(node, "ApplyIncoming"))
            {
                m_applyIncomingFrom = XmlHelper.TryGetAttributeBoolean(node, "ApplyIncoming", m_applyIncomingFrom || m_applyIncomingTo);
                m_applyIncomingTo = m_applyIncomingFrom;
            }
            else
            {
                // Without ApplyIncoming, each flag is read separately and keeps its current value
                // when its attribute is absent.
                m_applyIncomingFrom = XmlHelper.TryGetAttributeBoolean(node, "ApplyIncomingFrom", m_applyIncomingFrom);
                m_applyIncomingTo = XmlHelper.TryGetAttributeBoolean(node, "ApplyIncomingTo", m_applyIncomingTo);
            }

            // ApplyOutgoing takes precedence over ApplyOutgoingTo when both are present.
            if (XmlHelper.AttributeExists(node, "ApplyOutgoing"))
                m_applyOutgoingTo = XmlHelper.TryGetAttributeBoolean(node, "ApplyOutgoing", m_applyOutgoingTo);
            else
                m_applyOutgoingTo = XmlHelper.TryGetAttributeBoolean(node, "ApplyOutgoingTo", m_applyOutgoingTo);

            // A missing Priority keeps the current value, but text that is not a byte number makes
            // byte.Parse throw.
            m_priority = (CallPriority) byte.Parse(XmlHelper.GetAttributeValue(node, "Priority", ((byte) m_priority).ToString()));

            // The lists are cleared before reading, so a node without DialPatterns or
            // ChildProfiles leaves them empty, not with old entries.
            m_dialPatterns.Clear();
            var elDialPatterns = node.SelectSingleNode("DialPatterns") as XmlElement;
            if (elDialPatterns != null)
            {
                var xnList = elDialPatterns.SelectNodes("Pattern");
                foreach (XmlElement el in xnList)
                {
                    var pattern = new SipNumberPattern();
                    pattern.Deserialize(el);
                    m_dialPatterns.Add(pattern);
                }
            }

            m_childProfiles.Clear();
            var elProfiles = node.SelectSingleNode("ChildProfiles") as XmlElement;
            if (elProfiles != null)
            {
                var xnList = elProfiles.SelectNodes("Profile");
                foreach (XmlElement el in xnList)
                {
                    ChildProfileInfo profile = new ChildProfileInfo();
                    // int.Parse throws when the ProfileId text is not an integer, so one bad entry
                    // stops the whole load.
                    profile.ProfileId = int.Parse(XmlHelper.GetAttributeValue(el, "ProfileId"));
                    var priority = XmlHelper.GetAttributeValue(el, "Priority", string.Empty);
                    if (!string.IsNullOrWhiteSpace(priority))
                        profile.Priority = (CallPriority) byte.Parse(priority);
                    m_childProfiles.Add(profile);
                }
            }
        }

        /// <summary>
        /// Добавление свойств в запрос к базе данных.
        /// </summary>
        /// <param name="cmd">Запрос к базе данных.</param>
        public void Serialize(TrboCommand cmd)
        {
            // The XML built here is the only place flags, priority, patterns and children are
            // stored in the database form.
            var xmlDoc = new XmlDocument();
            var root = XmlHelper.MarkingXmlDocument(xmlDoc);
            Serialize(root);

            // Parameters are cleared first so a command object reused for several profiles does
            // not keep earlier values.
            cmd.RemoveParameters();
            cmd.AddParameter("@id", ID);
            cmd.AddParameter("@name", Name);
            cmd.AddParameter("@description", Description);
            // Every profile is written with is_default false and the fixed profileType 7.
            cmd.AddParameter("@is_default", false);
            cmd.AddParameter("@profileType", (byte) 7);
            cmd.AddParameter("@data", xmlDoc.OuterXml);
        }

        /// <summary>
        /// Инициализацмя свойств объекта из запроса к базе данных.
        /// </summary>
        /// <param name="reader">Запрос к базе данных.</param>
        public void Deserialize(System.Data.Common.DbDataReader reader)
        {
            // Identity fields come from their own columns; the data column then fills the rest
            // through the XML reader.
            Name = Convert.ToString(reader["name"]);
            Description = Convert.ToString(reader["description"]);
            ID = Convert.ToInt32(reader["id"]);

            XmlDocument xmlDoc = new XmlDocument();
            // LoadXml throws when the data column does not hold well-formed XML.
            xmlDoc.LoadXml(Convert.ToString(reader["data"]));
            Deserialize(xmlDoc.DocumentElement);
        }

        #endregion
    }
}
