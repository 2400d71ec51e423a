/*
 * Keeps a collection of CustomScadaTag objects and fills it either from an XML file or from the
 * database. Both loaders first open a write section and then a bulk-change section. They clear the
 * collection, add each tag in source order, and close both sections in reverse order in a finally
 * block, so an exception still ends them. The database loader runs a second command for each tag
 * to attach its thresholds, and it reuses one parameter set on that command. FindByGuid reads
 * Items while holding a lock from LockManager.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml;
using GALVETIX.Lock;
using BelneLin.Database;
using BelneLin.Helpers;

namespace CylaVan.Objects.SCADA
{
    public class CustomScadaTagsCollection : ObjectCollectionBase<CustomScadaTag>
    {
        /// <summary>
        /// The limit is passed unchanged to ObjectCollectionBase.
        /// </summary>
        public CustomScadaTagsCollection(int limit) : base(limit) { }

        public CustomScadaTag FindByGuid(Guid guid)
        {
            using (LockManager.Lock(this))
            {
                CustomScadaTag res = null;

                // Scans every tag without stopping, so when several tags share a Guid the last one
                // wins; null is returned when none match.
                foreach (CustomScadaTag tag in Items)
                {
                    if (tag.ScadaGuid == guid)
                    {
                        res = tag;
                    }
                }
                return res;
            }
        }

        public void LoadFromXml(string fileName)
        {
            BeginWrite();
            BeginMuchChanges();
            try
            {
                // Clearing comes before the existence check, so a missing file leaves the
                // collection empty instead of keeping the old tags.
                Clear();
                if (!System.IO.File.Exists(fileName))
                {
                    return;
                }
                XmlDocument doc = new XmlDocument();
                doc.Load(fileName);
                // Only CustomTag children of a top-level ScadaTags element are read; a file with
                // any other root loads nothing.
                XmlNode root = doc.SelectSingleNode("ScadaTags");
                if (root != null && root is XmlElement)
                {
                    XmlNodeList tag_list = root.SelectNodes("CustomTag");
                    foreach (XmlNode tag_node in tag_list)
                    {
                        if (tag_node is XmlElement)
                        {
                            CustomScadaTag tag = new CustomScadaTag();                            
                            // The Guid is read from the tag node's Guid value and set before
                            // DeserializeProperties fills the remaining properties.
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
                cmd.CommandText = "sp_GetScadaCustomTags";
                thres_cmd.CommandText = "sp_GetScadaThresholdsForTag";
                // Both parameters are created once with null, and inside the loop they are only
                // updated with SetParameter for each tag.
                thres_cmd.AddParameter("tag_id", null);
                thres_cmd.AddParameter("tag_type", null);
                System.Data.Common.DbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {
                        CustomScadaTag tag = new CustomScadaTag(r);
                        // Each tag gets a fresh threshold collection, so it holds only the rows
                        // returned for this tag's ID and tag_type.
                        tag.Thresholds = new ObservableCollection<TagThreshold>();
                        thres_cmd.SetParameter("tag_id", tag.ID);
                        thres_cmd.SetParameter("tag_type", tag.tag_type);
                        System.Data.Common.DbDataReader reader = thres_cmd.ExecuteReader();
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
    }
}
