using GALVETIX.Time;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System;

namespace BelneLin.TimeInterval
{
  /// <summary>
  /// Stores times paired with their day of week in UTC. Local days are not stored; they are derived
  /// on demand from the UTC and local dates of each DateTimeEx.
  /// </summary>
  public class DayInterval
  {
    private const byte C_VERSION = 1;

    /// <summary>
    /// The UTC days and times, where UTC day indicates only Utc part of the <see cref="DateTimeEx"/> object.
    /// </summary>
    private List<Tuple<DateTimeEx, DayOfWeek>> m_times = new List<Tuple<DateTimeEx, DayOfWeek>>();

    private DayInterval()
    {
    }

    /// <summary>
    /// A day given without a time is stored with DateTimeEx.MinValue as its time.
    /// </summary>
    public DayInterval(DayOfWeek utcDay)
    {
      this.m_times.Add(new Tuple<DateTimeEx, DayOfWeek>(DateTimeEx.MinValue, utcDay));
    }

    public DayInterval(List<DayOfWeek> utcDays)
    {
      foreach (DayOfWeek day in utcDays)
      {
        this.m_times.Add(new Tuple<DateTimeEx, DayOfWeek>(DateTimeEx.MinValue, day));
      }
    }

    /// <summary>
    /// Construct an object with the specific day of week in local time and the start and stop
    /// DateTimeEx objects which corresponding to the local day.
    /// </summary>
    /// <param name="localDay"></param>
    /// <param name="start"></param>
    /// <param name="stop"></param>
    public DayInterval(DayOfWeek localDay, DateTimeEx start, DateTimeEx stop) :
      this(localDay, new List<DateTimeEx> { start, stop })
    {
    }

    /// <summary>
    /// Construct an object with the specific day of week in local time and the DateTimeEx object which should
    /// correspond to the local day.
    /// </summary>
    /// <param name="localDay"></param>
    /// <param name="time"></param>
    public DayInterval(DayOfWeek localDay, DateTimeEx time) :
      this(localDay, new List<DateTimeEx> { time })
    {
    }

    /// <summary>
    /// Construct an object with the specific day of week in local time and the DateTimeEx objects which should
    /// correspond to the local day.
    /// </summary>
    /// <param name="localDay"></param>
    /// <param name="times"></param>
    public DayInterval(DayOfWeek localDay, List<DateTimeEx> times)
    {
      foreach (DateTimeEx time in times)
      {
        // Yes, the corresponding UTC day may be different with the local day when inter-day transfer appears in timezone transformation.
        bool behindOfLocalDay /* UTC date < local date */ = time.UtcDateTime.Date < time.LocalDateTime.Date;
        bool aboardOfLocalDay /* UTC date > local date */ = time.UtcDateTime.Date > time.LocalDateTime.Date;
        if (behindOfLocalDay || aboardOfLocalDay)
        {
          // The day is shifted by one using Monday=1 to Sunday=7 numbering, with wrap-around. For
          // example, local Monday (1) with the UTC date behind gives 0, which wraps to 7 (Sunday).
          // Local Sunday (7) with the UTC date ahead gives 8, which wraps to 1 (Monday).
          int dayOrder = DaysOrder[localDay];
          dayOrder += behindOfLocalDay ? -1 : 1;

          if (dayOrder == 0)
          {
            dayOrder = 7;
          }
          else if (dayOrder == 8)
          {
            dayOrder = 1;
          }

          DayOfWeek utcDay = getDayByOrderNumber(dayOrder);
          this.m_times.Add(new Tuple<DateTimeEx, DayOfWeek>(time, utcDay));
        }
        else
        {
          this.m_times.Add(new Tuple<DateTimeEx, DayOfWeek>(time, localDay));
        }
      }
    }

