/*
 * Holds a device period report's radio user and dispatcher id lists, a filter string and three
 * display flags, stored after the base device selection. WriteParams writes each id list as an
 * Int32 count followed by that many Int32 values, then the filter and the flags. ReadParams
 * follows this order and reads the flags added in later versions only when the stored version
 * includes them.
 */
using System;
using System.Collections.Generic;
using BelneLin.Reporting;

namespace CylaVan.Objects.Reporting
{
    public class RoutesReport : ReportByPeriodAndDevices
    {
        public List<Int32> RadioUsers { get; set; } = new List<int>();
        public List<Int32> Dispatchers { get; set; } = new List<int>();
        public string Filter { get; set; } = string.Empty;
        public Boolean ShowDetails { get; set; }
        public Boolean ShowOnlyErrors { get; set; }
        public Boolean SortByEndTime { get; set; }

        public RoutesReport(ReportEnum reportType, String reportName) : base(reportType, reportName)
        {
        }

        public RoutesReport(System.IO.BinaryReader reader) : base(reader)
        {
        }

        #region PARAMS

        private const short C_VERSION = 3;
        public override short ParamVersion => C_VERSION;

        public override void WriteParams(System.IO.BinaryWriter writer)
        {
            base.WriteParams(writer);

            writer.Write(RadioUsers.Count);
            foreach (int el in RadioUsers)
                writer.Write(el);

            writer.Write(Dispatchers.Count);
            foreach (var el in Dispatchers)
                writer.Write(el);

            writer.Write(Filter);

            writer.Write(ShowDetails);
            writer.Write(ShowOnlyErrors);
            writer.Write(SortByEndTime);
        }

        public override void ReadParams(System.IO.BinaryReader reader, Int16 version)
        {
            base.ReadParams(reader, version);

            var userCount = reader.ReadInt32();
            // Clearing before adding means ReadParams replaces, rather than appends to, the ids of
            // a report that already holds some.
            RadioUsers.Clear();

            for (Int32 i = 0; i < userCount; i++)
            {
                Int32 user;

                user = reader.ReadInt32();

                RadioUsers.Add(user);
            }

            var dispatcherCount = reader.ReadInt32();
            Dispatchers.Clear();
            for (int i = 0; i < dispatcherCount; i++)
            {
                Dispatchers.Add(reader.ReadInt32());
            }

            Filter = reader.ReadString();
            ShowDetails = reader.ReadBoolean();
            // ShowOnlyErrors appears from version 2 and SortByEndTime from version 3. For older
            // data they keep their current values, which are false on a new report.
            if (version >= 2)
            {
               ShowOnlyErrors = reader.ReadBoolean();
            }
            if (version >= 3)
            {
                SortByEndTime = reader.ReadBoolean();
            }
        }
        #endregion
    }
}
