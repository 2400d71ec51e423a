/*
 * Escalation notification of the Pause type that carries no data: version 0, a fixed description,
 * and empty serialize and deserialize bodies, so it adds no bytes of its own.
 */
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public class WaitingNotification : BaseEscalationNotification
    {
        public WaitingNotification() { }

        public WaitingNotification(BinaryReader reader)
            : base()
        {
            Deserialize(reader);
        }

        public override EscalationNotificationType NotificationType => EscalationNotificationType.Pause;

        public override string Description => "...";

        public override byte Version => 0;
        
        /// <summary>
        /// Always reports false; the setter discards any value assigned.
        /// </summary>
        public override bool WaitConfirmation { get { return false; } set{} }

        protected override void serialize(BinaryWriter writer)
        {
                    
        }

        protected override void deserialize(BinaryReader reader, byte version)
        {
            
        }

    }
}
