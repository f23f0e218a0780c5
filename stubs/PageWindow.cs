// Stand-in for a page's window in the browser, which is a host and not rebuilt: it runs no script, and keeps what it is handed to run.
using System.Collections.Generic;

namespace Garromex
{
	/// <summary>
	/// A page's window that keeps each script it is handed, with its language, in order.
	/// </summary>
	public sealed class PageWindow : mshtml.IHTMLWindow2
	{
		public List<(string Code, string Language)> Scripts { get; } = new List<(string Code, string Language)>();

		public void execScript(string code, string language)
		{
			Scripts.Add((code, language));
		}
	}
}
