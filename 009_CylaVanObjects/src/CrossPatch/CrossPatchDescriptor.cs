/*
 * Describes one cross patch and converts it to and from a binary stream and a database row. It
 * holds an owner id, a custom patch id, an active flag, a PTT press policy, a mode, a main
 * station, member stations and extra parameters. Every conversion runs inside a LockManager.Lock
 * scope on the instance. The binary form writes the fields in a fixed order that Deserialize reads
 * back in the same sequence. The database form flattens station, members and parameters into
 * strings through their ToString and restores them with Parse.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text;
using CylaVan.Objects.Properties;
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;

namespace CylaVan.Objects.CrossPatch
{
	public class CrossPatchDescriptor : ObjectBase
	{
		#region Properties

		private bool m_active;
		public bool Active {
			get { return m_active; }
			set { m_active = value; }
		}

		private CrossPatchMode m_mode;
		public CrossPatchMode Mode {
			get { return m_mode; }
			set { m_mode = value; }
		}

		private CrossPatchStationDescriptor m_station = new CrossPatchStationDescriptor();
		public CrossPatchStationDescriptor Station {
			get { return m_station; }
			set { m_station = value; }
		}

		private PressCrosspatchPTT m_pressPtt = PressCrosspatchPTT.PressAlways;
		public PressCrosspatchPTT PressPtt
		{
			get { return m_pressPtt; }
			set { m_pressPtt = value; }
		}

		private List<CrossPatchStationDescriptor> m_members = new List<CrossPatchStationDescriptor>();
		public List<CrossPatchStationDescriptor> Members {
			get { return m_members; }
		}

		private Guid m_customPatchUid = Guid.Empty;
		public Guid CustomPatchUid {
			get { return m_customPatchUid; }
			set { m_customPatchUid = value; }
		}

	    private Guid m_ownerId = Guid.Empty;
	    public Guid OwnerId
	    {
            get { return m_ownerId; }
            set { m_ownerId = value; }
	    }

		private CrossPatchParams m_params = new CrossPatchParams();
		public CrossPatchParams Params {
			get { return m_params; }
		}

		#endregion

		#region .ctor

		/// <summary>
		/// Every other constructor chains here, so the resource default name is in place before
		/// Update or Deserialize overwrites it.
		/// </summary>
		public CrossPatchDescriptor()
		{
			Name = Resources.Default_CrossPatchName;
		}

		public CrossPatchDescriptor(CrossPatchDescriptor source)
			: this() 
		{
			Update(source);
		}

		public CrossPatchDescriptor(BinaryReader reader) : this() {
			Deserialize(reader);
		}

		public CrossPatchDescriptor(DbDataReader reader) : this() {
			Deserialize(reader);
		}

		#endregion

		#region Overrides

		public override ObjectType ObjectType
        {
            get { return ObjectType.CrossPatchDescriptor; }
        }

		#region Serialize & Deserialize

		public override void Serialize(BinaryWriter writer)
		{
			using (LockManager.Lock(this))
			{
				base.Serialize(writer);

				// Layout after the base fields: owner id and custom patch id as 16 bytes each,
				// then the active flag, then PTT policy and mode as one byte each. The station
				// follows, then a 16-bit member count with each member, then the parameters.
				// Deserialize must read in exactly this order.
				writer.Write(m_ownerId.ToByteArray());
				writer.Write(m_customPatchUid.ToByteArray());
				
				writer.Write(m_active);
				writer.Write((byte)m_pressPtt);
				writer.Write((byte)m_mode);

				m_station.Serialize(writer);

				writer.Write((short)m_members.Count);
				foreach(var assigment in m_members)
					assigment.Serialize(writer);

				m_params.Serialize(writer);
			}
		}	

		public override void Deserialize(BinaryReader reader)
		{
			using (LockManager.Lock(this))
			{
				base.Deserialize(reader);

				// ReadBytes(16) pairs with Guid.ToByteArray, which always yields 16 bytes.
				m_ownerId = new Guid(reader.ReadBytes(16));
				m_customPatchUid = new Guid(reader.ReadBytes(16));

				m_active = reader.ReadBoolean();
				m_pressPtt = (PressCrosspatchPTT) reader.ReadByte();
				m_mode = (CrossPatchMode)reader.ReadByte();

				// A new station object replaces the old one. A reference taken earlier from
				// Station therefore no longer tracks this descriptor after a binary read.
				m_station = new CrossPatchStationDescriptor(reader);

				m_members.Clear();
				// The count was written as a short; zero or a negative value leaves Members empty.
				short count = reader.ReadInt16();
				for (int i = 0; i < count; i++)
				{
					var patchAssigment = new CrossPatchStationDescriptor(reader);
					m_members.Add(patchAssigment);
				}

				m_params.Deserialize(reader);
			}
		}

		#endregion

		public void Serialize(TrboCommand command)
		{
			using (LockManager.Lock(this))
			{
				command.AddParameter("@id", ID);
				command.AddParameter("@active", m_active);
				command.AddParameter("@pressPtt", m_pressPtt);

				command.AddParameter("@name", Name);
				command.AddParameter("@description", Description);
				command.AddParameter("@mode", (byte)m_mode);
				command.AddParameter("@station", m_station.ToString());
			
				// Members are joined with ';' using each member's ToString. For example, two
				// members rendering as A and B give "A;B", and Deserialize splits on the same
				// separator.
				StringBuilder stMembers = new StringBuilder();
				foreach(var assigment in m_members) {
					if(stMembers.Length != 0)
						stMembers.Append(";");
					stMembers.Append(assigment);
				}

				command.AddParameter("@members", stMembers.ToString());
				command.AddParameter("@params", m_params.ToString());
			}
		}

		private void Deserialize(DbDataReader reader)
		{
			using (LockManager.Lock(this))
			{
				ID = Convert.ToInt32(reader["id"]);
				Name = reader["name"].ToString();
				Description = reader["description"].ToString();
				Active = Convert.ToBoolean(reader["active"]);
				PressPtt = (PressCrosspatchPTT)Convert.ToByte(reader["pressPtt"]);
				// The mode column goes through Int32 and is then narrowed to byte before the enum
				// cast, matching the byte value Serialize stores.
				Mode = (CrossPatchMode)(byte)Convert.ToInt32(reader["mode"]);

				// Here the existing station instance is parsed in place, unlike the binary path,
				// which replaces it.
				m_station.Parse(reader["station"].ToString());

				m_members.Clear();
				// Blank pieces are skipped, so an empty column gives no members and "A;;B" still
				// gives two.
				string[] rawDescriptors = reader["members"].ToString().Split(';');
				foreach(var raw in rawDescriptors) {
					if(raw.Trim() == string.Empty) continue;
					CrossPatchStationDescriptor station = new CrossPatchStationDescriptor();
					station.Parse(raw);
					m_members.Add(station);
				}

				m_params.Parse(reader["params"].ToString());
			}
		}


		#endregion

		public override string ToString() {
			return Name;
		}
	}
}
