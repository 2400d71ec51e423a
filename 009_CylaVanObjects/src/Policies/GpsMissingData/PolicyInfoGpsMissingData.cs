namespace CylaVan.Objects.Policies.GpsMissingData
{
    /// <summary>
    /// Информационный класс текущей политики
    /// </summary>
    internal class PolicyInfoGpsMissingData : PolicyInfoBase
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public PolicyInfoGpsMissingData(int policyId) : base(policyId)
        {
        }
    }
}
