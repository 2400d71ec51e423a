/*
 * Info object for a voice-message policy that holds an active flag and a send count.
 */
namespace CylaVan.Objects.Policy.VoiceMessages
{
    public class PolicyInfoVoiceMessage : PolicyInfoBase
    {
        #region Ñtor

        public PolicyInfoVoiceMessage(int policyId) : base(policyId)
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// This flag lives only in the info object and starts false; it is separate from the
        /// descriptor's Active.
        /// </summary>
        public bool Active
        {
            get { return m_active; }
            set { m_active = value; }
        }

        /// <summary>
        /// Starts at 0, and nothing in this class changes it.
        /// </summary>
        public int SendCount
        {
            get { return m_sendCount; }
            set { m_sendCount = value; }
        }
        #endregion

        #region Fields

        private bool m_active;
        private int m_sendCount;
        #endregion
    }
}
