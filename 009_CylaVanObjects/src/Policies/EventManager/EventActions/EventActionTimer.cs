/*
 * Timer event action naming a policy id and a timer action. It is stored as a version byte
 * followed by two Int32 values, which is 9 bytes in all.
 */
using BelneLin.Helpers;
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public class EventActionTimer : EventAction
    {
        private const byte C_VERSION = 1;

        public int PolicyId { get; set; }
        public PolicyTimer.PolicyTimerAction TimerAction { get; set; }

        public EventActionTimer()
        {
        }

        public EventActionTimer(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public override ActionType EventType
        {
            get
            {
                return ActionType.Timer;
            }
        }

        protected override void deserialize(BinaryReader reader)
        {
            // Only version 1 exists, so the version is read to advance the stream but its value is
            // not checked.
            byte version = reader.ReadByte();
            PolicyId = reader.ReadInt32();
            TimerAction = (PolicyTimer.PolicyTimerAction)reader.ReadInt32();
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(PolicyId);
            // TimerAction is written as a 4-byte int, which matches the ReadInt32 in deserialize.
            writer.Write((int)TimerAction);
        }
    }
}
