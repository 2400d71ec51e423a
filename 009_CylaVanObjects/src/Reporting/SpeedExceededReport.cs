/*
 * Holds the parameters of a speed-exceeded report on top of the period and device selection. The
 * parameters are the visible columns, the region IDs, a speed limit and its unit. Version 2 added
 * the unit byte. When reading version 1 data the unit keeps its default value.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Policies.SchedulerReport;
using CylaVan.Objects.Users;
using BelneLin.Helpers;
using BelneLin.Logic.Utils;
using BelneLin.Reporting;

namespace CylaVan.Objects.Reporting
{
    public class SpeedExceededReport : ReportByPeriodAndDevices, ICustomColumnsReport
    {
        /// <summary>
        /// Version 2 layout: columns, regions, MaxSpeed, then the UnitType byte. Version 1 ended
        /// after MaxSpeed.
        /// </summary>
        private const short C_VERSION = 2;

        private readonly List<VisibleColumn> _columns = new List<VisibleColumn>();
        private readonly List<int> _regionIds = new List<int>();

        public List<VisibleColumn> Columns => _columns;
        /// <summary>
        /// Regions returns the read-only list itself, so callers change the selection by editing it
        /// in place.
        /// </summary>
        public List<int> Regions => _regionIds;

        public SpeedExceededReport(string reportName) : base(ReportEnum.SpeedExceededReport, reportName)
        {
        }

        public SpeedExceededReport(BinaryReader reader) : base(reader)
        {
        }

        public override short ParamVersion => C_VERSION;

        /// <summary>
        /// MaxSpeed is stored as a UInt16, so its range is 0–65535 in whatever unit UnitType names.
        /// </summary>
        public ushort MaxSpeed { get; set; }
        public UnitTypes UnitType { get; set; }

        public override void WriteParams(BinaryWriter writer)
        {
            base.WriteParams(writer);
            _columns.Serialize(writer);
            _regionIds.Serialize(writer);
            writer.Write(MaxSpeed);
            // UnitTypes is stored as one byte, so its values have to fit in 0–255.
            writer.Write((byte)UnitType);
        }

        public override void ReadParams(BinaryReader reader, short version)
        {
            base.ReadParams(reader, version);
            _columns.Deserialize(reader);
            _regionIds.Deserialize(reader);
            MaxSpeed = reader.ReadUInt16();
            // For version 1 no unit byte follows, and UnitType keeps its default value.
            if (version > 1)
            {
                UnitType = (UnitTypes)reader.ReadByte();
            }
        }
    }
}
