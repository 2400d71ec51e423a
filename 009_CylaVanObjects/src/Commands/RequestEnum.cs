/*
 * Request kinds numbered from 1. The trailing names, such as Add, Save and ListSave, are aliases
 * of AddUpdate and AddUpdateMultiple.
 */
namespace CylaVan.Objects.Commands
{
    public enum RequestEnum
    {
        AddUpdate = 1,
        Delete,
        GetAll,
        AddUpdateMultiple,
        GetOne,
        Detach,
        AddUpdateDbResource,
        DeleteDbResource,
        GetDbResource,
        Add = AddUpdate,
        AddOrUpdate = AddUpdate,
        Update = AddUpdate,
        Save = AddUpdate,
        ListSave = AddUpdateMultiple,
    }
}
