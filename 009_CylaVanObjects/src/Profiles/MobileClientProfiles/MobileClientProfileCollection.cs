namespace CylaVan.Objects.Profiles.MobileClientProfiles {
    using System.Collections.ObjectModel;

    /// <summary>
    /// Mobile client profile Collection
    /// </summary>
    public class MobileClientProfileCollection : ObjectCollectionBase<MobileClientProfile> {
        /// <summary>
        /// Create and save into set a new default profile if not exist and return it
        /// </summary>
        /// <param name="clientType">Mobile client type</param>
        /// <returns>Default profile</returns>
        public virtual MobileClientProfile CreateDefaultProfile(MobileClientTypes clientType) {
            // None has no default profile, so the result is null.
            if (clientType == MobileClientTypes.None) {
                return null;
            }

            var  defaultProfile = this.Find(item => item.IsDefault && item.ClientType == clientType);
            if (defaultProfile == null) {
                defaultProfile = new MobileClientProfile(clientType);
                defaultProfile.IsDefault = true;
                // The negative ID, for example -2 for type 2, never clashes with stored profiles.
                // FindById only searches by ID when it is positive.
                defaultProfile.ID = -(int)clientType;
                // The profile is saved before it is added to the collection. The base
                // implementation does nothing.
                SaveProfile(defaultProfile);
                ((Collection<MobileClientProfile>)this).Add(defaultProfile);
            }
            return defaultProfile;
        }

        /// <summary>
        /// Save profile
        /// </summary>
        /// <param name="profile">Profile</param>
        protected virtual void SaveProfile(MobileClientProfile profile) {
        }

        /// <summary>
        /// Find profile by id or default if not found
        /// </summary>
        /// <param name="id">Id</param>
        /// <param name="clientType">Mobile client type</param>
        /// <returns>Found or default profile</returns>
        public MobileClientProfile FindById(int id, MobileClientTypes clientType) {
            // An ID of 0 or below, or an unknown ID, falls back to the default profile for the
            // type. If there is none, the result is null.
            var profile = id > 0 ? this.Find(p => p.ID == id && p.ClientType == clientType) : null;
            if (profile == null) {
                profile = this.Find(p => p.IsDefault && p.ClientType == clientType);
            }
            return profile;
        }
    }
}
