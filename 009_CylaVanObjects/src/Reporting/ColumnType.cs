/*
 * Column sources 0 to 2, with Text as the default.
 */
namespace CylaVan.Objects.Reporting
{
    public enum ColumnType
    {
        Text,
        ObjectField,
        ObjectCustomField
    }
}
