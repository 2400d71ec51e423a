using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using GALVETIX.Common.WPF.HotKeys;

namespace GALVETIX.AppFramework.HotKeys
{
    /// <summary>
    /// This class manages all global hotkeys. It registers/unregistres hooks, scans hotkeys,
    /// binds hotkeys to events and notifies about hot key activation.
    /// </summary>
    public class KeyboardHotKeyManager
    {
        #region constants    

        /// <summary>
        /// Window message codes delivered as wParam to the low-level hook; key down and key up are
        /// each handled in a system and a non-system form so Alt combinations are caught too.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_SYSKEYDOWN = 0x104;
        private const int WM_SYSKEYUP = 0x105;

        /// <summary>
        /// Hook procedure prototype.
        /// </summary>
        delegate int HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Additional information transfered from the hook to the managed code.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct KBDLLHOOKSTRUCT
        {
            /// <summary>
            /// Field order and sizes must match the native layout, because PtrToStructure copies
            /// raw memory from lParam into this struct.
            /// </summary>
            public int vkCode;
            public uint scanCode;
            /// <summary>
            /// Only bit 0 is read here; when set, the key is an extended one and it is folded into
            /// the hotkey code so that left and right variants stay distinct.
            /// </summary>
            public uint flags;
            public int time;
            public IntPtr dwExtraInfo;
        }

        #endregion

        #region fields

        //this singleton object
        private static KeyboardHotKeyManager m_instance = null;

        //entire hookprocedure
        private static HookProc m_hookProc;

        //list of hotkeys
        private static List<KeyboardHotKey> m_hotkeys = new List<KeyboardHotKey>();

        //list of activated hotkeys
        private static List<KeyboardHotKey> m_activatedHotkeys = new List<KeyboardHotKey>();

        //indicates, if the manager should collect scan codes of all hotkeys, that were pressed in succession.
        private static bool m_scanMode = false;

        //indicates, if the manager should fire the HotKeyActivated event on an activated hotkey
        private static bool m_active = true;

        //this objects locks this class
        private static object m_syncObject = new Object();

        /// <summary>
        /// Filled only in scan mode, keyed by modifier virtual key, and read back to name modifiers
        /// in descriptions; a modifier that was never pressed during a scan has no entry.
        /// </summary>
        private static Dictionary<Keys, int> m_modifierScancodes = new Dictionary<Keys, int>(6);

        #endregion

        #region events

        /// <summary>
        /// Notifies, if hotkey is activated.
        /// </summary>
        private static EventHandler<KeyboardHotKeyEventArgs> e_hotkeyActivated = null;

        /// <summary>
        /// Notifies, if hotkey scanning is complete.
        /// </summary>
        private static EventHandler<KeyboardHotKeyEventArgs> e_hotkeyScanned = null;

        #endregion

        #region static properties

        /// <summary>
        /// Notifies, if hotkey is activated.
        /// </summary>
        public static event EventHandler<KeyboardHotKeyEventArgs> HotKeyActivated
        {
            add { e_hotkeyActivated += value; }
            remove { e_hotkeyActivated -= value; }
        }

        /// <summary>
        /// Notifies, if hotkey scanning is complete.
        /// </summary>
        public static event EventHandler<KeyboardHotKeyEventArgs> HotKeyScanned
        {
            add { e_hotkeyScanned += value; }
            remove { e_hotkeyScanned -= value; }
        }

        /// <summary>
        /// This property indicates, if the manager should fire the HotKeyActivated event on an activated hotkey
        /// </summary>
        public static bool Active
        {
            get { return m_active; }
            set { m_active = value; }
        }

        #endregion

        #region DLL functions

