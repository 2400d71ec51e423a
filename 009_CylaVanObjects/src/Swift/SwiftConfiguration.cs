/*
 * Holds one Swift configuration record and moves it between the object, a binary stream and a
 * database row. The binary path writes the base fields, then Version, then the revert flag, then
 * the nested SwiftParams. The database path stores the scalar fields as separate parameters and
 * packs SwiftParams into a single byte-array "data" column. Both database methods run inside
 * LockManager.Lock(this).
 */
using System;
using System.IO;
using System.Data.Common;

using GALVETIX.Lock;
using BelneLin.Database;
using BelneLin.SwiftV1.Messages;
using BelneLin.Common;

namespace CylaVan.Objects.Swift
{
	public class SwiftConfiguration : ObjectBase
	{
		#region Member Variables

		/// <summary>
		/// Created up front so the binary constructor can deserialize into an existing instance;
		/// the database path replaces it with a fresh one.
		/// </summary>
		private SwiftParams m_swiftParams = new SwiftParams();
		/// <summary>
		/// A new object starts at Version 1 with SwitchToRevertChannel true.
		/// </summary>
		private int m_version = 1;
		private bool m_switchToRevertChannel = true;

        #endregion

        #region Constructors

        public SwiftConfiguration()
        {
        }

        public SwiftConfiguration(DbDataReader reader)
        {
            Deserialize(reader);
        }

        public SwiftConfiguration(BinaryReader reader)
        {
            Deserialize(reader);
        }

		#endregion

        #region ObjectBase Overrides

        public override BelneLin.Common.ObjectType ObjectType
        {
            get { return ObjectType.SwiftConfiguration; }
        }

        #endregion

        #region Public Properties

        public SwiftParams SwiftParams
		{
			get { return m_swiftParams; }
			set { m_swiftParams = value; }
		}

		public int Version
		{
			get { return m_version; }
			set { m_version = value; }
		}

        public bool SwitchToRevertChannel
        {
            get { return m_switchToRevertChannel; }
            set { m_switchToRevertChannel = value; }
        }

		#endregion

		#region Public Methods

		/// <summary>
		/// The field order is the wire format: base fields, an Int32 Version, a Boolean revert
		/// flag, then SwiftParams. Deserialize below must read them in exactly this order.
		/// </summary>
		public override void Serialize(BinaryWriter writer)
		{
			base.Serialize(writer);

			writer.Write(Version);
		    writer.Write(m_switchToRevertChannel);

			m_swiftParams.Serialize(writer);
		}

		public override void Deserialize(BinaryReader reader)
		{
			base.Deserialize(reader);

			Version = reader.ReadInt32();
            m_switchToRevertChannel = reader.ReadBoolean();

			m_swiftParams.Deserialize(reader);
		}

		public void Serialize(TrboCommand cmd)
		{
			using (LockManager.Lock(this))
			{
				cmd.RemoveParameters();
				cmd.AddParameter("id", ID);
				cmd.AddParameter("name", Name);
				cmd.AddParameter("description", Description);
				cmd.AddParameter("version", Version);
                cmd.AddParameter("switch_to_revert", m_switchToRevertChannel);

				// SwiftParams is written to an in-memory buffer whose bytes become the "data"
				// parameter; Deserialize(DbDataReader) wraps those same bytes in a BinaryReader.
				using (MemoryStream ms = new MemoryStream())
				{
					using (BinaryWriter writer = new BinaryWriter(ms))
					{
						m_swiftParams.Serialize(writer);

						cmd.AddParameter("data", ms.ToArray());
					}
				}
			}
		}

		public void Deserialize(DbDataReader reader)
		{
			using (LockManager.Lock(this))
			{
				// The direct casts throw InvalidCastException if id, name, description or version
				// hold DBNull.
				ID = (int)reader["id"];
				Name = (string)reader["name"];
				Description = (string)reader["description"];
				Version = (int)reader["version"];
			    SwitchToRevertChannel = reader.GetBoolean(reader.GetOrdinal("switch_to_revert"));

				int ord = reader.GetOrdinal("data");

				using (BinaryReader binReader = new BinaryReader(new MemoryStream((byte[])reader[ord])))
				{
					m_swiftParams = new SwiftParams(binReader);
				}
			}
		}

		public override string ToString()
		{
			// For Name "Main" and Version 3 this gives "Main (3)".
			return string.Format("{0} ({1})", Name, Version);
		}

        /// <summary>
        /// Returns false for a null configuration instead of throwing; otherwise it defers to
        /// SwiftParams.IsGPSTrackerEnabled.
        /// </summary>
        public static bool TestGpsTriggerEnabled(SwiftConfiguration swiftConfiguration)
        {
            if (swiftConfiguration == null)
            {
                return false;
            }
            return swiftConfiguration.SwiftParams.IsGPSTrackerEnabled();
        }

		#endregion
    }
}
