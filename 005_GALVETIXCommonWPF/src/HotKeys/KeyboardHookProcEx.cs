using System;
using System.Runtime.InteropServices;

namespace GALVETIX.Common.WPF.HotKeys
{
    /// <summary>
    /// Переопределение
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct KeyInfo
    {
        /// <summary>
        /// Sequential layout keeps this field order and these types in memory, so reordering or
        /// retyping fields changes what interop code reads.
        /// </summary>
        public int vkCode;
        public UInt32 scanCode;
        public UInt32 flags;
    }

    /// <summary>
    /// Перехватчик
    /// </summary>
    /// <param name="isDown">TRUE - кнопка нажата, FALSE - кнопка отпущена</param>
    /// <param name="key">Переменная клавиатуры</param>
    /// <returns>TRUE если клавиша найдена</returns>
    public delegate bool KeyboardHookProcEx(bool isDown, KeyInfo key);
}
