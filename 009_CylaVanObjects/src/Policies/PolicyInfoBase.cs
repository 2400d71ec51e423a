/*
 * Gives each policy runtime state object a process-wide Id from a shared static counter and
 * records the ID of the descriptor it belongs to. It also tracks an Activated flag. Equality,
 * hashing and serialization rest on the Id. Derived state classes extend Serialize, Deserialize,
 * Update and Reset, calling the base first.
 */
using System.IO;
using GALVETIX.Lock;
using BelneLin.Common;

namespace CylaVan.Objects.Policies
{
    public abstract class PolicyInfoBase : BindableObject<PolicyInfoBase>
    {
        private static int m_nextId;

        private int m_id;
        private readonly int m_policyId;
        private bool m_activated;


        public PolicyInfoBase(int policyId)
        {
            m_policyId = policyId;
            // The type-wide lock keeps the increment and the read together, so concurrent
            // constructors get distinct Ids. The first Id handed out is 1.
            using (LockManager.Lock(typeof (PolicyInfoBase)))
            {
                m_nextId++;
                m_id = m_nextId;
            }
        }

        public int Id
        {
            get { return m_id; }
        }

        public int PolicyId
        {
            get { return m_policyId; }
        }

        public virtual void Reset()
        {
            m_activated = false;
        }

        public bool Activated
        {
            get { return m_activated; }
            set { m_activated = value; }
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.ActivePolicy; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            // PolicyId is not written. After reading, it comes from the constructor argument,
            // which is the descriptor's ID passed through CreatePolicyInfo.
            writer.Write(m_id);
            writer.Write(m_activated);
        }

        public override void Deserialize(BinaryReader reader)
        {
            // The stored Id replaces the one drawn at construction, and the static counter is not
            // moved to match it.
            m_id = reader.ReadInt32();
            m_activated = reader.ReadBoolean();
        }

        public override void Update(PolicyInfoBase obj)
        {
            BeginUpdate();
            try
            {
                // Only the activation flag is copied, and this object keeps its own Id.
                m_activated = obj.m_activated;
            }
            finally
            {
                EndUpdate();
            }
        }

        public override int GetHashCode()
        {
            return m_id.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj is PolicyInfoBase)
                return m_id == (obj as PolicyInfoBase).m_id;
            return base.Equals(obj);
        }
    }
}
