using System;
using System.Resources;

namespace BelneLin.Database.DbUpgrade
{
    /// <summary>
    /// The schema version an upgrade aims at, with the resources that hold the create and upgrade
    /// scripts ("Create_a_b_c", "Upgrade_a_b_c_to_d_e_f").
    /// </summary>
    public class DbVersionUpgrade : DbVersion
    {
        public DbVersionUpgrade(Version version, string appId, ResourceManager resourceManager) : base(version, appId)
        {
            ResourceManager = resourceManager ?? throw new ArgumentNullException(nameof(resourceManager));
        }

        public ResourceManager ResourceManager { get; }
    }
}
