/*
 * Server roles, Standalone being zero and therefore the default.
 */
namespace CylaVan.Objects.ServerConfig
{
    public enum ServerMode
    {
        Standalone,
        Primary,
        Secondary
    }
}
