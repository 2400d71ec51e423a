using CylaVan.Objects.Location;
using CylaVan.Objects.Policies.Geofencing;
using BelneLin.Network;

namespace CylaVan.Objects.Policies.UserActivity
{
}
