/*
 * Picks Subject (0, the default) or Body as the text source.
 */
namespace CylaVan.Objects.Policies.Hotsos
{
    public enum JobTextSource
    {
        Subject, 
        Body
    }
}
