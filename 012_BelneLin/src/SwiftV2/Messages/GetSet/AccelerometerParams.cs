/*
 * Keeps a set of accelerometer settings as nullable 32-bit slots in m_iParams, inherited from
 * SwiftVar32Params, with one slot per member of the private AccelerometerParamsNum enum. Each
 * public property reads or writes its own slot and converts between the stored uint and a typed
 * value: int, UInt16, a tone or flag enum, or a three-slot TiltRefOrientation. A null slot means
 * the value is not set, so getters return null and ToString skips it. SetDefault fills every slot
 * except the three tilt-orientation slots with fixed values. GetMask maps the inherited m_iGetMask
 * to AccelerometerParamsMask.
 */
using BelneLin.Common;
using System;
using System.Text;

namespace BelneLin.SwiftV2.Messages.GetSet
{
    public class AccelerometerParams : SwiftVar32Params, ISetDefault
    {
        /// <summary>
        /// Each member's numeric value is its slot index in m_iParams: TiltThreshold is 0 and the
        /// rest follow in order up to LoneWorkerTimeout at 22, which makes 23 slots. Inserting,
        /// removing or reordering a member moves the slot that every later property reads and
        /// writes.
        /// </summary>
        private enum AccelerometerParamsNum
        {
            TiltThreshold = 0,
            TiltRefOrientationX,
            TiltRefOrientationY,
            TiltRefOrientationZ,
            VibrationThreshold,
            AccelerometerFlags,
            ManDawnTimeout,
            NoMovementTimeout,
            ContinuousToneTimeout,
            ToneOffsetTimeout,
            RalrenexEmergencyTimeout,
            EmergencyTimeout,
            ManDawnMomentaryTone,
            NoMovementMomentaryTone,
            ContinuousTone,
            ToneOffset,
            CrashThreshold,
            CrashPreDetectTimeout,
            CrashPostDetectTimeout,
            EmergencyToneIdentifier,
            EmergencyToneRepeatTimeout,
            LoneWorkerMomentaryToneIdentifier,
            LoneWorkerTimeout
        }

        /// <summary>
        /// Creates an instance and leaves slot setup to the base constructor.
        /// </summary>
        public AccelerometerParams()
            : base()
        {
        }

        /// <summary>
        /// Passes the ActionMask through to the base constructor unchanged.
        /// </summary>
        public AccelerometerParams(ActionMask action)
            : base(action)
        {
        }

        /// <summary>
        /// Builds the instance from a byte buffer through the base constructor. offset is passed by
        /// reference, so the base code can move it past the bytes it consumes and the caller sees
        /// the new position.
        /// </summary>
        public AccelerometerParams(byte[] data, ref int offset)
            : base(data, ref offset)
        {
        }

        /// <summary>
        /// The slot stores a uint, and the getter casts it back to int. In the default unchecked
        /// context a negative value round-trips: setting -1 stores 4294967295, and reading returns
        /// -1 again.
        /// </summary>
        public int? TiltThreshold
        {
            get
            {
                if (m_iParams[(int)AccelerometerParamsNum.TiltThreshold] == null)
                    return null;
                else
                    return (int)m_iParams[(int)AccelerometerParamsNum.TiltThreshold];
            }
            // The explicit cast unwraps the nullable, so a value must be supplied; this setter
            // gives no way to clear the slot to null.
            set { m_iParams[(int)AccelerometerParamsNum.TiltThreshold] = (uint)value; }
        }

        /// <summary>
        /// The X, Y and Z axes live in three consecutive slots (1, 2 and 3). Each get builds a new
        /// object, so changing X on the returned instance does not write back to the slots.
        /// </summary>
        public TiltRefOrientation TiltRefOrientation
        {
            get
            {
                // The getter returns an orientation only when all three axis slots are set. If
                // even one axis is null, the whole property reads as null.
                if (m_iParams[(int)AccelerometerParamsNum.TiltRefOrientationX] != null &&
                    m_iParams[(int)AccelerometerParamsNum.TiltRefOrientationY] != null &&
                    m_iParams[(int)AccelerometerParamsNum.TiltRefOrientationZ] != null)
                    return new TiltRefOrientation((int)m_iParams[(int)AccelerometerParamsNum.TiltRefOrientationX],
                                                    (int)m_iParams[(int)AccelerometerParamsNum.TiltRefOrientationY],
                                                    (int)m_iParams[(int)AccelerometerParamsNum.TiltRefOrientationZ]);
                else
                    return null;
            }
            // The setter dereferences value, so it needs a non-null orientation. Each axis is cast
            // from int to uint, so a negative axis such as -5 is stored as 4294967291 and reads
            // back as -5.
            set
            {
                m_iParams[(int)AccelerometerParamsNum.TiltRefOrientationX] = (uint)value.X;
                m_iParams[(int)AccelerometerParamsNum.TiltRefOrientationY] = (uint)value.Y;
                m_iParams[(int)AccelerometerParamsNum.TiltRefOrientationZ] = (uint)value.Z;

            }
        }

