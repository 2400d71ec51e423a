using System.Runtime.InteropServices;

namespace GALVETIX.AppFramework.Interop
{
    public static class User32Api
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;
        }

        /// <summary>The cursor position in screen coordinates.</summary>
        [DllImport("user32.dll")]
        public static extern bool GetCursorPos(out POINT point);
    }
}
