/*
 * Info object for a voice message policy, adding an active flag and a send counter that start at
 * false and zero and hold no logic of their own.
 */
using CylaVan.Objects;
using CylaVan.Objects.Policies;

namespace CylaVan.Objects.Policies.VoiceMessages
{
  public class PolicyInfoVoiceMessage : PolicyInfoBase
  {
    bool m_active = false;
    int m_sendCount = 0;

    public PolicyInfoVoiceMessage(int policyId)
      : base(policyId)
    {

    }

    public bool Active
    {
      get { return m_active; }
      set { m_active = value; }
    }

    public int SendCount
    {
      get { return m_sendCount; }
      set { m_sendCount = value; }
    }
  }
}
