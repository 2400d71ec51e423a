/*
 * Accumulates a single counter that callers advance one step at a time.
 */
namespace BelneLin.Monitoring.License
{
    /// <summary>
    /// Результат прохода
    /// </summary>
    public class VisitResult
    {
        private int m_systemCount = 0;
        public int SystemCount { get { return m_systemCount; } }

        /// <summary>
        /// Returns the value before incrementing, so the first call returns 0 and leaves 1.
        /// </summary>
        public int IncrementSystemCount()
        {
            return m_systemCount++;
        }
    }
}
