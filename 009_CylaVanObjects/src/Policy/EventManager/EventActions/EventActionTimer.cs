/*
 * Describes a policy-timer action: the id of a policy and a PolicyTimerAction to apply to it. The
 * stored form is a version byte, the policy id, then the action as a 4-byte int rather than a
 * byte.
 */
using CylaVan.Objects.Policy.PolicyTimer;
using System.IO;

namespace CylaVan.Objects.Policy.EventManager.EventActions
{
    public class EventActionTimer : EventAction
    {
        private const byte C_VERSION = 1;


        public int PolicyId { get; set; }

        public PolicyTimerAction TimerAction { get; set; }


        public EventActionTimer() { }


        public EventActionTimer(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public override ActionType EventType
        {
            get { return ActionType.Timer; }
        }

        protected override void deserialize(BinaryReader reader)
        {
            // The version byte is skipped, and its value does not change the layout.
            reader.ReadByte();
            PolicyId = reader.ReadInt32();
            TimerAction = (PolicyTimerAction)reader.ReadInt32();
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(PolicyId);
            writer.Write((int)TimerAction);
        }
    }
}
