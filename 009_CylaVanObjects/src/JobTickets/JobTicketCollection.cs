/*
 * Holds job tickets loaded from the database and answers which tickets a device is performing.
 * LoadJobTickets rebuilds the whole collection from sp_GetJobTickets, then sorts it by creation
 * time. Before adding each ticket it fixes up the ticket's performer, radio assignment and status
 * descriptor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using CylaVan.Objects.Devices;
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;

namespace CylaVan.Objects.JobTickets
{
    /// <summary>
    /// Коллекция задач
    /// </summary>
    public class JobTicketCollection : ObjectCollectionBase<JobTicket>
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        public JobTicketCollection(int limit) : base(limit)
        {
        }

        /// <summary>
        /// Заполняет коллекцию значениями из базы данных
        /// </summary>
        public void LoadJobTickets(TrboCommand cmd, JobStatusDescriptorCollection descriptors)
        {
            // Write access and bulk-change mode are entered together and left in reverse order in
            // the finally block, so both end even if reading throws.
            BeginWrite();
            BeginMuchChanges();
            try
            {
                Clear();
                cmd.CommandText = "sp_GetJobTickets";
                DbDataReader reader = cmd.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        JobTicket ticket = new JobTicket(reader);
                        // A rejected ticket loses its performer, so it no longer counts as
                        // performed by that device.
                        if (ticket.Status == JobStatus.Rejected && ticket.HasPerformer)
                        {
                            ticket.DeviceID = 0;
                        }
                        // After this step any remaining performing device is among the assigned
                        // radios, added as On if it was absent.
                        if (ticket.DeviceID != 0 && !ticket.AssignedRadios.ContainsKey(ticket.DeviceID))
                            ticket.AssignedRadios.Add(ticket.DeviceID, State3.On);
                        // Descriptor ID 0 is filled from the first descriptor with the same
                        // status; with no match it stays 0.
                        if (ticket.JobStatusDescriptorId == 0)
                        {
                            var descriptor = descriptors.Find(d => d.Status == ticket.Status);
                            if (descriptor != null)
                            {
                                ticket.JobStatusDescriptorId = descriptor.ID;
                            }
                        }
                        ((Collection<JobTicket>)this).Add(ticket);
                    }
                }
                finally
                {
                    cmd.CloseReader();
                }
                // Tickets are sorted by ascending creation time, so tickets with no creation time
                // (MinValue) come first.
                Sort((j1, j2) => j1.CreationTime.CompareTo(j2.CreationTime));
            }
            finally
            {
                EndMuchChanges();
                EndWrite();
            }
        }

        /// <summary>
        /// Получить выполняющиеся устройством задания
        /// </summary>
        public List<JobTicket> GetPerformingTickets(Device device)
        {
            using (LockManager.Lock(this))
            {
                var result = new List<JobTicket>();
                foreach (var ticket in this)
                {
                    // Tickets with no performer, another device, completed status or the expired
                    // flag are skipped; cancelled tickets are not filtered here.
                    if (!ticket.HasPerformer || ticket.DeviceID != device.ID || ticket.IsCompleted || ticket.IsExpired)
                        continue;
                    result.Add(ticket);
                }
                return result;
            }
        }
    }
}