    /// <summary>
    /// Create a <see cref="DayInterval"/> object with UTC day and time.
    /// </summary>
    /// <param name="day">The day in UTC time.</param>
    /// <param name="times">The time in UTC datetime.</param>
    /// <returns>The constructed object.</returns>
    public static DayInterval CreateFromUtc(DayOfWeek day, List<DateTimeEx> times)
    {
      // The private constructor leaves m_times empty, so the pairs are stored as given, with no
      // local-to-UTC shift.
      DayInterval di = new DayInterval();
      foreach (DateTimeEx time in times)
      {
        di.m_times.Add(new Tuple<DateTimeEx, DayOfWeek>(time, day));
      }
      return di;
    }

    /// <summary>
    /// Gets the times within this object together with their day of week in UTC time.
    /// </summary>
    public IReadOnlyList<Tuple<DateTimeEx, DayOfWeek>> Times { get { return this.m_times.AsReadOnly(); } }

    /// <summary>
    /// Get the <see cref="DayOfWeek"/>s represented in UTC days of the <see cref="DateTimeEx"/>
    /// objects of this instance.
    /// </summary>
    /// <returns></returns>
    public List<DayOfWeek> GetUtcDays()
    {
      List<DayOfWeek> utcDays = new List<DayOfWeek>();
      foreach (var time in this.Times)
      {
        // Duplicates are dropped and first-seen order is kept.
        if (!utcDays.Contains(time.Item2)) // Item2 is UTC day.
        {
          utcDays.Add(time.Item2);
        }
      }
      return utcDays;
    }

    /// <summary>
    /// Gets a list of <see cref="DayOfWeek"/> representing day of week in local time of the times within this object.
    /// </summary>
    public List<DayOfWeek> GetLocalDays()
    {
      List<DayOfWeek> localDaysAsDistinct = new List<DayOfWeek>();
      foreach (var localTime in GetLocalDaysAndTimes())
      {
        if (!localDaysAsDistinct.Contains(localTime.Item1)) // Item1 is local day.
        {
          localDaysAsDistinct.Add(localTime.Item1);
        }
      }
      return localDaysAsDistinct.ToList();
    }

    /// <summary>
    /// <para>Gets a list of localtime representing the day and time in local datetime of the times within this object.</para>
    /// <para>The <see cref="Tuple{T1,T2}.Item1"/> means day, and <see cref="Tuple{T1,T2}.Item2"/> means times.</para>
    /// </summary>
    public List<Tuple<DayOfWeek, DateTimeEx>> GetLocalDaysAndTimes()
    {
      List<Tuple<DayOfWeek, DateTimeEx>> localDaysAsDistinct = new List<Tuple<DayOfWeek, DateTimeEx>>();

      foreach (var utcTime in this.Times)
      {
        DateTimeEx pretendUtcTime = utcTime.Item1;
        // When both dates match, the UTC day is also the local day. Otherwise the shift runs
        // opposite to the constructor. For example, UTC Sunday (7) with the local date ahead gives
        // 8, which wraps to Monday.
        if (pretendUtcTime.UtcDateTime.Date == pretendUtcTime.LocalDateTime.Date)
        {
          localDaysAsDistinct.Add(new Tuple<DayOfWeek, DateTimeEx>(utcTime.Item2, pretendUtcTime));
        }
        else
        {
          bool aboardOfUtcDay /* local date > UTC date */ = pretendUtcTime.UtcDateTime.Date < pretendUtcTime.LocalDateTime.Date;
          int dayOrder = DaysOrder[utcTime.Item2];
          dayOrder += aboardOfUtcDay ? 1 : -1;

          if (dayOrder == 0)
          {
            dayOrder = 7;
          }
          else if (dayOrder == 8)
          {
            dayOrder = 1;
          }

          DayOfWeek localDay = getDayByOrderNumber(dayOrder);
          localDaysAsDistinct.Add(new Tuple<DayOfWeek, DateTimeEx>(localDay, pretendUtcTime));
        }

      }

      return localDaysAsDistinct;
    }

