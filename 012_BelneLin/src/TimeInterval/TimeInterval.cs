using GALVETIX.Time;
using System;

namespace BelneLin.TimeInterval
{
  /// <summary>
  /// Represents a time interval which does not care about the day. It only focues on the time,
  /// and the comparison only depends on the time.
  /// </summary>
  /// <remarks>
  /// Since the <see cref="TimeInterval"/> is used to aggate and sort with the time, the <see cref="TimeInterval"/>
  /// scenario is better to be used among the same timezone, i.e. this should be used only in DataCollector.
  /// When it appears crossing day, the object is still valid, which indicates the <see cref="TimeInterval"/> plays
  /// a role as bind the <see cref="Start"/> and <see cref="End"/> without semantic meaning.
  /// </remarks>
  public class TimeInterval : IComparable<TimeInterval>
  {
    /// <summary>
    /// Gets the start datetime of this instance.
    /// </summary>
    public DateTimeEx Start { get; private set; }

    /// <summary>
    /// Gets the end datetime of this instance.
    /// </summary>
    public DateTimeEx End { get; private set; }

    /// <summary>
    /// Gets or sets indicating whether this <see cref="TimeInterval"/> object can be merged into others.
    /// </summary>
    public bool AllowMerge { get; set; } = true;

    /// <summary>
    /// Construct a time range instance without semantic check.
    /// </summary>
    /// <param name="start">The start time. If this is larger than <paramref name="end"/>, the value is switched.</param>
    /// <param name="end">The end time. If this is smaller than <paramref name="start"/>, the value is switched.</param>
    /// <remarks>
    /// This construction may causes the inter-day settings, which is valid under this instance.
    /// </remarks>
    public TimeInterval(DateTimeEx start, DateTimeEx end)
    {
      this.Update(start, end);
    }

    private void Update(DateTimeEx start, DateTimeEx end)
    {
      // Reversed bounds are swapped, so Start is not after End as DateTimeEx compares them.
      this.Start = start <= end ? start : end;
      this.End = end >= start ? end : start;
    }

    /// <summary>
    /// A helper method determines whether the given <see cref="TimeInterval"/> is overlapped
    /// with this instance.
    /// </summary>
    /// <param name="other">The range to check with.</param>
    ///<returns>
    ///The return value should be interpreted as follows:
    ///if <see cref="TimeInterval"/> a contains b,then a.IntersectWith(b) **OR** a.IntersectWith(b.End)) **OR** a.IntersectWith(b.Start) are all true.
    ///if a intersect with b,then a.IntersectWith(b) is true.Otherwise.a.IntersectWith(b) is false.
    ///if a is overlapped with b ,then b.IntersectWith(a) is true.Otherwise.b.IntersectWith(a) is false.
    ///</returns>
    public bool IntersectsWith(TimeInterval other)
    {
      if (other == null)
      {
        throw new ArgumentNullException("other");
      }

      // Intervals are closed, so touching ends count as overlap. For example, 11 to 13 and 13 to
      // 16 give max == min and return true. Comparing UTC ticks makes the result independent of
      // each value's kind.
      long max = Math.Max(this.Start.UtcDateTime.Ticks, other.Start.UtcDateTime.Ticks);
      long min = Math.Min(this.End.UtcDateTime.Ticks, other.End.UtcDateTime.Ticks);
      return max <= min;
    }

    /// <summary>
    /// A helper method determines whether the given <see cref="TimeInterval"/> is overlapped
    /// with this instance, and if so, combine them into one.
    /// </summary>
    /// <param name="other">The range to check with.</param>
    /// <returns>The return value indicates whether the combination is created successfully.</returns>
    public bool CombineIntervals(TimeInterval other)
    {
      // A stored interval with AllowMerge false is never widened, whatever the other interval
      // allows.
      if (!this.AllowMerge) return false;

      if (!this.IntersectsWith(other)) return false;

      // The merged bounds are rebuilt as UTC from ticks, so a local-kind Start or End becomes UTC
      // after a merge.
      Start = new DateTimeEx(Math.Min(this.Start.UtcDateTime.Ticks, other.Start.UtcDateTime.Ticks), DateTimeExKind.Utc);
      End = new DateTimeEx(Math.Max(this.End.UtcDateTime.Ticks, other.End.UtcDateTime.Ticks), DateTimeExKind.Utc);
      return true;
    }

    /// <summary>
    /// Orders by End, then Start. Two distinct intervals with equal bounds compare as 0, which
    /// SortedSet treats as duplicates.
    /// </summary>
    public int CompareTo(TimeInterval other)
    {
      if (other == null)
      {
        return 1;
      }

      if (this == other)
      {
        return 0;
      }

      var compareEnd = this.End.CompareTo(other.End);
      if (compareEnd != 0)
        return compareEnd;

      return this.Start.CompareTo(other.Start);
    }
  }
}
