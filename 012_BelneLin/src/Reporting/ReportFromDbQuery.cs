/*
 * Turns database commands into report data: each command from CreateQueries yields one recordset
 * per result set, named DATA0, DATA1 and so on across all commands. GetRecords reads from
 * m_reader, so it has to be enumerated while the recordset loop is paused on the matching
 * recordset.
 */
using System.Collections.Generic;
using BelneLin.Database;
using System.Data.Common;

namespace BelneLin.Reporting
{
    /// <summary>
    /// Create a query based report source
    /// </summary>
    public abstract class ReportFromDbQuery : ReportServer
    {
        private DbManager m_manager;
        private DbDataReader m_reader;

        public abstract IEnumerable<TrboCommand> CreateQueries(DbManager manager);

        public ReportFromDbQuery(DbManager manager)
        {
            m_manager = manager;
        }

        protected override IEnumerable<ReportRecordset> GetRecordsets()
        {
            int recordsetId = 0;
            foreach(var command in CreateQueries(m_manager))
            {
                command.Timeout = 300;
                m_reader = command.ExecuteReader();
                // A command that returns no reader also stops all later queries.
                if (m_reader == null)
                    break;

                try
                {
                    do
                    {
                        yield return new ReportRecordset("DATA" + recordsetId++.ToString(), m_reader);
                    } while (m_reader.NextResult());
                }
                finally
                {
                    // Runs when the result sets are used up or enumeration stops early; the null
                    // makes GetRecords yield nothing afterwards.
                    command.CloseReader();
                    m_reader = null;
                }
            }
        }

        protected override IEnumerable<ReportDataRecord> GetRecords(ReportRecordset recordset)
        {
            if (m_reader == null)
        		yield break;

            while (m_reader.Read())
                yield return new ReportDataRecord(recordset, m_reader);
        }
    }
}
