/*
 * Holds the connection, link-layer and air-interface settings for one trunked station type, as
 * fields with defaults and properties. TransmitRate accepts only 4800 or 9600. SiteType derives
 * the station kind from whether UserId is zero, and when it is set it moves the ID between UserId
 * and UserIdPstn. UserIdReal returns whichever of the two is in use. The host and audio path lists
 * are handed out by reference for callers to fill.
 */
using BelneLin.Policies;
using BelneLin.Status.AudioPath;
using System;
using System.Collections.Generic;
using System.Net;

namespace BelneLin.Status {
    public class StationInfoKenwoodNEXEDGE : StationInfoCommon {
        int m_dbId;
        /// <summary>
        /// Getter-only; callers add and remove hosts on this same list.
        /// </summary>
        List<AddressInfo> m_hosts = new List<AddressInfo>();
        /// <summary>
        /// Defaults to the loopback address, used with port 50600 below.
        /// </summary>
        IPAddress m_localAddress = IPAddress.Parse("127.0.0.1");
        int m_localPort = 50600;

        // Link layer
        byte m_category = 1;
        UInt16 m_siteId = 1;
        UInt32 m_systemId = 1;
        /// <summary>
        /// Both user IDs start at 60000; the SiteType setter later zeroes one of them.
        /// </summary>
        UInt16 m_userId = 60000;
        UInt16 m_userIdPstn = 60000;
        TimeSpan m_txTimeout = new TimeSpan(0, 0, 60);

        List<AudioPathInfo> m_audioPaths = new List<AudioPathInfo>();
        UInt16 m_transmitRate = 9600;

        // Air interface layer
        KenwoodNEXEDGETrunkingTypes m_trunkingType = KenwoodNEXEDGETrunkingTypes.MessageTrunked;

        public StationInfoKenwoodNEXEDGE() {
        }

        public int DbId {
            get { return this.m_dbId; }
            set { this.m_dbId = value; }
        }

        public List<AddressInfo> Hosts {
            get { return this.m_hosts; }
        }

        public IPAddress LocalAddress {
            get { return this.m_localAddress; }
            set { this.m_localAddress = value; }
        }

        public int LocalPort {
            get { return this.m_localPort; }
            set { this.m_localPort = value; }
        }

        // Link layer

        /// <summary>
        /// 类别
        /// </summary>
        public Byte Category {
            get { return this.m_category; }
            set { this.m_category = value; }
        }

        /// <summary>
        /// 站点ID
        /// </summary>
        public UInt16 SiteId {
            get { return this.m_siteId; }
            set { this.m_siteId = value; }
        }

        /// <summary>
        /// 系统标识
        /// </summary>
        public UInt32 SystemId {
            get { return this.m_systemId; }
            set { this.m_systemId = value; }
        }

        /// <summary>
        /// Returns UserId when it is non-zero, otherwise UserIdPstn; for example, UserId 0 and
        /// UserIdPstn 60000 gives 60000.
        /// </summary>
        public UInt16 UserIdReal {
            get {
                return this.UserId > 0 ? this.UserId : this.UserIdPstn;
            }
        }

        /// <summary>
        /// 用户名
        /// </summary>
        public UInt16 UserId {
            get { return this.m_userId; }
            set { this.m_userId = value; }
        }

        public UInt16 UserIdPstn {
            get { return this.m_userIdPstn; }
            set { this.m_userIdPstn = value; }
        }

        public EnumSiteType SiteType {
            get {
                // UserId is unsigned, so the test is true only when UserId is 0, which marks a
                // Pstn site.
                return 0 >= this.UserId ? EnumSiteType.Pstn : EnumSiteType.Console;
            }
            // Switching type moves the ID between the two fields, so only one of them is non-zero.
            // For example, Console with UserId 60000 switched to Pstn copies 60000 into UserIdPstn
            // and sets UserId to 0. Switching back copies 60000 into UserId and clears UserIdPstn.
            set {
                if (EnumSiteType.Console == value) {
                    // If UserId is already non-zero it is kept, and only UserIdPstn is cleared.
                    if (0 >= this.UserId) {
                        this.UserId = this.UserIdPstn;
                    }
                    this.UserIdPstn = 0;
                }
                else {
                    // Likewise a non-zero UserIdPstn is kept, and only UserId is cleared.
                    if (0 >= this.UserIdPstn) {
                        this.UserIdPstn = this.UserId;
                    }
                    this.UserId = 0;
                }
            }
        }

        /// <summary>
        /// 发射超时时间
        /// </summary>
        public TimeSpan TxTimeout {
            get { return this.m_txTimeout; }
            set { this.m_txTimeout = value; }
        }

        public List<AudioPathInfo> AudioPaths {
            get { return this.m_audioPaths; }
        }

        public UInt16 TransmitRate {
            // Any stored value other than 4800 or 9600 reads as 9600.
            get { return this.m_transmitRate == 9600 || this.m_transmitRate == 4800 ? m_transmitRate : (UInt16)9600; }
            set {
                // Other values are dropped without notice; for example, setting 1200 leaves the
                // previous rate in place.
                if (9600 == value || 4800 == value) {
                    this.m_transmitRate = value;
                }
            }
        }

        // Air interface layer
        public KenwoodNEXEDGETrunkingTypes TrunkingType {
            get { return this.m_trunkingType; }
            set { this.m_trunkingType = value; }
        }

        /// <summary>
        /// Marked obsolete as an error, so any new code that uses these members fails to compile.
        /// </summary>
        [Obsolete("This property is not used, it only reserved for deserialization old station definition data.", true)]
        AudioPathInfo defaultPrivatePath = new AudioPathInfo();
        [Obsolete("This property is not used, it only reserved for deserialization old station definition data.", true)]
        List<AudioPathInfo> privatePaths = new List<AudioPathInfo>();
        [Obsolete("This property is not used, it only reserved for deserialization old station definition data.", true)]
        public AudioPathInfo DefaultPrivatePath { get { return defaultPrivatePath; } set { defaultPrivatePath = value; } }
        [Obsolete("This property is not used, it only reserved for deserialization old station definition data.", true)]
        public List<AudioPathInfo> PrivatePaths { get { return privatePaths; } set { privatePaths = value; } }
    }
}