        /// <summary>
        /// Uses the same int-through-uint storage as TiltThreshold, in slot 4.
        /// </summary>
        public int? VibrationThreshold
        {
            get
            {
                if (m_iParams[(int)AccelerometerParamsNum.VibrationThreshold] == null)
                    return null;
                else
                    return (int)m_iParams[(int)AccelerometerParamsNum.VibrationThreshold];
            }
            set { m_iParams[(int)AccelerometerParamsNum.VibrationThreshold] = (uint)value; }
        }

        /// <summary>
        /// Uses the same int-through-uint storage as TiltThreshold, in slot 16.
        /// </summary>
        public int? CrashThreshold
        {
            get
            {
                if (m_iParams[(int)AccelerometerParamsNum.CrashThreshold] == null)
                    return null;
                else
                    return (int)m_iParams[(int)AccelerometerParamsNum.CrashThreshold];
            }
            set { m_iParams[(int)AccelerometerParamsNum.CrashThreshold] = (uint)value; }
        }

        /// <summary>
        /// The getter narrows the stored uint to 16 bits. In the default unchecked context, a slot
        /// holding 70000 (for example, one filled from parsed data) reads as 4464 because the upper
        /// bits are dropped.
        /// </summary>
        public UInt16? ManDawnTimeout
        {
            get
            {
                if (m_iParams[(int)AccelerometerParamsNum.ManDawnTimeout] == null)
                    return null;
                else
                    return (UInt16)m_iParams[(int)AccelerometerParamsNum.ManDawnTimeout];
            }
            // A UInt16 always fits in uint, so the stored value is exact. The cast still unwraps
            // the nullable, so null cannot be assigned here.
            set { m_iParams[(int)AccelerometerParamsNum.ManDawnTimeout] = (uint)value; }
        }

        /// <summary>
        /// Follows the same 16-bit narrowing on read and non-null write as ManDawnTimeout, in slot
        /// 7.
        /// </summary>
        public UInt16? NoMovementTimeout
        {
            get
            {
                if (m_iParams[(int)AccelerometerParamsNum.NoMovementTimeout] == null)
                    return null;
                else
                    return (UInt16)m_iParams[(int)AccelerometerParamsNum.NoMovementTimeout];
            }
            set { m_iParams[(int)AccelerometerParamsNum.NoMovementTimeout] = (uint)value; }
        }

        /// <summary>
        /// Follows the same 16-bit pattern, in slot 17.
        /// </summary>
        public UInt16? CrashPreDetectTimeout
        {
            get
            {
                if (m_iParams[(int)AccelerometerParamsNum.CrashPreDetectTimeout] == null)
                    return null;
                else
                    return (UInt16)m_iParams[(int)AccelerometerParamsNum.CrashPreDetectTimeout];
            }
            set { m_iParams[(int)AccelerometerParamsNum.CrashPreDetectTimeout] = (uint)value; }
        }

        /// <summary>
        /// Follows the same 16-bit pattern, in slot 18.
        /// </summary>
        public UInt16? CrashPostDetectTimeout
        {
            get
            {
                if (m_iParams[(int)AccelerometerParamsNum.CrashPostDetectTimeout] == null)
                    return null;
                else
                    return (UInt16)m_iParams[(int)AccelerometerParamsNum.CrashPostDetectTimeout];
            }
            set { m_iParams[(int)AccelerometerParamsNum.CrashPostDetectTimeout] = (uint)value; }
        }

        /// <summary>
        /// Follows the same 16-bit pattern, in slot 8.
        /// </summary>
        public UInt16? ContinuousToneTimeout
        {
            get
            {
                if (m_iParams[(int)AccelerometerParamsNum.ContinuousToneTimeout] == null)
                    return null;
                else
                    return (UInt16)m_iParams[(int)AccelerometerParamsNum.ContinuousToneTimeout];
            }
            set { m_iParams[(int)AccelerometerParamsNum.ContinuousToneTimeout] = (uint)value; }
        }

