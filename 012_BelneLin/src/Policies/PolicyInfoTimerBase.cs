/*
 * Adds timer and distance tracking to a policy record: a reset time, a notified flag, a
 * turning-off time, an accumulated distance and the last map point. This state moves in three
 * ways. It is written to and read from a binary stream after the base class's own fields. Reset
 * restores the starting values. Update copies the values from another timer policy inside a
 * BeginUpdate/EndUpdate bracket. Derived policies reach the state through plain get/set
 * properties.
 */
using BelneLin.Map;
using System;
using System.IO;

namespace BelneLin.Policies {
    public abstract class PolicyInfoTimerBase : PolicyInfoBase {
        /// <summary>
        /// Starts as the time the object was created; Reset sets it back to the current time.
        /// </summary>
        DateTime m_resetTime = DateTime.Now;
        bool m_notified;
        DateTime m_turningOffTime = DateTime.MinValue;   // 预警关闭的时间
        double m_passedDistance;
        MapPoint m_prevGeoPoint;

        /// <summary>
        /// After the base fields the layout is: reset ticks (Int64), notified (bool), turning-off
        /// ticks (Int64), distance (double), then a bool that says whether a map point follows.
        /// Deserialize must read in exactly this order.
        /// </summary>
        override public void Serialize(BinaryWriter writer) {
            base.Serialize(writer);

            writer.Write(this.m_resetTime.Ticks);
            writer.Write(this.m_notified);
            writer.Write(this.m_turningOffTime.Ticks);
            writer.Write(this.m_passedDistance);
            writer.Write(null != this.m_prevGeoPoint);
            if (null != this.m_prevGeoPoint) {
                this.m_prevGeoPoint.Serialize(writer);
            }
        }

        override public void Deserialize(BinaryReader reader) {
            base.Deserialize(reader);

            // Only the tick count is stored, so the restored DateTime has DateTimeKind.Unspecified
            // whatever kind was saved.
            this.m_resetTime = new DateTime(reader.ReadInt64());
            this.m_notified = reader.ReadBoolean();
            this.m_turningOffTime = new DateTime(reader.ReadInt64());
            this.m_passedDistance = reader.ReadDouble();
            // The presence flag written by Serialize decides whether a point body follows; reading
            // it out of step would misalign every later field.
            if (reader.ReadBoolean()) {
                this.m_prevGeoPoint = new MapPoint();
                this.m_prevGeoPoint.Deserialize(reader);
            }
        }

        /// <summary>
        /// Returns the timer to its starting state, with TurningOffTime back at MinValue;
        /// PrevGeoPoint is left as it is.
        /// </summary>
        public override void Reset() {
            base.Reset();
            this.ResetTime = DateTime.Now;
            this.Notified = false;
            this.TurningOffTime = DateTime.MinValue;
            this.PassedDistance = 0d;
        }

        public PolicyInfoTimerBase(int policyId)
            : base(policyId) {
        }

        public DateTime ResetTime {
            get { return this.m_resetTime; }
            set { this.m_resetTime = value; }
        }

        public bool Notified {
            get { return this.m_notified; }
            set { this.m_notified = value; }
        }

        public DateTime TurningOffTime {
            get { return this.m_turningOffTime; }
            set { this.m_turningOffTime = value; }
        }

        public double PassedDistance {
            get { return this.m_passedDistance; }
            set { this.m_passedDistance = value; }
        }

        public MapPoint PrevGeoPoint {
            get { return this.m_prevGeoPoint; }
            set { this.m_prevGeoPoint = value; }
        }

        /// <summary>
        /// The finally makes EndUpdate run even when base.Update throws, so the begin and end calls
        /// stay paired.
        /// </summary>
        public override void Update(PolicyInfoBase obj) {
            this.BeginUpdate();
            try {
                base.Update(obj);
                // A source that is not a timer policy updates only the base fields; the timer
                // state here is kept.
                if (obj is PolicyInfoTimerBase) {
                    PolicyInfoTimerBase other = obj as PolicyInfoTimerBase;
                    this.m_resetTime = other.m_resetTime;
                    this.m_notified = other.m_notified;
                    this.m_turningOffTime = other.m_turningOffTime;
                    this.m_passedDistance = other.m_passedDistance;
                    // Copies the reference, so both objects then share the same MapPoint instance.
                    this.m_prevGeoPoint = other.m_prevGeoPoint;
                }
            }
            finally {
                this.EndUpdate();
            }
        }
    }
}
