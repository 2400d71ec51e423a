/*
 * Collection of GPSProfile objects; it adds nothing to ObjectCollectionBase.
 */
using System.Data.SqlClient;
using BelneLin.Common;

namespace CylaVan.Objects.Location
{
    public class GpsProfileCollection : ObjectCollectionBase<GPSProfile>
    {
    }
}
