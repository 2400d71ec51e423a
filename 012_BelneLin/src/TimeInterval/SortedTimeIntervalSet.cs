using GALVETIX.Time;
using System;
using System.Collections.Generic;
using System.Threading;

namespace BelneLin.TimeInterval
{
  /// <summary>
  /// Represents a sorted collection that can merge intervals.
  /// </summary>
  public class SortedTimeIntervalSet : ISet<TimeInterval>
  {
    /// <summary>
    /// Recursion is allowed because Update holds the upgradeable lock and then calls Add, which
    /// takes the write lock again on the same thread.
    /// </summary>
    readonly ReaderWriterLockSlim m_cacheLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

    /// <summary>
    /// Represents all ranges that are valid. There is no duplicate.
    /// </summary>
    private SortedSet<TimeInterval> m_innerSet = new SortedSet<TimeInterval>();


    /// <summary>
    /// Construct a <see cref="SortedTimeIntervalSet"/> which does not merge intervals.
    /// </summary>
    public SortedTimeIntervalSet()
    {
    }

    /// <summary>
    /// Construct a <see cref="SortedTimeIntervalSet"/> with option that whether merge intervals.
    /// </summary>
    /// <param name="mergeIntervals">whether to merge intervals when add items.</param>
    public SortedTimeIntervalSet(bool mergeIntervals)
    {
      this.MergeIntervals = mergeIntervals;
    }

    /// <summary>
    /// Gets or sets value indicate whether this <see cref="SortedTimeIntervalSet"/> merge the overlapped intervals in a sum set.
    /// </summary>
    public bool MergeIntervals { get; set; }

    #region ISet Impl

    public IEnumerator<TimeInterval> GetEnumerator()
    {
      this.m_cacheLock.EnterReadLock();
      try
      {
        // The read lock is released as soon as this returns, so the iteration runs over a copy
        // taken under the lock.
        return new List<TimeInterval>(this.m_innerSet).GetEnumerator();
      }
      finally
      {
        this.m_cacheLock.ExitReadLock();
      }
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return this.GetEnumerator();
    }

    /// <summary>
    /// See <see cref="ICollection{T}"/>.
    /// </summary>
    /// <param name="item">See <see cref="ICollection{T}"/>.</param>
    void ICollection<TimeInterval>.Add(TimeInterval item)
    {
      // Null items are dropped on the interface path; the public Add has no null check.
      if (item != null)
      {
        this.Add(item);
      }
    }

    /// <summary>
    /// See <see cref="SortedSet{T}.Add(T)"/>
    /// </summary>
    /// <returns></returns>
    public bool Add(TimeInterval item)
    {
      this.m_cacheLock.EnterWriteLock();
      try
      {
        // Without merging, duplicates are decided by CompareTo, which means the same End and the
        // same Start.
        if (!this.MergeIntervals || !item.AllowMerge)
        {
          return this.m_innerSet.Add(item);
        }

        bool added = false;
        // The set is ordered by End, then Start. The first mergeable stored interval that overlaps
        // item is taken out of the set, widened, and item then refers to that interval.
        foreach (TimeInterval interval in new List<TimeInterval>(this.m_innerSet))
        {
          if (interval.AllowMerge)
          {
            // After the first merge, each following mergeable interval that overlaps is taken out
            // and absorbs the merged one. The loop ends at the first one that does not overlap.
            if (added)
            {
              // When merge intervals into the specific interval, all following intervals can be checked whether to merge or not.
              // In the contrast, when merge into the specific interval is the only action, left intervals are all don't merge.
              if (!interval.IntersectsWith(item))
              {
                break;
              }
              else /* if (interval.IntersectsWith(value)) */
              {
                this.m_innerSet.Remove(interval);
                interval.CombineIntervals(item);
                item = interval;
              }
            }
            else
            {
              if (interval.IntersectsWith(item))
              {
                this.m_innerSet.Remove(interval);
                interval.CombineIntervals(item);
                // From here on, comparisons use the widened bounds of the stored interval.
                item = interval; // After merge, use it instead of the input item.
                added = true;
              }
            }
          }
        }

        // After a merge, item is the widened interval and is put back into the set. True is
        // returned even though Count did not grow.
        return this.m_innerSet.Add(item) || added;
      }
      finally
      {
        this.m_cacheLock.ExitWriteLock();
      }
    }

