/*
 * Holds a point in time as a UTC DateTime together with a stored UTC offset, a flag for clock
 * readings kept without a zone, an optional TimeZoneInfo for display, and a flag usually copied
 * from the static ServerMode when the value is built. Constructors and parsers turn DateTime,
 * DateTimeOffset, ticks or calendar parts into the UTC instant; the DateTime path reads
 * Unspecified kinds as machine-local and takes the machine zone's offset. Equality, hashing and
 * ordering look only at the UTC instant. Two views read the value back: LocalDateTime converts
 * through TimeZone or the machine zone and ignores Offset, while ServerDateTime shows the instant
 * at the stored Offset. Storage paths write ServerDateTime to SQL Server, UTC to other providers,
 * a round-trip "o" string for XML and a ten-byte record of ticks and packed offset to binary
 * streams.
 */
namespace GALVETIX.Time
{
    using System;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.ComponentModel;

    /// <summary>
    /// see http://msdn.microsoft.com/en-us/library/az4se3k1.aspx#Kind
    /// When a DateTime value is created by the .NET Framework, the resulting value is recorded in either local time (as defined by the DateTimeKind.Local enumeration member) or Coordinated Universal Time (UTC, as defined by the DateTimeKind.Utc enumeration member) depending on the method called to create that value. However, a DateTime value that results from a conversion between time zones, or from addition or subtraction with another DateTime value, can ambiguously represent either local time or UTC.
    /// 
    /// The local time zone defines the time zone in which a particular computer system is located and in which it operates.
    /// A time zone is a geographic region in which all locations share a common time. 
    /// Time zones are typically identified by a name and by the offset from UTC in their Standard Time and Daylight Saving Time. 
    /// Because the exact offset of a time zone from UTC may vary due to daylight saving time, the offset of each time zone from UTC is treated as a constant. 
    /// In addition, the beginning and end of daylight saving time vary by country.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [DebuggerDisplay("{LocalDateTime}")]
    [TypeConverter(typeof(DateTimeExConverter))]
    public struct DateTimeEx : IComparable, IConvertible, IFormattable, ISerializable, IComparable<DateTimeEx>, IEquatable<DateTimeEx>
    {
        /// <summary>
        /// Records whether Offset is to be kept as an absolute offset when binary data is read
        /// back. Serialize stores it in the top bit. Deserialize keeps the written minutes when
        /// this bit is set, or when the reading process is not in ServerMode. Constructors take the
        /// flag from ServerMode, except the copy branch of DateTimeEx(object), which takes the
        /// source's flag.
        /// </summary>
        private bool m_isServerOffset;
        /// <summary>
        /// Serialization format "yyyy-MM-ddTHH:mm:ssZ".
        /// </summary>
        public const string C_ISO_FORMAT = "yyyy-MM-ddTHH:mm:ssZ";
        public const string C_MAX_VALUE_STRING = "9999-12-31T23:59:59.9999999";

        /// <summary>
        /// Layout of the packed ushort written after the ticks. The low 13 bits hold the absolute
        /// offset in whole minutes (0 to 8191). The top bit is m_isServerOffset, the next marks a
        /// negative offset and the third marks IsUnspecified.
        /// </summary>
        private const ushort C_OFFSET_MODE_MASK = (ushort)0x8000; // 15-bit
        private const ushort C_OFFSET_NEGATIVE  = (ushort)0x4000; // 14-bit, 16384 
        private const ushort C_UNSPECIFIED      = (ushort)0x2000; // 13-bit, 8192
        /// <summary>
        /// Deserialize takes the complement of this mask to keep only the 13 minute bits, so the
        /// flags cannot leak into the offset value.
        /// </summary>
        private const ushort C_OFFSET_MASK      = (ushort)(C_OFFSET_MODE_MASK | C_OFFSET_NEGATIVE | C_UNSPECIFIED); // 1110 0000 0000 0000 = 57344


        /// <summary>
        /// Copies a DateTimeEx, converts a DateTime the same way DateTimeEx(DateTime) does, or
        /// takes a DateTimeOffset's instant and offset. Any other type throws InvalidCastException.
        /// A null argument matches no branch and fails on obj.GetType() with
        /// NullReferenceException.
        /// </summary>
        public DateTimeEx(object obj)
        {
            if (obj is DateTimeEx)
            {
                DateTimeEx dtex = (DateTimeEx)obj;
                UtcDateTime = dtex.UtcDateTime;
                Offset = dtex.Offset; 
                m_isServerOffset = dtex.m_isServerOffset;
                // The copy keeps Offset and both flags, but TimeZone is still reset to null at the
                // end of the constructor.
                IsUnspecified = dtex.IsUnspecified;
            }
            else if (obj is DateTime)
            {
                DateTime dt = (DateTime)obj;

                switch (dt.Kind)
                {
                    case DateTimeKind.Utc:
                        UtcDateTime = dt;
                        break;
                    case DateTimeKind.Unspecified:
                    case DateTimeKind.Local:
                        // Sentinels are mapped directly because ToUniversalTime shifts by the
                        // local offset. In a UTC+3 zone, DateTime.MaxValue would become 9999-12-31
                        // 20:59:59.9999999 UTC and would no longer match the MaxValue checks in
                        // GetLocalTime, ServerDateTime and ToString.
                        if (dt == DateTime.MinValue)
                        {
                            UtcDateTime = MinValue.UtcDateTime;
                        }
                        else if (dt == DateTime.MaxValue)
                        {
                            UtcDateTime = MaxValue.UtcDateTime;
                        }
                        else
                        {
                            // An Unspecified value is converted as if it were machine-local time,
                            // so a kindless 12:00 read in a UTC+2 zone is stored as 10:00 UTC.
                            UtcDateTime = dt.ToUniversalTime();
                        }
                        break;
                    default:
                        throw new Exception("DateTimeKind is not supported");
                }

                // Offset is the machine zone's offset at that instant, even when dt was already
                // UTC. Across a daylight saving change, two values from the same zone can
                // therefore carry different offsets.
                Offset = TimeZoneInfo.Local.GetUtcOffset(UtcDateTime);
                m_isServerOffset = ServerMode;
                IsUnspecified = false;
            }
            else if (obj is DateTimeOffset)
            {
                // The DateTimeOffset's own offset is kept, while m_isServerOffset still comes from
                // ServerMode.
                DateTimeOffset dto = (DateTimeOffset)obj;
                UtcDateTime = dto.UtcDateTime;
                Offset = dto.Offset;
                m_isServerOffset = ServerMode;
                IsUnspecified = false;
            }
            else
            {
                throw new InvalidCastException(String.Format("Not allowed to convert {0} to {1}", obj.GetType(), "DateTimeEx"));
            }

            // Constructors leave TimeZone null; callers set it afterwards to steer LocalDateTime.
            TimeZone = null;
        }

