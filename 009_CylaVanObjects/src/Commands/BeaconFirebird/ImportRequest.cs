/*
 * Request for the ImportBeaconFromFirebird command. It carries the Firebird connection settings,
 * the moment to import from and a flag to remove old data, written in that order.
 */
using System.IO;
using BelneLin.Network;
using GALVETIX.Time;

namespace CylaVan.Objects.Commands.BeaconFirebird
{
    public class ImportRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.ImportBeaconFromFirebird;

        private FirebirdConnectionParams m_params = new FirebirdConnectionParams();
        /// <summary>
        /// Starts at DateTimeEx.MinValue unless a constructor or the setter supplies another value.
        /// </summary>
        private DateTimeEx m_startFrom = DateTimeEx.MinValue;

        public ImportRequest()
        {
        }

        public ImportRequest(FirebirdConnectionParams connectionParams, DateTimeEx startImportFrom, bool removeOldData)
        {
            m_params = connectionParams;
            m_startFrom = startImportFrom;
            RemoveOldData = removeOldData;
        }

        public FirebirdConnectionParams ConnectionParams
        {
            get { return m_params; }
            set { m_params = value; }
        }

        public DateTimeEx StartImportFrom
        {
            get { return m_startFrom; }
            set { m_startFrom = value; }
        }

        public bool RemoveOldData { get; set; }

        /// <summary>
        /// Layout is the connection parameters block, then the start time via the DateTimeEx
        /// helper, then the flag as one byte.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            m_params.Serialize(writer);
            DateTimeExExtensions.Write(writer, m_startFrom);
            writer.Write(RemoveOldData);
        }

        public override void Deserialize(BinaryReader reader)
        {
            // Fills the existing parameters object in place, so ConnectionParams must be non-null
            // before reading. The field initializer provides one on a new instance.
            m_params.Deserialize(reader);
            m_startFrom = reader.ReadDateTimeEx();
            RemoveOldData = reader.ReadBoolean();
        }
    }
}
