/*
 * Holds a period report's filter by job list, status descriptor codes and an object filter string,
 * and saves these to a binary stream and reads them back. After the base fields, WriteParams and
 * ReadParams keep the same order: jobs, filter, then status descriptors. ReadParams still accepts
 * version 1 data, which has an integer block where the jobs now are and no status list.
 */
using System;
using System.Collections.Generic;

using GALVETIX.Localization;
using GALVETIX.Logger;
using BelneLin.Common;
using BelneLin.Helpers;
using BelneLin.Objects;
using BelneLin.Reporting;
using GALVETIX.Time;

namespace CylaVan.Objects.Reporting
{
    /// <summary>
    /// Отчет - Журнал отгрузки машины
    /// </summary>
    public class JobTicketsChangeStatusReport : ReportByPeriodBase
    {
        private const short C_VERSION = 2;

        /// <summary>
        /// Список работ
        /// </summary>
        public List<String> Jobs { get; set; } = new List<string>();

        /// <summary>
        /// Список статусов
        /// </summary>
        public List<Int32> StatusDescriptors { get; set; } = new List<int>();

        /// <summary>
        /// Фильтр по объектам
        /// </summary>
        public String Filter { get; set; } = string.Empty;

        public JobTicketsChangeStatusReport(ReportEnum reportType, String reportName) : base(reportType, reportName)
        {
        }

        public JobTicketsChangeStatusReport(System.IO.BinaryReader reader) : base(reader)
        {
        }
        
        #region Parameters

        //параметры
        public override Int16 ParamVersion => C_VERSION;

        public override void WriteParams(System.IO.BinaryWriter writer)
        {
            base.WriteParams(writer);

            Jobs.Serialize(writer);
            writer.Write(Filter);
            StatusDescriptors.Serialize(writer);
        }

        public override void ReadParams(System.IO.BinaryReader reader, Int16 version)
        {
            base.ReadParams(reader, version);

            // In version 1 data, an Int32 count and that many Int32 values sit where the jobs are
            // now. They are read only to move the stream forward, so Jobs keeps its current
            // contents.
            if (version == 1)
            {
                //obsolete
                var userCount = reader.ReadInt32();

                for (int i = 0; i < userCount; i++)
                {
                    reader.ReadInt32();
                }
            }
            else
            {
                Jobs.Deserialize(reader);
            }

            Filter = reader.ReadString();

            // Status descriptors exist only from version 2 on, so older data leaves the list
            // unchanged.
            if (version > 1)
            {
                StatusDescriptors.Deserialize(reader);
            }
        }


        #endregion

    }
}
