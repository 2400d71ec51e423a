/*
 * Read-only view of action recipients: radio ids, radio group ids, and whether the sender is
 * included.
 */
using System.Collections.Generic;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public interface IActionRecipients
    {
        List<int> RadioRecipients { get; }
        List<int> RadioGroupsRecipients { get; }
        bool SenderAsRecipient { get; }
    }
}
