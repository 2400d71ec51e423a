namespace CylaVan.Objects.Policies.ImportRoutes
{
    /// <summary>
    /// Информационный класс политики импорта маршрута из файла
    /// </summary>
    public class PolicyInfoImportRoutes : PolicyInfoBase
    {
        /// <summary>
        /// Carries only the base policy state.
        /// </summary>
        public PolicyInfoImportRoutes(int policyId) : base(policyId)
        {
        }
    }
}