        /// <summary>
        /// Follows the same 16-bit pattern, in slot 9.
        /// </summary>
        public UInt16? ToneOffsetTimeout
        {
            get
            {
                if (m_iParams[(int)AccelerometerParamsNum.ToneOffsetTimeout] == null)
                    return null;
                else
                    return (UInt16)m_iParams[(int)AccelerometerParamsNum.ToneOffsetTimeout];
            }
            set { m_iParams[(int)AccelerometerParamsNum.ToneOffsetTimeout] = (uint)value; }
        }

        /// <summary>
        /// Follows the same 16-bit pattern, in slot 10.
        /// </summary>
        public UInt16? RalrenexEmergencyTimeout
        {
            get
            {
                if (m_iParams[(int)AccelerometerParamsNum.RalrenexEmergencyTimeout] == null)
                    return null;
                else
                    return (UInt16)m_iParams[(int)AccelerometerParamsNum.RalrenexEmergencyTimeout];
            }
            set { m_iParams[(int)AccelerometerParamsNum.RalrenexEmergencyTimeout] = (uint)value; }
        }

        /// <summary>
        /// Follows the same 16-bit pattern, in slot 11.
        /// </summary>
        public UInt16? EmergencyTimeout
        {
            get
            {
                if (m_iParams[(int)AccelerometerParamsNum.EmergencyTimeout] == null)
                    return null;
                else
                    return (UInt16)m_iParams[(int)AccelerometerParamsNum.EmergencyTimeout];
            }
            set { m_iParams[(int)AccelerometerParamsNum.EmergencyTimeout] = (uint)value; }
        }

        /// <summary>
        /// Follows the same 16-bit pattern, in slot 15.
        /// </summary>
        public UInt16? ToneOffset
        {
            get
            {
                if (m_iParams[(int)AccelerometerParamsNum.ToneOffset] == null)
                    return null;
                else
                    return (UInt16)m_iParams[(int)AccelerometerParamsNum.ToneOffset];
            }
            set { m_iParams[(int)AccelerometerParamsNum.ToneOffset] = (uint)value; }
        }

        /// <summary>
        /// Follows the same 16-bit pattern, in slot 20.
        /// </summary>
        public UInt16? EmergencyToneRepeatTimeout
        {
            get
            {
                if (m_iParams[(int)AccelerometerParamsNum.EmergencyToneRepeatTimeout] == null)
                    return null;
                else
                    return (UInt16)m_iParams[(int)AccelerometerParamsNum.EmergencyToneRepeatTimeout];
            }
            set { m_iParams[(int)AccelerometerParamsNum.EmergencyToneRepeatTimeout] = (uint)value; }
        }

        /// <summary>
        /// The getter first narrows the slot to UInt16 and then converts it to the enum. Any stored
        /// bits above 16 are dropped before the enum value is formed, and a number with no named
        /// member still converts and simply prints as a number.
        /// </summary>
        public TMomentaryToneIdentifier? ManDawnMomentaryTone
        {
            get
            {
                if (m_iParams[(int)AccelerometerParamsNum.ManDawnMomentaryTone] == null)
                    return null;
                else
                    return (TMomentaryToneIdentifier)(UInt16)m_iParams[(int)AccelerometerParamsNum.ManDawnMomentaryTone];
            }
            // The inner (UInt16) cast unwraps the nullable enum, so a value must be supplied; only
            // the widened result is stored as uint?.
            set { m_iParams[(int)AccelerometerParamsNum.ManDawnMomentaryTone] = (uint?)(UInt16)value; }
        }

        /// <summary>
        /// Uses the same enum-through-UInt16 conversion as ManDawnMomentaryTone, in slot 13.
        /// </summary>
        public TMomentaryToneIdentifier? NoMovementMomentaryTone
        {
            get
            {
                if (m_iParams[(int)AccelerometerParamsNum.NoMovementMomentaryTone] == null)
                    return null;
                else
                    return (TMomentaryToneIdentifier)(UInt16)m_iParams[(int)AccelerometerParamsNum.NoMovementMomentaryTone];
            }
            set { m_iParams[(int)AccelerometerParamsNum.NoMovementMomentaryTone] = (uint?)(UInt16)value; }
        }

