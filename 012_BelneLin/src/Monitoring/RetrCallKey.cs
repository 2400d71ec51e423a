/*
 * Identifies a call record by system, site, peer, slot, sequence number, source and target, and
 * acts as a key through value equality over all seven fields. The properties are set only by the
 * constructors, Deserialize and the From helpers, which clone a key and change one field. Copying
 * goes through the same binary layout as Serialize and Deserialize, so those two must keep their
 * fields in matching order. PeerIdFull and Id pack the site, peer and slot into single integers.
 */
using System;

using BelneLin.Common;

namespace BelneLin.Monitoring
{
	/// <summary>
	/// Data structure for search first retraslation call record
	/// </summary>
	public class RetrCallKey
		: System.IEquatable<RetrCallKey>, ISerializableObject
	{
		public Guid SystemId
		{
			get;
			private set;
		}

		public byte SiteId
		{
			get;
			private set;
		}

		public uint PeerId
		{
			get;
			private set;
		}

		public byte SlotId
		{
			get;
			private set;
		}

		public UInt64 SequenceNumber
		{
			get;
			private set;
		}

		public uint SourceId
		{
			get;
			private set;
		}

		public uint TargetId
		{
			get;
			private set;
		}

		public uint PeerIdFull
		{ 
			// Puts the site in the top byte and the low 24 bits of PeerId below it: SiteId 2 with
			// PeerId 0x012345 gives 0x02012345. Higher PeerId bits are dropped here, though Equals
			// still compares them.
			get { return (uint)SiteId << 24 | PeerId & 0x00FFFFFF; }
		}

		/// <summary>
		/// Filled by the first GetHashCode call. New copies start without a cached value.
		/// </summary>
		private int? m_cachedHashCode;

		public UInt64 Id
		{
			// Works like PeerIdFull with SlotId added at bits 32 to 39: SlotId 1, SiteId 2 and
			// PeerId 0x345 give 0x0102000345. The system, sequence number, source and target are
			// not included.
			get { return ((UInt64)SlotId << 32 | (UInt64)SiteId << 24 | PeerId & 0x00FFFFFF); }
		}

		public RetrCallKey(System.IO.BinaryReader reader)
		{
			Deserialize(reader);
		}

		public RetrCallKey(Guid systemId, byte siteId, uint peerId, byte slotId, UInt64 seqNum, uint source, uint target)
		{
			SystemId = systemId;
			SiteId = siteId;
			PeerId = peerId;
			SlotId = slotId;
			SequenceNumber = seqNum;
			SourceId = source;
			TargetId = target;

		}

		/// <summary>
		/// The slot, sequence number, source and target default to zero.
		/// </summary>
		public RetrCallKey(Guid systemId, byte siteId, uint peerId)
			: this(systemId, siteId, peerId, 0, 0, 0, 0)
		{
		}

		public RetrCallKey(Guid systemId, byte siteId, uint peerId, byte slotId)
			: this(systemId, siteId, peerId, slotId, 0, 0, 0)
		{
		}


		public RetrCallKey(RetrCallKey source)
		{
			CopyFrom(source);
		}

		public static RetrCallKey Empty
		{
			get { return new RetrCallKey(Guid.Empty, 0, 0, 0, 0, 0, 0); }
		}

		public RetrCallKey Copy()
		{
			return new RetrCallKey(this);
		}

		/// <summary>
		/// A constant int argument such as 5 binds to this byte overload. Pass a ulong such as 5UL
		/// to reach the sequence-number overload.
		/// </summary>
		public static RetrCallKey From(RetrCallKey source, byte newSlotId)
		{
			return new RetrCallKey(source) {SlotId = newSlotId};
		}

		public static RetrCallKey From(RetrCallKey source, ulong newSequenceNumber)
		{
			return new RetrCallKey(source) { SequenceNumber = newSequenceNumber };
		}

		public static RetrCallKey FromSourceId(RetrCallKey source, uint newSourceId)
		{
			return new RetrCallKey(source) {SourceId = newSourceId};
		}

		public static RetrCallKey FromTargetId(RetrCallKey source, uint newTargetId)
		{
			return new RetrCallKey(source) {TargetId = newTargetId};
		}

		public static RetrCallKey From(RetrCallKey source,System.Guid newId)
		{
			return new RetrCallKey(source) {SystemId = newId};
		}

		/// <summary>
		/// Reverses PeerIdFull by keeping the low 24 bits, while GetSiteIdFrom takes the top byte:
		/// 0x02012345 splits into site 2 and peer 0x012345.
		/// </summary>
		public static uint GetPeerIdFrom(uint peerIdFull)
		{
			return peerIdFull & 0x00FFFFFF;
		} 

		public static byte GetSiteIdFrom(uint peerIdFull)
		{
			return (byte)(peerIdFull >> 24);		
		}

		public string ToStringShort()
		{
			return string.Format("Site:{0} Peer:{1} Slot:{2} SN:{3} Source:{4} Target:{5}", SiteId, PeerId, SlotId,
				SequenceNumber, SourceId, TargetId);
		}


		/// <summary>
		/// Writes a fixed 38-byte record: a 16-byte Guid, the site byte, a 4-byte peer, the slot
		/// byte, an 8-byte sequence number, then a 4-byte source and a 4-byte target, each
		/// little-endian as BinaryWriter writes them.
		/// </summary>
		public void Serialize(System.IO.BinaryWriter writer)
		{
			writer.Write(SystemId.ToByteArray());
			writer.Write(SiteId);
			writer.Write(PeerId);
			writer.Write(SlotId);
			writer.Write(SequenceNumber);
			writer.Write(SourceId);
			writer.Write(TargetId);

		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them. A truncated stream throws
		/// partway, after the earlier fields have already been overwritten.
		/// </summary>
		public void Deserialize(System.IO.BinaryReader reader)
		{
			 SystemId = new Guid(reader.ReadBytes(16));
			 SiteId = reader.ReadByte();
			 PeerId = reader.ReadUInt32();
			 SlotId = reader.ReadByte();
			 SequenceNumber = reader.ReadUInt64();
			 SourceId = reader.ReadUInt32();
			 TargetId = reader.ReadUInt32();

		}

		public void CopyFrom(RetrCallKey source)
		{
			// Requires the same runtime type, so a source of a derived class is rejected. A null
			// source fails at GetType.
			if (source.GetType() != this.GetType()) throw new InvalidCastException();
			using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
			{
				using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(ms))
				{
					source.Serialize( writer );
					// Rewinds so the reader starts at the first serialized byte. Without this the
					// read would begin at the end of the stream and throw.
					ms.Position = 0;
					using (System.IO.BinaryReader reader = new System.IO.BinaryReader(ms))
					{
						Deserialize(reader);
					}
				}
			}
		}

		/// <summary>
		/// Compares every field, including the full 32-bit PeerId, and uses the same fields that
		/// GetHashCode hashes.
		/// </summary>
		public bool Equals(RetrCallKey other)
		{
			return (other != null &&
			other.SystemId == SystemId &&
			other.SiteId == SiteId &&
			other.PeerId == PeerId &&
			other.SlotId == SlotId &&
			other.SequenceNumber == SequenceNumber &&
			other.TargetId== TargetId &&
			other.SourceId == SourceId);
		}

		// override object.Equals
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			RetrCallKey key = obj as RetrCallKey;
			if (key == null)
			{
				return false;
			}

			return Equals(key);
		}

		public override int GetHashCode()
		{
			if (m_cachedHashCode.HasValue)
			{
				return m_cachedHashCode.Value;
			}

			// Combines the same seven fields as Equals so that equal keys hash alike. The value is
			// computed once and cached. Unchecked lets the multiply-add wrap on overflow instead
			// of throwing in checked builds.
			int hash = 17;
			// подходящее простое число
			unchecked
			{
				hash = hash * 23 + SequenceNumber.GetHashCode();
				hash = hash * 23 + SystemId.GetHashCode();
				hash = hash * 23 + SiteId.GetHashCode();
				hash = hash * 23 + PeerId.GetHashCode();
				hash = hash * 23 + SlotId.GetHashCode();
				hash = hash * 23 + SourceId.GetHashCode();
				hash = hash * 23 + TargetId.GetHashCode();
				m_cachedHashCode = hash;
			}
			return hash;
		}

	}

}
