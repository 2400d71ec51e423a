/*
 * Asks for the route of a radio user between two times, with flags for route optimization and GPS
 * correction plus a block of correction parameters. Serialize and Deserialize must stay in step
 * field by field: From, To, OptimizeRoute, Correct, the parameter block, then RadioUserId last on
 * the wire even though it comes first in the constructor.
 */
using System.IO;
using BelneLin.Network;
using GALVETIX.Time;
using CylaVan.Objects.Reports.Filters;

namespace CylaVan.Objects.Commands.Devices
{
    public class GetDevicesPathOfRadioUserRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.GetDevicesPathOfRadioUser;

        public int RadioUserId { get; set; }
        public DateTimeEx From { get; set; }
        public DateTimeEx To { get; set; }
        public bool OptimizeRoute { get; set; }
        public bool Correct { get; set; }
        public GPSCorrectParams CorrectParams { get; set; }

        public GetDevicesPathOfRadioUserRequest() { }

        public GetDevicesPathOfRadioUserRequest(int radioUserID, DateTimeEx from, DateTimeEx to, bool optimizeRoute, bool correct, GPSCorrectParams correctParams)
        {
            From = from;
            To = to;
            OptimizeRoute = optimizeRoute;
            Correct = correct;
            CorrectParams = correctParams;
            RadioUserId = radioUserID;
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(From);
            writer.Write(To);
            writer.Write(OptimizeRoute);
            writer.Write(Correct);
            // CorrectParams is dereferenced unconditionally, so it must be set even when Correct
            // is false; the parameterless constructor leaves it null.
            CorrectParams.Serialize(writer);

            writer.Write(RadioUserId);
        }

        public override void Deserialize(BinaryReader reader)
        {
            From = reader.ReadDateTimeEx(false);
            To = reader.ReadDateTimeEx(false);
            OptimizeRoute = reader.ReadBoolean();
            Correct = reader.ReadBoolean();
            // A fresh parameter object is created and then filled in place because
            // GPSCorrectParams is read through an instance method.
            CorrectParams = new GPSCorrectParams();
            CorrectParams.Deserialize(reader);

            RadioUserId = reader.ReadInt32();
        }
    }
}
