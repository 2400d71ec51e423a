using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using BelneLin.Common;
using System.Runtime.InteropServices;

namespace GALVETIX.Common.WPF.HotKeys
{
	public class KeyboardHotKeyManager
	{
		#region Interop
		public class Interop
		{
			private const int WM_KEYDOWN = 0x0100;
			private const int WM_KEYUP = 0x0101;
			private const int WM_SYSKEYDOWN = 0x0104;
			private const int WM_SYSKEYUP = 0x0105;

			private const int WM_LBUTTONDOWN = 0x0201;
			private const int WM_LBUTTONUP = 0x0202;
			private const int WM_RBUTTONDOWN = 0x0204;
			private const int WM_RBUTTONUP = 0x0205;
			private const int WM_MOUSEWHEEL = 0x020a;
			private const int WM_MBUTTONDOWN = 0x0207;
			private const int WM_MBUTTONUP = 0x0208;
			private const int WM_MOUSEMOVE = 0x0200;

			private const int WH_KEYBOARD_LL = 13;
			private const int WH_JOURNALRECORD = 0;
			private const int WH_MOUSE = 7;
			private const int WH_MOUSE_LL = 14;

			[StructLayout(LayoutKind.Sequential, Pack = 1)]
			private struct KBDLLHOOKSTRUCT
			{
				public Int32 vkCode;
				public UInt32 scanCode;
				public UInt32 flags;
				public Int32 time;
				public IntPtr dwExtraInfo;
			} ;

			[StructLayout(LayoutKind.Sequential, Pack = 1)]
			private struct MSLLHOOKSTRUCT
			{
				public POINT pt;
				public UInt32 mouseData;
				public UInt32 flags;
				public UInt32 time;
				public IntPtr dwExtraInfo;
			}

			[StructLayout(LayoutKind.Sequential, Pack = 1)]
			private struct POINT
			{
				public Int32 x;
				public Int32 y;
			}

			private const uint CWP_SKIPINVISIBLE = 0x0001;
			private const uint CWP_SKIPDISABLED = 0x0002;
			private const uint CWP_SKIPTRANSPARENT = 0x0004;

			private delegate IntPtr HookProc(Int32 nCode, IntPtr wParam, IntPtr lParam);

			/// <summary>
			/// The static field keeps the delegate reachable, so it is not collected while the
			/// native hook still calls it.
			/// </summary>
			private static HookProc m_keyboardHookProcInternal = keyboardProc;

