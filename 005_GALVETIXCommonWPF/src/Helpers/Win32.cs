using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace GALVETIX.Common.WPF.Helpers
{
    /// <summary>
    /// user32/dwmapi calls and constants behind WindowStyleExtender, and the window-button
    /// switches it applies once a window has a handle. Windows only.
    /// </summary>
    public static class Win32
    {
        public const int WM_NCLBUTTONDOWN = 0x00A1;
        public const int WM_NCLBUTTONDBLCLK = 0x00A3;
        public const int WM_NCCALCSIZE = 0x0083;
        public const int WM_NCACTIVATE = 0x0086;
        public const int WM_SETICON = 0x0080;
        public const int WM_DWMCOMPOSITIONCHANGED = 0x031E;
        public const int HT_CAPTION = 2;
        public const int GWL_STYLE = -16;
        public const int GWL_EXSTYLE = -20;
        public const int WS_SYSMENU = 0x00080000;
        public const int WS_MINIMIZEBOX = 0x00020000;
        public const int WS_MAXIMIZEBOX = 0x00010000;
        public const int WS_EX_DLGMODALFRAME = 0x00000001;
        public const uint SWP_NOSIZE = 0x0001;
        public const uint SWP_NOMOVE = 0x0002;
        public const uint SWP_NOZORDER = 0x0004;
        public const uint SWP_FRAMECHANGED = 0x0020;
        private const uint SC_CLOSE = 0xF060;
        private const uint MF_BYCOMMAND = 0x0000;
        private const uint MF_GRAYED = 0x0001;

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left, Top, Right, Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct NCCALCSIZE_PARAMS
        {
            public RECT rgrc0, rgrc1, rgrc2;
            public IntPtr lppos;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MARGINS
        {
            public int cxLeftWidth, cxRightWidth, cyTopHeight, cyBottomHeight;
        }

        /// <summary>DWM_TIMING_INFO: only its size field is read here; Size is that of the whole native structure.</summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 292)]
        public struct DWM_TIMING_INFO
        {
            public int cbSize;
        }

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll")]
        public static extern IntPtr DefWindowProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr hWnd, int index);
        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int index, int newLong);
        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);
        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool revert);
        [DllImport("user32.dll")]
        private static extern bool EnableMenuItem(IntPtr hMenu, uint idEnableItem, uint enable);
        [DllImport("dwmapi.dll")]
        public static extern int DwmIsCompositionEnabled(ref bool enabled);
        [DllImport("dwmapi.dll")]
        public static extern int DwmExtendFrameIntoClientArea(IntPtr hWnd, ref MARGINS margins);
        [DllImport("dwmapi.dll", EntryPoint = "DwmGetCompositionTimingInfo")]
        private static extern int DwmGetCompositionTimingInfo(IntPtr hWnd, ref DWM_TIMING_INFO info);

        /// <summary>The composition timing of the window, or null when DWM gives none.</summary>
        public static DWM_TIMING_INFO? DwmGetCompositionTimingInfo(IntPtr hWnd)
        {
            var info = new DWM_TIMING_INFO { cbSize = Marshal.SizeOf(typeof(DWM_TIMING_INFO)) };
            return DwmGetCompositionTimingInfo(hWnd, ref info) == 0 ? info : (DWM_TIMING_INFO?)null;
        }

        public static void DisableWindowIcon(Window window)
        {
            IntPtr hWnd = new WindowInteropHelper(window).Handle;
            SetWindowLong(hWnd, GWL_EXSTYLE, GetWindowLong(hWnd, GWL_EXSTYLE) | WS_EX_DLGMODALFRAME);
            SendMessage(hWnd, WM_SETICON, new IntPtr(0), IntPtr.Zero);
            SendMessage(hWnd, WM_SETICON, new IntPtr(1), IntPtr.Zero);
            SetWindowPos(hWnd, IntPtr.Zero, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOZORDER | SWP_FRAMECHANGED);
        }

        public static void EnableWindowIcon(Window window)
        {
            IntPtr hWnd = new WindowInteropHelper(window).Handle;
            SetWindowLong(hWnd, GWL_EXSTYLE, GetWindowLong(hWnd, GWL_EXSTYLE) & ~WS_EX_DLGMODALFRAME);
            SetWindowPos(hWnd, IntPtr.Zero, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOZORDER | SWP_FRAMECHANGED);
        }

        public static void DisableMinimize(Window window) => SetStyle(window, WS_MINIMIZEBOX, false);
        public static void EnableMinimize(Window window) => SetStyle(window, WS_MINIMIZEBOX, true);
        public static void DisableMaximize(Window window) => SetStyle(window, WS_MAXIMIZEBOX, false);
        public static void EnableMaximize(Window window) => SetStyle(window, WS_MAXIMIZEBOX, true);

        public static void DisableCloseButton(Window window)
        {
            EnableMenuItem(GetSystemMenu(new WindowInteropHelper(window).Handle, false), SC_CLOSE, MF_BYCOMMAND | MF_GRAYED);
        }

        public static void EnableCloseButton(Window window)
        {
            EnableMenuItem(GetSystemMenu(new WindowInteropHelper(window).Handle, false), SC_CLOSE, MF_BYCOMMAND);
        }

        private static void SetStyle(Window window, int flag, bool on)
        {
            IntPtr hWnd = new WindowInteropHelper(window).Handle;
            int style = GetWindowLong(hWnd, GWL_STYLE);
            SetWindowLong(hWnd, GWL_STYLE, on ? style | flag : style & ~flag);
        }
    }
}
