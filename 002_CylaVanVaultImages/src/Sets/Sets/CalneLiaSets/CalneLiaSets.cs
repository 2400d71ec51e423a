/*
 * Each class here is a parameterless icon set deriving from BaseArmyIconSet, and every overridden
 * property returns a constant: a Rank, a per-class Guid and a caption. The constructor's only job
 * is to write a fixed value into the inherited m_index field. Classes of one family share that
 * value (Kavaleri Tank 20, Infantery 21, Hub 22, Kesehatan 23, Zeni 25) and differ only by Rank,
 * Guid and caption. No state changes after construction, so instances of one class report
 * identical values.
 */
using System;


namespace CylaVan.Vault.Images.Sets.Sets.CalneLiaSets
{
    /// <summary>
    /// Needs no constructor arguments, and everything it reports is fixed by the class, so two HubX
    /// objects differ only as references.
    /// </summary>
    public class HubX : BaseArmyIconSet
    {
        /// <summary>
        /// The Guid constructor parses this string each time a HubX is created, so every instance
        /// reports an equal IconSetGuid; a malformed string would throw FormatException at
        /// construction, not at compile time.
        /// </summary>
        private readonly Guid m_iconSetGuid = new Guid("81C24EC2-8863-4154-92FD-FEB3020A8C46");

        public HubX()
        {
            // 22 is shared by all four Hub classes, so m_index alone cannot tell HubX from HubI;
            // Rank and IconSetGuid are what separate them.
            m_index = 22;
        }

        #region Implementation of IArmyIconSet
        
        public override Rank Rank
        {
            // Rank.X has underlying value 3 in the byte-backed Rank enum, above I, II and III (0
            // to 2) and below XX and XXX (4 and 5).
            get { return CylaVan.Vault.Images.Sets.Rank.X; }
        }

        public override Guid IconSetGuid
        {
            // Returns the field rather than building a new Guid, so the value does not change
            // across calls.
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            // The leading space is part of the returned string, so length or equality checks must
            // include it; " Hub X" has 6 characters, not 5.
            get { return " Hub X"; }
        }

        #endregion
    }
    /// <summary>
    /// Same shape as HubX; only the Guid text, the Rank member and the caption differ.
    /// </summary>
    public class HubIII : BaseArmyIconSet
    {
        private readonly Guid m_iconSetGuid = new Guid("5D310800-9F38-4916-BD71-F9E857BA8929");

        public HubIII()
        {
            // Same m_index as the other Hub classes; the rank alone marks it as the III variant.
            m_index = 22;
        }
        #region Implementation of IArmyIconSet
        
        public override Rank Rank
        {
            // Rank.III is value 2, one step below X at 3.
            get { return CylaVan.Vault.Images.Sets.Rank.III; }
        }

        public override Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            // The caption and Rank must be edited together; nothing checks that " Hub III" agrees
            // with Rank.III.
            get { return " Hub III"; }
        }

