/*
 * Holds one request-to-talk: its type and state, the contacts and times for starting, accepting,
 * queuing and finishing it, and client ids for device contacts. An instance is built empty, copied
 * from another through Update, or read from a stream through Deserialize. Serialize and
 * Deserialize share a layout in which some fields appear only under conditions: a set accepted or
 * queued date, device-type contacts, or the Finished state. Both methods must therefore test the
 * same conditions in the same order.
 */
using System.ComponentModel;
using System.IO;
using CylaVan.Objects.Properties;
using BelneLin.Common;
using BelneLin.Objects;
using BelneLin.Status;
using GALVETIX.Time;

namespace CylaVan.Objects.RequestToTalk
{
	public class RequestToTalkInfo : ObjectBase
    {
		public RequestToTalkInfo()
		{
		}

		/// <summary>
		/// Copies every field that Update handles from source.
		/// </summary>
		public RequestToTalkInfo( RequestToTalkInfo source)
		{
			Update( source);
		}

		public RequestToTalkInfo( BinaryReader reader)
        {
			Deserialize( reader);
		}

		public override ObjectType ObjectType
		{
			get { return ObjectType.RequestToTalkInfo; }
		}

		public int ParentId { get; set; }

		public RequestToTalkTypes RttType { get; set; }

		public RequestToTalkTypes RttTypeLast { get; set; }

		public RequestToTalkStates RttState { get; set; }

		public DateTimeEx InitiateDate { get; set; } = DateTimeEx.MinValue;
		public DateTimeEx LastInitDate { get; set; } = DateTimeEx.MinValue;

		public ContactInfo SourceContact { get; set; } = ContactInfo.Empty;
		public ContactInfo TargetContact { get; set; } = ContactInfo.Empty;
		public int RttCount { get; set; }

		public DateTimeEx AcceptedDate { get; set; } = DateTimeEx.MinValue;
		public ContactInfo AcceptedContact { get; set; } = ContactInfo.Empty;

		public DateTimeEx QueuedDate { get; set; } = DateTimeEx.MinValue;
		public ContactInfo QueuedContact { get; set; } = ContactInfo.Empty;

		public DateTimeEx FinishDate { get; set; } = DateTimeEx.MinValue;
		public ContactInfo FinishContact { get; set; } = ContactInfo.Empty;
		public bool FinishSuccess { get; set; }
		public string FinishNotification { get; set; } = string.Empty;
		public string AudioRecordId { get; set; } = string.Empty;

		public InitTransmitInfo ResponseInit { get; set; } = new InitTransmitInfo(
			InitTransmitInfo.Systems.SystemTypes.Radio, string.Empty, 0, 0, 0);

		public ContactInfo ProcessContact { get; set; } = ContactInfo.Empty;
		public System.Guid ProcessCallId { get; set; } = System.Guid.Empty;

		public int SourceClientId { get; set; }
		public int TargetClientId { get; set; }
		public int AcceptedClientId { get; set; }

		/// <summary>
		/// For a gateway contact whose id text is wrapped in braces, the text inside the braces is
		/// parsed as the real contact: "{X}" gives ContactInfo.Parse("X"), and "{}" parses an empty
		/// string. Any other contact is returned as it is.
		/// </summary>
		public ContactInfo SourceContactReal {
			get {
				if (SourceContact.ContactType == ContactTypes.Gateway)
				{
					if (SourceContact.ContactIdStr.StartsWith("{") && SourceContact.ContactIdStr.EndsWith("}"))
					{
						return ContactInfo.Parse(SourceContact.ContactIdStr.Substring(1, SourceContact.ContactIdStr.Length - 2));
					}
				}
				return SourceContact;
			}
		}	
		
		/// <summary>
		/// Neither Update nor Serialize and Deserialize touch this list, so it is not carried
		/// across by a copy or through a stream.
		/// </summary>
		public SyncList<RequestToTalkActionInfo> Actions { get; } = new SyncList<RequestToTalkActionInfo>();

		/// <summary>
		/// A source of any other type is ignored and leaves this instance unchanged.
		/// </summary>
		public override void Update(IObjectBase<int> source)
		{
			if (source is RequestToTalkInfo)
			{
				BeginUpdate();
				// EndUpdate sits in finally so the update bracket is closed even if a copy step
				// throws.
				try
				{
					RequestToTalkInfo s = (RequestToTalkInfo)source;
					ID = s.ID;
					ParentId = s.ParentId;
					Name = s.Name;
					Description = s.Description;
					RttType = s.RttType;
					RttTypeLast = s.RttTypeLast;
					RttState = s.RttState;
					InitiateDate = s.InitiateDate;
					LastInitDate = s.LastInitDate;
					// Each contact is built anew from the source's contact rather than assigned
					// from it.
					SourceContact = new ContactInfo( s.SourceContact);
					TargetContact = new ContactInfo( s.TargetContact);
					RttCount = s.RttCount;
					AcceptedDate = s.AcceptedDate;
					AcceptedContact = new ContactInfo( s.AcceptedContact);
					QueuedDate = s.QueuedDate;
					QueuedContact = new ContactInfo( s.QueuedContact);
					FinishDate = s.FinishDate;
					FinishContact = new ContactInfo( s.FinishContact);
					FinishSuccess = s.FinishSuccess;
					FinishNotification = s.FinishNotification;
					AudioRecordId = s.AudioRecordId;
					ResponseInit = s.ResponseInit;
					ProcessContact = new ContactInfo(s.ProcessContact);
					ProcessCallId = s.ProcessCallId;
					SourceClientId = s.SourceClientId;
					TargetClientId = s.TargetClientId;
					AcceptedClientId = s.AcceptedClientId;
				}
				finally
				{
					EndUpdate();
				}
			}
		}

