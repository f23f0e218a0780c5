using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Garromex
{
	/// <summary>
	/// Holds the interface for hotkey controls, to be accessed from a COM object.
	/// </summary>
	[ComVisible(true)]
	public interface IHotkeyControl
	{
		int AddJScriptCallbackHotkey(int modifiers, int vkey, mshtml.IHTMLWindow2 window, string callback);
		void RemoveJScriptHotkey(int id);

		string GetKeyName(int vkey);
	}

	/// <summary>
	/// An excutuable module that registers and unregisters hotkeys.
	/// </summary>
	[ProgId("Garromex.HotkeyControl")]
	[Guid("87DD6B1F-2884-4b04-8790-90128CEECD85")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public sealed class HotkeyControl : UserControl, IHotkeyControl
	{
		private const int WM_HOTKEY = 0x312;

		private const byte ModAlt = 0x0001;
		private const byte ModControl = 0x0002; //CTRL
		private const byte ModShift = 0x0004;
		private const byte ModWin = 0x0008; //WINDOWS
		public const int magicNumber = 4242;

		[DllImport("user32.dll")]
		private static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);
		[DllImport("user32.dll")]
		private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

		public delegate void OnHotKeyDelegate();

		private Dictionary<int, OnHotKeyDelegate> m_handlerList;
		private int m_maxHandlerId;
		private System.ComponentModel.IContainer components;

		public HotkeyControl()
		{
			InitializeComponent();

			m_handlerList = new Dictionary<int, OnHotKeyDelegate>();
			m_maxHandlerId = 0;
		}

		///<summary>
		/// This function must be called from the control's thread (the form the control is on).
		///</summary>
		public int AddCallbackHotkey(Keys k, OnHotKeyDelegate callback)
		{
			// Ids only advance on a successful registration, so a failed attempt leaves its id for
			// the next call, and removed ids are never handed out again.
			int id = m_maxHandlerId;
			if (RegisterHotKey(Handle, id, Win32ModifiersFromKeys(k), CharCodeFromKeys(k)))
			{
				m_handlerList.Add(id, callback);
				++m_maxHandlerId;
				return id;
			}
			else
				return -1;
		}

		///<summary>
		/// This function must be called from the control's thread.
		///</summary>
		public int AddJScriptCallbackHotkey(int modifiers, int vkey, mshtml.IHTMLWindow2 window, string callback)
		{
            int id = m_maxHandlerId;
            // Modifiers and vkey go through unchanged in their Win32 form, unlike
            // AddCallbackHotkey, which converts from Keys.
            if (RegisterHotKey(Handle, id, modifiers, vkey))
            {
                m_handlerList.Add(id, () =>
                {
                    window.execScript(callback, "JScript");
                });
                ++m_maxHandlerId;
                return id;
            }
            else
                return -1;
        }

        public string GetKeyName(int vkey)
        {
            return ((Keys)vkey).ToString();
        }

        public void RemoveJScriptHotkey(int id)
        {
            UnregisterHotKey(Handle, id);
            m_handlerList.Remove(id);
        }

        protected override void WndProc(ref Message m) 
		{ 
			if (m.Msg == WM_HOTKEY)
			{
				// WParam carries the id given to RegisterHotKey.
				DispatchNotification(m.WParam.ToInt32());
			}

			base.WndProc(ref m);
		}

		private void DispatchNotification(int hotkeyId)
		{
			// Ids with no handler, such as removed ones, are ignored.
			if (m_handlerList.ContainsKey(hotkeyId))
			{
				m_handlerList[hotkeyId]();
			}
		}

		private static byte Win32ModifiersFromKeys(Keys k)
		{
			byte ret = 0;
			if ((k & Keys.Shift) == Keys.Shift)
			{
				// Each flag is a distinct bit, so adding them equals OR-ing them: Shift+Control
				// gives 4 + 2 = 6.
				ret += ModShift;
			}

			if ((k & Keys.Control) == Keys.Control)
			{
				ret += ModControl;
			}

			if ((k & Keys.Alt) == Keys.Alt)
			{
				ret += ModAlt;
			}

			// Windows counts as a modifier only when the key code itself is LWin, since Keys has
			// no Win flag.
			if ((k & Keys.KeyCode) == Keys.LWin)
			{
				ret += ModWin;
			}

			return ret;
		}

		///<summary>
		/// The virtual key code; a single character is its own code
		///</summary>
		private static byte CharCodeFromKeys(Keys k)
		{
			byte ret = (byte)(k & Keys.KeyCode);
			// Combined flags print as "A, Shift", so a ',' second means a one-letter key whose
			// character is its own code: Keys.A|Keys.Shift gives 'A' = 65.
			if (k.ToString().Length == 1 || (k.ToString().Length > 2 && k.ToString()[1] == ','))
			{
				ret = (byte)k.ToString()[0];
			}
			else if (k.ToString().Length > 3 && k.ToString()[0] == 'D' && k.ToString()[2] == ',')
			{
				ret = (byte)k.ToString()[1];
			}

			return ret;
		}

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// HotkeyControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "HotkeyControl";
			this.Size = new System.Drawing.Size(173, 44);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
