/*
 * Custom field kinds; PhoneNumber is an alias with the same value as Phone.
 */
namespace CylaVan.Objects.CustomFields
{
    public enum FieldType
    {
        Text = 0,
        Phone,
        Email,
        BarCode,
        PhoneNumber = Phone,
    }
}
