// Stand-in for the keyboard and Windows' delivery of WM_HOTKEY, which are a device and a host: presses keys on the user32 stand-in of stubs/user32.c.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Garromex
{
	/// <summary>
	/// Presses keys, as the user would, for the tests and the example.
	/// </summary>
	public static class Keyboard
	{
		private const int WM_HOTKEY = 0x312;

		[DllImport("user32.dll")]
		private static extern int FindHotKey(int modifiers, int vkey, out IntPtr hWnd);

		/// <summary>
		/// Presses Win32 modifiers (MOD_* flags) and a virtual key: the control whose hotkey holds them gets WM_HOTKEY with its id.
		/// </summary>
		public static void Press(int modifiers, int vkey)
		{
			int id = FindHotKey(modifiers, vkey, out IntPtr hWnd);
			if (id < 0)
				return;
			object[] args = { Message.Create(hWnd, WM_HOTKEY, (IntPtr)id, IntPtr.Zero) };
			typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Control.FromHandle(hWnd), args);
		}
	}
}
