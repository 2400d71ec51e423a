/*
 * Running state for the notification policy that adds no data of its own. Serialization defers to
 * the base class, and Update wraps the base copy in BeginUpdate and EndUpdate.
 */
namespace CylaVan.Objects.Policies.Notification
{
    using System.IO;

    /// <summary>
    /// Информационный класс текущей политики
    /// </summary>
    public class PolicyInfoNotification : PolicyInfoBase
    {
        public PolicyInfoNotification(int policyId) : base(policyId)
        {
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
        }

        public override void Update(PolicyInfoBase obj)
        {
            this.BeginUpdate();
            try
            {
                base.Update(obj);
            }
            finally
            {
                // Placed in finally so EndUpdate still runs if base.Update throws.
                this.EndUpdate();
            }
        }
    }
}
