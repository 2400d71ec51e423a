/*
 * Holds the parameters of an active-devices report and stores them as binary data after the fields
 * of ReportBase: the selected group IDs. WriteParams and ReadParams must keep the same field
 * order, and ReadParams chooses the layout from the version number it is given.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Users;
using BelneLin.Reporting;

namespace CylaVan.Objects.Reporting
{
    public class ActiveDevicesReport : ReportBase
    {
        private const short C_VERSION = 1;


        public ActiveDevicesReport(ReportEnum reportType, string reportName) : base(reportType, reportName)
        {
        }

        /// <summary>
        /// Selected group IDs. The list starts empty, so a new report written before any group is
        /// chosen stores an empty list.
        /// </summary>
        private IList<int> m_groupIDs = new List<int>();

        public ActiveDevicesReport(BinaryReader reader) : base(reader)
        {
        }

        public IList<int> GroupIDs
        {
            get => m_groupIDs;
            set => m_groupIDs = value;
        }

        public override short ParamVersion => C_VERSION;

        public override void WriteParams(BinaryWriter writer)
        {
            base.WriteParams(writer);
            // The list goes after the base parameters, so ReadParams has to call the base reader
            // first to stay aligned.
            writer.Write(m_groupIDs);
        }

        public override void ReadParams(BinaryReader reader, short version)
        {
            base.ReadParams(reader, version);
            // Parameters with a version below 1 held one Int32 group ID and not a list. That ID is
            // added to the current list.
            if (version < 1)
            {
                m_groupIDs.Add(reader.ReadInt32());
                return;
            }
            // Version 1 and later replace the list with the one read from the stream, and the pair
            // to the list write in WriteParams.
            m_groupIDs = reader.ReadListOfInt32();
        }
    }
}
