/*
 * Byte-backed server parameter kinds, numbered implicitly from Unknown zero to McpConfig
 * twenty-two.
 */
namespace CylaVan.Objects.ServerConfig
{
    public enum ServerParamTypes : byte
    {
        /// <summary>
        /// Each later value depends on position, so inserting a member mid-list renumbers the rest
        /// and changes the meaning of stored bytes.
        /// </summary>
        Unknown,
        LocalInterfaces,
        LogonConfig,
        AzureConfig,
        WindowsUsers,
        WindowsUser,
        WindowsGroups,
        WindowsGroup,
        AzureUsers,
        AzureUser,
        AzureGroups,
        AzureGroup,
        AzureApplications,
        AzureApplication,
        UserRole,
        IskratelCircles,
        IskratelDispatchers,
        IskratelGroups,
        IskratelTrains,
        IskratelHiddenRegions,
        IskratelSummary,
        OpenAIConfig,
        McpConfig
    }
}