        /// <summary>
        /// Sets a windows hook, that monitors the keyboard events globally.
        /// </summary>
        /// <param name="lpfn">Address of a HookProc delegate.</param>
        /// <returns>False on failure.</returns>
        [DllImport("HotKey.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern int RegisterKeyboardHook(HookProc lpfn);

        /// <summary>
        /// Unsets the keyboard hook.
        /// </summary>
        [DllImport("HotKey.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern void UnregisterKeyboardHook();

        /// <summary>
        /// Returns the state of a given key.
        /// </summary>
        /// <param name="vkey">Virtual key to test.</param>
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern ushort GetAsyncKeyState(int vkey);

        /// <summary>
        /// Returns the name of the key represented by the given scancode.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int GetKeyNameText(int lParam, StringBuilder lpString, int nSize);

        #endregion

        #region public methods

        /// <summary>
        /// Registeres a hotkey. If this is the first hotkey to register, the keyboard hooks will be connected.
        /// </summary>
        /// <param name="hotkey">Hotkey to register.</param>
        public static void RegisterGlobalHotKey(KeyboardHotKey hotkey)
        {
            // Every public entry point takes this lock, and the hook procedure takes it too, so
            // the lists are never changed while the hook walks them.
            lock (m_syncObject)
            {
                // The first registration creates the instance, whose constructor installs the
                // hook; later registrations only add to the list.
                if (m_instance == null)
                {
                    m_instance = new KeyboardHotKeyManager();
                }
                // Duplicates are not rejected, so registering the same hotkey twice makes it match
                // twice on each key press.
                m_hotkeys.Add(hotkey);
            }
        }

        /// <summary>
        /// Unregisters a hotkey. If it is the last hotkey to unregister, the keyboard hooks will be removed.
        /// </summary>
        /// <param name="hotkey">Hotkey to unregister.</param>
        public static void UnregisterGlobalHotKey(KeyboardHotKey hotkey)
        {
            lock (m_syncObject)
            {
                // An unknown hotkey is ignored, which keeps the hook in place when nothing was
                // removed.
                if (m_hotkeys.Contains(hotkey))
                {
                    m_hotkeys.Remove(hotkey);
                    // Removing it from the activated list as well stops a later key up from
                    // raising a release for a hotkey that is no longer registered.
                    m_activatedHotkeys.Remove(hotkey);
                    // The hook is released only when the last hotkey goes, so one that is held for
                    // scan mode is also dropped here.
                    if (m_hotkeys.Count == 0 && m_instance != null)
                    {
                        m_instance.Dispose();
                        m_instance = null;
                    }
                }
            }
        }

        /// <summary>
        /// Unregisters all currently registered hotkeys.
        /// </summary>
        public static void UnregisterAllGlobalHotKeys()
        {
            lock (m_syncObject)
            {
                m_hotkeys.Clear();
                m_activatedHotkeys.Clear();

                if (m_instance != null)
                {
                    m_instance.Dispose();
                    m_instance = null;
                }
            }
        }

        /// <summary>
        /// Returns, if given hotkey is activated.
        /// </summary>
        /// <param name="hotkey">Hotkey to get the state for.</param>
        /// <returns>True if activated otherwise false.</returns>
        public bool TestHotKeyDown(KeyboardHotKey hotkey)
        {
            lock (m_syncObject)
            {
                return (m_activatedHotkeys.IndexOf(hotkey) >= 0);
            }
        }

        /// <summary>
        /// Starts scanning mode to scan scancode from pressed hotkey. Scancodes will be generated in a row.
        /// </summary>
        public static void StartHotKeyScan()
        {
            // Scan mode needs the hook even when no hotkey is registered, so it creates the
            // instance on demand; the scan handlers release it again if the list is still empty.
            lock (m_syncObject)
            {
                if (m_instance == null)
                {
                    m_instance = new KeyboardHotKeyManager();
                }
                // Clearing the activated list means hotkeys held when scanning starts never raise
                // a release event.
                m_activatedHotkeys.Clear();
                m_scanMode = true;
            }
        }

        /// <summary>
        /// Gets the name of a key at given scancode
        /// </summary>
        /// <param name="code">Scancode of the key.</param>
        /// <returns>Name of the key.</returns>
        public static string GetKeyName(uint code)
        {
            StringBuilder buffer = new StringBuilder(256);

            // The scan code is shifted into bits 16 to 23, where GetKeyNameText expects it; for
            // example 0x1E becomes 0x1E0000. The extended bit is left clear here, and the size
            // passed is the WM_KEYDOWN value (256), which matches the buffer.
            GetKeyNameText((int)(code << (8 * 2)), buffer, WM_KEYDOWN);

            return buffer.ToString();
        }
        #endregion

        #region private methods

        /// <summary>
        /// Private standard constructor.
        /// </summary>
        private KeyboardHotKeyManager()
        {
            // The delegate is kept in a static field so the garbage collector does not collect it
            // while native code still holds a pointer to it.
            m_hookProc = new HookProc(KeyboardHookProc);

            // A zero result means the hook was not installed; the exception leaves m_instance
            // unset, so the next call tries again.
            if (RegisterKeyboardHook(m_hookProc) == 0)
                throw new Win32Exception(Marshal.GetLastWin32Error());
        }

        /// <summary>
        /// Private destructor.
        /// </summary>
        ~KeyboardHotKeyManager()
        {
            try
            {
                UnregisterKeyboardHook();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Private dispose.
        /// </summary>
        private void Dispose()
        { 
            // Finalization is suppressed first so the hook is not removed a second time from the
            // finalizer thread.
            GC.SuppressFinalize(this);

            try
            {
                UnregisterKeyboardHook();
            }
            catch { }
        }

        /// <summary>
        /// Manages all keyboard activities and notifies hotkey activations.
        /// </summary>
        /// <param name="nCode">If negative, the event is not processed here.</param>
        /// <param name="wParam">Indicates what was pressed.</param>
        /// <param name="lParam">Additional information struct.</param>
        /// <returns>1 to discard the event, 0 to process the event.</returns>
        private static int KeyboardHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            bool result = false;
            // A negative nCode means the event must be passed on untouched, so it falls through
            // with a result of 0.
            if (nCode >= 0)
            {
                // Exceptions must not leave the callback into native code, so every error is
                // swallowed and the key is passed on.
                try
                {
                    lock (m_syncObject)
                    {
                        switch ((int)wParam)
                        {
                            case WM_KEYDOWN:
                            case WM_SYSKEYDOWN:
                                KBDLLHOOKSTRUCT hookInfo = (KBDLLHOOKSTRUCT)Marshal.PtrToStructure(lParam,
                                    typeof(KBDLLHOOKSTRUCT));

                                if (m_scanMode)
                                {
                                    result = processScanMode(hookInfo);
                                }
                                else
                                {
                                    result = processKeyDown(hookInfo);
                                }
                                break;

                            case WM_KEYUP:
                            case WM_SYSKEYUP:
                                result = processKeyUp((KBDLLHOOKSTRUCT)Marshal.PtrToStructure(lParam,
                                    typeof(KBDLLHOOKSTRUCT)));
                                break;
                        }
                    }

                }
                catch { }
            }
            // Returning 1 tells the native side to discard the key, so a matched hotkey does not
            // reach other applications.
            return result ? 1 : 0;
        }

        /// <summary>
        /// Processes a key down event.
        /// </summary>
        /// <param name="info">Hook info structure.</param>
        /// <returns>True if event handled here, false if processed by standard hook.</returns>
        private static bool processKeyDown(KBDLLHOOKSTRUCT info)
        {
            bool result = false;

            //build hotkey scancode
            uint code = info.scanCode;
            // Extended keys are marked by setting the top bit, so a registered Scancode must use
            // the same encoding; for example 0x1D becomes 0x8000001D.
            if ((info.flags & 1) != 0)
            {
                code |= 0x80000000;
            }

            //loop through all hotkeys
            foreach (KeyboardHotKey hotkey in m_hotkeys)
            {
                if (hotkey.Scancode == code)
                {
                    //compare modifiers
                    Keys[] modifiers = scanModifiers();
                    bool modifiersMatching = true;

                    // Modifiers must match exactly: an extra held modifier, or left versus right,
                    // prevents a match.
                    if (modifiers.Length != hotkey.Modifiers.Length)
                    {
                        modifiersMatching = false;
                    }
                    else
                    {
                        foreach (Keys modifier in hotkey.Modifiers)
                        {
                            if (Array.IndexOf(modifiers, modifier) < 0)
                            {
                                modifiersMatching = false;
                                break;
                            }
                        }
                    }

                    if (modifiersMatching)
                    {
                        if (!m_activatedHotkeys.Contains(hotkey))
                            m_activatedHotkeys.Add(hotkey);

                        // When inactive the hotkey is still tracked as down, but no event is
                        // raised and the key is not swallowed.
                        if (m_active)
                        {
                            if (e_hotkeyActivated != null)
                                e_hotkeyActivated(null, new KeyboardHotKeyEventArgs(hotkey, true));
                            result = true;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Processes a key up event.
        /// </summary>
        /// <param name="info">Hook info structure.</param>
        /// <returns>True if event handled here, false if processed by standard hook.</returns>
        private static bool processKeyUp(KBDLLHOOKSTRUCT info)
        {
            bool result = false;

            //build hotkey scancode
            uint code = info.scanCode;
            if ((info.flags & 1) != 0)
            {
                code |= 0x80000000;
            }

            //loop through all _activated_ hotkeys
            for (int i = 0; i < m_activatedHotkeys.Count; i++)
            {
                KeyboardHotKey hotkey = m_activatedHotkeys[i];
                // Release matches only the main key, so letting go of a modifier first leaves the
                // hotkey active.
                if (hotkey.Scancode == code)
                {
                    m_activatedHotkeys.Remove(hotkey);
                    // The index is stepped back because Remove shifts the next item into the
                    // current slot.
                    i--;
                    if (m_active)
                    {
                        if (e_hotkeyActivated != null)
                            e_hotkeyActivated(null, new KeyboardHotKeyEventArgs(hotkey, false));
                        result = true;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Processes a key down event, if the manager is in scan mode.
        /// </summary>
        /// <param name="info">Hook info structure.</param>
        /// <returns>True if event handled here, false if processed by standard hook.</returns>
        private static bool processScanMode(KBDLLHOOKSTRUCT info)
        {
            Keys keys = (Keys)info.vkCode;

            // Escape cancels the scan; subscribers receive a null hotkey with the flag set to
            // false.
            if (keys == Keys.Escape)
            {
                //breaking scan mode on escape key
                if (e_hotkeyScanned != null)
                    e_hotkeyScanned(null, new KeyboardHotKeyEventArgs(null, false));

                // This lock is already held by the hook procedure, and re-entering it on the same
                // thread is allowed.
                lock (m_syncObject)
                {
                    m_scanMode = false;

                    //if still no hotkeys registered then unregister hook
                    if (m_hotkeys.Count == 0)
                    {
                        m_instance.Dispose();
                        m_instance = null;
                    }
                }

                return true;
            }
            else if (keys == Keys.LControlKey || keys == Keys.RControlKey || keys == Keys.LMenu || keys == Keys.RMenu || keys == Keys.LShiftKey || keys == Keys.RShiftKey)
            {
                //real modifier key

                int int1 = (int)info.scanCode << (2 * 8);
                // The key name lParam uses the scan code in bits 16 to 23 and the extended flag in
                // bit 24; for example right Ctrl 0x1D becomes 0x011D0000.
                int int2 = (int)(info.flags & 1) << (3 * 8);

                m_modifierScancodes[(Keys)info.vkCode] = int1 | int2;

                // Modifiers alone never finish a scan and are passed on, so the user can go on to
                // press the main key.
                return false;
            }
            else
            {
                //build hotkey scancode
                uint code = info.scanCode;
                if ((info.flags & 1) != 0)
                {
                    code |= 0x80000000;
                }

                //get modifiers
                Keys[] modifiers = scanModifiers();

                //generate hotkey string description
                StringBuilder keyName = new StringBuilder(256);
                string description = string.Empty;
                foreach (Keys key in modifiers)
                {
                    if (description != string.Empty)
                        description += "+";

                    // This assumes each held modifier was pressed after scanning started;
                    // otherwise the dictionary lookup throws and the hook swallows the exception.
                    GetKeyNameText(m_modifierScancodes[key], keyName, 256);
                    description += "[" + keyName.ToString() + "]";

                }
                if (description != string.Empty)
                    description += "+";
                // The main key name is built in the same layout as the modifier names, keeping the
                // extended bit, so right and left keys get their own names.
                GetKeyNameText((int)(info.scanCode << (8 * 2)) | (int)((info.flags & 1) << (8 * 3)), keyName, 256);
                description += "[" + keyName.ToString() + "]";

                KeyboardHotKey hotkey = new KeyboardHotKey(code, modifiers);
                hotkey.Description = description;

                //notification
                if (e_hotkeyScanned != null)
                    e_hotkeyScanned(null, new KeyboardHotKeyEventArgs(hotkey, true));

                lock (m_syncObject)
                {
                    m_scanMode = false;

                    //if still no hotkeys registered then unregister hook
                    if (m_hotkeys.Count == 0)
                    {
                        m_instance.Dispose();
                        m_instance = null;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Returns an enumerable list of all currently pressed modfier keys.
        /// </summary>
        private static Keys[] scanModifiers()
        {
            // Only the high bit (0x8000) of GetAsyncKeyState is tested, which means the key is
            // down at the moment of the call. The order here is the order used in descriptions.
            List<Keys> modifiers = new List<Keys>();

            uint state;
            state = GetAsyncKeyState((int)Keys.LControlKey);
            if ((state & 0x8000) != 0)
                modifiers.Add(Keys.LControlKey);

            state = GetAsyncKeyState((int)Keys.RControlKey);
            if ((state & 0x8000) != 0)
                modifiers.Add(Keys.RControlKey);

            state = GetAsyncKeyState((int)Keys.LMenu);
            if ((state & 0x8000) != 0)
                modifiers.Add(Keys.LMenu);

            state = GetAsyncKeyState((int)Keys.RMenu);
            if ((state & 0x8000) != 0)
                modifiers.Add(Keys.RMenu);

            state = GetAsyncKeyState((int)Keys.LShiftKey);
            if ((state & 0x8000) != 0)
                modifiers.Add(Keys.LShiftKey);

            state = GetAsyncKeyState((int)Keys.RShiftKey);
            if ((state & 0x8000) != 0)
                modifiers.Add(Keys.RShiftKey);

            return modifiers.ToArray();
        }

        #endregion
    }
}
