/*
 * Maps symbolic port types to fixed port numbers and back, and moves a port between its direct and
 * proxied variants. TMS, TLM and GPS each have a plain port plus OB and NonPC proxy ports.
 * ConvertToProxy and GetProxy both first turn a number back into a type with Convert(ushort), then
 * pick a variant or classify it. The three CPS user ports are read from CAINetwork rather than
 * fixed here.
 */
namespace BelneLin.Network.Motorola
{
    public static class MotorolaPortConverter
    {
        /// <summary>
        /// Returns 0 for any type without a case here, such as Unknown.
        /// </summary>
        public static ushort Convert(MotorolaPortTypes type)
        {
            switch (type)
            {
                case MotorolaPortTypes.TMS:
                    return 4007;
                case MotorolaPortTypes.TLM:
                    return 4008;
                case MotorolaPortTypes.OB_TMS_Proxy:
                    return 4061;
                case MotorolaPortTypes.OB_TLM_Proxy:
                    return 4062;
                case MotorolaPortTypes.OB_GPS_Proxy:
                    return 4063;
                case MotorolaPortTypes.NonPC_TMS_Proxy:
                    return 4066;
                case MotorolaPortTypes.NonPC_TLM_Proxy:
                    return 4067;
                case MotorolaPortTypes.NonPC_GPS_Proxy:
                    return 4068;
                case MotorolaPortTypes.NonPC_Proxy:
                    return 4069;
                case MotorolaPortTypes.Bluetooth:
                    return 4072;
                case MotorolaPortTypes.OB_Proxy:
                    return 4004;
                case MotorolaPortTypes.ARS:
                    return 4005;
                case MotorolaPortTypes.GPS:
                    return 4001;

                // These numbers are read from CAINetwork, not set in this class.
                case MotorolaPortTypes.CPS_User1:
                    return CAINetwork.User1Port;
                case MotorolaPortTypes.CPS_User2:
                    return CAINetwork.User2Port;
                case MotorolaPortTypes.CPS_User3:
                    return CAINetwork.User3Port;
            }

            return 0;
        }

        /// <summary>
        /// Fixed numbers are matched first, so 4010 to 4012 always map to the CPS user types. Only
        /// ports that match none of them are compared with the CAINetwork ports.
        /// </summary>
        public static MotorolaPortTypes Convert(ushort port)
        {
            switch (port)
            {
                case 4007:
                    return MotorolaPortTypes.TMS;
                case 4008:
                    return MotorolaPortTypes.TLM;
                case 4004:
                    return MotorolaPortTypes.OB_Proxy;
                case 4005:
                    return MotorolaPortTypes.ARS;
                case 4001:
                    return MotorolaPortTypes.GPS;
                case 4061:
                    return MotorolaPortTypes.OB_TMS_Proxy;
                case 4062:
                    return MotorolaPortTypes.OB_TLM_Proxy;
                case 4063:
                    return MotorolaPortTypes.OB_GPS_Proxy;
                case 4066:
                    return MotorolaPortTypes.NonPC_TMS_Proxy;
                case 4067:
                    return MotorolaPortTypes.NonPC_TLM_Proxy;
                case 4068:
                    return MotorolaPortTypes.NonPC_GPS_Proxy;
                case 4069:
                    return MotorolaPortTypes.NonPC_Proxy;
                case 4072:
                    return MotorolaPortTypes.Bluetooth;
                case 4010:
                    return MotorolaPortTypes.CPS_User1;
                case 4011:
                    return MotorolaPortTypes.CPS_User2;
                case 4012:
                    return MotorolaPortTypes.CPS_User3;
            }

            // Lets CPS user ports configured in CAINetwork outside 4010 to 4012 still map back to
            // their types.
            if (port == CAINetwork.User1Port)
            {
                return MotorolaPortTypes.CPS_User1;
            }
            if (port == CAINetwork.User2Port)
            {
                return MotorolaPortTypes.CPS_User2;
            }
            if (port == CAINetwork.User3Port)
            {
                return MotorolaPortTypes.CPS_User3;
            }

            // A port that matches nothing is Unknown, which Convert(MotorolaPortTypes) turns into
            // 0.
            return MotorolaPortTypes.Unknown;
        }

