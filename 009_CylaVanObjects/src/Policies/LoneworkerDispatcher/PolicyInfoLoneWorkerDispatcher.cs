namespace CylaVan.Objects.Policies.LoneworkerDispatcher
{
    /// <summary>
    /// Информационный класс текущей политики
    /// </summary>
    public class PolicyInfoLoneWorkerDispatcher : PolicyInfoBase
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public PolicyInfoLoneWorkerDispatcher(int policyId)
            : base(policyId)
        {
        }
    }
}
