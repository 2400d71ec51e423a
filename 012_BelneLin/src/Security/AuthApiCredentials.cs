namespace BelneLin.Security
{
    /// <summary>
    /// What the directory lookups of Azure need: the tenant, the id and secret of the API
    /// application. They are enabled when tenant and application are known.
    /// </summary>
    public class AuthApiCredentialsAzure
    {
        public AuthApiCredentialsAzure(string tenantId, string apiId, string secret)
        {
            TenantId = tenantId ?? string.Empty;
            ApiId = apiId ?? string.Empty;
            Secret = secret ?? string.Empty;
        }

        public string TenantId { get; }
        public string ApiId { get; }
        public string Secret { get; }
        public bool Enabled => !string.IsNullOrWhiteSpace(TenantId) && !string.IsNullOrWhiteSpace(ApiId);
    }

    /// <summary>
    /// Whether the Windows directory (Active Directory) may be asked.
    /// </summary>
    public class AuthApiCredentialsWindows
    {
        public AuthApiCredentialsWindows(bool enabled)
        {
            Enabled = enabled;
        }

        public bool Enabled { get; }
    }
}
