/*
 * Drives HotkeyControl through Keyboard.Press and checks both kinds of hotkey: a callback keyed by
 * WinForms Keys, and a page script handed to a window as JScript. Each test registers a hotkey,
 * presses the matching Win32 modifiers and virtual key, and checks the effect. It also checks that
 * keys already held refuse a second registration with -1, and that removed keys can be taken
 * again.
 */
using System.Windows.Forms;
using Xunit;

namespace Garromex
{
	public class HotkeyControlTests
	{
		/// <summary>
		/// Win32 MOD_* flags, the counterparts of Keys.Alt, Keys.Control and Keys.Shift.
		/// </summary>
		private const int ModAlt = 1, ModControl = 2, ModShift = 4;

		/// <summary>
		/// Each row pairs a Keys value with the modifiers and key it should press. For example,
		/// Control|Alt|H becomes 2|1 with 'H', and F5 becomes 0 with 0x74.
		/// </summary>
		[Theory]
		[InlineData(Keys.Control | Keys.Alt | Keys.H, ModControl | ModAlt, 'H')]
		[InlineData(Keys.Control | Keys.D1, ModControl, '1')]
		[InlineData(Keys.F5, 0, 0x74)]
		public void CallbackHotkeyRunsWhenPressedAndHoldsItsKeys(Keys keys, int modifiers, int vkey)
		{
			HotkeyControl control = new HotkeyControl();
			int runs = 0;
			Assert.True(control.AddCallbackHotkey(keys, () => ++runs) >= 0);
			Keyboard.Press(modifiers, vkey);
			Assert.Equal(1, runs);
			// The first hotkey still holds these keys, so registering them again gives -1.
			Assert.Equal(-1, control.AddCallbackHotkey(keys, () => ++runs));
		}

		[Fact]
		public void PageHotkeyHandsItsCallbackToTheWindowAsJScript()
		{
			IHotkeyControl control = new HotkeyControl();
			PageWindow window = new PageWindow();
			Assert.True(control.AddJScriptCallbackHotkey(ModShift, 0x74, window, "onF5()") >= 0);
			Keyboard.Press(ModShift, 0x74);
			Assert.Equal(new[] { ("onF5()", "JScript") }, window.Scripts);
			Assert.Equal(-1, control.AddJScriptCallbackHotkey(ModShift, 0x74, window, "again()"));
		}

		[Fact]
		public void RemovedPageHotkeyNoLongerFiresAndFreesItsKeys()
		{
			IHotkeyControl control = new HotkeyControl();
			PageWindow window = new PageWindow();
			// The id returned by the add is removed straight away.
			control.RemoveJScriptHotkey(control.AddJScriptCallbackHotkey(ModAlt, 0x75, window, "onF6()"));
			Keyboard.Press(ModAlt, 0x75);
			Assert.Empty(window.Scripts);
			Assert.True(control.AddJScriptCallbackHotkey(ModAlt, 0x75, window, "onF6()") >= 0);
		}

		[Fact]
		public void GetKeyNameNamesAVirtualKey()
		{
			Assert.Equal("F5", new HotkeyControl().GetKeyName(0x74));
		}
	}
}