        #endregion
    }
    /// <summary>
    /// Third of the four Hub variants, all with m_index 22.
    /// </summary>
    public class HubII : BaseArmyIconSet
    {
        private readonly Guid m_iconSetGuid = new Guid("14541831-2D98-4026-9D14-87C97E48D5F7");

        public HubII()
        {
            m_index = 22;
        }
        #region Implementation of IArmyIconSet
        
        public override Rank Rank
        {
            // Rank.II has underlying value 1.
            get { return CylaVan.Vault.Images.Sets.Rank.II; }
        }

        public override Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return " Hub II"; }
        }

        #endregion
    }
    /// <summary>
    /// Lowest-ranked Hub variant.
    /// </summary>
    public class HubI : BaseArmyIconSet
    {
        private readonly Guid m_iconSetGuid = new Guid("E55FEEA7-8CBD-4883-AB7F-4764FB7A85E9");

        public HubI()
        {
            // Shares 22 with HubX, HubIII and HubII.
            m_index = 22;
        }
        #region Implementation of IArmyIconSet
        
        public override Rank Rank
        {
            // Rank.I is 0, the enum's default value, so a default(Rank) compares equal to this
            // class's rank.
            get { return CylaVan.Vault.Images.Sets.Rank.I; }
        }

        public override Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return " Hub I"; }
        }

        #endregion
    }
    /// <summary>
    /// The only class here with m_index 23, and it exists only at rank I.
    /// </summary>
    public class KesehatanI : BaseArmyIconSet
    {
        private readonly Guid m_iconSetGuid = new Guid("C4A27432-B7DC-48F5-B96B-8914BD52DCF1");

        public KesehatanI()
        {
            // 23 sits between the Hub value 22 and the Zeni value 25.
            m_index = 23;
        }
        #region Implementation of IArmyIconSet
        
        public override Rank Rank
        {
            // Rank.I is 0, as for HubI, so Rank alone does not separate these two classes; m_index
            // and IconSetGuid do.
            get { return CylaVan.Vault.Images.Sets.Rank.I; }
        }

        public override Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            // Carries the same leading space as every other caption here.
            get { return " Kesehatan I"; }
        }

        #endregion
    }
    /// <summary>
    /// Highest-ranked Zeni variant; the six Zeni classes all set m_index to 25.
    /// </summary>
    public class ZeniXXX : BaseArmyIconSet
    {
        private readonly Guid m_iconSetGuid = new Guid("8EAA7E63-EBE6-4BB5-BD7E-F25E7E5B9804");

        public ZeniXXX()
        {
            // 25 is shared with ZeniXX, ZeniX, ZeniIII, ZeniII and ZeniI.
            m_index = 25;
        }
        #region Implementation of IArmyIconSet
        
        public override Rank Rank
        {
            // Rank.XXX is 5, the largest member of Rank.
            get { return CylaVan.Vault.Images.Sets.Rank.XXX; }
        }

        public override Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return " Zeni XXX"; }
        }

        #endregion
    }
    /// <summary>
    /// Differs from ZeniXXX only in Guid, Rank and caption.
    /// </summary>
    public class ZeniXX : BaseArmyIconSet
    {
        private readonly Guid m_iconSetGuid = new Guid("4DEC9B5B-23EF-441D-A567-C0273028BEF6");

        public ZeniXX()
        {
            m_index = 25;
        }
        #region Implementation of IArmyIconSet
        
        public override Rank Rank
        {
            // Rank.XX is 4.
            get { return CylaVan.Vault.Images.Sets.Rank.XX; }
        }

        public override Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return " Zeni XX"; }
        }

        #endregion
    }
    /// <summary>
    /// Zeni variant at rank X.
    /// </summary>
    public class ZeniX : BaseArmyIconSet
    {
        private readonly Guid m_iconSetGuid = new Guid("71A8FA1A-2BA3-436F-98E0-A8A387902C32");

        public ZeniX()
        {
            m_index = 25;
        }
        #region Implementation of IArmyIconSet
        
        public override Rank Rank
        {
            // Rank.X is 3; HubX, KavaleriTankX and InfanteryXSet return the same value.
            get { return CylaVan.Vault.Images.Sets.Rank.X; }
        }

        public override Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return " Zeni X"; }
        }

        #endregion
    }
    /// <summary>
    /// Zeni variant at rank III.
    /// </summary>
    public class ZeniIII : BaseArmyIconSet
    {
        private readonly Guid m_iconSetGuid = new Guid("208886F7-D663-477D-B9F2-FB4186C6946E");

        public ZeniIII()
        {
            m_index = 25;
        }
        #region Implementation of IArmyIconSet
        
        public override Rank Rank
        {
            // Rank.III is 2.
            get { return CylaVan.Vault.Images.Sets.Rank.III; }
        }

        public override Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return " Zeni III"; }
        }

        #endregion
    }
    /// <summary>
    /// Zeni variant at rank II.
    /// </summary>
    public class ZeniII : BaseArmyIconSet
    {
        private readonly Guid m_iconSetGuid = new Guid("4B12F69D-5C21-4F1A-9F18-164A92640FA8");

        public ZeniII()
        {
            m_index = 25;
        }
        #region Implementation of IArmyIconSet
        
        public override Rank Rank
        {
            // Rank.II is 1.
            get { return CylaVan.Vault.Images.Sets.Rank.II; }
        }

        public override Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return " Zeni II"; }
        }

        #endregion
    }
    /// <summary>
    /// The six Kavaleri Tank classes share m_index 20, the smallest index set in this file.
    /// </summary>
    public class KavaleriTankII : BaseArmyIconSet
    {
        private readonly Guid m_iconSetGuid = new Guid("EFFD2975-2BF8-46C2-B218-8625B440908C");

        public KavaleriTankII()
        {
            // Same 20 as KavaleriTankI, III, X, XX and XXX.
            m_index = 20;
        }
        #region Implementation of IArmyIconSet
        
        public override Rank Rank
        {
            // Rank.II is 1.
            get { return CylaVan.Vault.Images.Sets.Rank.II; }
        }

        public override Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return " Kavaleri Tank II"; }
        }

        #endregion
    }
    /// <summary>
    /// Kavaleri Tank variant at rank III.
    /// </summary>
    public class KavaleriTankIII : BaseArmyIconSet
    {
        private readonly Guid m_iconSetGuid = new Guid("35240F46-0A24-47EC-83B0-2647A700024D");

        public KavaleriTankIII()
        {
            m_index = 20;
        }
        #region Implementation of IArmyIconSet
        
        public override Rank Rank
        {
            // Rank.III is 2.
            get { return CylaVan.Vault.Images.Sets.Rank.III; }
        }

        public override Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return " Kavaleri Tank III"; }
        }

        #endregion
    }
    /// <summary>
    /// Kavaleri Tank variant at rank X.
    /// </summary>
    public class KavaleriTankX : BaseArmyIconSet
    {
        private readonly Guid m_iconSetGuid = new Guid("ACAB35F0-EED3-4E9F-A8A1-24EBA02994AD");

        public KavaleriTankX()
        {
            m_index = 20;
        }
        #region Implementation of IArmyIconSet
        
        public override Rank Rank
        {
            // Rank.X is 3.
            get { return CylaVan.Vault.Images.Sets.Rank.X; }
        }

        public override Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return " Kavaleri Tank X"; }
        }

        #endregion
    }
    /// <summary>
    /// Kavaleri Tank variant at rank XX.
    /// </summary>
    public class KavaleriTankXX : BaseArmyIconSet
    {
        private readonly Guid m_iconSetGuid = new Guid("03218709-885C-4099-86E6-8F803D333937");

        public KavaleriTankXX()
        {
            m_index = 20;
        }
        #region Implementation of IArmyIconSet

        public override Rank Rank
        {
            // Rank.XX is 4.
            get { return CylaVan.Vault.Images.Sets.Rank.XX; }
        }

        public override Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return " Kavaleri Tank XX"; }
        }

        #endregion
    }
    /// <summary>
    /// Highest-ranked Kavaleri Tank variant.
    /// </summary>
    public class KavaleriTankXXX : BaseArmyIconSet
    {
        private readonly Guid m_iconSetGuid = new Guid("A02DB4FC-ABA8-4AF3-8359-607269669643");

        public KavaleriTankXXX()
        {
            m_index = 20;
        }
        #region Implementation of IArmyIconSet
        
        public override Rank Rank
        {
            // Rank.XXX is 5.
            get { return CylaVan.Vault.Images.Sets.Rank.XXX; }
        }

        public override Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            // " Kavaleri Tank XXX" is 18 characters including the leading space.
            get { return " Kavaleri Tank XXX"; }
        }

        #endregion
    }
    /// <summary>
    /// Unlike the other families, the Infantery class names end in "Set"; any lookup by type name
    /// has to use these names as written.
    /// </summary>
    public class InfanteryXXXSet : BaseArmyIconSet
    {
        private readonly Guid m_iconSetGuid = new Guid("B2C93A20-76C6-4EDF-B56F-EAF2339CB278");

        public InfanteryXXXSet()
        {
            // All six Infantery classes set 21.
            m_index = 21;
        }
        #region Implementation of IArmyIconSet
        
        public override Rank Rank
        {
            // Rank.XXX is 5.
            get { return CylaVan.Vault.Images.Sets.Rank.XXX; }
        }

        public override Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return " Infantery XXX"; }
        }

        #endregion
    }
    /// <summary>
    /// Infantery variant at rank XX.
    /// </summary>
    public class InfanteryXXSet : BaseArmyIconSet
    {
        private readonly Guid m_iconSetGuid = new Guid("9D7EC7D3-8037-414B-B0A6-831C17D1D0AC");

        public InfanteryXXSet()
        {
            m_index = 21;
        }
        #region Implementation of IArmyIconSet
        
        public override Rank Rank
        {
            // Rank.XX is 4.
            get { return CylaVan.Vault.Images.Sets.Rank.XX; }
        }

        public override Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return " Infantery XX"; }
        }

        #endregion
    }
    /// <summary>
    /// Infantery variant at rank II.
    /// </summary>
    public class InfanteryIISet : BaseArmyIconSet
    {
        private readonly Guid m_iconSetGuid = new Guid("3412F8C8-DB6C-4C3C-BF23-BA086FB56E7B");

        public InfanteryIISet()
        {
            m_index = 21;
        }
        #region Implementation of IArmyIconSet
        
        public override Rank Rank
        {
            // Rank.II is 1.
            get { return CylaVan.Vault.Images.Sets.Rank.II; }
        }

        public override Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return " Infantery II"; }
        }

        #endregion
    }
    /// <summary>
    /// Infantery variant at rank III.
    /// </summary>
    public class InfanteryIIISet : BaseArmyIconSet
    {
        private readonly Guid m_iconSetGuid = new Guid("E04C1FA0-7BF5-448A-8A59-991CBAFA5F0D");

        public InfanteryIIISet()
        {
            m_index = 21;
        }
        #region Implementation of IArmyIconSet
        
        public override Rank Rank
        {
            // Rank.III is 2.
            get { return CylaVan.Vault.Images.Sets.Rank.III; }
        }

        public override Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return " Infantery III"; }
        }

        #endregion
    }
    /// <summary>
    /// Infantery variant at rank X.
    /// </summary>
    public class InfanteryXSet : BaseArmyIconSet
    {
        private readonly Guid m_iconSetGuid = new Guid("8D09851C-B3D5-4281-AA89-00FBCBE2BED6");

        public InfanteryXSet()
        {
            m_index = 21;
        }
        #region Implementation of IArmyIconSet

        public override Rank Rank
        {
            // Rank.X is 3.
            get { return CylaVan.Vault.Images.Sets.Rank.X; }
        }

        public override Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return " Infantery X"; }
        }

        #endregion
    }
    /// <summary>
    /// Lowest-ranked Infantery variant.
    /// </summary>
    public class InfanteryISet : BaseArmyIconSet
    {
        private readonly Guid m_iconSetGuid = new Guid("DA8268CC-3E5D-44C5-A2C9-793C25F52E77");

        public InfanteryISet()
        {
            // Same 21 as the other Infantery classes.
            m_index = 21;
        }
        #region Implementation of IArmyIconSet

        public override Rank Rank
        {
            // Rank.I is 0.
            get { return CylaVan.Vault.Images.Sets.Rank.I; }
        }

        public override Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return " Infantery I"; }
        }

        #endregion
    }
    public class KavaleriTankI : BaseArmyIconSet
    {
        private readonly Guid m_iconSetGuid = new Guid("6686FF48-B4FE-4B1F-9438-C8351A4E3223");

        public KavaleriTankI()
        {
            // 20 matches KavaleriTankII through KavaleriTankXXX.
            m_index = 20;
        }
        #region Implementation of IArmyIconSet
        
        public override Rank Rank
        {
            // Rank.I is 0.
            get { return CylaVan.Vault.Images.Sets.Rank.I; }
        }

        public override Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return " Kavaleri Tank I"; }
        }

        #endregion
    }
    public class ZeniI : BaseArmyIconSet
    {
        private readonly Guid m_iconSetGuid = new Guid("81DE14E7-5903-4741-A210-0F53ADE980A7");

        public ZeniI()
        {
            // 25 matches the other five Zeni classes.
            m_index = 25;
        }
        #region Implementation of IArmyIconSet
        
        public override Rank Rank
        {
            // Rank.I is 0.
            get { return CylaVan.Vault.Images.Sets.Rank.I; }
        }

        public override Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            // Like every caption here, starts with a space before the family name.
            get { return " Zeni I"; }
        }

        #endregion
    }
}
