/*
 * Keeps the set of custom job-ticket fields. Load replaces the whole collection with the rows
 * returned by the sp_GetCustomJobTicketFields procedure. ReplaceVariables uses the loaded fields
 * to substitute %Name% placeholders in text with values keyed by field ID.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using BelneLin.Database;


namespace CylaVan.Objects.JobTickets
{
    [Serializable]
    public class CustomJobTicketFieldCollection : ObjectCollectionBase<CustomJobTicketField>
    {
        public void Load(TrboCommand cmd)
        {
            BeginMuchChanges();
            try
            {
                // Cleared before reading, so a reload replaces earlier items instead of adding to
                // them.
                Clear();

                BeginWrite();
                BeginMuchChanges();
                try
                {
                    cmd.CommandText = "sp_GetCustomJobTicketFields";
                    DbDataReader reader = cmd.ExecuteReader();
                    try
                    {
                        while (reader.Read())
                        {
                            var item = new CustomJobTicketField(reader);
                            Add(item);
                        }
                    }
                    finally
                    {
                        // CloseReader runs in finally, so the reader is closed even when building
                        // a field from a row throws. The outer finally blocks then still call
                        // EndMuchChanges and EndWrite.
                        cmd.CloseReader();
                    }
                }
                finally
                {
                    EndMuchChanges();
                    EndWrite();
                }
            }
            finally
            {
                EndMuchChanges();
            }
        }

        public string ReplaceVariables(string text, IDictionary<int, string> customFields)
        {
            // Entries whose key matches no loaded field are skipped. Otherwise, field 5 named Room
            // with {5: "12B"} turns "Go to %Room%" into "Go to 12B", replacing every occurrence.
            foreach (var val in customFields)
            {
                var field = FindById(val.Key);
                if(field != null)
                    text = text.Replace("%" + field.Name + "%", val.Value);
            }
            return text;
        }
    }
}
