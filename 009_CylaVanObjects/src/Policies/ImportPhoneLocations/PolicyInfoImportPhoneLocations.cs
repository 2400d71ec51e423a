namespace CylaVan.Objects.Policies.ImportPhoneLocations
{
    /// <summary>
    /// Информационный класс политики импорта телефонной разметки из файла
    /// </summary>
    public class PolicyInfoImportPhoneLocations : PolicyInfoBase
    {
        /// <summary>
        /// Carries only the base policy state for this import policy.
        /// </summary>
        public PolicyInfoImportPhoneLocations(int policyId) : base(policyId)
        {
        }
    }
}
