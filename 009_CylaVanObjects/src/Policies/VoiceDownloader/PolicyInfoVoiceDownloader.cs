/*
 * Voice downloader policy info; only forwards the policy ID to its base.
 */
namespace CylaVan.Objects.Policies.VoiceDownloader
{
  public class PolicyInfoVoiceDownloader : PolicyInfoBase
  {
    public PolicyInfoVoiceDownloader(int policyId) : base(policyId) { }
  }
}
