/*
 * Tells the server to mute or unmute dispatchers; the payload is a single boolean written as one
 * byte.
 */
using BelneLin.Network;
using System.IO;

namespace CylaVan.Objects.Commands.Voice
{
    public class MuteDispatchersRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.CmdMuteDispatchers;

        public bool Mute { get; set; }

        /// <summary>
        /// The parameterless form leaves Mute false until Deserialize sets it.
        /// </summary>
        public MuteDispatchersRequest() : base() { }
        public MuteDispatchersRequest(bool mute) : base() { Mute = mute; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(Mute);
        }

        public override void Deserialize(BinaryReader reader)
        {
            Mute = reader.ReadBoolean();
        }
    }
}
