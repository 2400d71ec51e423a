/*
 * Lists the abonent kinds a call-box notification can name, such as a private call or a group.
 */
namespace GALVETIX.Controls.Notifications
{
    public enum NotificationCallBoxAbonentType
    {
        None,
        PrivateCall,
        ActiveGroup,
        HomeGroup,
        AllCall,
        RadioGroup,
        UserGroup
    }
}
