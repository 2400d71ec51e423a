/*
 * Request for AddBeaconsRange that carries a list of beacons. The list's wire format comes from
 * the Serialize and Deserialize extension methods called on it.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Beacons;
using BelneLin.Helpers;

namespace CylaVan.Objects.Commands.Beacons
{
    public class AddBeaconsRangeRequest : RequestBase
    {
        #region RequestBase Members
        public override BelneLin.Network.CommandEnum Command => BelneLin.Network.CommandEnum.AddBeaconsRange;
        #endregion

        /// <summary>
        /// This is a public field, not a property. The constructor copies the given sequence into
        /// this list rather than keeping the caller's collection.
        /// </summary>
        public List<Beacon> Beacons = new List<Beacon>();

        public AddBeaconsRangeRequest()
        {
        }

        public AddBeaconsRangeRequest(IEnumerable<Beacon> beacons)
        {
            Beacons.AddRange(beacons);
        }
        public override void Serialize(BinaryWriter writer)
        {
            Beacons.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            // Reads into the existing list, which the field initializer creates.
            Beacons.Deserialize(reader);
        }
    }
}
