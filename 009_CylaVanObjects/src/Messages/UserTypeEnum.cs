/*
 * Short-backed user type codes, all three of them negative.
 */
namespace CylaVan.Objects.Messages
{
    public enum UserTypeEnum : short
    {
        Unknown = -1,
        Admin = -2,
        Server = -3
    };
}
