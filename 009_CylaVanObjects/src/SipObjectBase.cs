/*
 * Holds the SIP settings that derived person or placement objects share: an optional contact, a
 * profile id and two call-blocking flags. The profile is stored only as its id and is looked up
 * each time it is read. Setting the id or either flag through its property raises a
 * property-changed notification. serializeParameters and deserializeParameters must keep the same
 * field order: contact-present flag, contact, profile id, incoming flag, outgoing flag. Contact
 * reading and writing go through two virtual hooks.
 */
using System;
using System.ComponentModel;
using BelneLin.Common;
using System.IO;
using CylaVan.Objects.Sip;
using System.ComponentModel.DataAnnotations;
using CylaVan.Objects.Converters;
using CylaVan.Objects.ImportExport.Attributes;

namespace CylaVan.Objects
{
	/// <summary>
	/// Common info class for a SIP Person or placement.
	/// </summary>
	public abstract class SipObjectBase : ObjectBase
	{
		#region SipContact

		/// <summary>
		/// SIP contact info (the current best way used to reach this person).
		/// </summary>
		[CompoundObjectImportExport(nameof(SipContact), RequiredProperty = false)]
		public virtual SipContact SipContact { get; set; }

		#endregion

		#region SipProfileId

		private int m_sipProfileId;

		/// <summary>
		/// SIP Profile ID.
		/// </summary>
		public virtual int SipProfileId
		{
			get { return m_sipProfileId; }
			set
			{
				m_sipProfileId = value;
				NotifyPropertyChanged(nameof(SipProfileId));
			}
		}

		#endregion

		#region SipProfile

		/// <summary>
		/// SIP Profile.
		/// </summary>
		[Display(Name = "Prop_SipProfile", ResourceType = typeof(Properties.Resources))]
		[TypeConverter]
		[SipProfileImportExport("Dial Plan")]
		public virtual SipProfile SipProfile
		{
			// Resolved through CollectionProvider.SipProfiles on every get, so a new SipProfileId
			// takes effect at once with no cached object to refresh.
			get { return CollectionProvider.SipProfiles.FindById(SipProfileId); }
			// A null profile stores id 0; a profile whose ID is 7 stores 7.
			set { SipProfileId = value != null ? value.ID : 0; }
		}

		#endregion

		#region BlockIncomingPhoneCalls

		private bool m_blockIncomingPhoneCalls;

		/// <summary>
		/// Block incoming SIP/PSTN calls for this profile?
		/// </summary>
		[Display(Name = "Prop_BlockIncomingPhoneCalls", ResourceType = typeof(Properties.Resources))]
		[TypeConverter(typeof(BoolToYesNoConverter))]
		[BooleanImportExport("Block incoming calls")]
		public Boolean BlockIncomingPhoneCalls
		{
			get { return m_blockIncomingPhoneCalls; }
			set
			{
				m_blockIncomingPhoneCalls = value;
				NotifyPropertyChanged(nameof(BlockIncomingPhoneCalls));
			}
		}

		#endregion

		#region BlockOutgoingPhoneCalls

		private bool m_blockOutgoingPhoneCalls;

		/// <summary>
		/// Block outgoing SIP/PSTN calls for this profile?
		/// </summary>
		[Display(Name = "Prop_BlockOutgoingPhoneCalls", ResourceType = typeof(Properties.Resources))]
		[TypeConverter(typeof(BoolToYesNoConverter))]
		[BooleanImportExport("Block outgoing calls")]
		public Boolean BlockOutgoingPhoneCalls
		{
			get { return m_blockOutgoingPhoneCalls; }
			set
			{
				m_blockOutgoingPhoneCalls = value;
				NotifyPropertyChanged(nameof(BlockOutgoingPhoneCalls));
			}
		}

		#endregion

		protected override void serializeParameters(BinaryWriter writer)
		{
			// The boolean lets the reader tell a missing contact from a present one.
			writer.Write(SipContact != null);
			if (SipContact != null)
				serializeSipContact(writer, SipContact);

			writer.Write(SipProfileId);
			writer.Write(m_blockIncomingPhoneCalls);
			writer.Write(m_blockOutgoingPhoneCalls);
		}

		protected override void deserializeParameters(BinaryReader reader)
		{
			if (reader.ReadBoolean())
			{
				// An existing contact is filled in place; a new one is created only when none is
				// held.
				if (SipContact == null)
					SipContact = new SipContact();

				deserializeSipContact(reader, SipContact);
			}
			else
				SipContact = null;

			// The id goes through its property and raises a notification, while the two flags
			// below are set on their fields and raise none.
			SipProfileId = reader.ReadInt32();
			m_blockIncomingPhoneCalls = reader.ReadBoolean();
			m_blockOutgoingPhoneCalls = reader.ReadBoolean();
		}

		/// <summary>
		/// An override here must stay matched with deserializeSipContact, or the stream goes out of
		/// step.
		/// </summary>
		protected virtual void serializeSipContact(BinaryWriter writer, SipContact contact)
		{
			((ObjectBase<Int32>)contact).Serialize(writer);
		}

		protected virtual void deserializeSipContact(BinaryReader reader, SipContact contact)
		{
			contact.Deserialize(reader);
		}
	}
}