        /// <summary>
        /// Main conversion from DateTime. It is reached by the parsers, the explicit cast, the
        /// year/month/day overloads and, through DateTimeEx(DateTime, TimeSpan), the Add methods.
        /// </summary>
        public DateTimeEx(DateTime dt)
        {
            switch (dt.Kind)
            {
                case DateTimeKind.Utc:
                    UtcDateTime = dt;
                    break;
                case DateTimeKind.Unspecified:
                case DateTimeKind.Local:
                    // Same sentinel mapping as in DateTimeEx(object). MinValue and MaxValue are
                    // built from Utc-kind values, so their own construction takes the Utc branch
                    // and never comes back here.
                    if (dt == DateTime.MinValue)
                    {
                        UtcDateTime = MinValue.UtcDateTime;
                    }
                    else if (dt == DateTime.MaxValue)
                    {
                        UtcDateTime = MaxValue.UtcDateTime;
                    }
                    else
                    {
                        UtcDateTime = dt.ToUniversalTime();
                    }
                    break;
                default:
                    throw new Exception("DateTimeKind is not supported");
            }
            
            Offset = TimeZoneInfo.Local.GetUtcOffset(UtcDateTime);
            m_isServerOffset = ServerMode;
            IsUnspecified = false;
            TimeZone = null;
        }

        /// <summary>
        /// Позволяет перепредставить исходное время в заданном поясе.
        /// </summary>
        public DateTimeEx(DateTime dt, TimeSpan offset) : this(dt)
        {
            // Only Offset is replaced. UtcDateTime still comes from dt according to its Kind, so a
            // Local dt is converted through the machine zone, not through offset. Example: dt
            // 12:00 Local on a UTC+1 machine with offset +5h gives UtcDateTime 11:00 and
            // ServerDateTime 16:00+05:00.
            Offset = offset;
        }

        /// <summary>
        /// dto.UtcDateTime has Kind Utc, so both the instant and the offset of dto are kept
        /// exactly.
        /// </summary>
        public DateTimeEx(DateTimeOffset dto) : this(dto.UtcDateTime, dto.Offset) { }

        /// <summary>
        /// For DateTimeExKind.Unspecified, the ticks are taken as the clock reading itself. They
        /// are stored unconverted as UtcDateTime with Offset zero, and GetLocalTime later relabels
        /// them as Local without conversion. Other kinds pass through convertKind and
        /// ToUniversalTime.
        /// </summary>
        public DateTimeEx(long ticks, DateTimeExKind kind)
        {
            IsUnspecified = kind == DateTimeExKind.Unspecified;
            UtcDateTime = new DateTime(ticks, convertKind(kind)).ToUniversalTime();
            Offset = IsUnspecified ? TimeSpan.Zero : TimeZoneInfo.Local.GetUtcOffset(UtcDateTime);
            m_isServerOffset = ServerMode;
            TimeZone = null;
        }

        /// <summary>A clock reading without a kind, read as machine-local time, as DateTimeEx(DateTime) does.</summary>
        public DateTimeEx(int year, int month, int day) : this(new DateTime(year, month, day)) { }

        public DateTimeEx(int year, int month, int day, int hour, int minute, int second) : this(new DateTime(year, month, day, hour, minute, second)) { }

        /// <summary>
        /// Midnight of the given day in the given kind. As with the ticks overload, Unspecified
        /// keeps the clock reading and a zero Offset.
        /// </summary>
        public DateTimeEx(int year, int month, int day, DateTimeExKind kind)
        {
            IsUnspecified = kind == DateTimeExKind.Unspecified;
            UtcDateTime = new DateTime(year, month, day, 0, 0, 0, convertKind(kind)).ToUniversalTime();
            Offset = IsUnspecified ? TimeSpan.Zero : TimeZoneInfo.Local.GetUtcOffset(UtcDateTime);
            m_isServerOffset = ServerMode;
            TimeZone = null;
        }

        public DateTimeEx(int year, int month, int day, int hour, int minute, int second, int millisecond, DateTimeExKind kind)
        {
            IsUnspecified = kind == DateTimeExKind.Unspecified;
            UtcDateTime = new DateTime(year, month, day, hour, minute, second, millisecond, convertKind(kind)).ToUniversalTime();
            Offset = IsUnspecified ? TimeSpan.Zero : TimeZoneInfo.Local.GetUtcOffset(UtcDateTime);
            m_isServerOffset = ServerMode;
            TimeZone = null;
        }

