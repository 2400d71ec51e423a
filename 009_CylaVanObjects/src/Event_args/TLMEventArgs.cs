/*
 * Carries a telemetry event for one device: the event kind, a key number, a TLMInfo state and a
 * description text. All values are fixed by the constructor and read-only.
 */
using System;
using CylaVan.Objects.Telemetry;

namespace CylaVan.Objects.Event_args
{
    public class TLMEventArgs : EventArgs
    {
        private int m_deviceId;
        private TLMEvents m_event;
        private int m_key;
        private TLMInfo m_state;
        private string m_description;

        public TLMEventArgs(int deviceId, TLMEvents tevent, int key, TLMInfo state, string description)
        {
            m_deviceId = deviceId;
            m_event = tevent;
            m_key = key;
            m_state = state;
            m_description = description;
        }

        public int DeviceId
        {
            get { return m_deviceId; }
        }

        public TLMEvents Event
        {
            get { return m_event; }
        }

        /// <summary>
        /// Exposes the constructor's key argument under the name VKeyNo.
        /// </summary>
        public int VKeyNo
        {
            get { return m_key; }
        }

        public TLMInfo State
        {
            get { return m_state; }
        }

        public string Description
        {
            get { return m_description; }
        }
    }
}
