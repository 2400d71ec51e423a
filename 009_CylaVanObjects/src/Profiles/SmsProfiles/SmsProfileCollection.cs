/*
 * Reloads the SMS profiles from the database, keeping only rows whose profile type is SMS.
 */
using BelneLin.Common;
using BelneLin.Database;
using System.Data.Common;
using CylaVan.Objects.Profiles.EmailProfiles;
using BelneLin.Logger;

namespace CylaVan.Objects.Profiles.SmsProfiles
{
    public class SmsProfileCollection : ObjectCollectionBase<SmsProfile>
    {
        #region LoadProfiles

        public void LoadProfiles(TrboCommand cmd)
        {
            BeginMuchChanges();
            try
            {
                Clear();

                cmd.CommandText = "sp_GetProfiles";
                // The type parameter filters in the query, and SetByTypeProfile checks again per
                // row; a row of another type comes back as null and is skipped below.
                cmd.AddParameter("@profileType", (byte)ProfileType.Sms);
                var reader = cmd.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        // The cast holds because the factory only returns an SmsProfile for the
                        // SMS type.
                        var profile = (SmsProfile)ProfileFactory.SetByTypeProfile(reader, ProfileType.Sms);

                        if (profile != null)
                        {
                            Add(profile);
                        }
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

        #endregion
    }
}
