namespace Welroren.MDA.Core
{
	/// <summary>
	/// A status bar item that knows its section; the status bar sorts its items by it.
	/// </summary>
	public interface IStatusBarSection
	{
		StatusBarSection SectionNo { get; set; }
	}
}