			[DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
			private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId);
			[DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
			private static extern Boolean UnhookWindowsHookEx(IntPtr hInstance);
			[DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
			public static extern IntPtr CallNextHookEx(IntPtr idHook, int nCode, IntPtr wParam, IntPtr lParam);
			[DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
			private static extern UInt16 GetAsyncKeyState(Int32 vkey);
			[DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
			private static extern Int32 GetKeyNameText(Int32 lParam, System.Text.StringBuilder lpString, Int32 nSize);
			[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
			private static extern IntPtr GetModuleHandle(string lpModuleName);
			[DllImport("user32.dll")]
			private static extern IntPtr WindowFromPoint(POINT point);
			[DllImport("user32.dll")]
			private static extern IntPtr ChildWindowFromPointEx(IntPtr hWndParent, POINT pt, uint uFlags);
			[DllImport("user32.dll")]
			private static extern Boolean ScreenToClient(IntPtr hWnd, ref POINT lpPoint);

			private static KeyboardHookProcEx m_keyboardHookProc = null;
			private static IntPtr m_keyboardHookHandle = IntPtr.Zero;

			private static HookProc m_mouseHookProcInternal = mouseProc;

			private static MouseHookProcEx m_mouseHookProc = null;
			private static IntPtr m_mouseHookHandle = IntPtr.Zero;

			public static void RegisterKeyboardHook(KeyboardHookProcEx hookProc)
			{
				// The native hook is installed once. Later calls only replace the callback. A
				// failed install throws Win32Exception and leaves the handle zero.
				if (m_keyboardHookHandle == IntPtr.Zero)
				{
					using (var process = System.Diagnostics.Process.GetCurrentProcess())
					using (var mod = process.MainModule)
					{
						// A thread id of 0 makes the low-level hook system-wide. The module handle
						// passed is that of the process main module.
						m_keyboardHookHandle = SetWindowsHookEx(WH_KEYBOARD_LL, m_keyboardHookProcInternal, GetModuleHandle(mod.ModuleName), 0);

						if (m_keyboardHookHandle != IntPtr.Zero)
							m_keyboardHookProc = hookProc;
						else
							throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
					}
				}
				else
					m_keyboardHookProc = hookProc;
			}
			public static void UnregisterKeyboardHook()
			{
				if (m_keyboardHookHandle != IntPtr.Zero)
				{
					UnhookWindowsHookEx(m_keyboardHookHandle);
					m_keyboardHookHandle = IntPtr.Zero;
					m_keyboardHookProc = null;
				}
			}

			public static void RegisterMouseHook(MouseHookProcEx hookProc)
			{
				if (m_mouseHookHandle == IntPtr.Zero)
				{
					using (var process = System.Diagnostics.Process.GetCurrentProcess())
					using (var mod = process.MainModule)
					{
						m_mouseHookHandle = SetWindowsHookEx(WH_MOUSE_LL, m_mouseHookProcInternal, GetModuleHandle(mod.ModuleName), 0);

						if (m_mouseHookHandle != IntPtr.Zero)
							m_mouseHookProc = hookProc;
						else
							throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
					}
				}
				else
					m_mouseHookProc = hookProc;
			}

			public static void UnregisterMouseHook()
			{
				if (m_mouseHookHandle != IntPtr.Zero)
				{
					UnhookWindowsHookEx(m_mouseHookHandle);
					m_mouseHookHandle = IntPtr.Zero;
					m_mouseHookProc = null;
				}
			}

			private static IntPtr keyboardProc(Int32 nCode, IntPtr wParam, IntPtr lParam)
			{
				bool passed = false;

				try
				{
					// A negative nCode must be passed on without processing. Such calls, and any
					// throw from the callback, fall through to CallNextHookEx.
					if (nCode >= 0 && m_keyboardHookProc != null)
					{
						Int32 msg = wParam.ToInt32();
						switch (msg)
						{
							case WM_KEYDOWN:
							case WM_SYSKEYDOWN:
								KBDLLHOOKSTRUCT k1 = (KBDLLHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(KBDLLHOOKSTRUCT));
								passed = m_keyboardHookProc(true, new KeyInfo { vkCode = k1.vkCode, scanCode = k1.scanCode, flags = k1.flags });
								break;
							case WM_KEYUP:
							case WM_SYSKEYUP:
								KBDLLHOOKSTRUCT k2 = (KBDLLHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(KBDLLHOOKSTRUCT));
								passed = m_keyboardHookProc(false, new KeyInfo { vkCode = k2.vkCode, scanCode = k2.scanCode, flags = k2.flags });
								break;
						}
					}
				}
				catch { }

				// A nonzero return from a low-level hook stops the message from reaching later
				// hooks and the target window. Otherwise it is handed on with CallNextHookEx.
				if (!passed)
					return CallNextHookEx(m_keyboardHookHandle, nCode, wParam, lParam);
				else
					return new IntPtr(1);
			}

			private static IntPtr mouseProc(Int32 nCode, IntPtr wParam, IntPtr lParam)
			{
				bool passed = false;

				try
				{
					if (nCode >= 0 && m_mouseHookProc != null)
					{
						MSLLHOOKSTRUCT k = (MSLLHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(MSLLHOOKSTRUCT));
						Int32 msg = wParam.ToInt32();
						switch (msg)
						{
							case WM_LBUTTONDOWN:
							case WM_LBUTTONUP:
								// The first argument is true only for button-down. Move and wheel
								// events always report false.
								passed = m_mouseHookProc(wParam.ToInt32() == WM_LBUTTONDOWN, new MouseInfo { mouseDown = wParam.ToInt32() == WM_LBUTTONDOWN, Event = MouseEvent.LeftButtonClick, pointX = k.pt.x, pointY = k.pt.y, flags = k.flags });
								break;
							case WM_RBUTTONDOWN:
							case WM_RBUTTONUP:
								passed = m_mouseHookProc(wParam.ToInt32() == WM_RBUTTONDOWN, new MouseInfo { mouseDown = wParam.ToInt32() == WM_RBUTTONDOWN, Event = MouseEvent.RightButtonClick, pointX = k.pt.x, pointY = k.pt.y, flags = k.flags });
								break;
							case WM_MBUTTONDOWN:
							case WM_MBUTTONUP:
								passed = m_mouseHookProc(wParam.ToInt32() == WM_MBUTTONDOWN, new MouseInfo { mouseDown = wParam.ToInt32() == WM_MBUTTONDOWN, Event = MouseEvent.MiddleButtonClick, pointX = k.pt.x, pointY = k.pt.y, flags = k.flags });
								break;
							case WM_MOUSEMOVE:
								passed = m_mouseHookProc(false, new MouseInfo { Event = MouseEvent.MouseMove, pointX = k.pt.x, pointY = k.pt.y, flags = k.flags });
								break;
							case WM_MOUSEWHEEL:
								passed = m_mouseHookProc(false, new MouseInfo { Event = MouseEvent.MouseWheel, pointX = k.pt.x, pointY = k.pt.y, flags = k.flags });
								break;
						}
					}
				}
				catch { }
				

				if (!passed)
					return CallNextHookEx(m_mouseHookHandle, nCode, wParam, lParam);
				else
					return new IntPtr(1);
			}

			public static Keys[] GetModifiers()
			{
				List<Keys> ret = new List<Keys>();
				try
				{
					// The high bit of GetAsyncKeyState means the key is down now. The order
					// checked (Ctrl, Alt, Shift) sets the order of names in a scanned description.
					if ((GetAsyncKeyState(0xa2) & 0x8000) != 0)
						ret.Add(Keys.LControlKey);
					if ((GetAsyncKeyState(0xa3) & 0x8000) != 0)
						ret.Add(Keys.RControlKey);
					if ((GetAsyncKeyState(0xa4) & 0x8000) != 0)
						ret.Add(Keys.LMenu);
					if ((GetAsyncKeyState(0xa5) & 0x8000) != 0)
						ret.Add(Keys.RMenu);
					if ((GetAsyncKeyState(0xa0) & 0x8000) != 0)
						ret.Add(Keys.LShiftKey);
					if ((GetAsyncKeyState(0xa1) & 0x8000) != 0)
						ret.Add(Keys.RShiftKey);
				}
				catch { }
				return ret.ToArray();
			}

			public static string GetKeyName(int keyCode)
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder(256);
				// The return value is ignored. On failure the buffer stays empty and an empty name
				// is returned.
				GetKeyNameText(keyCode, sb, 256);
				return sb.ToString();
			}

			public static IntPtr FindWindow(int x, int y)
			{
				POINT pt = new POINT { x = x, y = y };
				IntPtr hWnd = WindowFromPoint(pt);
				if (hWnd == IntPtr.Zero)
					return hWnd;

				// ChildWindowFromPointEx returns the parent itself when no child is at the point,
				// so the loop descends until it stops changing. The screen point is converted
				// again for each window because client coordinates differ per window.
				while (true)
				{
					pt.x = x;
					pt.y = y;
					ScreenToClient(hWnd, ref pt);
					IntPtr h = ChildWindowFromPointEx(hWnd, pt, CWP_SKIPINVISIBLE | CWP_SKIPDISABLED | CWP_SKIPTRANSPARENT);
					if (h == IntPtr.Zero || h == hWnd)
						break;
					hWnd = h;
				}
				return hWnd;
			}
		}
		#endregion

		private static KeyboardHotKeyManager m_instance;
		private static object m_syncObject = new object();
		private KeyboardHotKeyManager() { }
		/// <summary>
		/// Dispose calls GC.SuppressFinalize, so explicit disposal prevents this second run.
		/// </summary>
		~KeyboardHotKeyManager() { Dispose(); }
		private static Dictionary<KeyboardHotKey, List<KeyboardHotkeyParameters>> m_hotkeys = new Dictionary<KeyboardHotKey, List<KeyboardHotkeyParameters>>();
		private static List<Control> m_mouseHooks = new List<Control>();
		private static List<KeyboardHotKey> m_activatedHotkeys = new List<KeyboardHotKey>();

		private static List<KeyboardHookProcEx> m_keyboardHandlers = new List<KeyboardHookProcEx>();
		private static List<MouseHookProcEx> m_mouseHandlers = new List<MouseHookProcEx>();

		private static KeyboardHookProcEx m_keyboardHookProc;
		private static MouseHookProcEx m_mouseHookProc;
		/// <summary>
		/// When this is null, Local-scope hotkeys swallow the key whether or not the app has focus.
		/// </summary>
		public static Func<Boolean> IsAppInFocus { get; set; }
		/// <summary>
		/// When false, hotkeys are still tracked as pressed, but no events are raised and keys pass
		/// through.
		/// </summary>
		private static Boolean m_active = true;

		public static Boolean IsHotKeyRegistered(KeyboardHotKey hotKey)
		{
			if (hotKey == null)
				return false;

			lock (m_syncObject)
				return m_hotkeys.ContainsKey(hotKey);
		}

		private static bool m_scanMode;
		private static EventHandler<KeyboardHotKeyEventArgs> e_hotkeyActivated;
		public static event EventHandler<KeyboardHotKeyEventArgs> HotKeyActivated
		{
			add { e_hotkeyActivated += value; }
			remove { e_hotkeyActivated -= value; }
		}
		private static EventHandler<KeyboardHotKeyEventArgs> e_hotkeyScanned;
		public static event EventHandler<KeyboardHotKeyEventArgs> HotKeyScanned
		{
			add { e_hotkeyScanned += value; }
			remove { e_hotkeyScanned -= value; }
		}
		private static EventHandler<MouseHotKeyEventArgs> e_mouseActivated;
		public static event EventHandler<MouseHotKeyEventArgs> MouseActivated
		{
			add { e_mouseActivated += value; }
			remove { e_mouseActivated -= value; }
		}

		public static bool TestRegisterGlobalHotKey(KeyboardHotKey hotkey, KeyboardHotkeyParameters parameters)
		{
			lock (m_syncObject)
			{
				if (m_hotkeys.TryGetValue(hotkey, out var hotkeyList))
				{
					foreach (var hotkeyParameter in hotkeyList)
					{
						// A combination may be shared only by registrations with the same
						// HotkeyType. Within one type, a different KeyboardId is allowed only for
						// VoiceBox. An unregistered combination always passes.
						if (hotkeyParameter.HotkeyType != parameters.HotkeyType || hotkeyParameter.KeyboardId != parameters.KeyboardId)
						{
							if (hotkeyParameter.HotkeyType != parameters.HotkeyType)
								return false;

							if (parameters.HotkeyType != HotKeyType.VoiceBox)
								return false;
						}
					}
				}

				return true;
			}
		}

		/// <summary>
		/// Список параметров активности горячей клавиши
		/// </summary>
		/// <param name="hotkey">клавиша</param>
		/// <returns>список ГК зарегистрированных в системе использующих данное сочетание</returns>
		public static List<KeyboardHotkeyParameters> GetGlobalHotKeyUsages(KeyboardHotKey hotkey)
		{

			lock (m_syncObject)
			{
				if (m_hotkeys.TryGetValue(hotkey, out var hotkeyList))
					return new List<KeyboardHotkeyParameters>(hotkeyList);

				return new List<KeyboardHotkeyParameters>(0);
			}
		}

		public static void RegisterGlobalKeyboardHook(KeyboardHookProcEx proc)
		{
			lock (m_syncObject)
			{
				if (m_instance == null)
					m_instance = new KeyboardHotKeyManager();

				if (m_instance.m_keyboardHookRegistered == false)
				{
					m_keyboardHookProc = keyboardHookProc;
					m_instance.registerKeyboardHook(m_keyboardHookProc);
					m_instance.m_keyboardHookRegistered = true;
				}

				m_keyboardHandlers.Add(proc);
			}
		}

		public static bool RegisterGlobalHotKey(KeyboardHotKey hotkey ,KeyboardHotkeyParameters parameters)
		{
			try
			{
				// A null hotkey counts as success and registers nothing. A registration that
				// matches an existing one on type, keyboard and scope is not added again, but
				// still returns true.
				if (hotkey == null)
					return true;

				lock (m_syncObject)
				{
					// Monitor locks are reentrant, so this nested lock on m_syncObject does not
					// block.
					if (TestRegisterGlobalHotKey(hotkey, parameters) == false)
						return false;

					if (m_instance == null)
						m_instance = new KeyboardHotKeyManager();

					if (m_instance.m_keyboardHookRegistered == false)
					{
						m_keyboardHookProc = keyboardHookProc;
						m_instance.registerKeyboardHook(m_keyboardHookProc);
						m_instance.m_keyboardHookRegistered = true;
					}

					if (m_hotkeys.TryGetValue(hotkey, out var hotkeyList))
					{
						if (!hotkeyList.Exists(s => s.HotkeyType == parameters.HotkeyType && s.KeyboardId == parameters.KeyboardId && s.HotKeyScope == parameters.HotKeyScope))
						{
							hotkeyList.Add(new KeyboardHotkeyParameters(parameters.HotkeyType, parameters.KeyboardId, parameters.HotKeyScope));
						}
					}
					else
						m_hotkeys.Add(hotkey, new List<KeyboardHotkeyParameters>(EnumHelper.Enumerate(new KeyboardHotkeyParameters(parameters.HotkeyType, parameters.KeyboardId, parameters.HotKeyScope))));
				}

				return true;
			}
			catch
			{
				return false;
			}
		}

		public static void UnregisterGlobalKeyboardHook(KeyboardHookProcEx proc)
		{
			lock (m_syncObject)
			{
				if (m_instance == null)
					return;

				m_keyboardHandlers.Remove(proc);
				// The hooks are removed only when no hotkeys and no keyboard or mouse handlers
				// remain, because Dispose removes both the keyboard and the mouse hook.
				if (!m_hotkeys.Any() && !m_keyboardHandlers.Any() && !m_mouseHooks.Any() && !m_mouseHandlers.Any())
				{
					m_instance.Dispose();
					m_instance = null;
				}
			}
		}

		public static void UnregisterGlobalHotKey(KeyboardHotKey hotkey, KeyboardHotkeyParameters parameters)
		{
			try
			{
				lock (m_syncObject)
				{
					if (!m_hotkeys.TryGetValue(hotkey, out var hotkeyList))
						return;

					if (!hotkeyList.Exists(s => s.HotkeyType == parameters.HotkeyType && s.KeyboardId == parameters.KeyboardId && s.HotKeyScope == parameters.HotKeyScope))
						return;

					hotkeyList.RemoveAll(s => s.HotkeyType == parameters.HotkeyType && s.KeyboardId == parameters.KeyboardId && s.HotKeyScope == parameters.HotKeyScope);

					if (hotkeyList.Count > 0)
						return;

					{
						m_hotkeys.Remove(hotkey);
						// Dropping the key from the active list means no release event follows for
						// it.
						m_activatedHotkeys.Remove(hotkey);

						if (m_instance != null && !m_hotkeys.Any() && !m_keyboardHandlers.Any() && !m_mouseHooks.Any() && !m_mouseHandlers.Any())
						{
							m_instance.Dispose();
							m_instance = null;
						}
					}
				}
			}
			catch { }
		}

		public static void RegisterMouseHook(MouseHookProcEx proc)
		{
			lock (m_syncObject)
			{
				if (m_instance == null)
					m_instance = new KeyboardHotKeyManager();

				if (m_instance.m_mouseHookRegistered == false)
				{
					m_mouseHookProc = mouseHookProc;
					m_instance.registerMouseHook(m_mouseHookProc);
					m_instance.m_mouseHookRegistered = true;
				}

				m_mouseHandlers.Add(proc);
			}
		}

		public static void RegisterMouseHook(Control control)
		{
			lock (m_syncObject)
			{
				if (m_instance == null)
					m_instance = new KeyboardHotKeyManager();

				if (m_instance.m_mouseHookRegistered == false)
				{
					m_mouseHookProc = mouseHookProc;
					m_instance.registerMouseHook(m_mouseHookProc);
					m_instance.m_mouseHookRegistered = true;
				}

				if (!m_mouseHooks.Contains(control))
					m_mouseHooks.Add(control);
			}
		}

		public static void UnregisterMouseHook(MouseHookProcEx proc)
		{
			lock (m_syncObject)
			{
				m_mouseHandlers.Remove(proc);

				// The mouse hook stays until both the control list and the handler list are empty.
				if (!(m_mouseHooks.Any()) && !m_mouseHandlers.Any())
					if (m_instance != null && m_instance.m_mouseHookRegistered == true)
					{
						try
						{
							Interop.UnregisterMouseHook();
						}
						catch { }
						m_instance.m_mouseHookRegistered = false;
					}
			}
		}

		public static void UnregisterMouseHook(Control control)
		{
			lock (m_syncObject)
			{
				m_mouseHooks.Remove(control);

				if (m_mouseHooks.Count == 0 && !m_mouseHandlers.Any())
				{
					if (m_instance != null && m_instance.m_mouseHookRegistered == true)
					{
						try
						{
							Interop.UnregisterMouseHook();
						}
						catch { }
						m_instance.m_mouseHookRegistered = false;
					}
				}
			}
		}

		public static void UnregisterAllGlobalHotKeys()
		{
			lock (m_syncObject)
			{
				m_hotkeys.Clear();
				m_activatedHotkeys.Clear();
				if (m_instance != null && !m_keyboardHandlers.Any() && !m_mouseHooks.Any() && !m_mouseHandlers.Any())
				{
					m_instance.Dispose();
					m_instance = null;
				}
			}
		}

		public bool TestHotKeyDown(KeyboardHotKey hotkey)
		{
			lock (m_syncObject)
				return m_activatedHotkeys.IndexOf(hotkey) >= 0;
		}

		public static void StartHotKeyScan()
		{
			lock (m_syncObject)
			{
				if (m_instance == null)
					m_instance = new KeyboardHotKeyManager();

				if (m_instance.m_keyboardHookRegistered == false)
				{
					m_keyboardHookProc = keyboardHookProc;
					m_instance.registerKeyboardHook(m_keyboardHookProc);
					m_instance.m_keyboardHookRegistered = true;
				}

				// Clearing here means hotkeys held when the scan starts raise no release event.
				m_activatedHotkeys.Clear();

				m_scanMode = true;
			}
		}

		public static bool Active
		{
			get { return m_active; }
			set { m_active = value; }
		}

		public static string GetKeyName(uint code)
		{
			// Shifting left by 16 puts the scan code where GetKeyNameText expects it. An extended
			// key needs bit 24, which this overload never sets.
			return getKeyNameTextSafe((int)code << 16);
		}

		/// <summary>
		/// This is filled only during scan mode, as each modifier is pressed.
		/// </summary>
		static Dictionary<Keys, int> m_modifierScancodes = new Dictionary<Keys, int>(6);
		private static bool processKeyDown(KeyInfo info)
		{
			bool result = false;
			uint scancode = info.scanCode;
			// Flag bit 0 marks an extended key. It is folded into bit 31 so extended and plain
			// keys with the same scan code stay distinct. For example, scan code 0x1C with the
			// flag set becomes 0x8000001C.
			if ((info.flags & 0x01) != 0)
				scancode |= 0x80u << 24;
			foreach (KeyboardHotKey hotkey in m_hotkeys.Keys)
				if (hotkey.Scancode == scancode)
				{
					Keys[] modifiers = getModifiers();
					bool modifiersOK = true;
					// Modifiers must match exactly, so Ctrl+Shift+X does not fire a Ctrl+X hotkey.
					// Left and right keys are distinct values here, so a hotkey with LControlKey
					// does not match RControlKey.
					if (modifiers.Length != hotkey.Modifiers.Length)
						modifiersOK = false;
					else
					{
						foreach (Keys modifier in hotkey.Modifiers)
						{
							if (Array.IndexOf(modifiers, modifier) < 0)
							{
								modifiersOK = false;
								break;
							}
						}
					}

					if (modifiersOK)
					{
						// Auto-repeat key-downs do not add the hotkey again, so key-up raises one
						// release.
						if (!m_activatedHotkeys.Contains(hotkey))
							m_activatedHotkeys.Add(hotkey);
						if (m_active)
						{
							if (e_hotkeyActivated != null)
								e_hotkeyActivated(null, new KeyboardHotKeyEventArgs(hotkey, true));
							// The event is raised first. When any registration of this key has
							// Local scope and IsAppInFocus reports false, the keystroke is still
							// passed on to other windows.
							bool c = m_hotkeys[hotkey].Any(p => p.HotKeyScope == HotKeyScope.Local);
							result = true;
							if(c)
                                if (IsAppInFocus != null)
                                {
									if (!IsAppInFocus()) result = false;
                                }
						}
					}
				}

			return result;
		}
		private static bool processKeyUp(KeyInfo info)
		{
			bool result = false;
			uint scancode = info.scanCode;
			if ((info.flags & 0x01) != 0)
				scancode |= 0x80u << 24;
			for (int i = 0; i < m_activatedHotkeys.Count; i++)
			{
				KeyboardHotKey hotkey = m_activatedHotkeys[i];
				// A release matches on scan code alone and ignores modifiers. Releasing the main
				// key therefore ends the hotkey even when the modifiers were let go first.
				if (hotkey.Scancode == scancode)
				{
					m_activatedHotkeys.Remove(hotkey);
					// Steps back after removal so the element that shifted into slot i is not
					// skipped.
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

		private static bool processScanMode(KeyInfo info)
		{
			Keys key = (Keys)info.vkCode;
			switch (key)
			{
				// Escape cancels the scan. It raises HotKeyScanned with a null key and false, and
				// the Escape press is swallowed.
				case Keys.Escape:
					if (e_hotkeyScanned != null)
						e_hotkeyScanned(null, new KeyboardHotKeyEventArgs(null, false));
					lock (m_syncObject)
					{
						m_scanMode = false;
						// The hooks are removed after a scan only when no hotkeys and no handlers are registered.
						if (m_hotkeys.Count == 0 && !m_keyboardHandlers.Any() && !m_mouseHooks.Any() && !m_mouseHandlers.Any())
						{
							m_instance.Dispose();
							m_instance = null;
						}
					}
						
					return true;
				case Keys.LShiftKey:
				case Keys.RShiftKey:
				case Keys.LControlKey:
				case Keys.RControlKey:
				case Keys.LMenu:
				case Keys.RMenu:
					// This uses the lParam layout that GetKeyNameText reads: the scan code in bits
					// 16-23 and the extended bit in bit 24. For example, 0x1D with the flag set
					// gives 0x011D0000. It returns false so a lone modifier neither ends the scan
					// nor is swallowed.
					m_modifierScancodes[(Keys)info.vkCode] = (int)info.scanCode << 16 | ((int)info.flags & 1) << 24;
					return false;
			}

			uint scancode = info.scanCode;
			if ((info.flags & 0x01) != 0)
				scancode |= 0x80u << 24;

			// Modifiers are read from the live key state at the moment the main key goes down.
			Keys[] modifiers = getModifiers();

			string description = string.Empty;
			foreach (var modifier in modifiers)
			{
				if (description != string.Empty)
					description += "+";
				description += "[" + getKeyNameTextSafe(m_modifierScancodes[modifier]) + "]";
			}
			if (description != string.Empty)
				description += "+";
			// The description is built as "[name]+[name]+[name]", modifiers first. Names come from
			// GetKeyNameText, so they follow the keyboard layout.
			description += "[" + getKeyNameTextSafe((int)info.scanCode << 16 | ((int)info.flags & 1) << 24) + "]";

			KeyboardHotKey assignedKey = new KeyboardHotKey(scancode, modifiers);
			assignedKey.Description = description;

			if (e_hotkeyScanned != null)
				e_hotkeyScanned(null, new KeyboardHotKeyEventArgs(assignedKey, true));

			lock (m_syncObject)
			{
				m_scanMode = false;
				if (m_hotkeys.Count == 0 && !m_keyboardHandlers.Any() && !m_mouseHooks.Any() && !m_mouseHandlers.Any())
				{
					m_instance.Dispose();
					m_instance = null;
				}
			}

			return true;
		}

		private static Keys[] getModifiers()
		{
			return Interop.GetModifiers();
		}

		private static string getKeyNameTextSafe(int keyCode)
		{
			try
			{
				return Interop.GetKeyName(keyCode);
			}
			catch
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Raw handlers run first, inside the lock. The first one that returns true swallows the
		/// key and skips hotkey and scan processing.
		/// </summary>
		private static bool keyboardHookProc(bool isDown, KeyInfo key)
		{
			try
			{
				lock (m_syncObject)
				{
					foreach (KeyboardHookProcEx hookProc in m_keyboardHandlers)
						if (hookProc(isDown, key))
							return true;

					if (isDown)
					{
						// While scanning, key-downs record a new combination and are not matched
						// against registered hotkeys. Key-ups are still matched.
						if (m_scanMode)
							return processScanMode(key);
						else
							return processKeyDown(key);
					}
					else
						return processKeyUp(key);
				}
			}
			catch { }
			return false;
		}

		private static bool mouseHookProc(bool isDown, MouseInfo key)
		{
			bool ret = false;
			try
			{
				if (m_active)
				{
					// Return values of mouse handlers are ignored. Only a left-button press on a
					// registered control swallows the input.
					for (int i = 0; i < m_mouseHandlers.Count; i++)
						m_mouseHandlers[i](isDown, key);

					if (isDown && m_mouseHooks.Count > 0 && key.Event == MouseEvent.LeftButtonClick)
					{
						IntPtr hWnd = Interop.FindWindow(key.pointX, key.pointY);
						if (hWnd != IntPtr.Zero)
						{
							Control c = null;
							lock (m_syncObject)
								c = m_mouseHooks.Find(control => control.Handle.Equals(hWnd));
							if (c != null)
							{
								e_mouseActivated?.Invoke(null, new MouseHotKeyEventArgs(c, true));

								return true;
							}
						}
					}
				}
			}
			catch
			{

			}


			return ret;
		}
		#region IDisposable Members

		private bool m_keyboardHookRegistered;
		private bool m_mouseHookRegistered;

		private void Dispose()
		{
			GC.SuppressFinalize(this);

			if (m_keyboardHookRegistered)
			{
				try
				{
					Interop.UnregisterKeyboardHook();
				}
				catch { }
				m_keyboardHookRegistered = false;
			}
			if (m_mouseHookRegistered)
			{
				try
				{
					Interop.UnregisterMouseHook();
				}
				catch { }
				m_mouseHookRegistered = false;
			}
		}

		#endregion

		private void registerKeyboardHook(KeyboardHookProcEx hookProc)
		{
			Interop.RegisterKeyboardHook(hookProc);
		}
		private void registerMouseHook(MouseHookProcEx hookProc)
		{
			Interop.RegisterMouseHook(hookProc);
		}
	}
}
