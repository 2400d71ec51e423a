using System;
using System.Linq;
using System.Windows.Forms;

namespace GALVETIX.Common.WPF.HotKeys
{
    /// <summary>
    /// A key combination: the scan code (bit 31 set for an extended key) and the exact modifier
    /// keys held with it. Two hotkeys are equal when both match, in any modifier order; the
    /// Description text does not count.
    /// </summary>
    public class KeyboardHotKey
    {
        public KeyboardHotKey(uint scancode, Keys[] modifiers)
        {
            Scancode = scancode;
            Modifiers = modifiers ?? new Keys[0];
        }

        public uint Scancode { get; }
        public Keys[] Modifiers { get; }
        public string Description { get; set; }

        public override bool Equals(object obj)
        {
            return obj is KeyboardHotKey other && other.Scancode == Scancode
                && other.Modifiers.Length == Modifiers.Length && Modifiers.All(m => other.Modifiers.Contains(m));
        }

        public override int GetHashCode()
        {
            return Modifiers.Aggregate((int)Scancode, (h, m) => h ^ ((int)m * 397));
        }
    }

    public class KeyboardHotKeyEventArgs : EventArgs
    {
        /// <param name="hotKey">null when a scan was cancelled</param>
        /// <param name="activated">pressed (or scanned) when true, released (or scan cancelled) when false</param>
        public KeyboardHotKeyEventArgs(KeyboardHotKey hotKey, bool activated)
        {
            HotKey = hotKey;
            Activated = activated;
        }

        public KeyboardHotKey HotKey { get; }
        public bool Activated { get; }
    }

    /// <summary>Who registered a hotkey: its kind, the keyboard it belongs to and its scope.</summary>
    public class KeyboardHotkeyParameters
    {
        public KeyboardHotkeyParameters(HotKeyType hotkeyType, string keyboardId, HotKeyScope hotKeyScope)
        {
            HotkeyType = hotkeyType;
            KeyboardId = keyboardId;
            HotKeyScope = hotKeyScope;
        }

        public HotKeyType HotkeyType { get; }
        public string KeyboardId { get; }
        public HotKeyScope HotKeyScope { get; }
    }

    public class MouseHotKeyEventArgs : EventArgs
    {
        public MouseHotKeyEventArgs(Control control, bool activated)
        {
            Control = control;
            Activated = activated;
        }

        /// <summary>The registered control that was clicked.</summary>
        public Control Control { get; }
        public bool Activated { get; }
    }
}
