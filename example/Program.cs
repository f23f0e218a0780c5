// A host's part: puts a HotkeyControl on a form, then registers, names, presses and removes hotkeys on the stand-ins of stubs/.
using System;
using System.Windows.Forms;

namespace Garromex
{
	public static class Program
	{
		public static void Main()
		{
			Form form = new Form();
			HotkeyControl control = new HotkeyControl();
			form.Controls.Add(control);
			// All of the work runs once the form is shown, and closing the form at the end lets
			// Application.Run return.
			form.Shown += (sender, e) =>
			{
				// The page-facing calls go through IHotkeyControl, while AddCallbackHotkey, taking
				// WinForms Keys, is called on the control itself.
				IHotkeyControl page = control;
				PageWindow window = new PageWindow();
				Console.WriteLine("AddCallbackHotkey(Ctrl+Alt+H) gave " + control.AddCallbackHotkey(Keys.Control | Keys.Alt | Keys.H, () => Console.WriteLine("Ctrl+Alt+H ran its callback")));
				// Modifier 4 is MOD_SHIFT, and 0x74 is the key GetKeyName names next.
				int id = page.AddJScriptCallbackHotkey(4, 0x74, window, "onF5()");
				Console.WriteLine("AddJScriptCallbackHotkey(MOD_SHIFT, 0x74) gave " + id + "; GetKeyName(0x74) gave " + page.GetKeyName(0x74));
				// 3 is MOD_ALT|MOD_CONTROL (1|2), matching Keys.Control|Keys.Alt, so this runs the
				// Ctrl+Alt+H callback.
				Keyboard.Press(3, 'H');
				Keyboard.Press(4, 0x74);
				// Each entry is a (code, language) pair, here ("onF5()", "JScript").
				Console.WriteLine("Shift+F5 pressed; the page ran " + string.Join(", ", window.Scripts));
				page.RemoveJScriptHotkey(id);
				// Once removed, the press reaches no hotkey, so Scripts keeps its single entry.
				Keyboard.Press(4, 0x74);
				Console.WriteLine("removed and pressed again; the page ran " + string.Join(", ", window.Scripts));
				form.Close();
			};
			Application.Run(form);
		}
	}
}