    /// <summary>
    /// Throws for numbers outside 1..7. Because DaysOrder covers every number from 1 to 7, the
    /// Sunday fallback at the end is not reached.
    /// </summary>
    private static System.DayOfWeek getDayByOrderNumber(int number)
    {
      if (number < 1 || number > 7)
      {
        throw new Exception("Day of week cannot be less than 1 and more than 7");
      }

      foreach (var kvp in DaysOrder)
      {
        if (kvp.Value == number)
        {
          return kvp.Key;
        }
      }

      return System.DayOfWeek.Sunday;
    }

    static readonly Dictionary<DayOfWeek, byte> DaysOrder = new Dictionary<DayOfWeek, byte>
    {
      [DayOfWeek.Monday] = 1,
      [DayOfWeek.Tuesday] = 2,
      [DayOfWeek.Wednesday] = 3,
      [DayOfWeek.Thursday] = 4,
      [DayOfWeek.Friday] = 5,
      [DayOfWeek.Saturday] = 6,
      [DayOfWeek.Sunday] = 7
    };

    #region Serializer

    /// <summary>
    /// Serialize this instance and write to a binary writer.
    /// </summary>
    /// <param name="writer"></param>
    public void Serialize(BinaryWriter writer)
    {
      // Layout: a version byte, an Int32 count, then for each time the DateTimeEx followed by one
      // byte holding the UTC day. Deserialize must read in this same order.
      writer.Write(C_VERSION);
      writer.Write(this.Times.Count);
      foreach (var time in this.Times)
      {
        DateTimeExExtensions.Write(writer, time.Item1);
        writer.Write((byte)time.Item2);
      }
    }

    /// <summary>
    /// Deserialize.
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    public static DayInterval Deserialize(BinaryReader reader)
    {
      // The version byte is read and discarded; its value is not checked.
      reader.ReadByte();

      DayInterval di = new DayInterval();

      int count = reader.ReadInt32();

      for (int i = 0; i < count; i++)
      {
        // Must consume exactly what DateTimeExExtensions.Write produced, or the day byte and every
        // later entry will be misaligned.
        DateTimeEx time = reader.ReadDateTimeEx(false);
        DayOfWeek utcDay = (DayOfWeek)reader.ReadByte();
        di.m_times.Add(new Tuple<DateTimeEx, DayOfWeek>(time, utcDay));
      }

      return di;
    }
    #endregion


    #region Static Helper

    public static List<DayOfWeek> GetLocalDaysOfWeek(IEnumerable<DayInterval> days)
    {
      List<DayOfWeek> localDays = new List<DayOfWeek>();

      foreach (var day in days)
      {
        foreach (var localDay in day.GetLocalDays())
        {
          if (!localDays.Contains(localDay))
          {
            localDays.Add(localDay);
          }
        }
      }

      // Puts Monday first and Sunday last. DayOfWeek numbers Sunday as 0, so a plain CompareTo
      // would place it first.
      localDays.Sort((x, y) =>
      {
        if (x == DayOfWeek.Sunday)
          return 1;
        if (y == DayOfWeek.Sunday)
          return -1;
        return x.CompareTo(y);
      });

      return localDays;
    }

    public static List<DayOfWeek> GetUtcDaysOfWeek(IEnumerable<DayInterval> days)
    {
      List<DayOfWeek> utcDays = new List<DayOfWeek>();

      foreach (var day in days)
      {
        foreach (var utcDay in day.GetUtcDays())
        {
          if (!utcDays.Contains(utcDay))
          {
            utcDays.Add(utcDay);
          }
        }
      }

      utcDays.Sort((x, y) =>
      {
        if (x == DayOfWeek.Sunday)
          return 1;
        if (y == DayOfWeek.Sunday)
          return -1;
        return x.CompareTo(y);
      });

      return utcDays;
    }

    #endregion
  }
}
