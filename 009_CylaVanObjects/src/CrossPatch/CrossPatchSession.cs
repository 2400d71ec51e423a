/*
 * Models one cross patch session as an object keyed by a Guid: whether it is active, which
 * participant transmits, which receive, and which transmits are in progress. It is built from a
 * descriptor, copied here with its ID kept separately, or read from a binary stream. Serialize and
 * Deserialize run under LockManager.Lock on the instance and carry only the id, active flag,
 * descriptor ID, transmit master and the two Guid lists. The descriptor object, IsInternal and the
 * close, wait and notify settings are not in the stream, so a deserialized session has a
 * DescriptorId but a null Descriptor.
 */
using System;
using System.IO;
using System.Text;
using BelneLin.Common;
using System.Collections.Generic;
using GALVETIX.Lock;
using GALVETIX.Time;

namespace CylaVan.Objects.CrossPatch
{
	/// <summary>
	/// Represents a cross patch session between participants of distributed connection.
	/// </summary>
	public sealed class CrossPatchSession : ObjectBase<Guid>
	{
		private Guid m_id;
		private bool m_isInternal = false;
		private bool m_active = false;
		private CrossPatchDescriptor m_descriptor = null;
		private int m_descriptorId = 0;
		private Guid m_transmitMaster = Guid.Empty;
		private List<Guid> m_receiveMasters = new List<Guid>();
		private List<Guid> m_activeTransmits = new List<Guid>();
		private bool m_closeOnEndAnySession = false;
		private Guid m_closeOnEndSession = Guid.Empty;
		private bool m_waitRadioResponse = false;
		private bool m_notifyRadioMissedCall = false;

		public CrossPatchSession()
		{
		}
		
		public CrossPatchSession(Guid id, CrossPatchDescriptor descriptor)
		{
			m_id = id;
			// The session keeps its own descriptor instance built from the given one and caches
			// its ID, which is the value that gets serialized.
			m_descriptor = new CrossPatchDescriptor(descriptor);
			m_descriptorId = m_descriptor.ID;
		}
		
		public CrossPatchSession(BinaryReader reader)
		{
			Deserialize(reader);
		}
		
		public override ObjectType ObjectType
		{
			get { return ObjectType.CROSSPATCH_SESSION; }
		}
		
		public override Guid ID
		{
			get { return m_id; }
		}
		
		public bool IsInternal
		{
			get { return m_isInternal; }
			set { m_isInternal = value; }
		}
		
		public bool Active
		{
			get { return m_active; }
			set { m_active = value; }
		}
		
		public CrossPatchDescriptor Descriptor
		{
			get { return m_descriptor; }
		}
		
		public int DescriptorId
		{
			get { return m_descriptorId; }
		}
		
		public Guid TransmitMaster
		{
			get { return m_transmitMaster; }
			set { m_transmitMaster = value; }
		}		
		
		public List<Guid> ReceiveMasters
		{
			get { return m_receiveMasters; }
		}

		public List<Guid> ActiveTransmits
		{
			get { return m_activeTransmits; }
		}

		public bool CloseOnEndAnySession
		{
			get { return m_closeOnEndAnySession; }
			set { m_closeOnEndAnySession = value; }
		}
		
		
		public Guid CloseOnEndSession
		{
			get { return m_closeOnEndSession; }
			set { m_closeOnEndSession = value; }
		}

		public bool WaitRadioResponse
		{
			get { return m_waitRadioResponse; }
			set { m_waitRadioResponse = value; }
		}

		public bool NotifyRadioMissedCall
		{
			get { return m_notifyRadioMissedCall; }
			set { m_notifyRadioMissedCall = value; }
		}

		/// <summary>
		/// EndUpdate sits in finally so it runs even if a copy throws. The descriptor, descriptor
		/// ID and the close, wait and notify settings are left unchanged, and lists are copied by
		/// contents.
		/// </summary>
		public void Update(CrossPatchSession obj)
		{
			BeginUpdate();
			try
			{
				m_id = obj.m_id;
				m_isInternal = obj.m_isInternal;
				m_active = obj.m_active;
				m_transmitMaster = obj.m_transmitMaster;
				m_receiveMasters.Clear();
				m_receiveMasters.AddRange(obj.m_receiveMasters);
				m_activeTransmits.Clear();
				m_activeTransmits.AddRange(obj.m_activeTransmits);
			}
			finally
			{
				EndUpdate();
			}
		}

		public override void Serialize(BinaryWriter writer)
		{
			// The lock is released when the using block disposes it, so the id and lists are
			// written as one consistent snapshot.
			using(LockManager.Lock(this))
			{
				writer.Write(m_id.ToByteArray());
				writer.Write(m_active);
				writer.Write(m_descriptorId);
				writer.Write(m_transmitMaster.ToByteArray());
				// Each list is written as an Int16 count cast from Count, then 16 bytes per Guid;
				// Deserialize reads back the same layout.
				writer.Write((short)m_receiveMasters.Count);
				foreach (Guid guid in m_receiveMasters)
				{
					writer.Write(guid.ToByteArray());
				}
				writer.Write((short)m_activeTransmits.Count);
				foreach (Guid guid in m_activeTransmits)
				{
					writer.Write(guid.ToByteArray());
				}
			}
		}

		public override void Deserialize(BinaryReader reader)
		{
			using(LockManager.Lock(this))
			{
				m_id = new Guid(reader.ReadBytes(16));
				m_active = reader.ReadBoolean();
				m_descriptorId = reader.ReadInt32();
				m_transmitMaster = new Guid(reader.ReadBytes(16));
				short count = reader.ReadInt16();
				m_receiveMasters.Clear();
				for (int i = 0; i < count; i++)
				{
					m_receiveMasters.Add(new Guid(reader.ReadBytes(16)));
				}
				count = reader.ReadInt16();
				m_activeTransmits.Clear();
				for (int i = 0; i < count; i++)
				{
					m_activeTransmits.Add(new Guid(reader.ReadBytes(16)));
				}
			}
		}
		
		/// <summary>
		/// Left empty because the id is already the first field written by Serialize and read by
		/// Deserialize.
		/// </summary>
		protected override void serializeId(BinaryWriter writer)
		{
		}
		
		protected override void deserializeId(BinaryReader reader)
		{
		}
		
		/// <summary>
		/// Returns a text dump of the session attributes
		/// </summary>
		/// <returns>Text dump</returns>
		public override string Dump()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine(DateTimeEx.Now.ToString());
			sb.AppendLine(m_id.ToString());
			sb.AppendLine("Active: " + m_active);
			sb.AppendLine("Transmit: " + m_transmitMaster);
			sb.Append("Receive: ");
			foreach (Guid id in m_receiveMasters)
				sb.Append(id + ", ");
			sb.AppendLine();
			// This second "Active:" label lists the active transmits, not the active flag, and
			// every id, including the last, is followed by ", ".
			sb.Append("Active: ");
			foreach (Guid id in m_activeTransmits)
				sb.Append(id + ", ");
			sb.AppendLine();
			return sb.ToString();
		}
	}
}
