/*
 * Three-way choice for server recipients, with NotSelected as the zero default.
 */
namespace CylaVan.Objects.Reports
{
    public enum ServerRecipient
    {
        NotSelected,
        Include,
        Exclude,
    }
}
