/*
 * Holds ObjectLocation records loaded from the database and answers lookups by object id and type,
 * optionally narrowed to a map GUID. Loading replaces the whole content inside change-batch and
 * write brackets. Each lookup takes the base read lock and scans linearly, some from the front and
 * some from the back, so when several records match, the scan direction decides which one is
 * returned.
 */
using BelneLin.Common;
using System;
using System.Collections.Generic;
using BelneLin.Database;

namespace CylaVan.Objects.Beacons
{
    public class ObjectLocationCollection : ObjectCollectionBase<ObjectLocation>
    {
        public void LoadObjectsLocation(TrboCommand cmd)
        {
            // The outer bracket also covers Clear; the inner write and change-batch brackets are
            // closed in the inner finally before the outer one ends, so each Begin is matched by
            // its End even when loading throws.
            BeginMuchChanges();
            try
            {
                Clear();
                BeginWrite();
                BeginMuchChanges();
                try
                {
                    cmd.CommandText = "sp_GetAllBeaconLocations";
                    // Each row becomes an ObjectLocation through its DbDataReader constructor,
                    // which reads the columns by name.
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            ((System.Collections.ObjectModel.Collection<ObjectLocation>)this).Add(new ObjectLocation(reader));
                        }
                    }
                }
                finally
                {
                    // Runs even when a row fails to read, so a failed load leaves the command with
                    // its reader closed and the list holding only the rows read so far.
                    cmd.CloseReader();
                    EndMuchChanges();
                    EndWrite();
                }
            }
            finally
            {
                EndMuchChanges();
            }
        }
        /// <summary>
        /// Returns the first match from the front whose map GUID also matches, or null when none
        /// does.
        /// </summary>
        public ObjectLocation FindById(int idObject, ObjectType idObjectType, Guid guid)
        {
            BeginRead();
            try
            {
                ObjectLocation ret = null;
                foreach (var loc in this)
                {
                    if (loc.IDObject == idObject && loc.IDObjectType == idObjectType)
                    {
                        if (loc.MapGuid.Equals(guid))
                        {
                            ret = loc;
                            break;
                        }
                    }
                }
                return ret;
            }
            finally
            {
                EndRead();
            }
        }

        /// <summary>
        /// Ignores the map GUID and scans the whole list without stopping at the first match.
        /// </summary>
        public bool ContainsById(int idObject, ObjectType idObjectType)
        {
            bool ret = false;
            BeginRead();
            try
            {
                foreach (ObjectLocation loc in this)
                {
                    if (loc.IDObject == idObject && loc.IDObjectType == idObjectType)
                    {
                        ret = true;
                    }
                }
                return ret;
            }
            finally
            {
                EndRead();
            }
        }

        /// <summary>
        /// Scans from the back, so with several matches the GUID of the last record wins;
        /// Guid.Empty means no match.
        /// </summary>
        public Guid GuidById(int idObject, ObjectType idObjectType)
        {
            BeginRead();
            try
            {
                for (int i = this.Count - 1; i >= 0; i--)
                {
                    if (this[i].IDObject == idObject && this[i].IDObjectType == idObjectType)
                    {
                        return this[i].MapGuid;
                    }
                }
                return Guid.Empty;
            }
            finally
            {
                EndRead();
            }
        }
        /// <summary>
        /// Lazily yields matches from last to first. The read lock is held while enumeration runs.
        /// </summary>
        public IEnumerable<ObjectLocation> ObjectLocationsById(int idObject, ObjectType idObjectType)
        {
            BeginRead();
            try
            {
                // EndRead runs only when the caller finishes or disposes the enumeration, so a
                // foreach that breaks early still releases the lock.
                for (int i = this.Count - 1; i >= 0; i--)
                {
                    if (this[i].IDObject == idObject && this[i].IDObjectType == idObjectType)
                    {
                       yield return this[i];
                    }
                }
            }
            finally
            {
                EndRead();
            }
        }
        /// <summary>
        /// Same test as FindById but scans from the back; with two matching records this returns
        /// the later one where FindById returns the earlier one.
        /// </summary>
        public ObjectLocation FindLastById(int idObject, ObjectType idObjectType, Guid guid)
        {
            BeginRead();
            try
            {
                ObjectLocation ret = null;
                for (int i = this.Count - 1; i >= 0; i--)
                {
                    if (this[i].IDObject == idObject && this[i].IDObjectType == idObjectType)
                    {
                        if (this[i].MapGuid.Equals(guid))
                        {
                            ret = this[i];
                            break;
                        }
                    }
                }
                return ret;
            }
            finally
            {
                EndRead();
            }
        }
    }
}
