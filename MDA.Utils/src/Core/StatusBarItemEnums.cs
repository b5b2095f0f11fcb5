/*
 * Declares two int-backed enums: click behaviour for a status bar item, and numbered status bar
 * sections with role names mapped onto them.
 */
namespace Welroren.MDA.Core
{
	public enum StatusBarItemClick : int
	{
		ClickOnce = 0,
		DoubleClick = 1,
		None = 2
	}

	public enum StatusBarSection : int
	{
		ZeroSection = 0,
		FirstSection = 1,
		SecondSection = 2,
		ThirdSection = 3,
		FourthSection = 4,
		FifthSection = 5,
		SixthSection = 6,
		SeventhSection = 7,
		EighthSection = 8,
		NinethSection = 9,
		/// <summary>
		/// Role names are aliases, so Progress equals SixthSection (6) and both compare equal.
		/// </summary>
		InfoHint = ZeroSection,
		LoginUser = FirstSection,
		LoginSection = SecondSection,
		SysVersion = ThirdSection,
		DatabaseInfo = FourthSection,
		StatusSysInfo = FifthSection,
		Progress = SixthSection
	}
}
