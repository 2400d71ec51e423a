/*
 * Progress report for long operations: a current count, a maximum count and an optional
 * description. It also has an InProgress flag that starts true and can be changed after
 * construction.
 */
using System;

namespace GALVETIX.License.UsbKey.Other
{
    public class SwiftProgressEventArgs : EventArgs
    {
        public SwiftProgressEventArgs(long progressMax, long progress)
        {
            ProgressMax = progressMax;
            Progress = progress;
        }

        public SwiftProgressEventArgs(long progressMax, long progress, string description)
        {
            ProgressMax = progressMax;
            Progress = progress;
            OperationDescription = description;
        }

        public long ProgressMax { get; }

        public long Progress { get; }

        /// <summary>
        /// Integer percentage, truncated toward zero; for example, 3 of 8 gives 37. A ProgressMax
        /// of 0 throws DivideByZeroException.
        /// </summary>
        public int ProgressFrom100Pct => (int)((Progress * 100) / ProgressMax);

        public bool InProgress { get; set; } = true;

        public object OperationDescription { get; set; }

        public override string ToString()
            => $"{OperationDescription}: {Progress}/{ProgressMax}";
    }
}
