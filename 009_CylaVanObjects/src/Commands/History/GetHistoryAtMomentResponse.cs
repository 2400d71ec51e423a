/*
 * Response to GetHistoryAtMoment that carries a list of GPSInfo points. On the wire it is an Int32
 * count followed by each point's own serialization.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Map;
using BelneLin.Common;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.History
{
    public class GetHistoryAtMomentResponse : ResponseBase
    {
        public List<GPSInfo> GPSData { set; get; } = new List<GPSInfo>();

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(GPSData.Count);
            foreach (var ginfo in GPSData)
            {
                ginfo.Serialize(writer);
            }
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            var num = reader.ReadInt32();
            // A fresh list replaces any previous contents, so a reused instance does not pile up
            // points from earlier reads.
            GPSData = new List<GPSInfo>();
            for (var i = 0; i < num; i++)
            {
                // Each point is built by the shared factory from the reader, using the GPSInfo
                // object type. The writer side must therefore emit exactly what that factory
                // consumes for each point.
                GPSData.Add((GPSInfo)Factory.CreateObject(ObjectType.GPSInfo, reader));
            }
        }

    }

}
