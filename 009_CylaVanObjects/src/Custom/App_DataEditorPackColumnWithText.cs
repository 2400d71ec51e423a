/*
 * Delegate that returns the street for a coordinate pair as a task. Its out flag is set when the
 * call returns, before the task completes.
 */
using System.Threading.Tasks;

namespace CylaVan.Objects.Custom
{
    public delegate Task<string> GetStreetDelegate(double lat, double lon, out bool isStatic);
}
