namespace CylaVan.Objects.Policies.LoneWorker
{
    /// <summary>
    /// Информационный класс текущей политики
    /// </summary>
    public class PolicyInfoLoneWorker : PolicyInfoTimerBase
    {
        /// <summary>
        /// Adds nothing to the timer base; it gives the policy its own info type.
        /// </summary>
        public PolicyInfoLoneWorker(int policyId) : base(policyId)
        {
        }
    }
}