        public DateTimeEx(int year, int month, int day, int hour, int minute, int second, DateTimeExKind kind)
        {
            IsUnspecified = kind == DateTimeExKind.Unspecified;
            UtcDateTime = new DateTime(year, month, day, hour, minute, second, convertKind(kind)).ToUniversalTime();
            Offset = IsUnspecified ? TimeSpan.Zero : TimeZoneInfo.Local.GetUtcOffset(UtcDateTime);
            m_isServerOffset = ServerMode;
            TimeZone = null;
        }

        public DateTimeEx(int year, int month, int day, int hour, int minute, DateTimeExKind kind)
        {
            IsUnspecified = kind == DateTimeExKind.Unspecified;
            UtcDateTime = new DateTime(year, month, day, hour, minute, 0, convertKind(kind)).ToUniversalTime();
            Offset = IsUnspecified ? TimeSpan.Zero : TimeZoneInfo.Local.GetUtcOffset(UtcDateTime);
            m_isServerOffset = ServerMode;
            TimeZone = null;
        }

        /// <summary>
        /// Counterpart of GetObjectData. Only the UtcDateTime entry is read, so Offset is
        /// recomputed from the reading machine's zone, IsUnspecified is false and TimeZone is null,
        /// whatever the written value held. A stream without that entry throws
        /// SerializationException.
        /// </summary>
        private DateTimeEx(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");
            // Placeholder values, replaced when the UtcDateTime entry is found.
            UtcDateTime = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);
            Offset = TimeZoneInfo.Local.GetUtcOffset(UtcDateTime);
            bool isSetup = false;
            var enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (enumerator.Name == "UtcDateTime")
                {
                    // Convert.ToDateTime with the invariant culture also accepts a string entry; a
                    // boxed DateTime passes through with its own Kind.
                    UtcDateTime = Convert.ToDateTime(enumerator.Value, CultureInfo.InvariantCulture);
                    Offset = TimeZoneInfo.Local.GetUtcOffset(UtcDateTime);
                    isSetup = true;
                }
            }

            if (!isSetup)
            {
                throw new SerializationException();
            }