        /// <summary>
        /// Uses the same enum-through-UInt16 conversion, in slot 19.
        /// </summary>
        public TMomentaryToneIdentifier? EmergencyToneIdentifier
        {
            get
            {
                if (m_iParams[(int)AccelerometerParamsNum.EmergencyToneIdentifier] == null)
                    return null;
                else
                    return (TMomentaryToneIdentifier)(UInt16)m_iParams[(int)AccelerometerParamsNum.EmergencyToneIdentifier];
            }
            set { m_iParams[(int)AccelerometerParamsNum.EmergencyToneIdentifier] = (uint?)(UInt16)value; }
        }
        /// <summary>
        /// The getter narrows the slot to 16 bits like the other timeouts; the slot is index 22.
        /// </summary>
        public UInt16? LoneWorkerTimeout
        {
            get 
            {
                if (m_iParams[(int)AccelerometerParamsNum.LoneWorkerTimeout] == null)
                    return null;
                else
                    return (UInt16)m_iParams[(int)AccelerometerParamsNum.LoneWorkerTimeout];
            }
            // Unlike most setters here, this one accepts null and clears the slot, so the timeout
            // can be marked unset again.
            set { m_iParams[(int)AccelerometerParamsNum.LoneWorkerTimeout] = value == null ? (uint?)null : (uint?)value; }
        }
        /// <summary>
        /// The property name drops "Momentary", but it maps to the
        /// LoneWorkerMomentaryToneIdentifier slot, index 21.
        /// </summary>
        public TMomentaryToneIdentifier? LoneWorkerToneIdentifier
        {
            get
            {
                if (m_iParams[(int)AccelerometerParamsNum.LoneWorkerMomentaryToneIdentifier] == null)
                    return null;
                else
                    return (TMomentaryToneIdentifier)(UInt16)m_iParams[(int)AccelerometerParamsNum.LoneWorkerMomentaryToneIdentifier];
            }
            // A null value clears the slot. Otherwise the enum is narrowed to UInt16 and widened
            // to uint? for storage.
            set { m_iParams[(int)AccelerometerParamsNum.LoneWorkerMomentaryToneIdentifier] = value == null ? (uint?)null : (uint?)(UInt16)value; }
        }
        /// <summary>
        /// Uses the TContinuousToneIdentifier enum instead of the momentary-tone enum, with the
        /// same UInt16 narrowing, in slot 14.
        /// </summary>
        public TContinuousToneIdentifier? ContinuousTone
        {
            get
            {
                if (m_iParams[(int)AccelerometerParamsNum.ContinuousTone] == null)
                    return null;
                else
                    return (TContinuousToneIdentifier)(UInt16)m_iParams[(int)AccelerometerParamsNum.ContinuousTone];
            }
            // A null value clears the slot, as in the two lone-worker setters.
            set { m_iParams[(int)AccelerometerParamsNum.ContinuousTone] = value == null ? (uint?)null : (uint?)(UInt16)value; }
        }

        /// <summary>
        /// Reads the whole flags word from slot 5 as AccelerometerFlags after narrowing it to 16
        /// bits.
        /// </summary>
        public AccelerometerFlags? Flags
        {
            get
            {
                if (m_iParams[(int)AccelerometerParamsNum.AccelerometerFlags] == null)
                    return null;
                else
                    return (AccelerometerFlags)(UInt16)m_iParams[(int)AccelerometerParamsNum.AccelerometerFlags];
            }
            set { m_iParams[(int)AccelerometerParamsNum.AccelerometerFlags] = (uint?)(UInt16)value; }
        }

        /// <summary>
        /// Converts the inherited m_iGetMask directly to AccelerometerParamsMask without narrowing,
        /// and reads null when no mask is set.
        /// </summary>
        public AccelerometerParamsMask? GetMask
        {
            get
            {
                if (m_iGetMask == null)
                    return null;
                else
                    return (AccelerometerParamsMask)(uint)m_iGetMask;
            }
            // The cast unwraps the nullable, so assigning null here does not clear m_iGetMask.
            set { m_iGetMask = (uint)value; }
        }

