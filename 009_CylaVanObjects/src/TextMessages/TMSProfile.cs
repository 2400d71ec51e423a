/*
 * Holds the settings for formatting outgoing text messages: template, maximum length, splitting,
 * group flag and, for Motorola profiles, MSI use and proxy type. These are stored in binary, XML
 * and database form. The static helpers split a template at '|' into a subject part and a text
 * part, and fill the placeholders through string.Format. They then cap the subject at 50
 * characters and cut the text to the room left after the subject. Binary reads must mirror the
 * writes exactly, because the Motorola fields and the custom template are written only under
 * conditions. The copy constructor and UpdateProperties copy state by round-tripping it through
 * serialization.
 */
using System;
using CylaVan.Objects.Profiles;
using BelneLin.Common;
using BelneLin.Network.Motorola;
using System.IO;
using GALVETIX.Lock;
using BelneLin.Database;
using System.Data.Common;
using System.Xml;
using GALVETIX.Time;
using Resources = CylaVan.Objects.Properties.Resources;

namespace CylaVan.Objects.TextMessages
{
    public class TMSProfile : BaseDefaultProfile
    {
		#region - Fields -

		private bool m_isGroup;
		private TMSProfileType m_profileType;
		private TMSFormatTypes m_formatType;
        private string m_customFormat = "{Sender}|{Text}";
        /// <summary>
        /// A value of zero or less turns off every length limit in CalcSubjectLength and
        /// FormatTextMessage.
        /// </summary>
        private int m_maxLength = 140;
        private bool m_splitLongMessages;
        private MotorolaProxyTypes m_proxyType;
        /// <summary>
        /// This flag is persisted only for Motorola profiles. Otherwise it keeps whatever value it
        /// already had.
        /// </summary>
        public bool UseMsi { get; set; } = true;
		#endregion

		#region - Ctor's -

		public TMSProfile()
		{ }

		public TMSProfile(TMSProfileType type)
		{
			m_profileType = type;
		}

		public TMSProfile(BinaryReader reader)
		{
			Deserialize(reader);
		}

		public TMSProfile(XmlElement node)
		{
			Deserialize(node);
		}

		/// <summary>
		/// Copies by writing the source to memory and reading it back, so base fields are copied
		/// too. A non-custom template is rebuilt by Deserialize rather than copied.
		/// </summary>
		public TMSProfile(TMSProfile source)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				BinaryWriter writer = new BinaryWriter(stream);
				source.Serialize(writer);
				// Flushing pushes buffered bytes into the stream before it is rewound and read.
				writer.Flush();

