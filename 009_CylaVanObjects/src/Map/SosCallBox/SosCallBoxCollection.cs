/*
 * In-memory store of incoming call-box messages, keyed by box number with one list per box.
 * Lookups and changes hold LockManager.Lock(this) while touching the dictionary; Load and the
 * enumerators do not. Load fills the store from a stored procedure. AddOrUpdate merges a message
 * into an existing entry with the same box, type and subtype instead of adding a second one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using GALVETIX.Lock;
using BelneLin.Database;
using BelneLin.Extensions;

namespace CylaVan.Objects.Map.SosCallBox
{
    public class SosCallBoxCollection : IEnumerable<KeyValuePair<string, List<BaseSosCallBoxIncoming>>>
    {
        private readonly Dictionary<string, List<BaseSosCallBoxIncoming>> m_infos = new Dictionary<string, List<BaseSosCallBoxIncoming>>();

        public List<BaseSosCallBoxIncoming> FindByid(string boxNumber)
        {
            using (LockManager.Lock(this))
            {
                m_infos.TryGetValue(boxNumber, out List<BaseSosCallBoxIncoming> result);
                // Returns the stored list itself rather than a copy, or null when the box is
                // unknown.
                return result;
            }
        }

        public BaseSosCallBoxIncoming Find(string boxNumber, string type, string subtype)
        {
            using (LockManager.Lock(this))
            {
                if (m_infos.TryGetValue(boxNumber, out List<BaseSosCallBoxIncoming> infos))
                {
                    // Returns the first match only.
                    return infos.Find(s => s.CommandType == type && s.CommandSubType == subtype);
                }

                return null;
            }
        }

        public bool SosOrAlarmsExists(string boxNumber)
        {
            using (LockManager.Lock(this))
            {
                if (m_infos.TryGetValue(boxNumber, out List<BaseSosCallBoxIncoming> infos))
                {
                    // True when any SOS or alarm message is held for the box, whatever its
                    // subtype.
                    return infos.Any(s => s.CommandType == "SOS" || s.CommandType == "ALRM");
                }

                return false;
            }
        }

        public void AddRange(Dictionary<string, List<BaseSosCallBoxIncoming>> infos)
        {
            using (LockManager.Lock(this))
            {
                foreach (var kvp in infos)
                {
                    foreach (var cmd in kvp.Value)
                    {
                        // Each message goes through the same matching as a single add. The
                        // argument's dictionary keys are not used; only each message's own box
                        // number is.
                        this.AddOrUpdate(cmd);
                    }
                }
            }
        }

        public void AddOrUpdate(BaseSosCallBoxIncoming cmd)
        {
            // Null input is ignored rather than rejected.
            if (cmd == null)
            {
                return;
            }

            using (LockManager.Lock(this))
            {
                if (m_infos.TryGetValue(cmd.BoxNumber, out List<BaseSosCallBoxIncoming> infos))
                {
                    // Equals matches on box number, type, subtype and direction, so a newer
                    // message of the same kind replaces the old one's contents.
                    var c = infos.Find(s => s.Equals(cmd));
                    if (c != null)
                    {
                        // Update copies by serialization into the existing instance, so references
                        // already handed out see the new values.
                        c.Update(cmd);
                    }
                    else
                    {
                        infos.Add(cmd);
                    }
                }
                else
                {
                    m_infos[cmd.BoxNumber] = new List<BaseSosCallBoxIncoming> { cmd };
                }
            }
        }

        public BaseSosCallBoxIncoming Remove(string boxNumber, string commandType, string commandSubtype)
        {
            using (LockManager.Lock(this))
            {
                if (m_infos.TryGetValue(boxNumber, out List<BaseSosCallBoxIncoming> infos))
                {
                    // Removes only the first matching entry; the box key remains even if its list
                    // becomes empty.
                    var res = infos.Find(s => s.CommandType == commandType && s.CommandSubType == commandSubtype);
                    if (res != null)
                    {
                        infos.Remove(res);
                    }

                    return res;
                }

                return null;
            }
        }

        public BaseSosCallBoxIncoming Remove(BaseSosCallBoxIncoming obj)
        {
            return this.Remove(obj.BoxNumber, obj.CommandType, obj.CommandSubType);
        }

        public bool RemoveAll(string boxNumber)
        {
            using (LockManager.Lock(this))
            {
                // Drops the whole list and returns false when the box was not present.
                return m_infos.Remove(boxNumber);
            }
        }

        public void Clear()
        {
            using (LockManager.Lock(this))
            {
                m_infos.Clear();
            }
        }


        public void Load(TrboCommand cmd)
        {
            cmd.CommandText = "sp_GetSosCallBoxLastData";
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            // Each row is parsed through the database overload of Create, which takes its ID from
            // the row.
            var reader = cmd.ExecuteReader();
            try
            {
                while (reader.Read())
                {
                    var o = BaseSosCallBoxIncoming.Create(reader);
                    // Rows are appended as they are read, without the in-place matching that
                    // AddOrUpdate performs.
                    if (!m_infos.ContainsKey(o.BoxNumber))
                    {
                        m_infos.Add(o.BoxNumber, new List<BaseSosCallBoxIncoming>());
                    }

                    m_infos[o.BoxNumber].Add(o as BaseSosCallBoxIncoming);
                }
            }
            finally
            {
                // Closes the reader even when a row fails to parse, for example on an unsupported
                // command type.
                cmd.CloseReader();
            }
        }

        public IEnumerator<KeyValuePair<string, List<BaseSosCallBoxIncoming>>> GetEnumerator()
        {
            // Enumerates the live dictionary, so any change made during enumeration makes the
            // enumerator throw.
            return m_infos.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_infos.GetEnumerator();
        }
    }
}
