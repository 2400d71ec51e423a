using BelneLin.Network;
using System.IO;


namespace CylaVan.Objects.Commands.CrossPatch
{
    /// [CMD: GET_CROSSPATCHSESSIONS] 
    /// [DSC: Client to Server: Get crosspatch sessions request.]

    public class GetCrossPatchSessionsRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.GET_CROSSPATCHSESSIONS;

        /// <summary>
        /// No payload; the command is the whole request.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {

        }

        public override void Deserialize(BinaryReader reader)
        {

        }
    }
}
