/*
 * Holds RequestedScadaTag objects and fills them from an XML file, from all database rows, or from
 * the rows of one PLC. Each loader opens a write section and a bulk-change section, clears the
 * collection, adds tags in source order, and closes both sections in reverse order in a finally
 * block. The database loaders run a second command for each tag to attach its thresholds. The
 * register properties scan the current tags on every read to give the lowest and highest register
 * index and the span between them.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Xml;
using System.Collections.ObjectModel;
using GALVETIX.Lock;
using BelneLin.Database;
using BelneLin.Helpers;

namespace CylaVan.Objects.SCADA
{
    public class RequestedScadaTagCollection : ObjectCollectionBase<RequestedScadaTag>
    {
        public int MinRegister
        {
            get
            {
                // Starts at Int32.MaxValue, which is also what an empty collection returns. Unlike
                // FindByGuid, no lock is taken while iterating.
                int minimal = Int32.MaxValue;
                foreach (RequestedScadaTag tag in this)
                {
                    if (tag.RegisterIndex < minimal)
                    {
                        minimal = tag.RegisterIndex;
                    }
                }
                return minimal;
            }
        }

        public int MaxRegister
        {
            get
            {
                // Starts at 0, so an empty collection, or one whose indices are all negative,
                // gives 0.
                int maximal = 0;
                foreach (RequestedScadaTag tag in this)
                {
                    if (tag.RegisterIndex > maximal)
                    {
                        maximal = tag.RegisterIndex;
                    }
                }
                return maximal;
            }
        }

        public int FindLength
        {
            // This is a difference, not a count: registers 10, 12 and 14 give 4 although five
            // registers lie in that range. On an empty collection it is 0 - Int32.MaxValue, which
            // is -2147483647.
            get { return MaxRegister - MinRegister; }
        }

        public RequestedScadaTag FindByGuid(Guid guid)
        {
            using (LockManager.Lock(this))
            {
                RequestedScadaTag res = null;

                // Scans every tag without stopping, so when several tags share a Guid the last one
                // wins; null is returned when none match.
                foreach (RequestedScadaTag tag in Items)
                {
                    if (tag.ScadaGuid == guid)
                    {
                        res = tag;
                    }
                }
                return res;
            }
        }

        public void LoadFromXML(string fileName)
        {
            BeginWrite();
            BeginMuchChanges();
            try
            {
                // Clearing comes before the existence check, so a missing file leaves the
                // collection empty.
                Clear();
                if (!File.Exists(fileName))
                {
                    return;
                }
                XmlDocument doc = new XmlDocument();
                doc.Load(fileName);
                XmlNode root = doc.SelectSingleNode("ScadaTags");
                if (root != null && root is XmlElement)
                {
                    // Reads Tag elements under a top-level ScadaTags root; a file with any other
                    // root loads nothing.
                    XmlNodeList tag_list = root.SelectNodes("Tag");
                    foreach (XmlNode tag_node in tag_list)
                    {
                        if (tag_node is XmlElement)
                        {
                            RequestedScadaTag tag = new RequestedScadaTag();
                            // The stored Guid replaces the fresh one from the constructor;
                            // DeserializeProperties does not set ScadaGuid, so this value stays.
                            tag.ScadaGuid = Xml_Helper.GetValueGuid(tag_node, "Guid").Value;
                            tag.DeserializeProperties(tag_node);
                            this.Add(tag);
                        }
                    }
                }
            }
            finally
            {
                EndMuchChanges();
                EndWrite();
            }
        }

        public void Load(TrboCommand cmd, TrboCommand thres_cmd)
        {
            BeginWrite();
            BeginMuchChanges();
            try
            {
                Clear();
                cmd.CommandText = "sp_GetScadaRequestedTags";
                thres_cmd.CommandText = "sp_GetScadaThresholdsForTag";
                // Both parameters are created once with null, and inside the loop they are only
                // updated with SetParameter for each tag.
                thres_cmd.AddParameter("tag_id", null);
                thres_cmd.AddParameter("tag_type", null);
                DbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {
                        RequestedScadaTag tag = new RequestedScadaTag(r);
                        // The DbDataReader constructor leaves Thresholds unset, so each tag gets a
                        // fresh collection holding only the rows for its ID.
                        tag.Thresholds = new ObservableCollection<TagThreshold>();
                        thres_cmd.SetParameter("tag_id", tag.ID);
                        // tag_type is always false for requested tags.
                        thres_cmd.SetParameter("tag_type", tag.tag_type);
                        DbDataReader reader = thres_cmd.ExecuteReader();
                        try
                        {
                            while (reader.Read())
                            {
                                tag.Thresholds.Add(new TagThreshold(reader));
                            }
                        }
                        finally
                        {
                            // The threshold reader is closed after each tag, even on failure, so
                            // thres_cmd can be executed again for the next row.
                            thres_cmd.CloseReader();
                        }
                        this.Add(tag);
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

        public void LoadTagForPLC(TrboCommand cmd, TrboCommand thres_cmd, Guid PLC_guid)
        {
            BeginWrite();
            BeginMuchChanges();
            try
            {
                Clear();
                cmd.CommandText = "sp_GetScadaRequestedTagsForPLC";
                // The PLC Guid is sent as a string, the same form Serialize(TrboCommand) writes to
                // plc_guid.
                cmd.AddParameter("plc_guid", PLC_guid.ToString());
                thres_cmd.CommandText = "sp_GetScadaThresholdsForTag";
                thres_cmd.AddParameter("tag_id", null);
                thres_cmd.AddParameter("tag_type", null);
                DbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {
                        RequestedScadaTag tag = new RequestedScadaTag(r);
                        tag.Thresholds = new ObservableCollection<TagThreshold>();
                        thres_cmd.SetParameter("tag_id", tag.ID);
                        thres_cmd.SetParameter("tag_type", tag.tag_type);
                        DbDataReader reader = thres_cmd.ExecuteReader();
                        try
                        {
                            while (reader.Read())
                            {
                                tag.Thresholds.Add(new TagThreshold(reader));
                            }
                        }
                        finally
                        {
                            // The threshold reader is closed after each tag, so thres_cmd can run
                            // again for the next row even if reading failed.
                            thres_cmd.CloseReader();
                        }
                        this.Add(tag);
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