    /// <summary>
    /// Update an interval. 
    /// </summary>
    /// <param name="oldInterval">The old interval that prepares to remove.</param>
    /// <param name="newInterval">The new interval that effects instead.</param>
    public void Update(TimeInterval oldInterval, TimeInterval newInterval)
    {
      // The upgradeable read lock keeps the Contains check and the replacement together, with no
      // other writer in between.
      this.m_cacheLock.EnterUpgradeableReadLock();
      try
      {
        if (this.m_innerSet.Contains(oldInterval))
        {
          this.m_cacheLock.EnterWriteLock();
          try
          {
            this.m_innerSet.Remove(oldInterval);
            this.Add(newInterval);
          }
          finally
          {
            this.m_cacheLock.ExitWriteLock();
          }
        }
        else
        {
          // When oldInterval is absent, newInterval is still added.
          this.Add(newInterval);
        }
      }
      finally
      {
        this.m_cacheLock.ExitUpgradeableReadLock();
      }
    }

    /// <summary>
    /// See <see cref="SortedSet{T}.UnionWith(IEnumerable{T})"/>
    /// </summary>
    /// <param name="other"></param>
    public void UnionWith(IEnumerable<TimeInterval> other)
    {
      this.m_cacheLock.EnterWriteLock();
      try
      {
        // UnionWith goes straight to the inner set and skips the merge logic. Overlapping
        // intervals sit side by side even when MergeIntervals is true.
        this.m_innerSet.UnionWith(other);
      }
      finally
      {
        this.m_cacheLock.ExitWriteLock();
      }
    }

    /// <summary>
    /// See <see cref="SortedSet{T}.IntersectWith(IEnumerable{T})"/>.
    /// </summary>
    /// <param name="other"></param>
    public void IntersectWith(IEnumerable<TimeInterval> other)
    {
      this.m_cacheLock.EnterWriteLock();
      try
      {
        this.m_innerSet.IntersectWith(other);
      }
      finally
      {
        this.m_cacheLock.ExitWriteLock();
      }

    }

    /// <summary>
    /// See <see cref="SortedSet{T}.ExceptWith(IEnumerable{T})"/>.
    /// </summary>
    /// <param name="other"></param>
    public void ExceptWith(IEnumerable<TimeInterval> other)
    {
      this.m_cacheLock.EnterWriteLock();
      try
      {
        this.m_innerSet.ExceptWith(other);
      }
      finally
      {
        this.m_cacheLock.ExitWriteLock();
      }
    }

    /// <summary>
    /// See <see cref="SortedSet{T}.SymmetricExceptWith(IEnumerable{T})"/>.
    /// </summary>
    /// <param name="other"></param>
    public void SymmetricExceptWith(IEnumerable<TimeInterval> other)
    {
      this.m_cacheLock.EnterWriteLock();
      try
      {
        this.m_innerSet.SymmetricExceptWith(other);
      }
      finally
      {
        this.m_cacheLock.ExitWriteLock();
      }
    }

    /// <summary>
    /// See <see cref="SortedSet{T}.IsSubsetOf(IEnumerable{T})"/>.
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public bool IsSubsetOf(IEnumerable<TimeInterval> other)
    {
      this.m_cacheLock.EnterReadLock();
      try
      {
        return this.m_innerSet.IsSubsetOf(other);
      }
      finally
      {
        this.m_cacheLock.ExitReadLock();
      }
    }

    /// <summary>
    /// See <see cref="SortedSet{T}.IsSupersetOf(IEnumerable{T})"/>.
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public bool IsSupersetOf(IEnumerable<TimeInterval> other)
    {
      this.m_cacheLock.EnterReadLock();
      try
      {
        return this.m_innerSet.IsSupersetOf(other);
      }
      finally
      {
        this.m_cacheLock.ExitReadLock();
      }
    }

    /// <summary>
    /// See <see cref="SortedSet{T}.IsProperSupersetOf(IEnumerable{T})"/>.
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public bool IsProperSupersetOf(IEnumerable<TimeInterval> other)
    {
      this.m_cacheLock.EnterReadLock();
      try
      {
        return this.m_innerSet.IsProperSupersetOf(other);
      }
      finally
      {
        this.m_cacheLock.ExitReadLock();
      }
    }

