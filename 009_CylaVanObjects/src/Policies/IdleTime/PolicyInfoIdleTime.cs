/*
 * Keeps the running state of an idle-time policy: when it was last reset and whether it has
 * already notified. Reset restarts the period at the current time. Update copies both values from
 * another instance, and Serialize and Deserialize store them after the base data.
 */
namespace CylaVan.Objects.Policies.IdleTime
{
    using System.IO;

    using GALVETIX.Time;

    /// <summary>
    /// Информационный класс текущей политики
    /// </summary>
    public class PolicyInfoIdleTime : PolicyInfoBase
    {
        private bool m_notified;
        /// <summary>
        /// Set when the instance is created, so a new instance counts from that moment until Reset,
        /// Update or Deserialize replaces the value.
        /// </summary>
        private DateTimeEx m_resetTime = DateTimeEx.Now;

        public PolicyInfoIdleTime(int policyId) : base(policyId)
        {
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);

            // Must match the order Deserialize reads: reset time, then the notified flag.
            writer.Write(this.m_resetTime);
            writer.Write(this.m_notified);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);

            this.m_resetTime = reader.ReadDateTimeEx();
            this.m_notified = reader.ReadBoolean();
        }

        public override void Reset()
        {
            base.Reset();

            this.m_resetTime = DateTimeEx.Now;
            this.m_notified = false;
        }

        public DateTimeEx ResetTime
        {
            get { return this.m_resetTime; }
            set { this.m_resetTime = value; }
        }

        public bool Notified
        {
            get { return m_notified; }
            set { m_notified = value; }
        }

        public override void Update(PolicyInfoBase obj)
        {
            this.BeginUpdate();
            try
            {
                base.Update(obj);
                // If obj is another info type, only the base fields are copied and both local
                // values stay unchanged.
                PolicyInfoIdleTime info = obj as PolicyInfoIdleTime;
                if (info != null)
                {
                    this.m_resetTime = info.m_resetTime;
                    this.m_notified = info.m_notified;
                }
            }
            finally
            {
                // Placed in finally so EndUpdate runs even when base.Update throws, which keeps
                // every BeginUpdate paired.
                this.EndUpdate();
            }
        }
    }
}
