/*
 * Explicit values 0 to 2, with None as the default.
 */
namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public enum AttachmentBehavior
    {
        None = 0,
        SendWhenAllDone = 1,
        SendEveryAttach = 2
    }
}
