/*
 * Builds the concrete profile class for a stored profile, from a binary stream or from a database
 * row, and returns null when the type is not one it handles.
 */
using CylaVan.Objects.Profiles.SmsProfiles;
using CylaVan.Objects.Profiles.EmailProfiles;
using BelneLin.Logger;
using System.IO;
using System.Data.Common;

namespace CylaVan.Objects.Profiles
{
	public static class ProfileFactory
	{
       
        #region Static methods

        public static BaseProfile CreateProfile(BinaryReader reader)
        {
            ProfileType profileType = (ProfileType)reader.ReadByte();
            // Steps back one byte so the profile's own Deserialize reads the type byte again; this
            // needs a seekable stream.
            reader.BaseStream.Position--;
            switch (profileType)
            {
                case ProfileType.Email:    return new EmailProfile(reader);
                case ProfileType.Sms:      return new SmsProfile(reader);
                default:                    return null;
            }
        }

		public static BaseProfile SetByTypeProfile(DbDataReader reader, ProfileType prType) 
		{
			var profileType = (ProfileType)reader.GetByte(reader.GetOrdinal("profileType"));
			// Returns null both when the row holds another profile type than the one asked for and
			// when the type has no case below.
			if(prType == profileType)
				switch (profileType)
				{
					case ProfileType.Email: return new EmailProfile(reader);
					case ProfileType.Sms: return new SmsProfile(reader);
				}
			return null;
		}

        #endregion
    }
}
