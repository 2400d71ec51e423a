/*
 * Loads into the collection either registered tags, each with the radio IDs mapped to it, or
 * unregistered tags, clearing any existing items first.
 */
using System.Data.Common;

using BelneLin.Database;

namespace CylaVan.Objects.Tags
{
    public class TagCollection : ObjectCollectionBase<Tag>
    {
        public void LoadRegisteredTags(TrboCommand cmd, TrboCommand cmdRadios)
        {
            BeginMuchChanges();
            try
            {
                Clear();

                cmd.CommandText = "sp_GetTags";
                cmdRadios.CommandText = "sp_GetTagRadioMapItems";
                // The tagId parameter is added once with null, then set to each tag's ID before
                // each run of the radio-map procedure.
                cmdRadios.AddParameter("tagId", null);
                var reader = cmd.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        var tag = new Tag(reader);
                        cmdRadios.SetParameter("tagId", tag.ID);
                        // For each tag row, the radio-map query runs while the tags reader is
                        // still open and appends every radioId to that tag's list. The tag is
                        // added to the collection only after its radios are loaded.
                        var radiosReader = cmdRadios.ExecuteReader();
                        try
                        {
                            while (radiosReader.Read())
                            {
                                tag.RadioIds.Add((int)radiosReader["radioId"]);
                            }
                        }
                        finally
                        {
                            cmdRadios.CloseReader();
                        }
                        Add(tag);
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
            }
        }

        public void LoadUnregisteredTags(TrboCommand cmd)
        {
            BeginMuchChanges();
            try
            {
                // Because both load methods clear first, a later load replaces whatever an earlier
                // one added.
                Clear();

                cmd.CommandText = "sp_GetUnregisteredTags";

                var reader = cmd.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        Add(new UnregisteredTag(reader));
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
            }
        }
    }
}
