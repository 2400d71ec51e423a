/*
 * Holds the runtime counters behind timer policies. These are when the timer was last reset,
 * whether the early notification was sent, when the device turned off, the distance travelled and
 * the last known position. Reset starts a new period from the current time, and Update copies the
 * counters from another instance of the same kind. Serialization writes these fields after the
 * dispatching data, with the position optional.
 */
using System.IO;
using GALVETIX.Map.Objects;
using GALVETIX.Time;

#pragma warning disable 414

namespace CylaVan.Objects.Policies
{
    public abstract class PolicyInfoTimerBase : PolicyInfoDispatchingBase
    {
        /// <summary>
        /// The reset time starts at construction time, so a new state object counts its timer from
        /// the moment it was created.
        /// </summary>
        private DateTimeEx m_resetTime = DateTimeEx.Now;
        private bool m_notified;
        private DateTimeEx m_turningOffTime = DateTimeEx.MinValue;
        private double m_passedDistance;
        private MapPoint m_prevGeoPoint;


        protected PolicyInfoTimerBase(int policyId)
            : base(policyId)
        {
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            writer.Write(m_resetTime);
            writer.Write(m_notified);
            writer.Write(m_turningOffTime);
            writer.Write(m_passedDistance);

            // A presence flag comes before the point, so a null position is written as just false.
            writer.Write(m_prevGeoPoint != null);
            m_prevGeoPoint?.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            m_resetTime = reader.ReadDateTimeEx(false);
            m_notified = reader.ReadBoolean();
            m_turningOffTime = reader.ReadDateTimeEx(false);
            m_passedDistance = reader.ReadDouble();
            // When the flag is false, the field is left as it was before the read.
            if (reader.ReadBoolean())
            {
                m_prevGeoPoint = new MapPoint();
                m_prevGeoPoint.Deserialize(reader);
            }
        }

        public override void Reset()
        {
            // The previous position is kept, so distance tracking can carry on from the last point
            // after a reset.
            base.Reset();
            m_resetTime = DateTimeEx.Now;
            m_notified = false;
            m_passedDistance = 0;
            m_turningOffTime = DateTimeEx.MinValue;
            // IsOfflineEvent is not serialized or copied by Update. Reset is the only place here
            // that sets it back to false.
            IsOfflineEvent = false;
        }

        public DateTimeEx ResetTime
        {
            get { return m_resetTime; }
            set { m_resetTime = value; }
        }

        public bool Notified
        {
            get { return m_notified; }
            set { m_notified = value; }
        }

        public DateTimeEx TurningOffTime
        {
            get { return m_turningOffTime; }
            set { m_turningOffTime = value; }
        }

        public double PassedDistance
        {
            get { return m_passedDistance; }
            set { m_passedDistance = value; }
        }

        public MapPoint PrevGeoPoint
        {
            get { return m_prevGeoPoint; }
            set { m_prevGeoPoint = value; }
        }

        public bool IsOfflineEvent { get; set; }

        public override void Update(PolicyInfoBase obj)
        {
            BeginUpdate();
            try
            {
                base.Update(obj);

                // When the other object is not a timer state, only the base activation flag is
                // copied. Otherwise the point reference is shared rather than cloned, and
                // IsOfflineEvent keeps its own value.
                if (obj is PolicyInfoTimerBase)
                {
                    PolicyInfoTimerBase item = obj as PolicyInfoTimerBase;
                    m_resetTime = item.m_resetTime;
                    m_notified = item.m_notified;
                    m_turningOffTime = item.m_turningOffTime;
                    m_passedDistance = item.m_passedDistance;
                    m_prevGeoPoint = item.m_prevGeoPoint;
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }
}
