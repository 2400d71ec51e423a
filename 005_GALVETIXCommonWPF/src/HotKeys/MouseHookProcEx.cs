using System;
using System.Runtime.InteropServices;

namespace GALVETIX.Common.WPF.HotKeys
{
    /// <summary>
    /// Переопределение
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MouseInfo
    {
        /// <summary>
        /// Sequential layout fixes field order for interop; a bool field marshals as a four-byte
        /// value by default.
        /// </summary>
        public bool mouseDown;
        /// <summary>
        /// Event holds one MouseEvent code, not flags: MiddleButtonClick is 3, which equals Left
        /// and Right ORed together.
        /// </summary>
        public MouseEvent Event;
        public int pointX;
        public int pointY;
        public UInt32 flags;
    }

    /// <summary>
    /// Коды событий мыши
    /// </summary>
    public enum MouseEvent
    {
        /// <summary>
        /// Левая кнопка
        /// </summary>
        LeftButtonClick = 0x0001,

        /// <summary>
        /// Правая кнопка
        /// </summary>
        RightButtonClick = 0x0002,

        /// <summary>
        /// Средняя
        /// </summary>
        MiddleButtonClick = 0x0003,

        /// <summary>
        /// Перемещение
        /// </summary>
        MouseMove = 0x0004,

        /// <summary>
        /// Колесико
        /// </summary>
        MouseWheel = 0x0005
    }

    /// <summary>
    /// Перехватчик
    /// </summary>
    /// <param name="isDown">True - кнопка нажата, False - кнопка отпущена</param>
    /// <param name="key">Переменная мыши</param>
    /// <returns>True если кнопка найдена</returns>
    public delegate bool MouseHookProcEx(bool isDown, MouseInfo key);
}
