namespace CylaVan.Objects.Policies.SchedulerReport
{
    /// <summary>
    /// Информационный класс политики формирования отчетов с телогенератора
    /// </summary>
    public class PolicyInfoSchedulerReport : PolicyInfoBase
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public PolicyInfoSchedulerReport(int policyId) : base(policyId)
        {
        }
    }
}
