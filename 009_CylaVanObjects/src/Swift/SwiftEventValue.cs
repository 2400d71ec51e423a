/*
 * Records one value reported for a Swift event profile at a given time, keyed by the profile ID.
 * It can copy itself to and from binary streams or from another instance.
 */
using System.IO;

using GALVETIX.Lock;
using BelneLin.Common;
using GALVETIX.Time;

namespace CylaVan.Objects.Swift
{
    public class SwiftEventValue : ISerializableObject
	{
        #region Constructors

        public SwiftEventValue()
        {
        }

        public SwiftEventValue(int profileId, int value, DateTimeEx date)
		{
			m_profileId = profileId;
			m_value = value;
			m_date = date;
		}

    	#endregion

		#region Public members

		public int ProfileId
		{
			get { return m_profileId; }
			set { m_profileId = value; }
		}

		public int Value
		{
			get { return m_value; }
			set { m_value = value; }
		}

		public DateTimeEx Date
		{
			get { return m_date; }
			set { m_date = value; }
		}

        #endregion

        #region Public methods

        /// <summary>
        /// Copies all three fields from source while holding the lock on this instance.
        /// </summary>
        public void Update(SwiftEventValue source)
		{
			using (LockManager.Lock(this))
			{
				m_profileId = source.m_profileId;
				m_value = source.m_value;
				m_date = source.m_date;
			}
		}

		#endregion

		#region ISerializableObject Implementation

		public void Serialize(BinaryWriter writer)
		{
			using (LockManager.Lock(this))
			{
				// Layout: an Int32 profile ID, an Int32 value, then the date as written by
				// DateTimeExExtensions.Write. Deserialize reads the date back with
				// ReadDateTimeEx(false).
				writer.Write(m_profileId);
				writer.Write(m_value);
				DateTimeExExtensions.Write(writer, m_date);
			}
		}

		public void Deserialize(BinaryReader reader)
		{
			using (LockManager.Lock(this))
			{
				m_profileId = reader.ReadInt32();
				m_value = reader.ReadInt32();
				m_date = reader.ReadDateTimeEx(false);
			}
		}

		#endregion

        #region Private members

        private int          m_profileId;
        private int          m_value;
        /// <summary>
        /// Until set, the date is DateTimeEx.MinValue rather than null.
        /// </summary>
        private DateTimeEx   m_date = DateTimeEx.MinValue;

		#endregion
	}
}
