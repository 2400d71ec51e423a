/*
 * Lists recipient kinds with explicit codes starting at 1, so the default value 0 matches no named
 * member.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CylaVan.WebConsole.WebObjects
{
    public enum RecipientType
    {
        RadioGroup = 1,
        Radio = 2,
        Dispatcher = 3,
        OnlineDispatchers = 4,
        DispatcherGroup = 5
    }
}
