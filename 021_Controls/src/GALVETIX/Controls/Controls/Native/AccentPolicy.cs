/*
 * Sequential layout keeps these four 4-byte fields in declared order for native marshalling, so
 * reordering them breaks the layout.
 */
using System.Runtime.InteropServices;

namespace GALVETIX.Controls.Controls.Native
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct AccentPolicy
    {
        public AccentState AccentState;
        public int AccentFlags;
        public int GradientColor;
        public int AnimationId;
    }
}