            m_isServerOffset = ServerMode;
            IsUnspecified = false;
            TimeZone = null;
        }

        /// <summary>
        /// Offset is used by ServerDateTime, the binary and SQL Server writers and the Add methods,
        /// but LocalDateTime does not read it.
        /// </summary>
        public TimeSpan Offset { get; private set; }
        /// <summary>
        /// The instant on which equality, hashing and ordering are based.
        /// </summary>
        public DateTime UtcDateTime { get; }

        /// <summary>
        /// Server recommended data representation
        /// </summary>
        public DateTimeOffset ServerDateTime
        {
            get 
            {
                // The sentinel checks go through LocalDateTime, which returns DateTime.MinValue or
                // MaxValue unchanged when UtcDateTime is one of them. Returning DateTimeOffset's
                // own sentinels keeps ToOffset from having to move those extremes by Offset.
                if (LocalDateTime == DateTime.MaxValue)
                {
                    return DateTimeOffset.MaxValue;
                }
                else if (LocalDateTime == DateTime.MinValue)
                {
                    return DateTimeOffset.MinValue;
                }

                // The UTC instant shown at the stored Offset.
                return new DateTimeOffset(UtcDateTime).ToOffset(Offset); 
            }
        }

        /// <summary>
        /// Client local date time (time zone is taken into account)
        /// </summary>
        public DateTime LocalDateTime
        {
            // Uses TimeZone when it is set, otherwise the machine zone; Offset plays no part.
            get { return GetLocalTime(TimeZone); }
        }

        public TimeSpan UtcTime
        {
            // Time of day on the UTC clock. For example, 23:15 UTC gives 23:15:00 even where the
            // local date is already the next day.
            get { return UtcDateTime - UtcDateTime.Date; }
        }

        public TimeSpan LocalTime
        {
            // Time of day on the LocalDateTime clock, so it follows TimeZone when that is set.
            get { return LocalDateTime - LocalDateTime.Date; }
        }

        public TimeSpan ServerTime
        {
            get { return ServerDateTime - ServerDateTime.Date; }
        }

        /// <summary>
        /// Display zone read by LocalDateTime and GetCurrentTimeZoneAbbreviation. Constructors
        /// reset it, and none of the serializers store it.
        /// </summary>
        public TimeZoneInfo TimeZone { get; set; }
        /// <summary>
        /// Ticks of the local clock reading, not of the instant; TicksUtc gives the instant's
        /// ticks.
        /// </summary>
        public long Ticks { get { return LocalDateTime.Ticks; } }
        public long TicksUtc { get { return UtcDateTime.Ticks; } }
        public bool IsUnspecified { get; private set; }
        /// <summary>
        /// Read by constructors into m_isServerOffset, and by Deserialize(BinaryReader) to decide
        /// whether a stored offset is replaced by the machine's offset.
        /// </summary>
        public static bool ServerMode { get; set; } // serialization setting

        /// <summary>
        /// DateTime.UtcNow has Kind Utc, so no zone conversion happens on construction.
        /// </summary>
        public static DateTimeEx Now { get { return new DateTimeEx(DateTime.UtcNow); } }

        public static DateTimeEx MinValue
        {
            // Built from a Utc-kind DateTime so the constructor takes its Utc branch. Offset is
            // the machine offset at that instant.
            get { return new DateTimeEx(DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc)); }
        }

        // MaxValue.UtcDateTime == 31.12.9999 23:59:59.9999999, which is not allowed in ToLocalTime()
        public static DateTimeEx MaxValue
        {
            get { return new DateTimeEx(DateTime.SpecifyKind(DateTime.MaxValue, DateTimeKind.Utc)); }
        }

        /// <summary>
        /// LocalDateTime.Date keeps Kind Local, so local midnight is converted back to its UTC
        /// instant. On a UTC+3 machine, UtcDateTime reads 21:00 of the previous day.
        /// </summary>
        public static DateTimeEx Today { get { return new DateTimeEx(Now.LocalDateTime.Date); } } // midnight local
        public static DateTimeEx UtcToday { get { return new DateTimeEx(Now.UtcDateTime.Date); } } // midnight utc

        // https://msdn.microsoft.com/en-us/library/system.datetime.daysinmonth.aspx
        public static int DaysInMonth(int year, int month)
        {
            return DateTime.DaysInMonth(year, month);
        }

        public static DateTime SpecifyKind(DateTime value, DateTimeKind kind)
        {
            return DateTime.SpecifyKind(value, kind);
        }

        public static DateTimeEx Parse(String value)
        {
            // DateTime.Parse gives Kind Unspecified for text without zone information, which the
            // constructor reads as machine-local. Text with an offset or a Z comes back as Local
            // and is converted to the same instant.
            return new DateTimeEx(DateTime.Parse(value));
        }

        public static DateTimeEx Parse(String value, IFormatProvider provider)
        {
            return new DateTimeEx(DateTime.Parse(value, provider));
        }

        public static bool TryParse(String value, out DateTimeEx dt)
        {
            DateTime date;
            // dt is MinValue whenever the parse fails.
            dt = MinValue;

            bool res = DateTime.TryParse(value, out date);

            if (res)
            {
                dt = new DateTimeEx(date);
            }

            return res;
        }

        public static bool TryParse(String value, IFormatProvider provider, DateTimeStyles styles, out DateTimeEx dt)
        {
            DateTime date;
            dt = MinValue;

            bool res = DateTime.TryParse(value, provider, styles, out date);

            if (res)
            {
                dt = new DateTimeEx(date);
            }

            return res;
        }

        public static bool TryParseExact(String value, String format, IFormatProvider provider, DateTimeStyles styles, out DateTimeEx dt)
        {
            DateTime date;
            dt = MinValue;

            bool res = DateTime.TryParseExact(value, format, provider, styles, out date);

            if (res)
            {
                dt = new DateTimeEx(date);
            }

            return res;
        }

        /// <summary>
        /// Parses the string as a time of the given kind.
        /// </summary>
        public static bool TryParseExact(String value, String format, IFormatProvider provider, DateTimeStyles styles, DateTimeExKind kind, out DateTimeEx dt)
        {
            DateTime date;
            dt = MinValue;

            bool res = DateTime.TryParseExact(value, format, provider, styles, out date);

            // Whatever Kind the parse produced is replaced. Utc keeps the clock reading as UTC;
            // every other DateTimeExKind, Unspecified included, reads it as machine-local, so this
            // overload's result does not have IsUnspecified set.
            date = DateTime.SpecifyKind(date, kind == DateTimeExKind.Utc ? DateTimeKind.Utc : DateTimeKind.Local);

            if (res)
            {
                dt = new DateTimeEx(date);
            }

            return res;
        }

        /// <summary>
        /// Converts a binary DateTime value to an equivalent date and time value.
        /// http://msdn.microsoft.com/en-us/library/system.datetime.tobinary.aspx
        /// </summary>
        public static DateTimeEx FromBinary(long data)
        {
            // DateTime.FromBinary restores the Kind encoded by ToBinary; a Local value is adjusted
            // to this machine's zone before the constructor converts it to UTC. Data produced by
            // this type's ToBinary carries Kind Utc.
            return new DateTimeEx(DateTime.FromBinary(data));
        }

        /// <summary>
        /// Treats the UTC time of <paramref name="date"/> as a local time.
        /// LocalDateTime is set to <paramref name="date"/>.UtcDateTime.
        /// IsUnspecified is set to false
        /// </summary>
        public static DateTimeEx SpecifyUtcAsLocal(DateTimeEx date)
        {
            return new DateTimeEx(DateTime.SpecifyKind(date.UtcDateTime, DateTimeKind.Local));
        }

        private static DateTimeKind convertKind(DateTimeExKind kind)
        {
            // Unspecified maps to Utc so the given clock reading becomes UtcDateTime unchanged.
            // Any kind other than Utc and Unspecified is read as Local.
            return (kind == DateTimeExKind.Utc || kind == DateTimeExKind.Unspecified) ? DateTimeKind.Utc : DateTimeKind.Local;
        }

        public override bool Equals(object obj)
        {
            if (obj is DateTimeEx)
            {
                var arg = (DateTimeEx)obj;
                // Only the instant counts: values with the same UtcDateTime but different Offset,
                // TimeZone or flags are equal, and GetHashCode agrees with this.
                return UtcDateTime.Equals(arg.UtcDateTime);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return UtcDateTime.GetHashCode();
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            // Only the instant is written; the SerializationInfo constructor rebuilds the rest
            // from the reading machine.
            info.AddValue("UtcDateTime", UtcDateTime);
        }

        public override string ToString()
        {
            // "G" with the current culture, through ToString(String).
            return ToString("G");
        }

        //------------------------
        /// <summary>
        /// Гарантирует, что время представлено в заданной зоне,
        /// конвертирует если требуется.
        /// </summary>
        public DateTime GetLocalTime(TimeZoneInfo timeZone)
        {
            // Sentinels are returned as plain DateTime.MinValue and MaxValue, so no zone
            // conversion can move them.
            if (UtcDateTime == DateTime.MinValue)
            {
                return DateTime.MinValue;
            }
            else if (UtcDateTime == DateTime.MaxValue)
            {
                return DateTime.MaxValue;
            }

            // An unspecified value holds its clock reading in UtcDateTime, so it is only relabeled
            // Local, not converted.
            if (IsUnspecified)
            {
                return DateTime.SpecifyKind(UtcDateTime, DateTimeKind.Local);
            }

            if (timeZone != null)
            {
                // TimeZoneInfo.ConvertTime applies that zone's daylight saving rules for this
                // instant.
                return TimeZoneInfo.ConvertTime(UtcDateTime, timeZone);
            }
            else
            {
                return UtcDateTime.ToLocalTime();
            }
        }

        /// <summary>
        /// Results in new objects.
        /// </summary>
        public DateTimeEx AddTicks(long value) { return new DateTimeEx(UtcDateTime.AddTicks(value), Offset); }

        /// <summary>
        /// Each Add method shifts the UTC instant and keeps Offset through DateTimeEx(DateTime,
        /// TimeSpan). IsUnspecified and TimeZone are not carried over, and m_isServerOffset comes
        /// from ServerMode. AddMonths and AddYears step the UTC calendar date, so when the local
        /// date differs from the UTC date the step follows the UTC one.
        /// </summary>
        public DateTimeEx Add(TimeSpan value) { return new DateTimeEx(UtcDateTime.Add(value), Offset); }
        public DateTimeEx AddYears(int value) { return new DateTimeEx(UtcDateTime.AddYears(value), Offset); }
        public DateTimeEx AddMonths(int value) { return new DateTimeEx(UtcDateTime.AddMonths(value), Offset); }
        public DateTimeEx AddDays(double value) { return new DateTimeEx(UtcDateTime.AddDays(value), Offset); }
        public DateTimeEx AddHours(double value) { return new DateTimeEx(UtcDateTime.AddHours(value), Offset); }
        public DateTimeEx AddMinutes(double value) { return new DateTimeEx(UtcDateTime.AddMinutes(value), Offset); }
        public DateTimeEx AddSeconds(double value) { return new DateTimeEx(UtcDateTime.AddSeconds(value), Offset); }
        public DateTimeEx AddMilliseconds(double value) { return new DateTimeEx(UtcDateTime.AddMilliseconds(value), Offset); }
        public DateTimeEx Subtract(TimeSpan value) { return new DateTimeEx(UtcDateTime.Subtract(value), Offset); }
        /// <summary>
        /// Difference of instants, independent of Offset and TimeZone.
        /// </summary>
        public TimeSpan Subtract(DateTimeEx value) { return UtcDateTime.Subtract(value.UtcDateTime); }
        /// <summary>
        /// A Utc argument is subtracted from the instant. Local or Unspecified arguments are
        /// subtracted from LocalDateTime, which follows TimeZone when set. The minus operator with
        /// a DateTime instead converts non-Utc values through the machine zone.
        /// </summary>
        public TimeSpan Subtract(DateTime value) { return value.Kind == DateTimeKind.Utc ? UtcDateTime.Subtract(value) : LocalDateTime.Subtract(value); }
        /// <summary>
        /// The short and long date and time strings all use LocalDateTime and the current culture.
        /// </summary>
        public string ToShortDateString() { return LocalDateTime.ToShortDateString(); }
        public string ToShortTimeString() { return LocalDateTime.ToShortTimeString(); }
        public string ToLongDateString() { return LocalDateTime.ToLongDateString(); }
        public string ToLongTimeString() { return LocalDateTime.ToLongTimeString(); }
        /// <summary>
        /// Whole seconds of the UTC instant, formatted with the current culture. The fraction is
        /// dropped, and T and Z appear as literal characters.
        /// </summary>
        public string ToIso() { return UtcDateTime.ToString(C_ISO_FORMAT); }

        //------------------------
        // http://msdn.microsoft.com/en-us/library/system.datetime.tobinary.aspx Returns: A 64-bit signed integer that encodes the Kind and Ticks properties.
        public long ToBinary() { return UtcDateTime.ToBinary(); }

        //------------------------
        // Operators
        //------------------------

        public static implicit operator DateTime(DateTimeEx d) { return d.LocalDateTime; }
        public static explicit operator DateTimeEx(DateTime b) { return new DateTimeEx(b); }

        /// <summary>
        /// Implicit conversion to DateTimeOffset keeps Offset through ServerDateTime, while
        /// conversion to DateTime yields LocalDateTime and so follows TimeZone or the machine zone
        /// instead.
        /// </summary>
        public static implicit operator DateTimeOffset(DateTimeEx d) { return d.ServerDateTime; }
        public static explicit operator DateTimeEx(DateTimeOffset b) { return new DateTimeEx(b); }


        // arithmetics operators

        public static DateTimeEx operator +(DateTimeEx d, TimeSpan t)
        {
            // Uses the one-argument constructor, so unlike Add(TimeSpan) the result's Offset is
            // recomputed from the machine zone at the new instant. The same holds for the minus
            // operator below.
            return new DateTimeEx(d.UtcDateTime.Add(t));
        }

        public static DateTimeEx operator -(DateTimeEx d, TimeSpan t)
        {
            return new DateTimeEx(d.UtcDateTime.Subtract(t));
        }

        public static TimeSpan operator -(DateTimeEx d1, DateTimeEx d2)
        {
            return d1.UtcDateTime - d2.UtcDateTime;
        }

        public static TimeSpan operator -(DateTimeEx d1, DateTime d2)
        {
            // A non-Utc DateTime, Unspecified included, is converted through the machine zone,
            // ignoring TimeZone.
            return d2.Kind == DateTimeKind.Utc ? d1.UtcDateTime - d2 : d1.UtcDateTime - d2.ToUniversalTime();
        }

        // comparison operators
        public static bool operator ==(DateTimeEx d1, DateTimeEx d2) { return d1.UtcDateTime == d2.UtcDateTime; }
        public static bool operator !=(DateTimeEx d1, DateTimeEx d2) { return d1.UtcDateTime != d2.UtcDateTime; }
        public static bool operator <(DateTimeEx t1, DateTimeEx t2) { return t1.UtcDateTime < t2.UtcDateTime; }
        public static bool operator <=(DateTimeEx t1, DateTimeEx t2) { return t1.UtcDateTime <= t2.UtcDateTime; }
        public static bool operator >(DateTimeEx t1, DateTimeEx t2) { return t1.UtcDateTime > t2.UtcDateTime; }
        public static bool operator >=(DateTimeEx t1, DateTimeEx t2) { return t1.UtcDateTime >= t2.UtcDateTime; }

        /// <summary>
        /// DateTime operands go through convertDateTimeToCompareEx, where Unspecified counts as
        /// UTC. The DateTime constructor, by contrast, reads Unspecified as local.
        /// </summary>
        public static bool operator ==(DateTimeEx d1, DateTime d2) { return d1.UtcDateTime == convertDateTimeToCompareEx(d2); }
        public static bool operator !=(DateTimeEx d1, DateTime d2) { return d1 != convertDateTimeToCompareEx(d2); }
        public static bool operator <(DateTimeEx t1, DateTime t2) { return t1 < convertDateTimeToCompareEx(t2); }
        public static bool operator <=(DateTimeEx t1, DateTime t2) { return t1 <= convertDateTimeToCompareEx(t2); }
        public static bool operator >(DateTimeEx t1, DateTime t2) { return t1 > convertDateTimeToCompareEx(t2); }
        public static bool operator >=(DateTimeEx t1, DateTime t2) { return t1 >= convertDateTimeToCompareEx(t2); }

        public static bool operator ==(DateTime d1, DateTimeEx d2) { return d2 == convertDateTimeToCompareEx(d1); }
        public static bool operator !=(DateTime d1, DateTimeEx d2) { return d2 != convertDateTimeToCompareEx(d1); }
        public static bool operator <(DateTime t1, DateTimeEx t2) { return convertDateTimeToCompareEx(t1) < t2; }
        public static bool operator <=(DateTime t1, DateTimeEx t2) { return convertDateTimeToCompareEx(t1) <= t2; }
        public static bool operator >(DateTime t1, DateTimeEx t2) { return convertDateTimeToCompareEx(t1) > t2; }
        public static bool operator >=(DateTime t1, DateTimeEx t2) { return convertDateTimeToCompareEx(t1) >= t2; }

        //------------------------

        private static DateTimeEx convertDateTimeToCompareEx(DateTime dt)
        {
            // Local values are converted to UTC; Utc and Unspecified values are relabeled Utc with
            // their clock reading unchanged. Example: an Unspecified 12:00 compares equal to a
            // value whose UtcDateTime is 12:00, whatever the machine zone.
            return (DateTimeEx)(dt.Kind == DateTimeKind.Local ? dt.ToUniversalTime() : SpecifyKind(dt, DateTimeKind.Utc));
        }

        /// <summary>
        /// Reuses the local clock reading, through TimeZone when set, as a UTC reading truncated to
        /// whole seconds. Example: local 14:30:15.5 at UTC+3 (UTC 11:30:15.5) becomes UTC 14:30:15.
        /// </summary>
        public DateTimeEx MakeLocalAsUtc()
        {
            DateTime ld = LocalDateTime;
            return new DateTimeEx(ld.Year, ld.Month, ld.Day, ld.Hour, ld.Minute, ld.Second, DateTimeExKind.Utc);
        }

        /// <summary>
        /// The UTC clock reading, truncated to whole seconds, is read as machine-local time,
        /// ignoring TimeZone. Example: UTC 11:30:15 on a UTC+3 machine becomes local 11:30:15,
        /// which is UTC 08:30:15.
        /// </summary>
        public DateTimeEx MakeUtcAsLocal()
        {
            return new DateTimeEx(UtcDateTime.Year, UtcDateTime.Month, UtcDateTime.Day, UtcDateTime.Hour, UtcDateTime.Minute, UtcDateTime.Second, DateTimeExKind.Local);
        }

        /// <summary>
        /// формат - http://msdn.microsoft.com/en-us/library/8kb3ddd4.aspx#CustomFormatStrings
        /// </summary>
        public string ToString(String format, IFormatProvider formatProvider)
        {
            // Sentinels are formatted from UtcDateTime, not from a zone-converted reading.
            if (UtcDateTime == DateTime.MinValue || UtcDateTime == DateTime.MaxValue)
            {
                return UtcDateTime.ToString(format, formatProvider);
            }

            return LocalDateTime.ToString(format, formatProvider);
        }

        public string ToString(String format)
        {
            return ToString(format, CultureInfo.CurrentCulture);
        }

        public string ToString(String format, DateTimeKind kind)
        {
            // Only DateTimeKind.Utc selects the UTC clock; Local and Unspecified both format
            // LocalDateTime.
            return kind != DateTimeKind.Utc ? ToString(format) : UtcDateTime.ToString(format);
        }

        //------------------------
        // Interfaces implementations
        //------------------------

        #region IComparable<DateTimeEx>, IComparable

        public int CompareTo(DateTimeEx other)
        {
            // Orders by instant only, returning exactly 1, -1 or 0.
            if (UtcDateTime > other.UtcDateTime)
            {
                return 1;
            }

            return UtcDateTime < other.UtcDateTime ? -1 : 0;
        }

        int IComparable.CompareTo(object obj)
        {
            DateTimeEx arg;

            if (obj is DateTime)
            {
                var date = (DateTime)obj;
                // A Local DateTime is compared with the LocalDateTime clock, and any other kind
                // with the UTC clock. DateTime.CompareTo compares ticks only and ignores Kind.
                return (date.Kind == DateTimeKind.Local) ? LocalDateTime.CompareTo(date) : UtcDateTime.CompareTo(date);
            }
            else
            {
                if (obj is DateTimeEx)
                {
                    arg = (DateTimeEx)obj;
                }
                else
                {
                    // Null and any type other than DateTime or DateTimeEx throw ArgumentException.
                    throw new ArgumentException("obj");
                }
            }

            return CompareTo(arg);
        }
        #endregion

        #region IEquatable<DateTimeEx>, IEquatable
        public bool Equals(DateTimeEx other)
        {
            return UtcDateTime.Equals(other.UtcDateTime);
        }
        #endregion

        #region IConvertible
        public TypeCode GetTypeCode()
        {
            // Reports DateTime as the type code. ToInt64, ToUInt64, ToDateTime, ToString and
            // ToType convert; the remaining IConvertible members throw InvalidCastException.
            return TypeCode.DateTime;
        }

        public bool ToBoolean(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public char ToChar(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public sbyte ToSByte(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public byte ToByte(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public short ToInt16(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public ushort ToUInt16(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public int ToInt32(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public uint ToUInt32(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public long ToInt64(IFormatProvider provider)
        {
            // Ticks of the local clock reading, the same value as Ticks.
            return LocalDateTime.Ticks;
        }

        public ulong ToUInt64(IFormatProvider provider)
        {
            return (ulong)LocalDateTime.Ticks;
        }

        public float ToSingle(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public double ToDouble(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public decimal ToDecimal(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public DateTime ToDateTime(IFormatProvider provider){ return LocalDateTime; }
        public string ToString(IFormatProvider provider) { return LocalDateTime.ToString(provider); }

        public object ToType(Type conversionType, IFormatProvider provider)
        {
            // A DateTimeOffset request keeps Offset through ServerDateTime. Every other target
            // type is converted from LocalDateTime by Convert.ChangeType, which throws for types a
            // DateTime cannot become.
            if (conversionType == typeof(DateTimeOffset))
                return ServerDateTime;
            else return Convert.ChangeType(LocalDateTime, conversionType);
        }
        #endregion

        #region Serialization
        /// <summary>Same as Serialize(writer).</summary>
        public void Write(BinaryWriter writer)
        {
            Serialize(writer);
        }

        /// <summary>
        /// The abbreviation of the zone (TimeZone, else the machine's) at this instant; a long
        /// zone name such as "Central European Standard Time" gives its initials.
        /// </summary>
        public string GetCurrentTimeZoneAbbreviation()
        {
            // TimeZone takes precedence over the machine zone. Daylight status is checked at this
            // value's instant, not at the current time.
            TimeZoneInfo zone = TimeZone ?? TimeZoneInfo.Local;
            string name = zone.IsDaylightSavingTime(UtcDateTime) ? zone.DaylightName : zone.StandardName;
            if (name.IndexOf(' ') < 0)
                return name;
            string initials = string.Empty;
            // RemoveEmptyEntries drops the empty pieces that repeated spaces would leave, which
            // word[0] could not index.
            foreach (string word in name.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                initials += word[0];
            return initials;
        }

        /// <summary>
        /// Writes the UTC ticks (8 bytes) followed by the packed offset in minutes
        /// with the offset mode, sign and unspecified flags (2 bytes).
        /// </summary>
        public void Serialize(BinaryWriter writer)
        {
            // Ten bytes in all, written little-endian by BinaryWriter; Deserialize reads them back
            // in the same order.
            writer.Write(UtcDateTime.Ticks); // (8) long
            // Example: Offset +03:00 with neither flag set packs to 180 (0x00B4); Offset -05:30
            // with m_isServerOffset set packs to 0x8000 | 0x4000 | 330 = 0xC14A. Fractional
            // minutes are truncated, and the minute count must stay below 8192 or it reaches the
            // flag bits.
            ushort off = (ushort)( // type conversion from int required with ushort
                (m_isServerOffset ? C_OFFSET_MODE_MASK : 0) | 
                (Offset.TotalMinutes < 0 ? C_OFFSET_NEGATIVE : 0) | 
                (IsUnspecified ? C_UNSPECIFIED : 0) |
                (ushort)Math.Abs(Offset.TotalMinutes));
            writer.Write(off); // (2) ushort offsetEx; 
        }

        public static DateTimeEx Deserialize(BinaryReader reader,bool ignoreServerOffset=false)
        {
            long ticks = reader.ReadInt64();
            DateTime utc = new DateTime(ticks, DateTimeKind.Utc);
            ushort off = reader.ReadUInt16();
            bool isServerOffset = (off & C_OFFSET_MODE_MASK) > 0; // 15-th bit: offset mode
            if ((off & C_UNSPECIFIED) != 0)
            {
                // An unspecified record keeps the ticks as the clock reading. Offset here comes
                // from the one-argument constructor, that is the machine zone, not from the stored
                // minutes.
                return new DateTimeEx(utc) { m_isServerOffset = isServerOffset, IsUnspecified = true };
            }

            TimeSpan offset;
            // The stored minutes are discarded only when the caller allows it, the record was not
            // written with the server flag, and this process runs in ServerMode; then the
            // machine's offset at that instant is used.
            if (!ignoreServerOffset && !isServerOffset && ServerMode) // Relative
            {
                offset = TimeZoneInfo.Local.GetUtcOffset(utc);
            }
            else // Absolute
            {
                bool isNegitive = (C_OFFSET_NEGATIVE & off) > 0;
                // Example: 0xC14A masks to 330 minutes with the negative bit set, giving -05:30;
                // its top bit also marks it as absolute.
                offset = TimeSpan.FromMinutes((~C_OFFSET_MASK & off) * (isNegitive ? -1 : 1));
            }

            // UtcDateTime is rebuilt from the Utc-kind ticks; only Offset and the flag come from
            // the packed value.
            return new DateTimeEx(utc, offset) { m_isServerOffset = isServerOffset };
        }

        public void Serialize(DbCommand cmd, string name)
        // http://msdn.microsoft.com/en-us/library/bb675163.aspx
        {
            // SQL Server receives ServerDateTime, a DateTimeOffset carrying Offset. Any other
            // provider receives the UTC DateTime, so Offset is not stored there.
            SqlCommand sqlCmd = (cmd as SqlCommand);
            if (sqlCmd != null)
            {
                sqlCmd.Parameters.Add(new SqlParameter(name, ServerDateTime));
            }
            else
            {
                DbParameter parameter = cmd.CreateParameter();
                parameter.ParameterName = name;
                parameter.Value = UtcDateTime;
                cmd.Parameters.Add(parameter);
            }
        }

        public static DateTimeEx Deserialize(DbDataReader reader, string name)
        {
            // A NULL column reads as MinValue.
            if (reader.IsDBNull(reader.GetOrdinal(name)))
            {
                return MinValue;
            }

            var sqlReader = reader as SqlDataReader;
            // Readers other than SqlDataReader go through DateTimeEx(DateTime), so the column
            // value's Kind decides: Utc is kept, while Local or Unspecified is read as
            // machine-local time.
            return sqlReader != null ? 
                DeserializeFromSql(sqlReader, name) : 
                new DateTimeEx(reader.GetDateTime(reader.GetOrdinal(name)));
        }

        public static DateTimeEx DeserializeFromSql(SqlDataReader reader, string name)
        {
            DateTimeOffset dto = reader.GetDateTimeOffset(reader.GetOrdinal(name));
            // The column's own offset is kept as Offset.
            return new DateTimeEx(dto.UtcDateTime, dto.Offset);
        }

        public static DateTimeEx DeserializeFromSql(SqlDataReader reader, int idx)
        {
            DateTimeOffset dto = reader.GetDateTimeOffset(idx);
            return new DateTimeEx(dto.UtcDateTime, dto.Offset);
        }

        public static DateTimeEx? DeserializeNullableFromSql(SqlDataReader reader, int idx)
        {
            // NULL becomes a null DateTimeEx? rather than MinValue.
            return reader.IsDBNull(idx) ? null : (DateTimeEx?)DeserializeFromSql(reader, idx);
        }

        public void SerializeNullable(DbCommand cmd, string name, DateTimeEx nullValue)
        {
            SqlCommand sqlCmd = (cmd as SqlCommand);

            if (sqlCmd != null)
            {
                // nullValue is matched by instant, so any value at the same UTC moment is written
                // as NULL regardless of its Offset.
                sqlCmd.Parameters.Add(new SqlParameter(name, (this == nullValue) ? DBNull.Value : (object)ServerDateTime));
            }
            else
            {
                DbParameter parameter = cmd.CreateParameter();
                parameter.ParameterName = name;
                parameter.Value = UtcDateTime;
                cmd.Parameters.Add(parameter);
            }
        }

        public static DateTimeEx DeserializeNullable(DbDataReader reader, string name, DateTimeEx defaultValue)
        {
            int idx = reader.GetOrdinal(name);

            if (reader.IsDBNull(idx))
            {
                return defaultValue;
            }

            var sqlReader = reader as SqlDataReader;
            if (sqlReader != null)
            {
                DateTimeOffset dto = sqlReader.GetDateTimeOffset(idx);
                return new DateTimeEx(dto.UtcDateTime, dto.Offset);
            }

            return new DateTimeEx(reader.GetDateTime(reader.GetOrdinal(name)));
        }

        public string SerializeXml()
        {
            // Round-trip "o" format with the offset, such as a value at 14:30 with Offset +03:00
            // ending in T14:30:00.0000000+03:00. MaxValue and MinValue give the DateTimeOffset
            // sentinels at +00:00.
            return ServerDateTime.ToString("o", CultureInfo.InvariantCulture);
        }

        public static DateTimeEx DeserializeXml(string value)
        {
            // DateTimeOffset.Parse throws FormatException on text it cannot read;
            // TryDeserializeXml is the non-throwing form.
            var res = new DateTimeEx(DateTimeOffset.Parse(value, CultureInfo.InvariantCulture));

            // Any UTC reading within the last second of the calendar maps to the MaxValue
            // sentinel. Text such as "9999-12-31T23:59:59+00:00", which lacks the final fraction,
            // therefore still matches the sentinel checks elsewhere.
            return
                res.UtcDateTime.Year == 9999 &&
                res.UtcDateTime.Month == 12 &&
                res.UtcDateTime.Day == 31 &&
                res.UtcDateTime.Hour == 23 &&
                res.UtcDateTime.Minute == 59 &&
                res.UtcDateTime.Second == 59 ? MaxValue :

                res.UtcDateTime.Year == 0 &&
                res.UtcDateTime.Month == 1 &&
                res.UtcDateTime.Day == 1 &&
                res.UtcDateTime.Hour == 0 &&
                res.UtcDateTime.Minute == 0 &&
                res.UtcDateTime.Second == 0 ? MinValue : res;
        }

        public static bool TryDeserializeXml(string value, out DateTimeEx result)
        {
            DateTimeOffset dto;
            if (DateTimeOffset.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out dto))
            {
                // No sentinel mapping is applied here; the parsed instant and offset are used as
                // they are.
                result = new DateTimeEx(dto);
                return true;
            }

            // On failure, result is left at MinValue.
            result = MinValue;
            return false;
        }

        public static DateTimeEx DeserializeXml(string value, DateTimeEx @default)
        {
            DateTimeEx result;
            return TryDeserializeXml(value, out result) ? result : @default;
        }

        public static DateTimeEx? DeserializeXml(string value, DateTimeEx? @default)
        {
            DateTimeEx result;
            // Nullable overload, so a caller can receive null when the text cannot be parsed.
            return TryDeserializeXml(value, out result) ? result : @default;
        }
        #endregion
    }
}
