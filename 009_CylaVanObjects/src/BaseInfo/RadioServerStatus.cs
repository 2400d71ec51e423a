/*
 * Holds a radio server's status snapshot with a connection flag and a stations key, and answers
 * whether any active repeater service exists, split by whether its station is a mobile repeater.
 * Only the wrapped ServerStatus is filled from a binary stream; Connected and StationsKey keep
 * their defaults there. Each availability property scans Status.GetAllServices() on every read and
 * stops at the first match.
 */
using System;
using System.IO;
using BelneLin.Status;

namespace CylaVan.Objects.BaseInfo
{
    public class RadioServerStatus
    {
        #region Fields
        private bool m_connected;
        /// <summary>
        /// Starts as an empty status so the reader constructor can deserialize into it in place;
        /// the ServerStatus constructor replaces it with the given object instead.
        /// </summary>
        private ServerStatus m_status = new ServerStatus();
        private string m_stationsKey = String.Empty;
        #endregion

        #region Ctr

        public RadioServerStatus() { }
        public RadioServerStatus(BinaryReader reader) : this() 
        {
            m_status.Deserialize(reader);
        }
        public RadioServerStatus(ServerStatus serverStatus) : this() 
        {
            m_status = serverStatus;
        }
        #endregion

        #region Props

        public bool Connected
        {
            get { return m_connected; }
            set { m_connected = value; }
        }
        public ServerStatus Status
        {
            get { return m_status; }
            set { m_status = value; }
        }
        public string StationsKey
        {
            get { return m_stationsKey; }
            set { m_stationsKey = value; }
        }
        public bool IsAnyServiceAvailable
        {
            get
            {
                foreach (var info in Status.GetAllServices())
                {
                    // A service counts when it is active and of either repeater type, whatever its
                    // station type, so this is true whenever either of the two properties below is
                    // true.
                    if (info.State.Active && (info.Type == ServiceTypes.Repeater || info.Type == ServiceTypes.MOTOTRBONERepeater))
                    {
                        return true;
                    }
                }
                return false;
            }

        }
        public bool IsAnyServiceRadioAvailable
        {
            get
            {
                foreach (var info in Status.GetAllServices())
                {
                    // Same active-repeater filter as above, narrowed to stations other than mobile
                    // repeaters.
                    if (info.State.Active && (info.Type == ServiceTypes.Repeater || info.Type == ServiceTypes.MOTOTRBONERepeater))
                        if (info.StationType != StationTypes.MobileRepeater)
                        {
                            return true;
                        }
                }

                return false;
            }
        }
        public bool IsAnyServiceMobileAvailable
        {
            get
            {
                foreach (var info in Status.GetAllServices())
                {
                    // The counterpart of the property above: only mobile-repeater stations count,
                    // so the two together cover every match of IsAnyServiceAvailable.
                    if (info.State.Active && (info.Type == ServiceTypes.Repeater || info.Type == ServiceTypes.MOTOTRBONERepeater))
                        if (info.StationType == StationTypes.MobileRepeater)
                        {
                            return true;
                        }
                }
                return false;
            }
        }
        #endregion
    }

}
