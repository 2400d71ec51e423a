/*
 * Holds the job-ticket templates and reloads them all from the sp_GetJobTicketTemplates procedure,
 * building one JobTicketTemplate from each row.
 */
using System;
using System.Data.Common;
using BelneLin.Database;

namespace CylaVan.Objects.JobTickets
{
    /// <summary>
    /// Class for storing job tickets templates
    /// </summary>
    [Serializable]
    public class JobTicketTemplateCollection : ObjectCollectionBase<JobTicketTemplate>
    {
        public void Load(TrboCommand cmd)
        {
            BeginWrite();
            BeginMuchChanges();
            try
            {
                // Cleared inside the write section, so the reload replaces earlier items. The
                // finally blocks end the change batch and the write section even when a row fails,
                // and CloseReader always runs.
                Clear();

                cmd.CommandText = "sp_GetJobTicketTemplates";
                DbDataReader reader = cmd.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        var item = new JobTicketTemplate(reader);
                        Add(item);
                    }
                }
                finally
                {
                    cmd.CloseReader();
                }
            }
            finally
            {
                EndMuchChanges();
                EndWrite();
            }
        }
    }
}
