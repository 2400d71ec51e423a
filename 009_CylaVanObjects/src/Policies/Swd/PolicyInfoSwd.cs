namespace CylaVan.Objects.Policies.Swd
{
    /// <summary>
    /// Информационный класс текущей политики
    /// </summary>
    public class PolicyInfoSwd : PolicyInfoBase
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public PolicyInfoSwd(int policyId) : base(policyId)
        {
        }
    }
}
