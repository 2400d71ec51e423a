using System.Drawing.Design;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
    /// <summary>
    /// Property-grid editor named on a call source's filter; the filter is edited through its own
    /// properties, so the editor opens no window of its own.
    /// </summary>
    public class DFilter : UITypeEditor
    {
    }
}