    /// <summary>
    /// See <see cref="SortedSet{T}.IsProperSubsetOf(IEnumerable{T})"/>.
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public bool IsProperSubsetOf(IEnumerable<TimeInterval> other)
    {
      this.m_cacheLock.EnterReadLock();
      try
      {
        return this.m_innerSet.IsProperSubsetOf(other);
      }
      finally
      {
        this.m_cacheLock.ExitReadLock();
      }
    }

    /// <summary>
    /// See <see cref="SortedSet{T}.Overlaps(IEnumerable{T})"/>.
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public bool Overlaps(IEnumerable<TimeInterval> other)
    {
      this.m_cacheLock.EnterReadLock();
      try
      {
        return this.m_innerSet.Overlaps(other);
      }
      finally
      {
        this.m_cacheLock.ExitReadLock();
      }
    }

    /// <summary>
    /// See <see cref="SortedSet{T}.SetEquals(IEnumerable{T})"/>.
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public bool SetEquals(IEnumerable<TimeInterval> other)
    {
      this.m_cacheLock.EnterReadLock();
      try
      {
        return this.m_innerSet.SetEquals(other);
      }
      finally
      {
        this.m_cacheLock.ExitReadLock();
      }
    }

    /// <summary>
    /// See <see cref="SortedSet{T}.Clear"/>.
    /// </summary>
    public void Clear()
    {
      this.m_cacheLock.EnterWriteLock();
      try
      {
        this.m_innerSet.Clear();
      }
      finally
      {
        this.m_cacheLock.ExitWriteLock();
      }
    }

    /// <summary>
    /// See <see cref="SortedSet{T}.Contains(T)"/>.
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public bool Contains(TimeInterval item)
    {
      this.m_cacheLock.EnterReadLock();
      try
      {
        // Null returns false before reaching the set's comparer.
        return item == null ? false : this.m_innerSet.Contains(item);
      }
      finally
      {
        this.m_cacheLock.ExitReadLock();
      }
    }

    /// <summary>
    /// See <see cref="SortedSet{T}.CopyTo(T[], int)"/>
    /// </summary>
    /// <param name="array"></param>
    /// <param name="arrayIndex"></param>
    public void CopyTo(TimeInterval[] array, int arrayIndex)
    {
      this.m_cacheLock.EnterReadLock();
      try
      {
        this.m_innerSet.CopyTo(array, arrayIndex);
      }
      finally
      {
        this.m_cacheLock.ExitReadLock();
      }
    }

    /// <summary>
    /// See <see cref="SortedSet{T}.Remove(T)"/>
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public bool Remove(TimeInterval item)
    {
      this.m_cacheLock.EnterWriteLock();
      try
      {
        // Null is reported as not removed.
        if (item != null)
        {
          return this.m_innerSet.Remove(item);
        }
      }
      finally
      {
        this.m_cacheLock.ExitWriteLock();
      }
      return false;
    }

    /// <summary>
    /// Gets the number of elements that are contained in the set.
    /// </summary>
    public int Count { get { return this.m_innerSet.Count; } }

    /// <summary>
    /// Gets a value that indicates whether the set is read-only.
    /// </summary>
    public bool IsReadOnly { get { return false; } }
    #endregion



    #region Help Methods
    /// <summary>
    /// Worked example. a (10th to 12th) is stored as is because AllowMerge is false. b (11th to
    /// 13th) skips a and is inserted. c (13th to 16th) touches b at the 13th and merges, so b
    /// becomes the 11th to the 16th. The set ends with a and the widened b.
    /// </summary>
    public static void Test()
    {
      SortedTimeIntervalSet set = new SortedTimeIntervalSet(true);

      TimeInterval a = new TimeInterval(new DateTimeEx(2019, 1, 10, DateTimeExKind.Utc), new DateTimeEx(2019, 1, 12, DateTimeExKind.Utc));
      a.AllowMerge = false;

      TimeInterval b = new TimeInterval(new DateTimeEx(2019, 1, 11, DateTimeExKind.Utc), new DateTimeEx(2019, 1, 13, DateTimeExKind.Utc));

      TimeInterval c = new TimeInterval(new DateTimeEx(2019, 1, 13, DateTimeExKind.Utc), new DateTimeEx(2019, 1, 16, DateTimeExKind.Utc));


      set.Add(a);
      set.Add(b);
      set.Add(c);
    }
    #endregion

  }
}
