/*
 * Field identifiers for notify-message export records, numbered from None = 0 to Type = 7.
 */
namespace BelneLin.Policies.ExportData
{
    public enum FieldsNotifyMessage
    {
        None = 0,
        Date,
        Sender,
        Recipient,
        Text,
        MasterStation,
        ExportDate,
        Type
    }
}
