// Stand-in for the browser's mshtml interop assembly, which no registry here serves: the one member that HotkeyControl calls.
namespace mshtml
{
	/// <summary>
	/// A page's window in the browser.
	/// </summary>
	public interface IHTMLWindow2
	{
		void execScript(string code, string language);
	}
}