				stream.Seek(0, SeekOrigin.Begin);
				BinaryReader reader = new BinaryReader(stream);
				Deserialize(reader);
			}
		}

		#endregion

		#region - Properties -

		public override ObjectType ObjectType
		{
			get { return ObjectType.TMSProfile; }
		}

		public bool IsGroup
		{
			get { return m_isGroup; }
			set { m_isGroup = value; }
		}

		public TMSProfileType ProfileType
		{
			get { return m_profileType; }
			set { m_profileType = value; }
		}

		public TMSFormatTypes FormatType
		{
			get { return m_formatType; }
			set { m_formatType = value; }
		}

		public string CustomFormat
		{
			get { return m_customFormat; }
			set { m_customFormat = value; }
		}

		public int MaxLength
		{
			get { return m_maxLength; }
			set { m_maxLength = value; }
		}

		public bool SplitLongMessages
		{
			get { return m_splitLongMessages; }
			set { m_splitLongMessages = value; }
		}

        public MotorolaProxyTypes ProxyType
        {
            // The stored proxy type is reported only for Motorola profiles that use MSI; otherwise
            // the result is None. The setter stores unconditionally, so a value set earlier
            // reappears once both conditions hold.
            get { return ProfileType == TMSProfileType.Motorola && UseMsi ? m_proxyType : MotorolaProxyTypes.None; }
            set { m_proxyType = value; }
        }

		public static string DefaultFormat { get { return "{Sender}|{Text}"; } }

        /// <summary>
        /// Custom and unknown values both fall back to the default template, so callers must read
        /// CustomFormat themselves for Custom.
        /// </summary>
        public static string GetTMSFormat(TMSFormatTypes formatType)
        {
            switch (formatType)
            {
                case TMSFormatTypes.SenderText:
                    return "{Sender}|{Text}";
                case TMSFormatTypes.DateText:
                    return "{Date}|{Text}";
                case TMSFormatTypes.TimeText:
                    return "{Time}|{Text}";
                case TMSFormatTypes.TimeSenderText:
                    return "{Time} {Sender}|{Text}";
                case TMSFormatTypes.TextOnly:
                    return "{Text}";
                default:
                    return DefaultFormat;
            }
        }

		/// <summary>
		/// Predicts how many characters the subject will take, including the two extra characters
		/// that FormatTextMessage reserves. Example: SenderText with client "Dispatch" gives 8 + 2
		/// = 10. If MaxLength is 10 and splitting is off, 10 &lt;= 10, so the result is 0, matching
		/// FormatTextMessage dropping the subject.
		/// </summary>
		public static int CalcSubjectLength(TMSProfile profile, string clientName)
		{
			string format = profile.FormatType != TMSFormatTypes.Custom ? GetTMSFormat(profile.FormatType) : profile.CustomFormat;
			if (string.IsNullOrWhiteSpace(format)) format = DefaultFormat;
			string subjectPart;
			if (format.IndexOf('|') < 0)
				subjectPart = string.Empty;
			else
				subjectPart = format.Substring(0, format.IndexOf('|'));

			if (string.IsNullOrWhiteSpace(subjectPart)) return 0;

			// A fixed date makes the length independent of the current time. The text is empty
			// because only the subject part is measured.
			string subject = formatTextMessagePart(clientName, new DateTimeEx(2000, 12, 31, 23, 59, 59, DateTimeExKind.Utc), string.Empty, subjectPart);
			// The subject is cut to 49 characters plus an ellipsis, 50 in total, the same cap
			// FormatTextMessage applies.
			if (subject.Length > 50)
				subject = subject.Substring(0, 49) + "…";

			return string.IsNullOrWhiteSpace(subject) || (profile.MaxLength > 0 && profile.MaxLength <= subject.Length + 2 && !profile.SplitLongMessages) ? 0 : subject.Length + 2;
		}

		public static void FormatTextMessage(TMSProfile profile, string clientName, string subjectOrig, string textOrig, ref string subject, ref string text)
		{
			// If the message is already in JTS format, do not format it
			if (!string.IsNullOrWhiteSpace(subjectOrig) && subjectOrig.StartsWith("<JTS>"))
			{
				subject = subjectOrig;
				text = textOrig;
				return;
			}

			// A Custom profile with a blank custom template falls back to the default template.
			string format = profile.FormatType != TMSFormatTypes.Custom ? GetTMSFormat(profile.FormatType) : profile.CustomFormat;
			if (string.IsNullOrWhiteSpace(format)) format = DefaultFormat;

			FormatTextMessage(profile, clientName, subjectOrig, textOrig, format, ref subject, ref text);
		}

        /// <summary>
        /// The subject comes from subjectOrig when one is given, and otherwise from the template's
        /// subject part. The text always comes from the text part.
        /// </summary>
        public static void FormatTextMessage(TMSProfile profile, string clientName, string subjectOrig, string textOrig, string format, ref string subject, ref string text)
        {
            // Get subject and text parts of message fomat (separated by | symbol)
            string subjectPart, textPart;
            // Examples: "{Text}" has no '|', so the subject part is empty and the whole template
            // is text. "{Time} {Sender}|{Text}" splits into "{Time} {Sender}" and "{Text}".
            if (format.IndexOf('|') < 0)
            {
                subjectPart = string.Empty;
                textPart = format;
            }
            else
            {
                subjectPart = format.Substring(0, format.IndexOf('|'));
                textPart = format.Substring(format.IndexOf('|') + 1);
            }

            // Apply format to message subject (if subject is not specified, all subject will be really text)
            subject = string.IsNullOrWhiteSpace(subjectOrig) ?
                formatTextMessagePart(clientName, DateTimeEx.Now, textOrig, subjectPart).Trim() :
                subjectOrig.Trim();

            if (subject.Length > 50)
                subject = subject.Substring(0, 49) + "…";
                
            // Apply format to message text
            text = formatTextMessagePart(clientName, DateTimeEx.Now, textOrig, textPart).Trim();

            // The text is limited to MaxLength minus the subject and its two extra characters.
            // Example: MaxLength 140 and subject "Dispatch" leaves 140 - 10 = 130 characters. If
            // nothing is left, the subject is dropped and the text gets the full MaxLength.
            if (profile.MaxLength > 0 && !profile.SplitLongMessages)
            {
                int subjectLength = subject.Length;
                // A blank subject reserves no room at all.
                if (!string.IsNullOrWhiteSpace(subject)) subjectLength += 2;
                int maxLength = profile.MaxLength - subjectLength;
                if (maxLength <= 0)
                {
                    subject = string.Empty;
                    maxLength = profile.MaxLength;
                }

                if (text.Length > maxLength)
                    text = text.Substring(0, maxLength);
            }
        }

        /// <summary>
        /// Maps the named placeholders to positional arguments. {Date} uses the short date-time
        /// pattern "g", {Time} uses "t", and {Date:fmt} or {Time:fmt} keep their own format string.
        /// Any other brace or unknown placeholder makes string.Format throw a FormatException.
        /// </summary>
        private static string formatTextMessagePart(string clientName, DateTimeEx date, string message, string format)
        {
            format = format.Replace("{Sender}", "{0}");
            format = format.Replace("{Date}", "{1:g}");
            format = format.Replace("{Date:", "{1:");
            format = format.Replace("{Time}", "{2:t}");
            format = format.Replace("{Time:", "{2:");
            format = format.Replace("{Text}", "{3}");
            return string.Format(format, clientName ?? string.Empty, date, date, message);
        }

        #endregion

        #region - Public methods -

        /// <summary>
        /// Copies the name, the description and then every XML-serialized setting from the source.
        /// EndUpdate runs in finally, so the update bracket closes even if deserialization throws.
        /// A default source omits Type and IsGroup, so this profile keeps its own.
        /// </summary>
        public void UpdateProperties(TMSProfile source)
        {
            BeginUpdate();
            try
            {
                Name = source.Name;
                Description = source.Description;
                XmlElement document = new XmlDocument().MarkingXmlDocument();
                source.Serialize(document);
                Deserialize(document);
            }
            finally
            {
                EndUpdate();
            }
        }

        #endregion

        #region - Overrieds -

        public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Runs under the object's lock. The field order and conditions here must match the binary
		/// Deserialize exactly.
		/// </summary>
		public override void Serialize(BinaryWriter writer)
		{
			using (LockManager.Lock(this))
			{
				base.Serialize(writer);
				writer.Write(IsDefault);
				writer.Write((byte)m_profileType);
                writer.Write(m_isGroup);
                // The Motorola fields are written only for Motorola profiles, so every other type
                // has a shorter record.
                if (m_profileType == TMSProfileType.Motorola)
                {
                    writer.Write(UseMsi);
                    writer.Write((byte)m_proxyType);
                }

                writer.Write((byte)m_formatType);
                if (m_formatType == TMSFormatTypes.Custom)
                    writer.Write(m_customFormat);
                writer.Write(m_maxLength);
                writer.Write(m_splitLongMessages);
            }
        }

		/// <summary>
		/// For a non-custom format, m_customFormat is rebuilt from the template, so CustomFormat
		/// always shows the active template. UseMsi and m_proxyType are left untouched for
		/// non-Motorola records.
		/// </summary>
		public override void Deserialize(BinaryReader reader)
		{
			using (LockManager.Lock(this))
			{
				base.Deserialize(reader);
				IsDefault = reader.ReadBoolean();
				m_profileType = (TMSProfileType)reader.ReadByte();
                m_isGroup = reader.ReadBoolean();
                if (m_profileType == TMSProfileType.Motorola)
                {
                    UseMsi = reader.ReadBoolean();
                    m_proxyType = (MotorolaProxyTypes)reader.ReadByte();
                }

                m_formatType = (TMSFormatTypes)reader.ReadByte();
                if (m_formatType == TMSFormatTypes.Custom)
                    m_customFormat = reader.ReadString();
                else
                    m_customFormat = GetTMSFormat(m_formatType);

				m_maxLength = reader.ReadInt32();
                m_splitLongMessages = reader.ReadBoolean();
			}
		}

		/// <summary>
		/// Type and IsGroup are left out for default profiles. The Motorola settings go in a child
		/// element, with ProxyType read through the getter so it is None when MSI is off.
		/// </summary>
		public override void Serialize(XmlElement node)
		{
			if (!IsDefault)
			{
				node.AppendAttribute(node.OwnerDocument, "Type", ((int)m_profileType).ToString());
				node.AppendAttribute(node.OwnerDocument, "IsGroup", m_isGroup);
			}

                node.AppendAttribute(node.OwnerDocument, "FormatType", (int)m_formatType);
                if (m_formatType == TMSFormatTypes.Custom)
                    node.AppendAttribute(node.OwnerDocument, "CustomFormat", m_customFormat);
                node.AppendAttribute(node.OwnerDocument, "MaxLength", m_maxLength);
                node.AppendAttribute(node.OwnerDocument, "SplitLongMessages", m_splitLongMessages);

			if (m_profileType == TMSProfileType.Motorola)
			{
				XmlElement mtNode = node.OwnerDocument.AppendElement(node, "Mototrbo");
                mtNode.AppendAttribute(node.OwnerDocument, "UseMSI", UseMsi);
                mtNode.AppendAttribute(node.OwnerDocument, "ProxyType", (int)ProxyType);
            }
		}

		/// <summary>
		/// A missing attribute keeps the current value. A non-numeric Type makes int.Parse throw.
		/// </summary>
		public override void Deserialize(XmlElement node)
		{
			if (node.HasAttribute("Type"))
				m_profileType = (TMSProfileType)int.Parse(node.GetAttributeValue("Type"));
			if (node.HasAttribute("IsGroup"))
				m_isGroup = bool.Parse(node.GetAttributeValue("IsGroup", m_isGroup.ToString()));
			m_formatType = (TMSFormatTypes)node.TryGetAttributeInt("FormatType", (int)m_formatType);
            if (m_formatType == TMSFormatTypes.Custom)
                m_customFormat = node.GetAttributeValue("CustomFormat", m_customFormat);
            else
                m_customFormat = GetTMSFormat(m_formatType);
            m_maxLength = node.TryGetAttributeInt("MaxLength", m_maxLength);
            m_splitLongMessages = node.TryGetAttributeBoolean("SplitLongMessages", m_splitLongMessages);

            if (m_profileType == TMSProfileType.Motorola)
            {
                XmlElement mtNode = node.SelectSingleNode("Mototrbo") as XmlElement;
                if (mtNode != null)
                {
                    UseMsi = mtNode.TryGetAttributeBoolean("UseMSI", UseMsi);
                    // The fallback is read through the ProxyType getter, so a missing attribute
                    // with UseMsi false stores None.
                    ProxyType = (MotorolaProxyTypes)mtNode.TryGetAttributeInt("ProxyType", (int)ProxyType);
                }
            }
		}

		/// <summary>
		/// Clears any earlier parameters, then binds the columns. The settings go in as XML text,
		/// and the profile-type code is a fixed constant.
		/// </summary>
		public void Serialize(TrboCommand cmd)
		{
			XmlDocument document = new XmlDocument();
			XmlElement doc = document.MarkingXmlDocument();
			Serialize(doc);

			cmd.RemoveParameters();
			cmd.AddParameter("@id", ID);
			cmd.AddParameter("@name", Name);
			cmd.AddParameter("@description", Description);
			cmd.AddParameter("@is_default", IsDefault);
			cmd.AddParameter("@profileType", (byte)10);
			cmd.AddParameter("@data", document.OuterXml);
		}

		/// <summary>
		/// Reads the name, description, is_default, id and data columns. A default profile always
		/// gets ID 0 whatever id is stored, and the data column is parsed as the XML form.
		/// </summary>
		public void Deserialize(DbDataReader reader)
		{
			Name = Convert.ToString(reader["name"]);
			Description = Convert.ToString(reader["description"]);
			IsDefault = Convert.ToBoolean(reader["is_default"]);
			ID = IsDefault ? 0 : Convert.ToInt32(reader["id"]);

			XmlDocument document = new XmlDocument();
			document.LoadXml(Convert.ToString(reader["data"]));
			Deserialize(document.DocumentElement);
		}

		#endregion
    }
}