		public override void Serialize(BinaryWriter writer)
		{
			// The base fields come first, and Deserialize reads them back first in the same way.
			base.Serialize(writer);
			writer.Write(ParentId);

			writer.Write((byte)RttType);
			writer.Write((byte)RttTypeLast);
			writer.Write((byte)RttState);
			DateTimeExExtensions.Write(writer, InitiateDate);
			DateTimeExExtensions.Write(writer, LastInitDate);
			SourceContact.Serialize(writer);
			TargetContact.Serialize(writer);
			// RttCount takes only 16 bits, so values from 0 to 65535 round-trip; in an unchecked
			// context 70000 comes back as 4464.
			writer.Write((ushort)RttCount);
			DateTimeExExtensions.Write(writer, AcceptedDate);
			// The accepted contact is present only when an accepted date is set; Deserialize uses
			// the same date test to decide whether to read it.
			if (AcceptedDate != DateTimeEx.MinValue)
				AcceptedContact.Serialize(writer);
			DateTimeExExtensions.Write(writer, QueuedDate);
			if( QueuedDate != DateTimeEx.MinValue)
			{
				QueuedContact.Serialize(writer);
			}
			ResponseInit.Serialize(writer);
			ProcessContact.Serialize(writer);
			// The GUID is always written as exactly 16 bytes, matching ReadBytes(16) on read.
			writer.Write(ProcessCallId.ToByteArray(), 0, 16);
			// Client ids are written only for device contacts. The accepted id also needs a set
			// accepted date, because without one the accepted contact is not in the stream at all.
			if (SourceContact.ContactType == ContactTypes.Device)
				writer.Write(SourceClientId);
			if (TargetContact.ContactType == ContactTypes.Device)
				writer.Write(TargetClientId);
			if (AcceptedDate != DateTimeEx.MinValue && AcceptedContact.ContactType == ContactTypes.Device)
				writer.Write(AcceptedClientId);
			// The finish fields exist in the stream only for the Finished state.
			if( RttState == RequestToTalkStates.Finished)
			{
				DateTimeExExtensions.Write(writer, FinishDate);
				FinishContact.Serialize(writer);
				writer.Write(FinishSuccess);
				writer.Write(FinishNotification);
				writer.Write(AudioRecordId);
			}
		}

		public override void Deserialize(BinaryReader reader)
		{
			base.Deserialize(reader);

			ParentId = reader.ReadInt32();

			RttType = (RequestToTalkTypes)reader.ReadByte();
			RttTypeLast = (RequestToTalkTypes)reader.ReadByte();
			RttState = (RequestToTalkStates)reader.ReadByte();
			InitiateDate = reader.ReadDateTimeEx(false);
			LastInitDate = reader.ReadDateTimeEx(false);
			SourceContact = new ContactInfo( reader);
			TargetContact = new ContactInfo(reader);
			RttCount = reader.ReadUInt16();
			AcceptedDate = reader.ReadDateTimeEx(false);
			// When no accepted date is set, the contact is reset to Empty rather than left over
			// from earlier data.
			if (AcceptedDate != DateTimeEx.MinValue)
				AcceptedContact = new ContactInfo(reader);
			else
				AcceptedContact = ContactInfo.Empty;
			QueuedDate = reader.ReadDateTimeEx(false);
			if (QueuedDate != DateTimeEx.MinValue)
			{
				QueuedContact = new ContactInfo(reader);
			}
			else
			{
				QueuedContact = ContactInfo.Empty;
			}
			ResponseInit = new InitTransmitInfo(reader);
			ProcessContact = new ContactInfo(reader);
			ProcessCallId = new System.Guid(reader.ReadBytes( 16));
			// Each client id is read only if its contact is a device, and otherwise set to 0;
			// these checks must stay in the same order as the writes.
			SourceClientId = SourceContact.ContactType == ContactTypes.Device  ? reader.ReadInt32() : 0;
			TargetClientId = TargetContact.ContactType == ContactTypes.Device ? reader.ReadInt32() : 0;
			AcceptedClientId = AcceptedContact.ContactType == ContactTypes.Device ? reader.ReadInt32() : 0;
			if(RttState == RequestToTalkStates.Finished)
			{
				FinishDate = reader.ReadDateTimeEx(false);
				FinishContact = new ContactInfo(reader);
				FinishSuccess = reader.ReadBoolean();
				FinishNotification = reader.ReadString();
				AudioRecordId = reader.ReadString();
			}
			else
			{
				// For states other than Finished, the finish fields are reset to their defaults so
				// that values from an earlier read do not remain.
				FinishDate = DateTimeEx.MinValue;
				FinishContact = ContactInfo.Empty;
				FinishSuccess = false;
				FinishNotification = string.Empty;
				AudioRecordId = string.Empty;
			}
		}
	}
}
