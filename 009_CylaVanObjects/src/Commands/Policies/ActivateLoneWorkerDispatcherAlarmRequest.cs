/*
 * Request for the LoneWorkerDispatcherAlarm command. It has an empty payload, so only its command
 * identity is sent.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Policies
{
    public class ActivateLoneWorkerDispatcherAlarmRequest : RequestBase
    {
        public override CommandEnum Command { get { return CommandEnum.LoneWorkerDispatcherAlarm; } }
        public override void Serialize(BinaryWriter writer) { }
        public override void Deserialize(BinaryReader reader) { }
    }
}