        /// <summary>
        /// Writes only the properties that are set, each with two leading spaces and no other
        /// separator. For example, with only TiltThreshold 5 and Flags StartTilt set, the result is
        /// "  TiltThreshold: 5  Flags: StartTilt". The output order follows this method, not the
        /// slot order.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            if (TiltThreshold != null)
                sb.AppendFormat("  TiltThreshold: {0}", (int)TiltThreshold);
            // Uses TiltRefOrientation.ToString, so the three axes appear as "x, y, z".
            if (TiltRefOrientation != null)
                sb.AppendFormat("  TiltRefOrientation: {0}", TiltRefOrientation);
            if (VibrationThreshold != null)
                sb.AppendFormat("  VibrationThreshold: {0}", (int)VibrationThreshold);
            if (CrashThreshold != null)
                sb.AppendFormat("  CrashThreshold: {0}", (int)CrashThreshold);
            if (ManDawnTimeout != null)
                sb.AppendFormat("  ManDawnTimeout: {0}", (int)ManDawnTimeout);
            if (NoMovementTimeout != null)
                sb.AppendFormat("  NoMovementTimeout: {0}", (int)NoMovementTimeout);
            if (CrashPreDetectTimeout != null)
                sb.AppendFormat("  CrashPreDetectTimeout: {0}", (int)CrashPreDetectTimeout);
            if (CrashPostDetectTimeout != null)
                sb.AppendFormat("  CrashPostDetectTimeout: {0}", (int)CrashPostDetectTimeout);
            if (ContinuousToneTimeout != null)
                sb.AppendFormat("  ContinuousToneTimeout: {0}", (int)ContinuousToneTimeout);
            if (ToneOffsetTimeout != null)
                sb.AppendFormat("  ToneOffsetTimeout: {0}", (int)ToneOffsetTimeout);
            if (RalrenexEmergencyTimeout != null)
                sb.AppendFormat("  RalrenexEmergencyTimeout: {0}", (int)RalrenexEmergencyTimeout);
            if (EmergencyTimeout != null)
                sb.AppendFormat("  EmergencyTimeout: {0}", (int)EmergencyTimeout);
            if (ToneOffset != null)
                sb.AppendFormat("  ToneOffset: {0}", (int)ToneOffset);
            if (ManDawnMomentaryTone != null)
                sb.AppendFormat("  ManDawnMomentaryTone: {0}", ManDawnMomentaryTone.Value);
            if (NoMovementMomentaryTone != null)
                sb.AppendFormat("  NoMovementMomentaryTone: {0}", NoMovementMomentaryTone.Value);
            if (ContinuousTone != null)
                sb.AppendFormat("  ContinuousTone: {0}", ContinuousTone.Value);
            if (EmergencyToneIdentifier != null)
                sb.AppendFormat("  EmergencyToneIdentifier: {0}", EmergencyToneIdentifier.Value);
            if (EmergencyToneRepeatTimeout != null)
                sb.AppendFormat("  EmergencyToneRepeatTimeout: {0}", (int)EmergencyToneRepeatTimeout);
            if (LoneWorkerToneIdentifier != null)
                sb.AppendFormat("  LoneWorkerToneIdentifier: {0}", LoneWorkerToneIdentifier.Value);
            if (LoneWorkerTimeout != null)
                sb.AppendFormat("  LoneWorkerTimeout: {0}", (int)LoneWorkerTimeout);
            if (Flags != null)
                sb.AppendFormat("  Flags: {0}", Flags.Value);
            return sb.ToString();
        }

        /// <summary>
        /// Ignores mask and applies the full default set, exactly as the parameterless overload
        /// does.
        /// </summary>
        public void SetDefault(Enum mask)
        {
            SetDefault();
        }
        /// <summary>
        /// Assigns the listed values through the property setters, so each value goes through the
        /// same uint conversion as any other write. The three TiltRefOrientation slots are not
        /// touched and keep whatever they held before.
        /// </summary>
        public void SetDefault()
        {
            TiltThreshold = 102760448;
            VibrationThreshold = 105512956;
            CrashThreshold = 20736;
            CrashPreDetectTimeout = 10;
            CrashPostDetectTimeout = 15;
            ManDawnTimeout = 10;
            NoMovementTimeout = 30;
            ContinuousToneTimeout = 5;
            ToneOffsetTimeout = 5;
            RalrenexEmergencyTimeout = 10;
            EmergencyTimeout = 10;
            ToneOffset = 50;
            ManDawnMomentaryTone = TMomentaryToneIdentifier.PushToTalk_Start;
            NoMovementMomentaryTone = TMomentaryToneIdentifier.PushToTalk_Start;
            EmergencyToneIdentifier = TMomentaryToneIdentifier.Emergency_Start;
            LoneWorkerToneIdentifier = TMomentaryToneIdentifier.Emergency_Alarm;
            ContinuousTone = TContinuousToneIdentifier.Harptone;
            Flags = AccelerometerFlags.StartTilt;
            // A zero is stored as a set value, not as null, so the slot reads back as 0 and
            // ToString prints it.
            EmergencyToneRepeatTimeout = 0;
            LoneWorkerTimeout = 1800;
        }
    }
}
