using BelneLin.Network;
using System.IO;


namespace CylaVan.Objects.Commands.CrossPatch
{
    /// [CMD: GET_BINARYPATCH_MODES] 
    /// [DSC: Client to Server: Get binary patch modes request.]
    public class GetBinaryPatchModesRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.GET_BINARYPATCH_MODES;

        /// <summary>
        /// No payload; the command alone asks for the modes.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            
        }

        public override void Deserialize(BinaryReader reader)
        {
            
        }
    }
}