        /// <summary>
        /// With None the port is returned unchanged; otherwise it is mapped to its type and then to
        /// that type's variant for the proxy. For example, 4007 (TMS) with OB_Proxy gives 4061, and
        /// 4062 (OB_TLM_Proxy) with NonPC_Proxy gives 4067, so a proxied port can also be switched
        /// to the other proxy.
        /// </summary>
        public static ushort ConvertToProxy(ushort port, MotorolaProxyTypes proxy)
        {
            if (proxy == MotorolaProxyTypes.None)
            {
                return port;
            }

            MotorolaPortTypes type = Convert(port);

            switch (type)
            {
                // For any proxy value other than OB_Proxy or NonPC_Proxy, the plain service port
                // is returned.
                case MotorolaPortTypes.TMS:
                case MotorolaPortTypes.OB_TMS_Proxy:
                case MotorolaPortTypes.NonPC_TMS_Proxy:
                    switch (proxy)
                    {
                        case MotorolaProxyTypes.OB_Proxy:
                            return Convert(MotorolaPortTypes.OB_TMS_Proxy);
                        case MotorolaProxyTypes.NonPC_Proxy:
                            return Convert(MotorolaPortTypes.NonPC_TMS_Proxy);
                        default:
                            return Convert(MotorolaPortTypes.TMS);
                    }
                case MotorolaPortTypes.TLM:
                case MotorolaPortTypes.OB_TLM_Proxy:
                case MotorolaPortTypes.NonPC_TLM_Proxy:
                    switch (proxy)
                    {
                        case MotorolaProxyTypes.OB_Proxy:
                            return Convert(MotorolaPortTypes.OB_TLM_Proxy);
                        case MotorolaProxyTypes.NonPC_Proxy:
                            return Convert(MotorolaPortTypes.NonPC_TLM_Proxy);
                        default:
                            return Convert(MotorolaPortTypes.TLM);
                    }
                case MotorolaPortTypes.GPS:
                case MotorolaPortTypes.OB_GPS_Proxy:
                case MotorolaPortTypes.NonPC_GPS_Proxy:
                    switch (proxy)
                    {
                        case MotorolaProxyTypes.OB_Proxy:
                            return Convert(MotorolaPortTypes.OB_GPS_Proxy);
                        case MotorolaProxyTypes.NonPC_Proxy:
                            return Convert(MotorolaPortTypes.NonPC_GPS_Proxy);
                        default:
                            return Convert(MotorolaPortTypes.GPS);
                    }
                // Ports with no proxy variants of their own, including unknown ones, go to the
                // shared proxy port: 4005 (ARS) with OB_Proxy gives 4004.
                default:
                    switch (proxy)
                    {
                        case MotorolaProxyTypes.OB_Proxy:
                            return Convert(MotorolaPortTypes.OB_Proxy);
                        case MotorolaProxyTypes.NonPC_Proxy:
                            return Convert(MotorolaPortTypes.NonPC_Proxy);
                        default:
                            return port;
                    }
            }
        }

        /// <summary>
        /// Classifies a port by proxy kind. Plain service ports, CPS user ports and unknown ports
        /// give None.
        /// </summary>
        public static MotorolaProxyTypes GetProxy(ushort port)
        {
            MotorolaPortTypes type = Convert(port);

            switch (type)
            {
                case MotorolaPortTypes.OB_Proxy:
                case MotorolaPortTypes.OB_TMS_Proxy:
                case MotorolaPortTypes.OB_TLM_Proxy:
                case MotorolaPortTypes.OB_GPS_Proxy:
                    return MotorolaProxyTypes.OB_Proxy;

                case MotorolaPortTypes.NonPC_TMS_Proxy:
                case MotorolaPortTypes.NonPC_TLM_Proxy:
                case MotorolaPortTypes.NonPC_GPS_Proxy:
                case MotorolaPortTypes.NonPC_Proxy:
                    return MotorolaProxyTypes.NonPC_Proxy;
            }

            return MotorolaProxyTypes.None;
        }
    }
}
