/*
 * Request to store one beacon's coordinates on a map. The wire order is the 16 guid bytes, then an
 * Int64 beacon id, then X, Y and Z, 48 bytes in all. This puts the guid before the id and uses a
 * wider id than BeaconLocation's stream layout, so the two layouts cannot be read with each
 * other's reader.
 */
using System;
using System.IO;

using BelneLin.Network;

namespace CylaVan.Objects.Commands.Beacons
{
    /// <summary>Запрос сохранения координат маячка на карте.</summary>
    public class SetBeaconLocationRequest : RequestBase
    {
        #region Public properties

        public override CommandEnum Command { get { return CommandEnum.SetBeaconLocation; } }
        #endregion
        public Guid MapGuid { get; set; }
        /// <summary>
        /// Int64 here, written and read as 8 bytes, whereas BeaconLocation.IDBeacon is an Int32.
        /// </summary>
        public Int64 BeaconID { get; set; }
        public Double X { get; set; }
        public Double Y { get; set; }
        public Double Z { get; set; }

        #region Constructor

        public SetBeaconLocationRequest() { }

        public SetBeaconLocationRequest(Guid mapGuid, Int64 IdBeacon, Double x, Double y, Double z)
        {
            MapGuid = mapGuid;
            BeaconID = IdBeacon;
            X = x;
            Y = y;
            Z = z;
        }

        #endregion

        #region Serialize and Deserialize

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(MapGuid.ToByteArray());
            writer.Write(BeaconID);            
            writer.Write(X);
            writer.Write(Y);
            writer.Write(Z);
        }

        public override void Deserialize(BinaryReader reader)
        {
            MapGuid = new Guid(reader.ReadBytes(16));
            BeaconID = reader.ReadInt64();            
            X = reader.ReadDouble();
            Y = reader.ReadDouble();
            Z = reader.ReadDouble();
        }
        #endregion
    }
}
